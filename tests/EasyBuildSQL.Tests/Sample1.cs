/*
 * Helpers shared by the tests: credentials for the sample database, unique last names that tell
 * each test's rows apart, a one-call person insert, a one-row parameterised read, and a temp file
 * filled with given bytes.
 */
using System;
using System.Data;
using EasyBuildSQL;

namespace EasyBuildSQL.Tests
{
    /// <summary>
    /// The sample database of webSample1 (002_webSample1/db/setup.sh) on the local MariaDB
    /// </summary>
    static class Sample1
    {
        public static ConnectionCredentials Credentials
        {
            // Each get returns a new object, so a caller that changes it changes nobody else's
            // credentials.
            get { return new ConnectionCredentials("sample1", "sample1", "sample1", "localhost", "MySQL"); }
        }

        public static string UniqueName()
        {
            // 'T' plus the first 12 hex digits of a new GUID, 13 characters in all.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        public static int NewPerson(string LastName)
        {
            ebINSERT Insert = new ebINSERT("person", Credentials);
            Insert.AddValue("lastname", LastName);
            Insert.ReturnIDENTITY = true;
            if (!Insert.Execute())
                throw new InvalidOperationException(Insert.ErrorSQL);
            return Insert.Identity;
        }

        public static DataRow Row(string SQL, object ID)
        {
            ebQuery Query = new ebQuery(Credentials);
            Query.AddSQL(SQL);
            // ID is always bound as a string, whatever type is passed, and the SQL must name it
            // ?ID.
            Query.AddParameter("ID", DbType.String, ID);
            DataSet DS = Query.OpenDataSet();
            if (DS == null)
                throw new InvalidOperationException(Query.ErrorSQL);
            // When no row matches, the result is null instead of an exception.
            return DS.Tables[0].Rows.Count == 0 ? null : DS.Tables[0].Rows[0];
        }

        public static string TempFile(byte[] Data)
        {
            string FileName = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(FileName, Data);
            return FileName;
        }
    }
}
