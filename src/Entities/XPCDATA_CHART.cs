using System;

namespace SOLMERIO.Entities
{
    /// <summary>
    /// One chart row: spec and control limits plus two measured values and their OK/NG flags.
    /// </summary>
    public class XPCDATA_CHART
    {
        /// <summary>
        /// 번호
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 설비정보
        /// </summary>
        public int EQU_Idx { get; set; }

        /// <summary>
        /// 인터페이스
        /// </summary>
        public int MDL_Idx { get; set; }

        /// <summary>
        /// 품목
        /// </summary>
        public int ITM_Idx { get; set; }

        /// <summary>
        /// SPC 항목
        /// </summary>
        public int SPC_Idx { get; set; }

        /// <summary>
        /// SPC유형
        /// </summary>
        public int SPC_Type { get; set; }

        /// <summary>
        /// 기준편차
        /// </summary>
        public double SPC_Standard { get; set; }

        /// <summary>
        /// 관리기준LCL
        /// </summary>
        public double SPC_LCL { get; set; }

        /// <summary>
        /// 관리기준UCL
        /// </summary>
        public double SPC_UCL { get; set; }

        /// <summary>
        /// 상/하한LSL
        /// </summary>
        public double SPC_LSL { get; set; }

        /// <summary>
        /// 상/하한USL
        /// </summary>
        public double SPC_USL { get; set; }


        /// <summary>
        /// 증착공쉿수 1
        /// </summary>
        public double DAT_Value1 { get; set; }

        /// <summary>
        /// OK/NG판정1
        /// </summary>
        public string DAT_NGOK1 { get; set; }

        /// <summary>
        /// 증착공쉿수 2
        /// </summary>
        public double DAT_Value2 { get; set; }

        /// <summary>
        /// OK/NG판정2
        /// </summary>
        public string DAT_NGOK2 { get; set; }


        /// <summary>
        /// 수집시작일시
        /// </summary>
        public DateTime Start_DateTime { get; set; }

        /// <summary>
        /// 수집종료일시
        /// </summary>
        public DateTime End_DateTime { get; set; }

        /// <summary>
        /// 일시
        /// </summary>
        public DateTime? DAT_CreateDT { get; set; }
    }
}
