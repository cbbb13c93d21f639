/*
 * Wraps one sName string and nothing more; it is null until set.
 */
namespace SOLMERIO.Entities
{
    public class XMESWORKSTATE
    {
        public string sName { get; set; }
    }
}
