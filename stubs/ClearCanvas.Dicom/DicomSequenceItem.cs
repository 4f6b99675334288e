// Stand-in for ClearCanvas.Dicom.DicomSequenceItem (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom
{
    /// <summary>One item of a sequence attribute.</summary>
    public class DicomSequenceItem : DicomAttributeCollection
    {
        /// <summary>Where the item starts in the file it was last read from or written to (DICOMDIR record offsets).</summary>
        internal long Offset { get; set; }

        internal DicomSequenceItem CopyItem()
        {
            var copy = new DicomSequenceItem();
            CopyTo(copy);
            return copy;
        }
    }
}
