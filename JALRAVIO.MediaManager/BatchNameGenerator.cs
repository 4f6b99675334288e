#region Using Directives


#endregion

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// Batch name generator
    /// </summary>
    class BatchNameGenerator
    {
        #region Private Members
        /// <summary>
        /// This string is the prefix for the name.
        /// </summary>
        private string _prefix;

        private int _index = 1;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize a new instance of the BatchNameGenerator class.
        /// </summary>
        /// <param name="prefix">The prefix for the name.</param>
        public BatchNameGenerator(string prefix)
        {
            _prefix = prefix;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Generate a name.
        /// </summary>
        /// <returns>The name.</returns>
        public string Generate()
        {
            // D5 pads the index to at least five digits, so prefix "IMG" with index 7 gives
            // "IMG00007"; past 99999 the number grows to six digits. The post-increment returns
            // the current index, so the first name ends in 00001.
            return string.Format("{0}{1:D5}", _prefix, _index++);
        }

        public void Reset()
        {
            // Numbering restarts at 1, so names issued after a reset repeat earlier ones.
            _index = 1;
        }
        #endregion
    }
}
