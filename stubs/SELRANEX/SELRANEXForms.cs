// Stand-in for the SELRANEX client framework's classes that the client program hands to a module:
// the MDI child form base, the signed-in user and the user's language.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SELRANEX
{
    public class SELRANEXChildForm : Form
    {
        // The client program calls this on its open windows, e.g. when the user's language changes.
        public virtual void RefreshChild(string[] param)
        {
        }
    }

    public class SELRANEXUser
    {
        public string UserID;
        // The user's functions: FUNCTIONID, moduleid, module_name, function_name, function_filename.
        public DataTable ModuleFunction = new DataTable();
    }

    public class SELRANEXLanguage
    {
        // Text -> the same text in the user's language, as the client program gives them.
        public Dictionary<string, string> Translations = new Dictionary<string, string>();
        // Translated text -> its original, so that a later language is looked up from the original.
        private readonly Dictionary<string, string> originals = new Dictionary<string, string>();

        public string Transmit(string text, int moduleId)
        {
            string original, translated;
            if (text == null || !originals.TryGetValue(text, out original))
                original = text;
            if (original == null || !Translations.TryGetValue(original, out translated))
                return original;
            originals[translated] = original;
            return translated;
        }

        public void Transmit(Control control, int moduleId)
        {
            control.Text = Transmit(control.Text, moduleId);
            foreach (Control child in control.Controls)
                Transmit(child, moduleId);
        }
    }
}
