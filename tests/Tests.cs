/*
 * Runs the forms against a temporary folder holding one enrolled template (TC1/Learner/101) and an
 * attendance log. A RestApi server is started over that folder on a background thread. FINGERPRINT
 * points at a file that each scan rewrites first, which controls the captured bytes. The tests
 * share this static state and the Program settings.
 */
using System;
using System.IO;
using System.Threading;
using LearnerAttendance;
using Mono.Data.Sqlite;
using Xunit;

public class Tests
{
    static readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    static readonly string finger = Path.Combine(folder, "finger");
    static readonly string log = Path.Combine(folder, "attendance.log");

    static Tests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "TC1", "Learner"));
        // The enrolled template is 20 zero bytes, and each scan differs from it only in how many
        // leading bytes are set to 1.
        File.WriteAllBytes(Path.Combine(folder, "TC1", "Learner", "101"), new byte[20]);
        File.WriteAllText(log, "");
        Environment.SetEnvironmentVariable("FINGERPRINT", finger);
        CenterInfo.PartnerCode = "TC1";
        // Marked as a background thread so the server does not keep the test process alive.
        new Thread(() => RestApi.Run(Program.restAPIUrl, folder)) { IsBackground = true }.Start();
    }

    static string Scan(FrmConsole form, string id, int bytesChanged)
    {
        byte[] bytes = new byte[20];
        for (int i = 0; i < bytesChanged; i++) bytes[i] = 1;
        File.WriteAllBytes(finger, bytes);
        form.txtId.Text = id;
        form.btnScan.PerformClick();
        return form.lblStatus.Text;
    }

    [Fact]
    public void CenterDetailsAreReadFromTheDatabase()
    {
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "BizClient.mdb")))
        {
            connection.Open();
            new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/BizClient.sql")), connection).ExecuteNonQuery();
        }
        // Points the connection at the database just created. Renaming it to Missing below makes
        // the next lookup fail.
        Program.ConnectionString = Program.ConnectionString.Replace("<<Data Source>>", folder);
        var row = Program.GetCenterDetails().Rows[0];
        Assert.Equal("TC1001", row["vsPartnerCode"]);
        Assert.Equal(2, Convert.ToInt32(row["pkljvId"]));

        Program.ConnectionString = Program.ConnectionString.Replace("BizClient", "Missing");
        Assert.ThrowsAny<Exception>(() => Program.GetCenterDetails());
    }

    [Fact]
    public void DeviceOptionOkChoosesTheDeviceAndGoesOn()
    {
        Program.IsExit = true;
        FrmFingerprintDeviceOption form = new FrmFingerprintDeviceOption();
        form.Show();
        form.btnOk.PerformClick();
        Assert.Equal("MFS100", Program.FingerPrintDevice);
        Assert.False(Program.IsExit);
    }

    [Fact]
    public void ConsoleMarksAttendanceOnlyForTheEnrolledFinger()
    {
        FrmConsole form = new FrmConsole();
        form.Show();
        // A single space trims to empty, so only the prompt appears.
        Assert.Equal("Please enter the Learner ID.", Scan(form, " ", 0));
        // The log is shared between tests, so line counts are taken relative to this snapshot.
        string[] before = File.ReadAllLines(log);
        Assert.Equal("CheckIn marked for Learner 101. Beep: Verified", Scan(form, "101", 0));
        Assert.Equal("PartnerCode=TC1&PersonType=Learner&Id=101&Slot=CheckIn&Mode=FPScan", File.ReadAllLines(log)[before.Length]);
        Assert.Equal("Fingerprint is not verified. Beep: NotVerified", Scan(form, "101", 1));
        // No file exists for ID 102, so the GET fails with 404 and ends with the error sound.
        Assert.Contains("(404) Not Found. Beep: Error", Scan(form, "102", 0));
        // Only the one verified scan added a log line.
        Assert.Equal(before.Length + 1, File.ReadAllLines(log).Length);
    }

    [Fact]
    public void Mfs100ConsoleVerifiesAMatchScoreOfAtLeastTheThreshold()
    {
        FrmConsole form = new FrmConsoleMfs100();
        form.Show();
        int before = File.ReadAllLines(log).Length;
        // Seven changed bytes still reach the threshold and eight fall below it, which pins the
        // boundary of the Mfs100 score.
        Assert.Equal("CheckIn marked for Learner 101. Beep: Verified", Scan(form, "101", 7));
        Assert.Equal("Fingerprint is not verified. Beep: NotVerified", Scan(form, "101", 8));
        Assert.Equal(before + 1, File.ReadAllLines(log).Length);
    }
}
