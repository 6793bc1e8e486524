/*
 * Calls the sample database's stored procedures through ebStoredProc. Parameters are added by name
 * and DbType, and AddParameter returns the parameter so that its Value can be set. The procedure
 * runs with Execute, OpenDataSet or OpenDataReader, and output values are read afterwards through
 * Parameter(name).Value. A failure gives false or null, with the message in ErrorSQL.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class StoredProcTests
    {
        [Fact]
        public void NewPersonReturnsItsIdThroughTheOutParameter()
        {
            string LastName = Sample1.UniqueName();
            ebStoredProc SP = new ebStoredProc("NewPerson", Sample1.Credentials);
            SP.AddParameter("FIRSTNAME", DbType.String).Value = "Ana";
            SP.AddParameter("LASTNAME", DbType.String).Value = LastName;
            SP.AddParameter("BIRTHDATE", DbType.Date).Value = new DateTime(1990, 1, 2);
            // The Int16 parameter is given a string value, and the row still stores 2.
            SP.AddParameter("CIVILSTATE", DbType.Int16).Value = "2";
            // NEWID carries no value in; the procedure fills it, and AsInteger reads it after
            // Execute.
            SP.AddParameter("NEWID", DbType.Int32, ParameterDirection.Output);
            Assert.True(SP.Execute(), SP.ErrorSQL);
            int NewID = ebField.AsInteger(SP.Parameter("NEWID").Value);
            DataRow Person = Sample1.Row("SELECT * FROM person WHERE personID = ?ID", NewID);
            Assert.Equal(LastName, Person["lastname"]);
            Assert.Equal(new DateTime(1990, 1, 2), Person["birthdate"]);
            Assert.Equal(2, ebField.AsInteger(Person["civilstateID"]));
        }

        [Fact]
        public void PersonsByCountryOpensADataSet()
        {
            ebStoredProc SP = new ebStoredProc("PersonsByCountry", Sample1.Credentials);
            // String values "1" for COUNTRYID and ADDRESTYPE give person 1, Juan, as the first
            // row.
            SP.AddParameter("COUNTRYID", DbType.Int32).Value = "1";
            SP.AddParameter("ADDRESTYPE", DbType.Int16).Value = "1";
            DataSet DS = SP.OpenDataSet();
            Assert.True(DS != null, SP.ErrorSQL);
            DataRow Person = DS.Tables[0].Rows[0];
            Assert.Equal(1, ebField.AsInteger(Person["personID"]));
            Assert.Equal("Juan", Person["firstname"]);
        }

        [Fact]
        public void PersonsByCountryOpensADataReader()
        {
            ebStoredProc SP = new ebStoredProc("PersonsByCountry", Sample1.Credentials);
            // Integer values work the same way, giving Lopez for country 2 and address type 2.
            SP.AddParameter("COUNTRYID", DbType.Int32).Value = 2;
            SP.AddParameter("ADDRESTYPE", DbType.Int16).Value = 2;
            DbDataReader Reader = SP.OpenDataReader();
            Assert.True(Reader != null, SP.ErrorSQL);
            Assert.True(Reader.Read());
            Assert.Equal("Lopez", ebField.AsString(Reader["lastname"]));
            Assert.Equal(2, ebField.AsInteger(Reader["civilstateID"]));
            Reader.Close();
        }

        [Fact]
        public void UpdatePhotoTakesABLOBFromAFileOrAStream()
        {
            int PersonID = Sample1.NewPerson(Sample1.UniqueName());
            byte[] FromFile = { 1, 2, 3, 0, 255 };
            byte[] FromStream = { 9, 8, 7 };

            ebStoredProc SP = new ebStoredProc("UpdatePhoto", Sample1.Credentials);
            SP.AddParameter("PERSONID", DbType.Int32).Value = PersonID;
            // AddParameterBLOB reads the file's bytes, 0 and 255 among them, and returns true.
            Assert.True(SP.AddParameterBLOB("PHOTO", Sample1.TempFile(FromFile)));
            Assert.True(SP.Execute(), SP.ErrorSQL);
            Assert.Equal(FromFile, Sample1.Row("SELECT photo FROM person WHERE personID = ?ID", PersonID)[0]);

            SP = new ebStoredProc("UpdatePhoto", Sample1.Credentials);
            SP.AddParameter("PERSONID", DbType.Int32).Value = PersonID;
            Assert.True(SP.AddParameterBLOB("PHOTO", new MemoryStream(FromStream)));
            Assert.True(SP.Execute(), SP.ErrorSQL);
            Assert.Equal(FromStream, Sample1.Row("SELECT photo FROM person WHERE personID = ?ID", PersonID)[0]);

            SP = new ebStoredProc("UpdatePhoto", Sample1.Credentials);
            SP.AddParameter("PERSONID", DbType.Int32).Value = PersonID;
            // A missing file gives false; it is tried on a separate procedure object, so SP only
            // sees the empty path.
            Assert.False(new ebStoredProc("UpdatePhoto", Sample1.Credentials).AddParameterBLOB("PHOTO", "/no/such/photo.jpg"));
            // An empty path also gives false, yet Execute still succeeds and leaves photo NULL.
            Assert.False(SP.AddParameterBLOB("PHOTO", ""));
            Assert.True(SP.Execute(), SP.ErrorSQL);
            Assert.Equal(DBNull.Value, Sample1.Row("SELECT photo FROM person WHERE personID = ?ID", PersonID)[0]);
        }

        [Fact]
        public void AnUnknownProcedureGivesFalseWithTheError()
        {
            ebStoredProc SP = new ebStoredProc("NoSuchProcedure", Sample1.Credentials);
            // The error text names the missing procedure, and OpenDataSet also gives null for it.
            Assert.False(SP.Execute());
            Assert.Contains("NoSuchProcedure", SP.ErrorSQL);
            Assert.Null(SP.OpenDataSet());
        }
    }
}
