using System;
using JALRAVIO.IMAPIv2Wrapper;

namespace JALRAVIO.MediaManager.MediaManager
{
	
	class TargetInfo
	{
		private string _path;

		/// <summary>
		/// Gets or sets the free space in bytes on the specified target.
		/// </summary>
		/// <value>The free space.</value>
		public long FreeSpace { get; set; }


		/// <summary>
		/// Gets or sets the target path.
		/// </summary>
		/// <value>The target path.</value>
		public String Path
		{
			get { return _path; }
			set
			{
				_path = value;

				// Every assignment re-queries the drive, so setting the same path again refreshes
				// FreeSpace.
				FreeSpace = GetFreeSpace(_path);
			}
		}


        /// <summary>
        /// Returns 0 when the query fails, so 0 means either a full or an unreadable target.
        /// </summary>
        private static long GetFreeSpace(String path)
        {
            long freeSpace = 0;

            // An optical drive is queried through IMAPI only when IMAPI is available. Otherwise it
            // falls through to the ordinary disk query.
            if (Globals.IsCDRom(path) && ImapiUtil.IsImapiAvailable)
            {
                try
                {
                    freeSpace = ImapiUtil.GetFreeSpace(path);
                }
                catch (Exception ex)
                {
                    Globals.Log.Error("Failed to get free space on CD/DVD because IMAP is not installed.", ex);
                }
            }
            else
            {
                try
                {
                    freeSpace = Globals.GetDiskFreeSpace(path);
                }
                catch (Exception ex)
                {
                    string errorMsg = String.Format("Failed to get free space for target path \"{0}\".", path);
                    Globals.Log.Warn(errorMsg, ex);
                }
            }

            return freeSpace;
        }
	}
}
