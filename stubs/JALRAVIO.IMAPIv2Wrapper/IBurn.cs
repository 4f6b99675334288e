// Stand-in for the IMAPI2 disc burner wrapper: burning needs the Windows IMAPI2 COM server and a recorder, neither is here.
using System;
using JALRAVIO.IMAPIv2Wrapper;

namespace IMAPIv2
{
    public class IBurn
    {
        public void BurnDirectory(IMAPI2.Interop.IDiscRecorder2 recorder, string clientName, string volumeName, string sourceDir,
            IMAPI2.Interop.DiscFormat2Data_EventsHandler progress)
        {
            throw new NotSupportedException(ImapiUtil.ErrorDescription);
        }
    }
}
