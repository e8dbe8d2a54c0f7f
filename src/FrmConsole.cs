/*
 * Marks attendance for a person by checking a live fingerprint against an enrolled template
 * fetched from a REST API. On Scan, the person type, slot and trimmed ID build a GET URL. The
 * Base64 reply is decoded into the enrolled template. The virtual capture and verify hooks then
 * decide whether to POST an attendance record. Every outcome, including any exception, ends in the
 * status label and one system sound, chosen by the Beeps value.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Media;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace LearnerAttendance
{
    public class FrmConsole : Form
    {
        internal ComboBox cmbPersonType = DropDown(typeof(PersonType), 50);
        internal ComboBox cmbSlot = DropDown(typeof(Slots), 80);
        internal TextBox txtId = new TextBox { Left = 12, Top = 110, Width = 150 };
        internal Button btnScan = new Button { Text = "Scan", Left = 170, Top = 109 };
        internal Label lblStatus = new Label { Left = 12, Top = 140, Width = 460, Height = 40 };
        FingerprintScanner scanner = new FingerprintScanner();

        public FrmConsole()
        {
            Text = Program.Title + " " + Program.VersionNumber;
            ClientSize = new Size(480, 180);
            Controls.Add(new Label { Left = 12, Top = 10, Width = 460, Height = 35, Text = CenterInfo.PartnerCode + " - " + CenterInfo.CenterName + "\n" + CenterInfo.Address });
            Controls.AddRange(new Control[] { cmbPersonType, cmbSlot, txtId, btnScan, lblStatus });
            btnScan.Click += btnScan_Click;
        }

        /// <summary>
        /// Fills the list with the enum's names in declaration order and selects the first, so the
        /// combo's Text is never empty. DropDownList also blocks typed values.
        /// </summary>
        static ComboBox DropDown(Type type, int top)
        {
            ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = top, Width = 150 };
            comboBox.Items.AddRange(Enum.GetNames(type));
            comboBox.SelectedIndex = 0;
            return comboBox;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            string id = txtId.Text.Trim();
            // Because of the Trim, a whitespace-only ID such as " " takes this branch and no
            // request is sent.
            if (id == "")
            {
                lblStatus.Text = "Please enter the " + cmbPersonType.Text + " ID.";
                return;
            }
            lblStatus.Text = ScanStatus.Started.ToString();
            // The rest of the handler blocks the UI thread on network and capture, so the label is
            // repainted now or "Started" would never be seen.
            lblStatus.Refresh();
            // Starts as Error so that any exception thrown below leaves the error sound selected.
            Beeps beep = Beeps.Error;
            try
            {
                // For PartnerCode "TC1", type Learner and ID 101, this requests restAPIUrl +
                // "TC1/Learner/101". An HTTP error or a non-Base64 body throws into the catch
                // below.
                byte[] enrolled = Convert.FromBase64String(Send(HttpVerb.GET, Program.restAPIUrl + CenterInfo.PartnerCode + "/" + cmbPersonType.Text + "/" + id, null));
                if (VerifyFinger(enrolled, CaptureFinger()))
                {
                    // Posted only after a successful match. The server's reply is discarded.
                    Send(HttpVerb.POST, Program.restAPIUrl + "attendance", new NameValueCollection { { "PartnerCode", CenterInfo.PartnerCode }, { "PersonType", cmbPersonType.Text }, { "Id", id }, { "Slot", cmbSlot.Text }, { "Mode", Program.AttendanceMode } });
                    beep = Beeps.Verified;
                    lblStatus.Text = cmbSlot.Text + " marked for " + cmbPersonType.Text + " " + id + ".";
                }
                else
                {
                    beep = Beeps.NotVerified;
                    lblStatus.Text = "Fingerprint is not verified.";
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
            // The cast value indexes a three-element array, so it must be 0, 1 or 2. The sound
            // plays on every path, after the try/catch.
            new[] { SystemSounds.Asterisk, SystemSounds.Exclamation, SystemSounds.Hand }[(int)beep].Play();
            // Appended rather than assigned, so an exception message also ends with " Beep:
            // Error".
            lblStatus.Text += " Beep: " + beep;
        }

        /// <summary>
        /// A GET returns the downloaded body. Any other verb sends the form as URL-encoded fields
        /// under that verb's name and decodes the reply as UTF-8, so form may be null only for GET.
        /// </summary>
        static string Send(HttpVerb verb, string url, NameValueCollection form)
        {
            using (WebClient client = new WebClient())
                return verb == HttpVerb.GET ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, verb.ToString(), form));
        }

        protected virtual byte[] CaptureFinger() { return scanner.Capture(); }

        protected virtual bool VerifyFinger(byte[] enrolled, byte[] captured) { return scanner.Verify(enrolled, captured); }
    }
}
