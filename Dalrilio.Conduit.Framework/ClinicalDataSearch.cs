using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
 
namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// A generalized search which should prompt the host to perform a general search, using the provided key/values as the search keys.
    /// The commonly searched for keyNames are:
    /// PatientID/
    /// studyInstanceUids/
    /// sourceApplicationEntityTitle/
    /// accessionNumber
    /// </summary>
    [Serializable]
    [DataContract]
    public class SearchClinicalData : IClinicalData, ISerializable
    {
        private Dictionary<string, string> _searchDetails;
 
        public SearchClinicalData()
        {
            _searchDetails = new Dictionary<string, string>();
        }
 
        public void AddSearchParameter(string key, string value)
        {
            // ExplicitClinicalData serializes its studies under the same member name, so a search
            // key with this name would collide with it.
            if (key == "studies")
                throw new Exception("'studies' is a reserved key-name, and can not be added");
 
            // A repeated key overwrites the earlier value instead of throwing. A null key throws
            // from the dictionary.
            _searchDetails[key] = value;
        }
 
        #region Serialization
        /// <summary>
        /// Each search parameter becomes its own top-level serialized member named by its key. An
        /// empty search writes nothing.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var kv in _searchDetails)
            {
                info.AddValue(kv.Key, kv.Value);
            }
        }
        #endregion
    }
}
