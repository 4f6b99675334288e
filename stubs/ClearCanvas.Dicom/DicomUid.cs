// Part of the ClearCanvas DICOM stand-in: UID generation.
using System;
using System.Numerics;

namespace ClearCanvas.Dicom
{
    internal static class DicomUid
    {
        /// <summary>This library's implementation class UID (0002,0012), a fixed UUID-derived UID.</summary>
        internal const string ImplementationClassUid = "2.25.162597107894529091527491572449806203822";

        /// <summary>A new unique UID of the form 2.25.&lt;UUID as a decimal number&gt; (PS3.5 B.2).</summary>
        internal static string Generate()
        {
            var bytes = Guid.NewGuid().ToByteArray();
            Array.Resize(ref bytes, 17); // trailing zero byte keeps the number positive
            return "2.25." + new BigInteger(bytes);
        }
    }
}
