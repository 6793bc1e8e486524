/*
 * Checks the SQL Server text that ebQuery, DataINSERT and DataUPDATE build, by reading Query.SQL
 * and SentenceSQL instead of results. Named ?parameters become @parameters, and queries are
 * preceded by MSSQL.CONNECTION_OPTIONS. Transactions are wrapped in MSSQL.BEGIN_TRANSACTION and
 * MSSQL.COMMIT.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    // No SQL Server runs here: these check the text that the MSSQL paths build
    public class MSSQLTests
    {
        [Fact]
        public void QueryTurnsNamedParametersIntoAtSignsBehindTheSetOptions()
        {
            ebQuery Query = new ebQuery("sa", "none", "sample1", "localhost", DataBaseType.MSSQL);
            Query.AddSQL("SELECT * FROM person WHERE personID = ?ID");
            Query.AddParameter("ID", DbType.Int32, 1);
            // The connection fails, so OpenDataSet gives null, but Query.SQL keeps the text it
            // built.
            Assert.Null(Query.OpenDataSet());
            Assert.NotEmpty(Query.ErrorSQL);
            Assert.Equal(string.Join(Environment.NewLine, MSSQL.CONNECTION_OPTIONS,
                "SELECT * FROM person WHERE personID = @ID", ""), Query.SQL);

            // After Init(true, true), Execute wraps the text in a transaction. After a second
            // Execute the statement still sits right before a single COMMIT, so the closing part
            // is not added twice.
            Query.Init(true, true);
            Query.AddSQL("DELETE FROM person");
            Assert.False(Query.Execute());
            Assert.StartsWith(MSSQL.BEGIN_TRANSACTION, Query.SQL);
            Assert.EndsWith(MSSQL.COMMIT, Query.SQL);
            Assert.False(Query.Execute());
            Assert.EndsWith("DELETE FROM person" + Environment.NewLine + MSSQL.COMMIT, Query.SQL);
        }

        [Fact]
        public void InsertBuildsItsTextForSqlServer()
        {
            SqlCommand Command = new SqlCommand();
            DataINSERT Insert = new DataINSERT(Command, DataBaseType.MSSQL, "person");
            Insert.AddField("firstname", DbType.String, "Ana");
            Insert.AddValue("birthdate", new DateTime(2001, 2, 3, 4, 5, 6));
            Insert.AddValue("civilstateID", false);
            Insert.AddGETDATE("created");
            Insert.AddNULL("photo");
            Insert.ReturnIDENTITY = true;
            Insert.Finish();
            // The AddField value becomes @firstname, the date is converted to smalldatetime with
            // style 120, false becomes 0 and AddGETDATE becomes GETDATE().
            Assert.Equal(string.Join(Environment.NewLine, "INSERT INTO person", "(firstname,birthdate,civilstateID,created,photo)",
                " VALUES (@firstname,CONVERT(smalldatetime, '2001-02-03 04:05:06', 120),0,GETDATE(),NULL);",
                MSSQL.ReturnIDENTITY, ""), Insert.SentenceSQL);
            // The parameter's name is upper-cased, while the text keeps the column's case.
            Assert.Equal("FIRSTNAME", Command.Parameters[0].ParameterName);
        }

        [Fact]
        public void UpdateBuildsItsTextForSqlServer()
        {
            DataUPDATE Update = new DataUPDATE(new SqlCommand(), DataBaseType.MSSQL, "address_person");
            Update.AddField("addresstypeID", DbType.Int32, 2);
            Update.UseIdentityEnabled = true;
            Update.AddIdentity("personID");
            Update.UseIdentityEnabled = false;
            Update.AddIdentity("addressID");
            Update.AddCondition("personID = 1");
            Update.Finish();
            // With UseIdentityEnabled on, AddIdentity gives the @NEWRECORD parameter. With it off,
            // it gives CAST(scope_identity() AS int), the latest identity in scope.
            Assert.Equal(string.Join(Environment.NewLine, "UPDATE address_person SET",
                "addresstypeID = @addresstypeID,personID = @NEWRECORD,addressID = CAST(scope_identity() AS int)",
                "WHERE personID = 1;", ""), Update.SentenceSQL);
        }
    }
}
