namespace JALRAVIO.Common
{
    /// <summary>
    /// One file to copy during an export: from Source to Destination.
    /// </summary>
    public class RetrieveFileInfo
    {
        public string Source { get; }
        public string Destination { get; }

        public RetrieveFileInfo(string source, string destination, bool isDicom, long size, string studyInstanceUid)
        {
            Source = source;
            Destination = destination;
        }
    }
}
