/// <summary>
/// SP 명
/// </summary>
public enum eSP
{
    /// <summary>
    /// Members take implicit values in declaration order from 0, so XPCUSER_GET is 0 and
    /// XPCUSER_SET is 1; inserting or reordering a member shifts the value of every later member.
    /// </summary>
    XPCUSER_GET,
    XPCUSER_SET,
    XPCUSER_DEL,

    XPCLINE_GET,
    XPCLINE_SET,
    XPCLINE_DEL,

    XPCPROCESS_GET,
    XPCPROCESS_SET,
    XPCPROCESS_DEL,

    XPCEQUIP_GET,
    XPCEQUIP_SET,
    XPCEQUIP_DEL,

    XPCITEM_GET,
    XPCITEM_SET,
    XPCITEM_DEL,

    XPCMODEL_GET,
    XPCMODEL_SET,
    XPCMODEL_DEL,

    XPCSPEC_GET,
    XPCSPEC_SET,
    XPCSPEC_DEL,

    XPCIOT_GET,
    XPCIOT_SET,
    XPCIOT_DEL,

    XPCCODE_GET,
    XPCCODE_SET,
    XPCCODE_DEL,

    XPCUNOPER_GET,
    XPCUNOPER_SET,
    XPCUNOPER_DEL,

    XPCDATA_GET,
    XPCDATA_SET,
    XPCDATA_DEL,
    
    XPCDATA_TC_CHART_GET,

    XPCFACTORY_GET,
    XPCFACTORY_SET,
    
    XPCACCOUNT_GET,

    XPCBAD_SET,
    XPCBAD_GET,
    XPCBAD_DEL,

    XPCEMP_SET,
    XPCEMP_GET,

    XPCSYS_SET,
    XPCSYS_GET,
    XPCSYS_DEL,

    /// <summary>
    /// The entries from here on are appended outside their groups, so XPCFACTORY_DEL takes a later
    /// value than XPCFACTORY_GET and XPCFACTORY_SET.
    /// </summary>
    XPCSYS_SET_RESULT,

    XPCBAD_SET_RESULT,

    XPCUNOPER_SET_RESULT,

    XPCEQUIP_SET_UPDATE,

    XPCNONWORK_SET,
    XPCNONWORK_GET,

    XPCFACTORY_DEL,

    XPCEMP_DEL,

    XPCCOUNT_GET,

    XPCNONWORK_DEL,

}

namespace SOLMERIO.LIB
{
    /// <summary>
    /// Declares database access with explicit connection and transaction calls (open, begin, commit
    /// or rollback, close) that callers must invoke themselves.
    /// </summary>
    public interface ISPCDatabaseEntity
    {
        void BeginTran();
        void CloseConnection();
        void Commit();
        /// <summary>
        /// Write calls report only success as a bool, while ReadQuery returns rows as a DataTable.
        /// </summary>
        bool ExecuteQuery(string query);
        bool ExecuteStoredProcedure(string storedProcedureName);
        bool InitializeDatabase();
        bool IsDatabaseConnectionOpen();
        bool OpenConnection();
        System.Data.DataTable ReadQuery(string query);
        void Rollback();
    }
}
