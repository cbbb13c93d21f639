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

        [Fact]
        public void CpkOfAShiftedProcessWithBothLimitsAndWithLslAlone()
        {
            // LSL 4, USL 16: centre 10, bin width 0.6; 15 values at 11.8 (level 3) and 15 at 9.4
            // (level -1) give a mean level of 1 and a level spread of 2, so XBAR 10.6 and SIG 1.2.
            List<double> data = new List<double>();
            for (int i = 0; i < 15; i++) { data.Add(11.8); data.Add(9.4); }

            SPCCPK both = new SPCCPK();
            both.InsertData(new List<double>(data));
            both.CalcCPK(true, true, 16, 4);
            // K = (10 - 10.6) / 6 = -0.1, CP = 12 / 7.2, Cpk = 0.9 * CP = 1.5.
            Assert.Equal(10.6, both.XBAR, 9);
            Assert.Equal(1.2, both.SIG, 9);
            Assert.Equal(12 / 7.2, both.CP, 9);
            Assert.Equal(1.5, both.CPK, 9);
            Assert.Equal("3 등급", both.CPKClass);

            // With the lower limit alone, Cpk = (10.6 - 4) / 3.6.
            SPCCPK lslOnly = new SPCCPK();
            lslOnly.InsertData(new List<double>(data));
            lslOnly.CalcCPK(false, true, 16, 4);
            Assert.Equal(6.6 / 3.6, lslOnly.CPK, 9);
            Assert.Equal("2 등급", lslOnly.CPKClass);
        }

        [Fact]
        public void MeanAboveTheUpperLimitGivesCpkZeroAndKeepsTheData()
        {
            // LSL 0, USL 20: 30 values at 30 lie past the last bin (22.5) and count in it, mean 22.
            List<double> data = new List<double>();
            for (int i = 0; i < 30; i++) data.Add(30);
            SPCCPK cpk = new SPCCPK();
            cpk.SetData(data, new List<object>());
            cpk.CalcCPK(true, true, 20, 0);

            Assert.Equal(22, cpk.XBAR, 9);
            Assert.Equal(0, cpk.CPK);
            Assert.Equal(30, cpk.HistoCnt[24]);
            // The caller's values are not replaced by the bin centre.
            Assert.Equal(30, data[0]);
            Assert.Equal(30, cpk.MAX);
        }
    }
}
