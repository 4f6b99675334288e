using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
 
 
namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// Top-level container for any number of ClinicalApplications
    /// </summary>
    [DataContract]
    public class ClinicalContext
    {
        /// <summary>
        /// Callers fill this list in place. The private setter keeps it from being replaced outside
        /// this class.
        /// </summary>
        [DataMember(Name = "applications")]
        public List<ClinicalApplication> Applications { get; private set; }
 
        public ClinicalContext()
        {
            Applications = new List<ClinicalApplication>();
        }
    }
 
    /// <summary>
    /// The host will search all ClinicalApplications to determine its interests
    /// </summary>
    [DataContract]
    public class ClinicalApplication
    {
        [DataMember(Name = "applicationId")]
        public string ApplicationId { get; set; }
 
        [DataMember(Name = "clinicalData")]
        public IClinicalData ClinicalData { get; set; }
 
        public ClinicalApplication()
        {
            // Stays null until the host-facing id is assigned.
            ApplicationId = null;
        }
    }
}
