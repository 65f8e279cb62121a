namespace EvneZo.Templates
{
    public interface IPreviewer
    {
        /// <summary>
        /// Previews a template using sample data for the target.
        /// </summary>
        void Preview(Target target, Template template);
    }
}
