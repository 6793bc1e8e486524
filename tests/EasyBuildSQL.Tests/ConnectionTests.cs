/*
 * Checks that ebConnection opens and closes from ConnectionCredentials, reports a failed login as
 * a false result with the message in ConnectionError, and chooses the provider from the
 * credentials' DBType entry.
 */
using System.Data;
using System.Data.SqlClient;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void OpensFromCredentials()
        {
            ebConnection Conn = new ebConnection(Sample1.Credentials);
            Assert.True(Conn.Open(), Conn.ConnectionError);
            Assert.Equal(ConnectionState.Open, Conn.Connection.State);
            Conn.Close();
            Assert.Equal(ConnectionState.Closed, Conn.Connection.State);
        }

        [Fact]
        public void WrongPasswordGivesFalseAndTheError()
        {
            ebConnection Conn = new ebConnection(DataBaseType.MySQL, "sample1", "wrong", "sample1", "localhost");
            Assert.False(Conn.Open());
            Assert.Contains("Access denied", Conn.ConnectionError);
        }

        [Fact]
        public void CredentialsMapTheirDBType()
        {
            Assert.Equal(DataBaseType.MySQL, Sample1.Credentials.ObtainDBType());
            // The code maps no Oracle type, so this falls back to MSSQL. AssignDBType stores
            // Postgres as MSSQL as well, and MSSQL is still the answer once the entry is removed.
            ConnectionCredentials Credentials = new ConnectionCredentials("sa", "pw", "sample1", "localhost", "Oracle");
            Assert.Equal(DataBaseType.MSSQL, Credentials.ObtainDBType());
            Credentials.AssignDBType(DataBaseType.MySQL);
            Assert.Equal("MySQL", Credentials["DBType"]);
            Credentials.AssignDBType(DataBaseType.Postgres);
            Assert.Equal("MSSQL", Credentials["DBType"]);
            Credentials.Remove("DBType");
            Assert.Equal(DataBaseType.MSSQL, Credentials.ObtainDBType());

            ebConnection Conn = new ebConnection(Credentials);
            // The MSSQL type gives a SqlConnection whose string puts the server in Data Source and
            // the database in Initial Catalog.
            Assert.IsType<SqlConnection>(Conn.Connection);
            Assert.StartsWith("Data Source=localhost;Initial Catalog=sample1;", Conn.ConnectionString);
        }
    }
}
