namespace EvneZo.Templates
{
    public interface ISampleRepository
    {
        /// <summary>
        /// Returns sample data for previewing a template for the target.
        /// </summary>
        IPrintable GetSample(Target target);
    }
}
