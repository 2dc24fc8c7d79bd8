/*
 * Shows a status colour and a lock toggle; SetStatus recolours the label, and load sets the
 * toggle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Beans.Controls
{
    public partial class ctrl_basePlugin : UserControl
    {
        public ctrl_basePlugin()
        {
            InitializeComponent();
        }
        public void SetStatus(Color c)
        {
            lbl_Status.BackColor = c;
            lbl_Status.Refresh();
        }

        public void load(bool LockService)
        {
            chk_LockServices.Checked = LockService;
            // The message box follows the toggle's state at load time.
            txt_LockMessage.Visible = chk_LockServices.Checked;
        }
    }
}
