/*
 * Wraps a single PWNO string, null until set, with nothing else.
 */
namespace SOLMERIO.Entities
{
    public class XMESPWNO
    {
        public string PWNO { get; set; }
    }
}
