/*
 * Plain data holder for one stored DICOM instance: a reference id plus four UID strings, none of
 * them checked or parsed here.
 */
using System.Xml.Serialization;


namespace JALRAVIO.VW.MediaImporter
{
    public class StorageInstanceInfo
    {
        public string ReferenceId
        {
            get;
            set;
        }

        public string SopClassUid
        {
            get;
            set;
        }

        public string TransferSyntexUid
        {
            get;
            set;
        }

        public string SopInstanceUid
        {
            get;
            set;
        }

        public string StudyInstanceUid
        {
            get;
            set;
        }
    }
}
