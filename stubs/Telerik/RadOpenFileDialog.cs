// Stand-in for Telerik UI for WinForms (RadOpenFileDialog), which is not served: hands on to OpenFileDialog.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>An open-file dialog; shows a Windows Forms OpenFileDialog with the same settings.</summary>
    public class RadOpenFileDialog
    {
        /// <summary>Whether several files may be chosen.</summary>
        public bool MultiSelect { get; set; }

        /// <summary>The file type filter ("Name (*.x)|*.x").</summary>
        public string Filter { get; set; } = "";

        /// <summary>The folder the dialog starts in.</summary>
        public string InitialDirectory { get; set; } = "";

        /// <summary>The chosen file.</summary>
        public string FileName { get; set; } = "";

        /// <summary>Shows the dialog; on OK, FileName holds the chosen file.</summary>
        public DialogResult ShowDialog()
        {
            using (var dialog = new OpenFileDialog { Multiselect = MultiSelect, Filter = Filter, InitialDirectory = InitialDirectory, FileName = FileName })
            {
                DialogResult result = dialog.ShowDialog();
                FileName = dialog.FileName;
                return result;
            }
        }
    }
}
