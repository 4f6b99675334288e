using System;

namespace JALRAVIO.MediaManager.MediaManager
{
	/// <summary>
	/// Interface for presenter part of MVP
	/// </summary>
	interface IMediaExporterPresenter
	{
		/// <summary>
		/// Target
		/// </summary>
		string Target
		{
			// Write-only inputs: the presenter takes these values but never hands them back.
			set;
		}

		/// <summary>
		/// Export DICOM files
		/// </summary>
		bool ExportDicomFiles
		{
			set;
		}

		/// <summary>
		/// Export evidences
		/// </summary>
		bool ExportEvidences
		{
			set;
		}

		/// <summary>
		/// Active state
		/// </summary>
		bool IsBusy
		{
			// The only readable member, so callers learn whether an export is running only through
			// this.
			get;
		}

		void Browse();

		/// <summary>
		/// Export
		/// </summary>
		void Export();

		/// <summary>
		/// Stop
		/// </summary>
		void Stop();

        /// <summary>
        /// Initializes the staged.
        /// </summary>
        /// <param name="cleanupURL">The cleanup URL.</param>
		void InitializeStaged(String recipe, String cleanupURL, bool isJapan);

		/// <summary>
		/// Cleans up staged.
		/// </summary>
		void CleanUpStaged();
        }
}
