/*
 * An int USR_Idx, a bool USR_Auth and seven strings, No among them.
 */
namespace SOLMERIO.Entities
{
    public class XPCUSER
    {
        public string No { get; set; }

        public int USR_Idx { get; set; }

        public string USR_Name { get; set; }

        public string USR_ID { get; set; }

        public string USR_PWD { get; set; }

        /// <summary>
        /// A real bool, so an unset value reads false.
        /// </summary>
        public bool USR_Auth { get; set; }

        public string USR_Contact { get; set; }

        public string USR_Address { get; set; }

        public string USR_Memo { get; set; }
    }
}
