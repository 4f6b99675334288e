/*
 * Busy importer state held while a StoreScuImp sends instances; Cancel forwards to that
 * StoreScuImp, while Refresh and Import fall through to the base class and throw.
 */
using JALRAVIO.VW.MediaImporter;

namespace JALRAVIO.MediaManager.MediaManager
{
    internal class ImporterImportingState : ImporterState
    {
        private StoreScuImp _storeScu;

        public ImporterImportingState(StoreScuImp storeScu)
        {
            _storeScu = storeScu;
        }

        public override bool IsBusy
        {
            get { return true; }
        }

        public override void Cancel(MediaImporterForm importer)
        {
            _storeScu.Cancel();
        }
    }
}
