/*
 * Offers a choice between MFS100 and Other, with MFS100 preselected. Pressing OK copies the
 * selected text into Program.FingerPrintDevice and clears Program.IsExit before closing. Closing
 * the window any other way leaves both values untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LearnerAttendance
{
    public class FrmFingerprintDeviceOption : Form
    {
        internal ComboBox cmbDevice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 12, Width = 150 };
        internal Button btnOk = new Button { Text = "OK", Left = 170, Top = 11 };

        public FrmFingerprintDeviceOption()
        {
            Text = Program.Title;
            ClientSize = new Size(260, 45);
            cmbDevice.Items.AddRange(new object[] { "MFS100", "Other" });
            cmbDevice.SelectedIndex = 0;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { cmbDevice, btnOk });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Program.FingerPrintDevice = cmbDevice.Text;
            Program.IsExit = false;
            Close();
        }
    }
}
