/*
 * Keeps the base fetch-and-post flow but captures with the Mfs100 device, and counts a finger as
 * verified when its match score is at least Program.MFSSCORE.
 */
namespace LearnerAttendance
{
    public class FrmConsoleMfs100 : FrmConsole
    {
        Mfs100 mfs100 = new Mfs100();

        public FrmConsoleMfs100()
        {
            Text += " - MFS100";
        }

        protected override byte[] CaptureFinger() { return mfs100.Capture(); }

        protected override bool VerifyFinger(byte[] enrolled, byte[] captured) { return mfs100.MatchScore(enrolled, captured) >= Program.MFSSCORE; }
    }
}
