// Stand-in for Telerik UI for WinForms (RadForm), which is not served: a plain Windows Forms Form.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>The root element of a Telerik control; only keeps its settings.</summary>
    public class RootRadElement
    {
        /// <summary>Whether the element's shape is applied to the control (no effect here).</summary>
        public bool ApplyShapeToControl { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>A themed form; here a plain Form.</summary>
    public class RadForm : Form, ISupportInitialize
    {
        /// <summary>The form's root element.</summary>
        public RootRadElement RootElement { get; } = new RootRadElement();

        /// <summary>Starts initialization (no effect here).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (no effect here).</summary>
        public void EndInit()
        {
        }
    }
}
