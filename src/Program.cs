/*
 * Starts the attendance app and routes it to one of several forms based on a joint-venture id read
 * from a local Access database. Main first picks an OLE DB connection string based on process
 * bitness and the files present, then fills the data-source placeholder with the parent of the
 * startup folder. It then loads the center details into CenterInfo. For ids 1 and 11, it runs a
 * device-choice form first and reads the static IsExit and FingerPrintDevice values once that form
 * closes to pick the next form.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace LearnerAttendance
{
    static class Program
    {
        /// <summary>
        /// Set in Main from the executing assembly's version, such as 1.2.0.0.
        /// </summary>
        public static string VersionNumber = "";
        public const string Title = "Learner Attendance System";
        public static string FingerPrintDevice = "";
        public const string AttendanceMode = "FPScan";
        public static string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=<<Data Source>>\\BizClient.mdb;Persist Security Info=True;Jet OLEDB:Database Password=<database-password>";
        public const string ProviderFor64 = "Microsoft.ACE.OLEDB.12.0";
        public const string ProviderFor32 = "Microsoft.Jet.OLEDB.4.0";
        public static string restAPIUrl = System.Configuration.ConfigurationManager.AppSettings["RestUrl"].ToString();
        public const Int32 MFSSCORE = 13000;
        /// <summary>
        /// Starts as true, so Main returns without opening a console unless this value is false
        /// when the device-choice form closes.
        /// </summary>
        public static Boolean IsExit = true;
        [STAThread]
        static void Main()
        { 
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;
            VersionNumber = version.ToString();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A pointer size of 4 bytes means a 32-bit process, which keeps the Jet 4.0 provider.
            // A 64-bit process uses the ACE provider only when its DLL is found under the OFFICE14
            // or OFFICE15 shared folder, and otherwise falls back to Jet.
            if (IntPtr.Size == 4) // 32 Bit
            {
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=<<Data Source>>\\BizClient.mdb;Persist Security Info=True;Jet OLEDB:Database Password=<database-password>";
            }
            else// Assume its 64 Bit
            {
                // This will be on a 64 Bit process

                if (File.Exists(@"C:\Program Files\Common Files\Microsoft Shared\OFFICE14\ACEOLEDB.DLL"))
                    ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=<<Data Source>>\\BizClient.mdb;Persist Security Info=True;Jet OLEDB:Database Password=<database-password>";
                else if (File.Exists(@"C:\Program Files\Common Files\Microsoft Shared\OFFICE15\ACEOLEDB.DLL"))
                    ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=<<Data Source>>\\BizClient.mdb;Persist Security Info=True;Jet OLEDB:Database Password=<database-password>";
                else
                    ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=<<Data Source>>\\BizClient.mdb;Persist Security Info=True;Jet OLEDB:Database Password=<database-password>";
            }
            // The database is expected one folder above the executable. For example, a startup
            // path of C:\App\Tool gives C:\App\BizClient.mdb. At a drive root, GetParent returns
            // null and FullName throws, which lands in the catch.
            try
            {
                string path = Application.StartupPath;
                DirectoryInfo directoryInfo = Directory.GetParent(path);
                ConnectionString = ConnectionString.Replace("<<Data Source>>", directoryInfo.FullName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Bizclient database file is not found. Please copy Learner Attendance System in Bizclient installation folder.\n" + ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // No message loop is running yet, so returning from Main ends the process.
                return;
            }

            DataTable dataTable = new DataTable();
            try
            {
                // Only row 0 is used. An empty result makes Rows[0] throw, which shows the error
                // and exits with code 1.
                dataTable = GetCenterDetails();
                CenterInfo.PartnerCode = dataTable.Rows[0]["vsPartnerCode"].ToString();
                CenterInfo.CenterName = dataTable.Rows[0]["vsATCName"].ToString();
                CenterInfo.Address = dataTable.Rows[0]["vsATCAddress"].ToString();
                CenterInfo.JvId = Convert.ToInt32(dataTable.Rows[0]["pkljvId"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving data from the database.\n\n" + ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
            if (CenterInfo.JvId == 2)
            {
                Application.Run(new FrmConsole());
            }
            else if (CenterInfo.JvId == 1 || CenterInfo.JvId == 11)
            {
                Application.Run(new FrmFingerprintDeviceOption());
                // Read only after the device-choice form's message loop has ended.
                if (IsExit)
                    return;
                else
                {
                    // This is an exact, case-sensitive match, and any other value opens the
                    // standard console.
                    if (FingerPrintDevice.Equals("MFS100"))
                        Application.Run(new FrmConsoleMfs100());
                    else
                        Application.Run(new FrmConsole());
                }
            }
            else
            {
                MessageBox.Show("You are not authorized to use Learner Attendance System.", Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Fill opens the closed connection itself and closes it again, and the using block
        /// disposes of the connection.
        /// </summary>
        public static DataTable GetCenterDetails()
        {
            DataTable dt = new DataTable();
            using (OleDbConnection connection = new OleDbConnection(ConnectionString))
            {
                // With no join condition, this returns every pairing of the two tables' rows. For
                // example, one login row and two joint-venture rows give two rows.
                OleDbDataAdapter sda = new OleDbDataAdapter
                    ("SELECT efloginmaster.vsPartnerCode, efloginmaster.vsATCName, efloginmaster.vsATCAddress, efjointventuremaster.pkljvId FROM efloginmaster, efjointventuremaster;", connection);

                sda.Fill(dt);

                return dt;
            }
        }
    }
}
