/*
 * Twenty-two settable properties. EQU_Idx, EQU_ValueRemote, EQU_NgCnt and EQU_Sort are ints,
 * EQU_POP, EQU_SPC and EQU_UseRemote are bools, and the rest are strings, including the DT fields.
 */
namespace SOLMERIO.Entities
{
    public class XPCEQUIP
    {
        public int EQU_Idx { get; set; }

        public string EQU_No { get; set; }

        public string EQU_Name { get; set; }

        public string EQU_Type { get; set; }

        public string EQU_Grp1 { get; set; }

        public string EQU_Grp2 { get; set; }

        public string EQU_SetDT { get; set; }

        public string EQU_OutDT { get; set; }

        public string EQU_Maker { get; set; }

        public string EQU_MakeDT { get; set; }

        public string EQU_ChkDept { get; set; }

        public string EQU_ChkEmp { get; set; }

        public string EQU_FacCd { get; set; }

        public string EQU_WcCd { get; set; }

        /// <summary>
        /// A real bool here, while bEnabled, bUsable and use_yn in the XMES entities are strings.
        /// </summary>
        public bool EQU_POP { get; set; }

        public bool EQU_SPC { get; set; }

        public bool EQU_UseRemote { get; set; }

        public int EQU_ValueRemote { get; set; }

        public int EQU_NgCnt { get; set; }

        public string EQU_Memo { get; set; }

        /// <summary>
        /// A string, not a bool like the three properties above, so a check on it compares text.
        /// </summary>
        public string EQU_IsDel { get; set; }

        public int EQU_Sort { get; set; }
    }
}
