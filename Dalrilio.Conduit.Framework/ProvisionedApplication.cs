/*
 * A plain public-field holder for an application's name and display text, plus a list of studies,
 * each giving a study UID and its series UIDs.
 */
using System.Collections.Generic;
 
namespace Dalrilio.Conduit.Framework
{
    public class ProvisionedApplication
    {
        public string applicationName;
        public string applicationLocalizedDisplayText;
        public List<Study> studies;
 
        public ProvisionedApplication()
        {
        }
 
        public class Study
        {
            public string studyInstanceUid;
            public List<string> seriesInstanceUids;
            public Study() { }
        }
    }
}
