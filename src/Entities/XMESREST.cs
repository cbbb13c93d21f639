/*
 * Two int properties, work_off and prod_count, both 0 until assigned.
 */
namespace SOLMERIO.Entities
{
    public class XMESREST
    {
        public int work_off { get; set; }

        public int prod_count { get; set; }
    }
}
