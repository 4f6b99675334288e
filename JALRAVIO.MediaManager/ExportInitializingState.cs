/*
 * State held while export initialization runs in the background; it reports busy and does not
 * allow cancellation.
 */
namespace JALRAVIO.MediaManager.MediaManager
{
    class ExportInitializingState : ExporterState
    {
        public override bool IsBusy
        {
            get { return true; }
        }

        public override bool SupportCancel
        {
            get { return false; }
        }
    }
}
