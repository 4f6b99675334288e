// Stand-in for ClearCanvas.Dicom.Network.Scu.StorageInstance (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom.Network.Scu
{
    /// <summary>A file to be sent by C-STORE. LoadFile reads it once and then gives the same DicomFile, the one that is sent.</summary>
    public class StorageInstance
    {
        private DicomFile _file;

        public StorageInstance(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }

        public DicomFile LoadFile()
        {
            if (_file == null)
            {
                _file = new DicomFile(Filename);
                _file.Load();
            }

            return _file;
        }
    }
}
