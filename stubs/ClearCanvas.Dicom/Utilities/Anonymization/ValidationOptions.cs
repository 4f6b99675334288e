// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.ValidationOptions (ClearCanvas DICOM library), written from the project's callers.
using System;

namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    [Flags]
    public enum ValidationOptions : uint
    {
        /// <summary>The anonymiser refuses a patient ID or name that is empty or unchanged.</summary>
        Default = 0,

        RelaxAllChecks = 1
    }
}
