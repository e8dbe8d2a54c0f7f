// Stand-ins for the fingerprint scanners, which are devices: the finger on the sensor is the file named by FINGERPRINT.
using System;
using System.IO;
using System.Linq;

namespace LearnerAttendance
{
    public class FingerprintScanner
    {
        public byte[] Capture() { return File.ReadAllBytes(Environment.GetEnvironmentVariable("FINGERPRINT")); }

        public bool Verify(byte[] enrolled, byte[] captured) { return enrolled.SequenceEqual(captured); }
    }

    public class Mfs100 : FingerprintScanner
    {
        public int MatchScore(byte[] enrolled, byte[] captured)
        {
            int equal = Enumerable.Range(0, Math.Min(enrolled.Length, captured.Length)).Count(i => enrolled[i] == captured[i]);
            return (int)(equal * 20000L / Math.Max(1, Math.Max(enrolled.Length, captured.Length)));
        }
    }
}
