using SOLMERIO.Entities;
using SOLMERIO.LIB;
using Xunit;

namespace SOLMERIO.Tests
{
    [Collection("MES")]
    public class DBMySQLTests
    {
        public DBMySQLTests()
        {
            MesDatabase.Reset();
        }

        [Fact]
        public void FailedStatementsReleaseTheirConnectionsAndKeepTheirError()
        {
            // A pool of two: a connection kept open by a failed call would make the last query wait and fail.
            DBMySQL._mConString += "Max Pool Size=2;Connection Timeout=2;";
            for (int i = 0; i < 3; i++)
            {
                Assert.Null(DBMySQL.mDML("UPDATE no_such_table SET a = 1"));
                Assert.Null(DBMySQL.mScalar("SELECT a FROM no_such_table"));
                Assert.Null(DBMySQL.mGetDT("SELECT a FROM no_such_table"));
            }
            Assert.Null(DBMySQL.mGetList<XMESCODE>("SELECT * FROM no_such_table"));
            Assert.Contains("no_such_table", DBMySQL.mGetLastError());
            Assert.Equal("1", DBMySQL.mScalar("SELECT 1").ToString());
        }
    }
}
