namespace JALRAVIO.MediaManager.MediaManager
{
	/// <summary>
	/// Interface for view part of MVP
	/// </summary>
	public interface IMediaExporterView
    {
        /// <summary>
        /// Target path
        /// </summary>
        string Target
        {
            // Both get and set, so the presenter can read back a path the user typed or browsed
            // to.
            get;
            set;
        }

        /// <summary>
        /// Available space on target
        /// </summary>
        string AvailableSapceOnTarget
        {
            // Sizes arrive as preformatted text, so the view does no unit conversion.
            set;
        }

        /// <summary>
        /// Estimated size which be consumed on target
        /// </summary>
        string EstimatedSizeOnMedia
        {
            set;
        }

        /// <summary>
        /// Enable button of "Browse"
        /// </summary>
        bool EnableBrowse
        {
            set;
        }

        /// <summary>
        /// Enable button of "Export"
        /// </summary>
        bool EnableExport
        {
            set;
        }

        /// <summary>
        /// Enable button of "Stop."
        /// </summary>
        bool EnableStop
        {
            set;
        }

        /// <summary>
        /// Text indicates status
        /// </summary>
        string Status
        {
            set;
        }

        /// <summary>
        /// Percentage.
        /// </summary>
        double Percentage
        {
            // Also readable, unlike the other outputs, so the current progress can be read back.
            set;
            get;
        }


    }
}
