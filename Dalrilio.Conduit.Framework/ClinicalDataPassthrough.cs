/*
 * Holds string key/value pairs and writes them out through custom serialization. AddPassthrough
 * stores or replaces a pair, and GetObjectData emits one SerializationInfo entry for each stored
 * key, under that key's name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
 
namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// A set of key/values which are passed through to the host as provided.
    /// </summary>
 
    [Serializable]
    [DataContract]
    public class PassthroughClinicalData : IClinicalData, ISerializable
    {
        private Dictionary<string, string> _passthroughValues;
 
        public PassthroughClinicalData()
        {
            _passthroughValues = new Dictionary<string, string>();
        }
 
        public void AddPassthrough(string key, string value)
        {
            // Indexer assignment means a repeated key overwrites the earlier value instead of
            // throwing.
            _passthroughValues[key] = value;
        }
 
        #region Serialization
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var kv in _passthroughValues)
            {
                info.AddValue(kv.Key, kv.Value);
            }
        }
        #endregion
    }
}
