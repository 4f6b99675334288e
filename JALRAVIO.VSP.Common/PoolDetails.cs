using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// Individual recordset containing properties for
    /// one specific pool ID corresponding to one single DalrilioLoader instance
    /// </summary>
    public class PoolInfo
    {
        /// <summary>
        /// Unset properties stay null. Status is a free-form string, and no fixed set of values is
        /// defined here.
        /// </summary>
        public string ItemUidString { get; set; }

        /// <summary>
        /// Pool ID - auto generated string id representing one DalrilioLoader process
        /// </summary>
        public string PoolId { get; set; }

        /// <summary>
        /// Pool Pipe name associated with the DalrilioLoader instance
        /// </summary>
        public string PoolPipe { get; set; }

        /// <summary>
        /// Error response if any error is encountered while processing individual items
        /// </summary>
        public JObject Error { get; set; }

        /// <summary>
        /// Study and series UIDs are plain strings; nothing here checks their format or that the
        /// series belongs to the study.
        /// </summary>
        public string StudyInstanceUid { get; set; }

        public string SeriesInstanceUid { get; set; }

        /// <summary>
        /// Status of the item inside DalrilioLoader
        /// </summary>
        public string Status { get; set; }
    };

    /// <summary>
    /// Collection of individual responses for every DalrilioLoader instance
    /// </summary>
    public class PoolDetails
    {
        /// <summary>
        /// Collection of PoolInfo represenative of each individual DalrilioLoader instance
        /// </summary>
        public List<PoolInfo> Data { get; set; }
    }
}
