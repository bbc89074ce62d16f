// Stand-in for CKEditor.NET (CKEditorControl), which no registry here serves: a plain multi-line
// text box whose Text round-trips through a post, instead of the rich-text editor.
using System.Web.UI.WebControls;

namespace CKEditor.NET
{
    public class CKEditorControl : TextBox
    {
        public CKEditorControl()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}
