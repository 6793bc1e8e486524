/*
 * Runs ebQuery against the sample MySQL database. Lines are added with AddSQL, ?NAME placeholders
 * are bound with AddParameter, and the text is run with OpenDataSet, OpenDataReader or Execute. A
 * failure gives null or false, with the message in ErrorSQL.
 */
using System.Data;
using System.Data.Common;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class QueryTests
    {
        [Fact]
        public void OpenDataSetBindsNamedParameters()
        {
            ebQuery Query = new ebQuery(Sample1.Credentials);
            Query.AddSQL("SELECT country_name FROM country");
            // Each AddSQL call adds a line, so the WHERE completes the SELECT across two calls.
            Query.AddSQL("WHERE countryID = ?COUNTRYID");
            Query.AddParameter("COUNTRYID", DbType.Int32, 2);
            DataSet DS = Query.OpenDataSet();
            Assert.True(DS != null, Query.ErrorSQL);
            Assert.Single(DS.Tables[0].Rows);
            Assert.Equal("Peru", DS.Tables[0].Rows[0]["country_name"]);
        }

        [Fact]
        public void OpenDataReaderBindsNamedParameters()
        {
            ebQuery Query = new ebQuery(Sample1.Credentials);
            Query.AddSQL("SELECT personID, firstname FROM person WHERE lastname = ?LASTNAME");
            Query.AddParameter("LASTNAME", DbType.String, "Lopez", 50);
            DbDataReader Reader = Query.OpenDataReader();
            Assert.True(Reader != null, Query.ErrorSQL);
            Assert.True(Reader.Read());
            Assert.Equal(2, ebField.AsInteger(Reader["personID"]));
            Assert.Equal("Maria", ebField.AsString(Reader["firstname"]));
            Reader.Close();
        }

        [Fact]
        public void ExecuteRunsStatementsInsideATransaction()
        {
            string LastName = Sample1.UniqueName();
            ebQuery Query = new ebQuery(Sample1.Credentials);
            // Init(true, true) turns on the transaction wrapping: START TRANSACTION; before the
            // lines and COMMIT; after them.
            Query.Init(true, true);
            Query.AddSQL("INSERT INTO person (firstname, lastname) VALUES ('One', ?LASTNAME);");
            Query.AddSQL("INSERT INTO person (firstname, lastname) VALUES ('Two', ?LASTNAME);");
            // One LASTNAME parameter serves both statements.
            Query.AddParameter("LASTNAME", DbType.String, LastName);
            Assert.True(Query.Execute(), Query.ErrorSQL);
            Assert.StartsWith("START TRANSACTION;", Query.SQL);
            Assert.EndsWith("COMMIT;", Query.SQL);
            // MySQL returns COUNT(*) as a 64-bit integer, hence 2L.
            Assert.Equal(2L, Sample1.Row("SELECT COUNT(*) FROM person WHERE lastname = ?ID", LastName)[0]);
        }

        [Fact]
        public void BadSQLGivesNullOrFalseWithTheError()
        {
            ebQuery Query = new ebQuery(Sample1.Credentials);
            Query.AddSQL("SELECT * FROM no_such_table");
            // The same bad text fails in all three ways: a null DataSet, a null reader and false
            // from Execute.
            Assert.Null(Query.OpenDataSet());
            Assert.Contains("no_such_table", Query.ErrorSQL);
            Assert.Null(Query.OpenDataReader());
            Assert.False(Query.Execute());
        }
    }
}
