/*
 * Same four-string shape as XMESEMPLOYEE, under XEP_ names.
 */
namespace SOLMERIO.Entities
{
    public class XPCEMPLOYEE
    {
        public string XEP_Cd { get; set; }

        public string XEP_Name { get; set; }

        public string XEP_DeptCd { get; set; }

        public string XEP_DeptName { get; set; }
    }
}
