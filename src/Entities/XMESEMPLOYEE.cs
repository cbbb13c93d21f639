/*
 * Pairs a cCode and sName with a Basic_Dept_cCode and a DeptName; all four are strings.
 */
namespace SOLMERIO.Entities
{
    public class XMESEMPLOYEE
    {
        public string cCode { get; set; }

        public string sName { get; set; }

        public string Basic_Dept_cCode { get; set; }

        public string DeptName { get; set; }
    }
}
