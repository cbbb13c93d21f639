/*
 * Declared internal, so only code in the same assembly can use it, unlike the public entities
 * beside it. Mixes IOT_ fields with EQU_No, EQU_SPC, EQU_Name and EQU_WcCd, named as in XPCEQUIP.
 */
namespace SOLMERIO.Entities
{
    internal class XPCIOT
    {
        public int IOT_Idx { get; set; }

        public string IOT_Code { get; set; }

        public string IOT_Name { get; set; }

        public string IOT_Type { get; set; }

        public string IOT_IP { get; set; }

        public string IOT_Memo { get; set; }

        public string EQU_No { get; set; }

        public bool EQU_SPC { get; set; }

        public string EQU_Name { get; set; }

        public string EQU_WcCd { get; set; }
    }
}
