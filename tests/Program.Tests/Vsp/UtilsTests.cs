using JALRAVIO.VSP.Common;
using VspServiceStandIn;
using Xunit;

namespace Program.Tests.Vsp
{
    public class UtilsTests
    {
        [Fact]
        public void DataServiceUrlComesFromTheManagementServiceNamedByTheLocalServiceInfo()
        {
            using (var service = new VspService(8710))
            {
                service.Start();

                Assert.Equal(service.BaseUrl + "/data", Utils.GetDataServiceUrl());
            }
        }
    }
}
