using System;

namespace JALRAVIO.Dicom.Modify
{
    /// <summary>
    /// The program's clock: the system clock.
    /// </summary>
    public class SystemClock : IClock
    {
        /// <summary>
        /// Local time, so it follows the machine's time zone and daylight-saving changes; UtcNow
        /// does not.
        /// </summary>
        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
