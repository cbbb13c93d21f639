/*
 * Same five-string shape as XMESSYSTEMUSER under SYS_ names, with no logic.
 */
namespace SOLMERIO.Entities
{
    public class XPCSYSTEMUSER
    {
        public string SYS_Cd { get; set; }

        public string SYS_Name { get; set; }

        public string SYS_Pwd { get; set; }

        public string SYS_CoCd { get; set; }

        public string SYS_FacCd { get; set; }
    }
}
