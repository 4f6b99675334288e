/*
 * Exposes media import, export, report saving, skin selection and staged export to COM clients,
 * with every argument passed as a string.
 */
using System;
using System.Runtime.InteropServices;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// The fixed GUID identifies this interface to COM, and the dual type lets clients call it
    /// through IDispatch or through the vtable.
    /// </summary>
    [GuidAttribute("95BC79FC-C3DA-41AB-B0AA-AA1654D0C4AC"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual), ComVisibleAttribute(true)]
    public interface IMediaManager
    {
        void ImportMedia(String importInfo);
        void ExportMedia(String exportInfo);
        void SaveReport(
            String serverIp,
            String studyUid,
            String patientName,
            String institutionName,
            String patientId,
            String modality,
            String scanDate,
            String scanTime,
            String reportDate,
            String stduyDescription,
            String patientDob,
            String examType,
            String reportPages);
        void SetSkin(String skinName);
        void ExportStagedMedia(String recipe, String cleanupURL, String launchParams);
    }
}
