using System;

namespace JALRAVIO.Dicom.Modify
{
    /// <summary>
    /// The time source of modifications (new series dates, anonymised dates, viewset ids).
    /// </summary>
    public interface IClock
    {
        /// <summary>
        /// Local time; used for anonymised dates, content time and viewset tick suffixes.
        /// </summary>
        DateTime Now { get; }

        DateTime UtcNow { get; }
    }
}
