namespace EvneZo
{
	/// <summary>
	/// Footer information for when rendering a printable.
	/// </summary>
	public class Footer
	{
    /// <summary>
    /// Footer text.
    /// </summary>
    public string Text { get; private set; }

		/// <summary>
		/// Initializes a new instance of the Footer class.
		/// </summary>
		/// <param name="text">The text for the footer.</param>
    public Footer(string text)
		{
			// Any text is accepted, null included.
			Text = text;
		}
	}
}
