/*
 * Maps a section name to the IInstance type that handles it. Matching is exact and case-sensitive,
 * "Snapshot" and "Batch" share one type, and null, empty or unknown names throw ArgumentException.
 */
using System;

namespace JALRAVIO.MediaManager.MediaManager
{
    internal static class InstanceFactory
    {
        public static IInstance Create(string name, BatchNameGenerator generator, bool dicomDirFormat)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name must be specified.", "name");

            switch (name)
            {
                case "Series":
                    return new DcmInstance(generator, dicomDirFormat);
                case "Snapshot":
                case "Batch":
                    return new DcmEvidenceInstance(generator, dicomDirFormat);
                // This type takes neither the generator nor the DICOMDIR flag.
                case "NonDicoms":
                    return new NonDicomInstance();
                default:
                    throw new ArgumentException("Unsupported instance name:" + name, "name");
            }
        }
    }
}
