using System;
using System.Runtime.InteropServices;

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
    /// <summary>
    /// The fixed GUID is the interface ID that registered COM clients bind to, so changing it
    /// breaks them. Because the interface is dual, scripts call through IDispatch while early-bound
    /// clients use vtable slots in declaration order. Reordering or inserting members shifts those
    /// slots.
    /// </summary>
    [Guid("884853CD-3F12-49FB-9BFA-EC270F1A2393")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAnonymizationOptions
    {
        /// <summary>
        /// Edits specified profile for specified node
        /// </summary>
        /// <param name="profile">Profile in JSON format</param>
        /// <param name="profileName">Name of profile to get</param>
        /// <param name="oldValues">
        /// Old values for the properties. 
        /// Current value of a property is checked against the value in this param.
        /// If they are the same, then new value is set for the property. Otherwise, the
        /// property will not be edited and retain its local values.
        /// </param>
        /// <param name="vimsHostName">Hostname for VIMS server</param>
        /// <param name="port">http port for VIMS server</param>
        /// <param name="protocol">http or https</param>
        /// <returns>Status</returns>
        string EditProfileByName(string protocol, string vimsHostName, int port, string profileName, string profile, string oldValues);

        /// <summary>
        /// Get anonymization profile by name.
        /// </summary>
        /// <param name="profileName">Name of the profile to be retrieved</param>
        /// <param name="oldValues">
        /// Old values for the properties. 
        /// Current value of a property is checked against the value in this param.
        /// If they are the same, then new value is set for the property. Otherwise, the
        /// property will not be edited and retain its local values.
        /// </param>
        /// <param name="vimsHostName">Hostname for VIMS server</param>
        /// <param name="port">http port for VIMS server</param>
        /// <param name="protocol">http or https</param>
        /// <param name="applyOldValueToDefault">If the value is true, the passed in oldValues 
        /// is applied to the default profile rather than the profile returned</param>
        /// <returns>Anonymization profile in JSON format</returns>
        string GetProfileByName(string protocol, string vimsHostName, int port,
                    string profileName, string oldValues, bool applyOldValueToDefault);

        /// <summary>
        /// This is the last vtable slot. Adding new members after it leaves the existing slot
        /// positions unchanged for compiled clients.
        /// </summary>
        string EditProfile(string value);
    }
}
