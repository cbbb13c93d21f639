using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLMERIO.Controller
{
    /// <summary>
    /// SPC Cpk 계산 처리
    /// </summary>
    public class SPCCPK
    {
        const double MaxCpkValue = 3;   // 최대 Cpk 값
        const double MinCalcCount = 30; // 최소 계산 데이터 수

        #region property

        /// <summary>
        /// USL 규격사용 여부
        /// </summary>
        public bool IsUSL { get; set; }
        /// <summary>
        /// LSL 규격사용 여부
        /// </summary>
        public bool IsLSL { get; set; }

        /// <summary>
        /// USL 규격상한
        /// </summary>
        public double USL { get; set; }
        /// <summary>
        /// LSL 규격하한
        /// </summary>
        public double LSL { get; set; }

        /// <summary>
        /// 최대값
        /// </summary>
        public double MAX => ListData.Max();
        /// <summary>
        /// 최소값
        /// </summary>
        public double MIN => ListData.Min();
        /// <summary>
        /// R 관리도 (MAX-MIN)
        /// </summary>
        public double R => MAX - MIN;

        /// <summary>
        /// 샘플링 수
        /// </summary>
        public int Sample { get; set; }

        /// <summary>
        /// 데이터 수 (ListData)
        /// </summary>
        public int COUNT => ListData.Count;
        /// <summary>
        /// 규격중심값
        /// </summary>
        public double CENTER { get; set; }
        /// <summary>
        /// X 평균값
        /// </summary>
        public double XBAR { get; set; }
        /// <summary>
        /// Cp
        /// </summary>
        public double CP { get; set; }
        /// <summary>
        /// Cpk 치우침 정도 (규격을 벗어난 정도) / (0:없다(정상) / 1:크다(공정을 오른쪽으로 이동 필요) / -1:작다(공정을 왼쪽으로 이동 필요)
        /// </summary>
        public double K { get; set; }
        /// <summary>
        /// Cpk (최대 3)
        /// </summary>
        public double CPK { get; set; }
        /// <summary>
        /// Cpk 등급 (1~7등급 있음)
        /// </summary>
        public string CPKClass { get; set; }
        /// <summary>
        /// SIGMA (표준편차) / 모집단 수로 계산
        /// </summary>
        public double SIG { get; set; }
        /// <summary>
        /// USL 관리도
        /// </summary>
        public double USL_SIG { get; set; }
        /// <summary>
        /// LSL 관리도
        /// </summary>
        public double LSL_SIG { get; set; }
        /// <summary>
        /// 계산된 전체 PPM  (USL + LSL)
        /// </summary>
        public double PartsAll { get; set; }
        /// <summary>
        /// USL 위반 Parts 수 (PPM)
        /// </summary>
        public double PartsUSL { get; set; }
        /// <summary>
        /// LSL 위반 Parts 수 (PPM)
        /// </summary>
        public double PartsLSL { get; set; }
        /// <summary>
        /// 기준위반 시그마 레벨
        /// </summary>
        public double SIGLevel { get; set; }
        /// <summary>
        /// 갭 (줌 사이즈)
        /// </summary>
        public double GAP { get; set; }

        /// <summary>
        /// 히스토그램 도수분포표 (시작 구간)
        /// </summary>
        public double[] GuganBegin { get; set; }
        /// <summary>
        /// 히스토그램 도수분포표 (끝 구간)
        /// </summary>
        public double[] GuganEnd { get; set; }
        /// <summary>
        /// 히스토그램 도수분포표 (중위 구간)
        /// </summary>
        public double[] GuganCenter { get; set; }
        /// <summary>
        /// 관리도 SIG 구간 (BEGIN)
        /// </summary>
        public double[] SIGRangeBegin { get; set; }
        /// <summary>
        /// 관리도 SIG 구간 (END)
        /// </summary>
        public double[] SIGRangeEnd { get; set; }
        /// <summary>
        /// 정규분포 (Gauss 분표)
        /// </summary>
        public double[] NormalDist { get; set; }
        /// <summary>
        /// 히스토그램 도수 표 (count)
        /// </summary>
        public int[] HistoCnt { get; set; }
        /// <summary>
        /// 히스토그램 도수 표 (percentage)
        /// </summary>
        public double[] HistoPer { get; set; }
        // 데이터 원본
        public List<double> ListData = new List<double>();
        public List<object> ListEtc = new List<object>();

        #endregion property

        public int _currSample;

        /// <summary>
        /// Sample sets the decimation step: only every Sample-th inserted value is kept. A Sample
        /// of 0 makes InsertData throw on the modulo.
        /// </summary>
        public SPCCPK(int sample=1)
        {
            _currSample = 0;
            Sample = sample;
            ListData = new List<double>();
        }

        public void ResetData()
        {
            ListData.Clear();
            ListEtc.Clear();
        }

        public void SetData(List<double> dataList, List<object> etcList)
        {
            // The caller's lists are kept by reference; CalcCPK reads them without changing them.
            this.ListData = dataList;
            this.ListEtc = etcList;

        }

        public void InsertData(double dVal, object etcObj=null)
        {
            // Keeps the first value of each group of Sample inputs; with Sample 3, values 1 and 4
            // of 1..6 are kept.
            if(_currSample==0)
            {
                ListData.Add(dVal);
                // A null etcObj is not added, so ListEtc can become shorter than ListData and the
                // two lists no longer line up by index.
                if (etcObj != null)
                {
                    ListEtc.Add(etcObj);
                }
            }
            _currSample++;
            _currSample %= Sample;
        }

        public void InsertData(string strVal, object etcObj = null)
        {
            double val;
            // Unparsable strings are dropped without advancing the sample counter.
            if (double.TryParse(strVal, out val))
            {
                InsertData(val, etcObj);
            }
        }


        public void InsertData(List<string> dataList, List<object> etcList = null)
        {
            for (int i=0; i< dataList.Count; i++)
            {
                // etcList, when given, must be at least as long as dataList.
                InsertData(dataList[i],(etcList==null?null:etcList[i]));
            }
        }

        public void InsertData(List<double> dataList, List<object> etcList = null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                InsertData(dataList[i], (etcList == null ? null : etcList[i]));
            }
        }




        /// <summary>
        /// CPK Calc
        /// </summary>
        /// <param name="isUsl"></param>
        /// <param name="isLsl"></param>
        /// <param name="usl"></param>
        /// <param name="lsl"></param>
        public void CalcCPK(bool isUsl, bool isLsl, double usl, double lsl)
        {
            // USL and LSL are used for the bins even when their flags are off, so both must be set
            // to sensible values; USL equal to LSL gives Gap 0 and empty bins.
            this.IsUSL = isUsl;
            this.IsLSL = isLsl;
            this.USL = usl;
            this.LSL = lsl;

            double	Center;			//	규격중심값
            double	XBAR;			//	Data 평균값
            double	CP;				//	Process Capability
            double	K;				//	규격을 벗어난 정도(적을수록 좋음) 0: 없다(정상)  1: 크다(공정을 오른쪽으로 이동필요) -1: 작다(공정을 왼쪽으로 이동필요)
            double	CPK;			//	공정능력 (최대 3)
            string  CPKClass;       //	공정능력등급 (1등급~7등급)
            double	SIG;			//	표준편차		모집단 수로 계산
            double	U_SIG;			//	USL		관리도
            double	L_SIG;			//	LSL		관리도
            double	Parts;			//	PPM		전체
            double	Parts_U;		//	USL		위반 Parts 수
            double	Parts_L;		//	LSL		위반 PArts 수
            double	Sig_Sum;		//  Sigma Level (기준에서 벗어난 정도: 3.4PPM *2)
            double  Gap;			//  줌 사이즈

            Center = (USL + LSL) / 2;
            Gap = (USL - Center) / 10;

            // Histogram starts 2.5 gaps below LSL; with 25 bins of width Gap = (USL-LSL)/20, bin
            // 12 is centred on Center and the last bin ends 2.5 gaps above USL. Example: LSL 0,
            // USL 20 gives Gap 1, Base -2.5, bins up to 22.5.
            double	Base = LSL - Gap*2 - Gap/2;
            // Bin levels run from -12 to +12 so that level 0 is the centre bin; the moments below
            // are computed in these level units.
            int Start = -12;

            double[]	G_BEGIN = new double[25],G_END = new double[25],G_CENTER = new double[25];			//	구간표 
            int[]		GI_LEV = new int[25],GI_CNT = new int[25],GI_XF = new int[25],GI_X2F = new int[25];	//	도수분포표
            double[]		GI_N = new double[25];

            for (int i = 0; i < 25; i++)
            {
                if (i == 0)
                {
                    G_BEGIN[i] = Base;
                }
                else
                {
                    G_BEGIN[i] = G_END[i - 1];
                }
                G_END[i] = G_BEGIN[i] + Gap;
                G_CENTER[i] = G_BEGIN[i] + Gap / 2;

                GI_LEV[i] = Start + i;
                GI_CNT[i] = 0;
            }

            int Total = COUNT;

            for (int i = 0; i < Total; i++)
            {
                // Outliers are counted in the edge bin, as its centre; ListData keeps the value.
                double value = ListData[i];
                if (value < G_BEGIN[0])
                {
                    value = G_CENTER[0];
                }
                else if (value >= G_END[24])
                {
                    value = G_CENTER[24];
                }
                // Bins are half-open [begin, end); a value equal to a bin's end is counted in the
                // next bin.
                for (int j = 0; j < 25; j++)
                {
                    if ((value >= G_BEGIN[j]) && (value < G_END[j]))
                    {
                        GI_CNT[j] = GI_CNT[j] + 1;
                        break;
                    }
                }
            }

            int sum = 0;
            int sum2 = 0;

            for (int i = 0; i < 25; i++)
            {
                GI_XF[i] = GI_CNT[i] * GI_LEV[i];
                sum = sum + GI_XF[i];

                GI_X2F[i] = GI_CNT[i] * GI_LEV[i] * GI_LEV[i];
                sum2 = sum2 + GI_X2F[i];
            }

            for (int i = 0; i < 25; i++)
            {
                // Total 0 divides by zero here and gives NaN percentages; MAX and MIN also throw
                // on an empty list.
                GI_N[i] = GI_CNT[i] * 100.0 / (double)Total;
            }

            // Mean is rebuilt from the bin levels: centre bin plus Gap times the mean level.
            // Example: Gap 1, sum 6, Total 30 gives G_CENTER[12] + 0.2.
            XBAR = G_CENTER[12] + Gap * sum / Total;
            // Population standard deviation in level units, scaled by Gap; it is quantised to the
            // bin width.
            SIG = Gap * Math.Sqrt((double)sum2 / Total - (double)sum / Total * ((double)sum / Total));

            // A zero spread is replaced by 0.1 so the later divisions by SIG stay finite.
            if (SIG == 0.0)
            {
                SIG = 0.1;
            }

            K = 0.0;
            CP = 0.0;
            CPK = 0.0;

            // 값많지 않을 때 SIG, CPk 에 오류 발생하지 않도록 수정
            if (Total < MinCalcCount)
            {
                // Below 30 samples Cpk is forced to 0 and grade 7, while XBAR and histogram are
                // still reported.
                SIG = 0.1;
                CPK = 0.0;
            }
            // USL 만 사용
            else if (IsUSL && !IsLSL)
            {
                CPK = (USL - XBAR) / (3 * SIG);

                if (CPK < 0.0)
                {
                    CPK = 0.0;
                }

                CP = CPK;
            }
            // LSL 만 사용
            else if (!IsUSL && IsLSL)
            {
                CPK = (XBAR - LSL) / (3 * SIG);
                if (CPK < 0.0)
                {
                    CPK = 0.0;
                }
                CP = CPK;
            }
            else if (IsUSL && IsLSL)
            {
                // 위치차이 (Cpk 보정용)
                if(USL - LSL!=0)
                    K = (Center - XBAR) / ((USL - LSL) / 2);

                // 0.1 프로세스 산포:폭 (6σ 분포 폭) (P=USL-LSL가 공정능력(품질의 요구조건) 통계,사양,필요 --> 1.33이상) 
                if (SIG == 0.0)
                    CP = 100.0;
                else
                    CP = (USL - LSL) / (6 * SIG);


                // A mean at or beyond either limit (|K| >= 1) gives Cpk 0, as with one limit.
                if (Math.Abs(K) >= 1.0)
                {
                    CPK = 0.0;
                }
                else
                {
                    CPK = (1.0 - Math.Abs(K)) * CP;
                }
            }

            // Caps Cpk at 3 for display.
            if (CPK > MaxCpkValue)
            {
                CPK = MaxCpkValue;
            }

            U_SIG = (USL - XBAR) / SIG;
            L_SIG = (LSL - XBAR) / SIG;

            if (IsUSL && !IsLSL)
            {
                Sig_Sum = Math.Abs(U_SIG);
            }
            else if (!IsUSL && IsLSL)
            {
                Sig_Sum = Math.Abs(L_SIG);
            }
            else
            {
                // With neither or both limits used, the sigma level is the distance to the nearer
                // limit.
                Sig_Sum = Math.Min(Math.Abs(U_SIG), Math.Abs(L_SIG));
            }

            // Grades use Cpk rounded to 2 places, so 1.334 rounds to 1.33 and falls into grade 4.
            double dCpk = Math.Round(CPK, 2);
            CPKClass = "";
            if (dCpk >= 2.0)
                CPKClass = "1 등급";
            else if (dCpk > 1.67)
                CPKClass = "2 등급";
            else if (dCpk > 1.33)
                CPKClass = "3 등급";
            else if (dCpk > 1.0)
                CPKClass = "4 등급";
            else if (dCpk > 0.67)
                CPKClass = "5 등급";
            else if (dCpk > 0.33)
                CPKClass = "6 등급";
            else if (dCpk <=0.33)
                CPKClass = "7 등급";

            Statistics statistics = new Statistics();
            // CalcPPM returns one million when CP is 0, which includes every run under 30 samples.
            double dParts = statistics.CalcPPM(CP, CPK, K);
            // Side counts are shown only for limits that are enabled.
            double dPartsUSL = this.IsUSL ? statistics.mPartsUSL : 0.0;
            double dPartsLSL = this.IsLSL ? statistics.mPartsLSL : 0.0;
            // 있는 것만 표시
            if (IsUSL && !IsLSL)
                dParts = dPartsUSL;

            if (!IsUSL && IsLSL)
                dParts = dPartsLSL;

            double[]	REGION = new double[25], NORMAL_DIST = new double[25];
            double[]	SIGRANGE_BEGIN = new double[6], SIGRANGE_END = new double[6];
           
            for (int i = 0; i < 6; ++i)
            {
                // Bands at 1 to 6 sigma around the mean for the chart.
                SIGRANGE_BEGIN[i] = XBAR - SIG * (i + 1);
                SIGRANGE_END[i] = XBAR + SIG * (i + 1);
            }

            for (int i = 0; i < 25; ++i)
            {
                // Standard normal density at each bin centre; the values are not scaled to counts.
                REGION[i] = (G_CENTER[i] - XBAR) / SIG;										//	정규화	구간
                NORMAL_DIST[i] = (1.0 / (Math.Sqrt(2.0 * Math.PI))) * Math.Exp(-1.0 * ((REGION[i] * REGION[i]) / 2.0));	//	표준정규분포
            }


            // 차트
            CENTER = Center;
            this.XBAR = XBAR;
            this.CP = CP;
            this.K = K;
            this.CPK = CPK;
            this.CPKClass = CPKClass;
            this.SIG = SIG;
            USL_SIG=U_SIG;
            LSL_SIG=L_SIG;

            PartsAll = dParts;
            PartsUSL = dPartsUSL;
            PartsLSL = dPartsLSL;
            SIGLevel = Sig_Sum;

            SIGRangeBegin = SIGRANGE_BEGIN;
            SIGRangeEnd = SIGRANGE_END;

            NormalDist = NORMAL_DIST;
            HistoPer = GI_N;
            HistoCnt = GI_CNT;

            GAP = Gap;
            GuganBegin = G_BEGIN;
            GuganEnd = G_END;
            GuganCenter = G_CENTER;

        }



        /// <summary>
        /// CpK 통계 함수
        /// </summary>
        public class Statistics
        {
            public double mPartsUSL { get; set; }
            public double mPartsLSL { get; set; }
            public double mPartALL { get; set; }
            public double mShortTermCPK { get; set; }


            /// <summary>
            /// Polynomial approximation of erf for x &gt;= 0; the input is made positive, so the
            /// sign is handled by the caller.
            /// </summary>
            private double erf(double x)
            {
                double a1 =  0.254829592;
                double a2 = -0.284496736;
                double a3 =  1.421413741;
                double a4 = -1.453152027;
                double a5 =  1.061405429;
                double p  =  0.3275911;
                double t2;
                x = Math.Abs(x);
                t2 = 1.0 / (1.0 + p * x);
                return (1.0 - (((((a5 * t2 + a4) * t2) + a3) * t2 + a2) * t2 + a1) * t2 * Math.Exp(-1 * x * x));
            }


            private double NORMSDIST(double z)
            {
                double t = 1.0;

                if (z < 0) t = -1.0;
                return (0.5 * (1.0 + t * erf(Math.Abs(z) / Math.Sqrt(2))));
            }

            public double CalcPPM(double CP, double CPK, double K)
            {
                if (CP == 0) return 1000000.0;
                // Rebuilds the offset from Cpk = (1-|K|)Cp, giving |K| = 1 - Cpk/Cp; the sign
                // comes from K.
                double x = 1 - CPK / CP;
                if (K > 0)
                {
                    x = -x;
                }

                double x1 = (1 - x) * CP;
                double x2 = (1 + x) * CP;

                // Limit distances in sigma units. Example: Cp 1, K 0 gives ±3 sigma, about 1350
                // ppm per side.
                double USLx = x1 * 3;
                double LSLx = -x2 * 3;

                double PartU = (1 - this.NORMSDIST(USLx));
                double PartL = NORMSDIST(LSLx);

                double dReturn = (PartU + PartL) * 1000000;//개수단위*10pcm
                // Adds a fixed 0.5 to Cpk for the short-term value.
                mShortTermCPK = CPK + 0.5;
                mPartALL = Math.Round(dReturn, 2);
                mPartsUSL = Math.Round(PartU * 1000000, 2);
                mPartsLSL = Math.Round(PartL * 1000000, 2);

                return mPartALL;
            }
        }
    }
}
