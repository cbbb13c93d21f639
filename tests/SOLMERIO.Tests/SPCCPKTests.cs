using System.Collections.Generic;
using SOLMERIO.Controller;
using Xunit;

namespace SOLMERIO.Tests
{
    public class SPCCPKTests
    {
        [Fact]
        public void XChartStatisticsOfASmallSample()
        {
            // LSL 0, USL 20: centre 10, bin width 1, bins start at -2.5; 9.5, 10.5 and 11.5 fall
            // into levels 0, 1 and 2, so the mean is 10 + 1 * 3 / 3 = 11.
            SPCCPK cpk = new SPCCPK();
            cpk.InsertData(new List<double> { 9.5, 10.5, 11.5 });
            cpk.CalcCPK(true, true, 20, 0);

            Assert.Equal(3, cpk.COUNT);
            Assert.Equal(10, cpk.CENTER);
            Assert.Equal(1, cpk.GAP);
            Assert.Equal(11, cpk.XBAR, 9);
            Assert.Equal(11.5, cpk.MAX);
            Assert.Equal(9.5, cpk.MIN);
            Assert.Equal(2, cpk.R);
            // Under 30 values the spread is fixed at 0.1 and Cpk at 0 (grade 7).
            Assert.Equal(0.1, cpk.SIG);
            Assert.Equal(0, cpk.CPK);
            Assert.Equal("7 등급", cpk.CPKClass);
            Assert.Equal(10.9, cpk.SIGRangeBegin[0], 9);
            Assert.Equal(11.1, cpk.SIGRangeEnd[0], 9);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { cpk.HistoCnt[12], cpk.HistoCnt[13], cpk.HistoCnt[14] });
        }
    }
}
