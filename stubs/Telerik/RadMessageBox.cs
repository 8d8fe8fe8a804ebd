// Stand-in for Telerik UI for WinForms (RadMessageBox), which is not served: hands on to MessageBox.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>The icon of a RadMessageBox.</summary>
    public enum RadMessageIcon
    {
        /// <summary>No icon.</summary>
        None,
        /// <summary>Information.</summary>
        Info,
        /// <summary>Question.</summary>
        Question,
        /// <summary>Exclamation.</summary>
        Exclamation,
        /// <summary>Error.</summary>
        Error
    }

    /// <summary>A themed message box; shows a Windows Forms MessageBox.</summary>
    public static class RadMessageBox
    {
        /// <summary>Shows the box with the matching MessageBoxIcon and returns the user's answer.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            MessageBoxIcon boxIcon = icon switch
            {
                RadMessageIcon.Info => MessageBoxIcon.Information,
                RadMessageIcon.Question => MessageBoxIcon.Question,
                RadMessageIcon.Exclamation => MessageBoxIcon.Exclamation,
                RadMessageIcon.Error => MessageBoxIcon.Error,
                _ => MessageBoxIcon.None
            };
            return MessageBox.Show(owner, text, caption, buttons, boxIcon);
        }
    }
}
