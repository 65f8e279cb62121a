// Stand-in for the maker's spell-check component BEHSpellCheck: checks Text word by word against
// the Hunspell en_US dictionary (WeCantSpell.Hunspell over Debian's hunspell-en-us) and offers each
// misspelt word's suggestions in a small dialog: change it, ignore it, or cancel (Text as it was).
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeCantSpell.Hunspell;

namespace BEHSpellCheck
{
    public class SpellCheckClass
    {
        public static string DictionaryPath = "/usr/share/hunspell/en_US.dic";
        private readonly WordList words;

        public SpellCheckClass()
        {
            try
            {
                if (File.Exists(DictionaryPath)) words = WordList.CreateFromFiles(DictionaryPath, Path.ChangeExtension(DictionaryPath, ".aff"));
            }
            catch (Exception) { words = null; }
        }

        /// <summary>False when no dictionary could be loaded.</summary>
        public bool Enabled => words != null;

        public string Text { get; set; }

        public void SpellCheck()
        {
            if (words == null || string.IsNullOrEmpty(Text)) return;
            string original = Text, text = Text;
            var pattern = new Regex(@"[A-Za-z]+('[A-Za-z]+)?");
            int at = 0;
            for (Match m; (m = pattern.Match(text, at)).Success; )
            {
                at = m.Index + m.Length;
                if (words.Check(m.Value)) continue;
                using (var dialog = new frmSpellCheck(m.Value, words.Suggest(m.Value).ToArray()))
                {
                    dialog.ShowDialog();
                    if (dialog.Answer == null) { Text = original; return; }
                    text = text.Substring(0, m.Index) + dialog.Answer + text.Substring(at);
                    at = m.Index + dialog.Answer.Length;
                }
            }
            Text = text;
        }
    }

    /// <summary>One misspelt word: Change (to the text in the box), Ignore, or Cancel (Answer null).</summary>
    internal class frmSpellCheck : Form
    {
        public string Answer;

        public frmSpellCheck(string word, string[] suggestions)
        {
            Text = "Spell Check";
            ClientSize = new Size(360, 200);
            StartPosition = FormStartPosition.CenterScreen;
            var txtChangeTo = new TextBox { Name = "txtChangeTo", Location = new Point(8, 28), Width = 250, Text = suggestions.FirstOrDefault() ?? word };
            var lstSuggestions = new ListBox { Name = "lstSuggestions", Location = new Point(8, 56), Size = new Size(250, 130) };
            lstSuggestions.Items.AddRange(suggestions);
            lstSuggestions.SelectedIndexChanged += (s, e) => { if (lstSuggestions.SelectedItem != null) txtChangeTo.Text = lstSuggestions.SelectedItem.ToString(); };
            var btnChange = new Button { Name = "btnChange", Text = "&Change", Location = new Point(270, 26) };
            var btnIgnore = new Button { Name = "btnIgnore", Text = "&Ignore", Location = new Point(270, 56) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(270, 86) };
            btnChange.Click += (s, e) => { Answer = txtChangeTo.Text; Close(); };
            btnIgnore.Click += (s, e) => { Answer = word; Close(); };
            btnCancel.Click += (s, e) => { Answer = null; Close(); };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { new Label { Name = "lblWord", Text = "Not in dictionary: " + word, Location = new Point(8, 6), AutoSize = true }, txtChangeTo, lstSuggestions, btnChange, btnIgnore, btnCancel });
        }
    }
}
