// Stand-in for AjaxControlToolkit's MaskedEditExtender (no registry here serves AjaxControlToolkit).
// It carries the members the markup sets and hands the mask to its target text box as a
// placeholder and maximum length; the toolkit's client-side keystroke masking is not rebuilt.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public enum MaskedEditType
    {
        None,
        Date,
        Number,
        Time,
        DateTime
    }

    public class MaskedEditExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Mask { get; set; }

        public MaskedEditType MaskType { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = NamingContainer.FindControl(TargetControlID ?? "") as TextBox;
            if (target != null && !string.IsNullOrEmpty(Mask))
            {
                target.Attributes["placeholder"] = Mask;
                target.MaxLength = Mask.Length;
            }
        }
    }
}
