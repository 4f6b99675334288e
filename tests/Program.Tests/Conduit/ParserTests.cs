using System;
using VI.Common;
using Xunit;

namespace Program.Tests.Conduit
{
    public class ParserTests
    {
        [Fact]
        public void ParseValueTakesNamesAndNumbersAndRejectsGarbage()
        {
            Assert.Equal(DayOfWeek.Monday, Parser.ParseValue<DayOfWeek>("Monday"));
            Assert.Equal(DayOfWeek.Tuesday, Parser.ParseValue<DayOfWeek>("2"));
            Assert.Null(Parser.ParseValue<DayOfWeek>("garbage"));
        }
    }
}
