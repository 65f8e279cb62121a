/*
 * Holds a header text, which is fixed at construction.
 */
namespace EvneZo {
    using System.Runtime.CompilerServices;

    public class Header {
        public Header(string text) {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}
