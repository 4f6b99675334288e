/*
 * Busy importer state held while a DicomDirParser scans a directory; Cancel stops that parser,
 * while Refresh and Import fall through to the base class and throw.
 */
using JALRAVIO.VW.MediaImporter;

namespace JALRAVIO.MediaManager.MediaManager
{
    internal class ImporterRefreshingState : ImporterState
    {
        public DicomDirParser _dicomDirParser;

        public ImporterRefreshingState(DicomDirParser dicomDirParser)
        {
            _dicomDirParser = dicomDirParser;
        }

        public override bool IsBusy
        {
            get { return true; }
        }

        public override void Cancel(MediaImporterForm importer)
        {
            _dicomDirParser.Cancel();
        }
    }
}
