/*
 * Base of the importer state machine: each operation throws ApplicationException unless a state
 * overrides it, and IsBusy defaults to false, so every state opts in only to the calls it allows.
 */
using System;
using JALRAVIO.VW.MediaImporter;

namespace JALRAVIO.MediaManager.MediaManager
{
    public class ImporterState
    {
        public virtual void Refresh(MediaImporterForm importer, string path, bool scanDicomDirOnly)
        {
            throw new ApplicationException("Unsupported method.");
        }

        public virtual void Import(MediaImporterForm importer, string instances, string studies, DicomServer dicomServer)
        {
            throw new ApplicationException("Unsupported method.");
        }

        public virtual void Cancel(MediaImporterForm importer)
        {
            throw new ApplicationException("Unsupported method.");
        }

        public virtual bool IsBusy
        {
            get { return false; }
        }
    }
}
