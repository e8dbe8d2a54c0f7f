/*
 * Holds process-wide center details in static fields and declares small enums for HTTP methods,
 * person kinds, scan states, attendance slots and beep outcomes.
 */
using System;
using System.Windows.Forms;
namespace LearnerAttendance
{
    public static class CenterInfo
    {
        /// <summary>
        /// These fields start as null, and JvId as 0, until some code assigns them.
        /// </summary>
        public static String CenterName;
        public static String PartnerCode;
        public static String Address;
        public static int JvId;
    }
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
    public enum PersonType
    {
        Learner,
        Employee
    }

    public enum ScanStatus
    {
        Started,
        Stopped,
        Running,
        Opened,
        Closed,
        Nothing
    }

    public enum Slots
    {
        CheckIn,
        CheckOut
    }

    public enum Beeps
    {
        Verified,
        NotVerified,
        Error
    }
}
