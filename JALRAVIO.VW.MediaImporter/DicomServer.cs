/*
 * Plain holder of three string settings for a DICOM server, Aet, Host and Port, with the port kept
 * as text.
 */
using System.Xml.Serialization;

namespace JALRAVIO.VW.MediaImporter
{
    public class DicomServer
    {
        public string Aet
        {
            get;
            set;            
        }

        public string Host
        {
            get;
            set;
        }

        public string Port
        {
            get;
            set;
        }
    }
}
