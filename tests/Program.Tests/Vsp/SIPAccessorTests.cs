/*
 * Checks that a SIPAccessor given one executable path, with no pool service running, returns no
 * pool IDs.
 */
using System.Collections.Generic;
using JALRAVIO.VSP.Common;
using Xunit;

namespace Program.Tests.Vsp
{
    public class SIPAccessorTests
    {
        [Fact]
        public void AccessorWithoutAPoolServiceHasNoPools()
        {
            var accessor = new SIPAccessor(new List<string> { @"C:\Dalrilio\DalrilioLoader.exe" });

            Assert.Empty(accessor.GetAllPoolIds());
        }
    }
}
