/*
 * Checks ebINSERT and ebUPDATE against the person table, and the MySQL text that DataINSERT
 * builds. A sentence is built field by field: AddField for typed parameters, AddValue for
 * literals, AddNULL, AddGETDATE, and AddBLOB or AddTEXT from a file or stream. Execute then runs
 * it and returns false with ErrorSQL filled when the builder or the database turns it down. With
 * ReturnIDENTITY set, Identity gives the new row's key, which the tests use to read the row back.
 */
using System;
using System.Data;
using System.IO;
using EasyBuildSQL;
using MySql.Data.MySqlClient;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class InsertUpdateTests
    {
        [Fact]
        public void InsertWritesEveryKindOfFieldAndReturnsTheIdentity()
        {
            string LastName = Sample1.UniqueName();
            byte[] Photo = { 0, 1, 2, 254, 255 };
            // A 100000-character text checks that AddTEXT carries a long file's whole content.
            string Details = new string('x', 100000);
            string TextFile = Path.GetTempFileName();
            File.WriteAllText(TextFile, Details);

            ebINSERT Insert = new ebINSERT("person", Sample1.Credentials);
            Insert.AddField("firstname", DbType.String, "Luis");
            Insert.AddValue("lastname", LastName);
            Insert.AddValue("civilstateID", 2);
            Insert.AddNULL("email");
            Insert.AddGETDATE("birthdate");
            Insert.AddBLOB("photo", Sample1.TempFile(Photo));
            Insert.AddTEXT("details", TextFile);
            Insert.ReturnIDENTITY = true;
            Assert.True(Insert.Execute(), Insert.ErrorSQL);

            DataRow Person = Sample1.Row("SELECT * FROM person WHERE personID = ?ID", Insert.Identity);
            Assert.Equal("Luis", Person["firstname"]);
            Assert.Equal(LastName, Person["lastname"]);
            Assert.Equal(2, ebField.AsInteger(Person["civilstateID"]));
            Assert.Equal(DBNull.Value, Person["email"]);
            // The value comes from the database's clock, not from DateTime.Now, so a day either
            // way is allowed.
            Assert.InRange(ebField.AsDateTime(Person["birthdate"]), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            Assert.Equal(Photo, Person["photo"]);
            Assert.Equal(Details, Person["details"]);
        }

        [Fact]
        public void MissingFilesGiveNULLAndStreamsGiveABLOB()
        {
            ebINSERT Insert = new ebINSERT("person", Sample1.Credentials);
            Insert.AddValue("lastname", Sample1.UniqueName());
            // A missing file does not make the INSERT fail; AddBLOB and AddTEXT leave the columns
            // NULL.
            Insert.AddBLOB("photo", "/no/such/file.jpg");
            Insert.AddTEXT("details", "/no/such/file.txt");
            Insert.ReturnIDENTITY = true;
            Assert.True(Insert.Execute(), Insert.ErrorSQL);
            DataRow Person = Sample1.Row("SELECT * FROM person WHERE personID = ?ID", Insert.Identity);
            Assert.Equal(DBNull.Value, Person["photo"]);
            Assert.Equal(DBNull.Value, Person["details"]);

            ebUPDATE Update = new ebUPDATE("person", Sample1.Credentials);
            // After Write the stream's Position is 2, at its end, yet both bytes reach the row and
            // LoadFromStream still returns them, so the stream is read from its start.
            MemoryStream Written = new MemoryStream();
            Written.Write(new byte[] { 5, 6 }, 0, 2);
            Update.AddBLOB("photo", Written);
            // Condition is raw WHERE text, built here by concatenating the integer id.
            Update.Condition = "personID = " + Insert.Identity;
            Assert.True(Update.Execute(), Update.ErrorSQL);
            Assert.Equal(new byte[] { 5, 6 }, Sample1.Row("SELECT photo FROM person WHERE personID = ?ID", Insert.Identity)[0]);
            Assert.Equal(new byte[] { 5, 6 }, BlobSQL.LoadFromStream(Written));
        }

        [Fact]
        public void InsertIntoAnUnknownColumnGivesFalseWithTheError()
        {
            ebINSERT Insert = new ebINSERT("person", Sample1.Credentials);
            Insert.AddValue("no_such_column", 1);
            Assert.False(Insert.Execute());
            Assert.Contains("no_such_column", Insert.ErrorSQL);
        }

        [Fact]
        public void UpdateWithAConditionChangesTheRow()
        {
            int PersonID = Sample1.NewPerson(Sample1.UniqueName());
            ebUPDATE Update = new ebUPDATE("person", Sample1.Credentials);
            Update.AddField("firstname", DbType.String, "Changed");
            Update.AddValue("civilstateID", 1);
            Update.AddNULL("email");
            Update.Condition = "personID = " + PersonID;
            Assert.True(Update.Execute(), Update.ErrorSQL);
            DataRow Person = Sample1.Row("SELECT * FROM person WHERE personID = ?ID", PersonID);
            Assert.Equal("Changed", Person["firstname"]);
            Assert.Equal(1, ebField.AsInteger(Person["civilstateID"]));
        }

        [Fact]
        public void UpdateWithoutAConditionIsRefused()
        {
            ebUPDATE Update = new ebUPDATE("person", Sample1.Credentials);
            Update.AddField("firstname", DbType.String, "Everybody");
            Assert.False(Update.Execute());
            // With no Condition the UPDATE is refused before it runs; row 1 keeps its sample
            // firstname 'Juan', so nothing was written.
            Assert.Contains("DataUPDATE.Finalizar", Update.ErrorSQL);
            Assert.Equal("Juan", Sample1.Row("SELECT firstname FROM person WHERE personID = ?ID", 1)[0]);
        }

        /// <summary>
        /// Green's underlying value is 1, which is the literal AddValue writes for it.
        /// </summary>
        enum Color { Red, Green }

        [Fact]
        public void AddValueWritesLiteralsByTypeAndRefusesOthers()
        {
            System.Globalization.CultureInfo Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // es-ES writes decimals with a comma, yet 1.5 and 2.25 are expected with a period, so
            // literals do not follow the thread's culture. The old culture is put back at the end.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
            MySqlCommand Command = new MySqlCommand();
            // Built on a MySqlCommand with no connection, so only the text and its parameters are
            // checked.
            DataINSERT Insert = new DataINSERT(Command, DataBaseType.MySQL, "t");
            Insert.AddValue("i", 5);
            Insert.AddValue("e", Color.Green);
            Insert.AddValue("b", true);
            Insert.AddValue("d", new DateTime(2001, 2, 3, 4, 5, 6));
            Insert.AddValue("s", "text");
            Insert.AddValue("c", 'x');
            Insert.AddValue("u", 7u);
            Insert.AddValue("m", 1.5m);
            Insert.AddValue("f", 2.25);
            Insert.AddGETDATE("g");
            // A Guid has no literal form here, so AddValue throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => Insert.AddValue("x", Guid.Empty));
            Insert.ReturnIDENTITY = true;
            Insert.Finish();
            // Numbers, the enum and the bool go in as literals, and the date is quoted as
            // yyyy-MM-dd HH:mm:ss. The string and the char become ?s and ?c parameters, and
            // GETDATE becomes CURRENT_TIMESTAMP. MySQL.ReturnIDENTITY follows on its own line, and
            // each line ends with a newline.
            Assert.Equal(string.Join(Environment.NewLine, "INSERT INTO t", "(i,e,b,d,s,c,u,m,f,g)",
                " VALUES (5,1,1,'2001-02-03 04:05:06',?s,?c,7,1.5,2.25,CURRENT_TIMESTAMP);", MySQL.ReturnIDENTITY, ""), Insert.SentenceSQL);
            Assert.Equal("text", Command.Parameters["S"].Value);
            // The char parameter is typed as a fixed-length ANSI string.
            Assert.Equal(DbType.AnsiStringFixedLength, Command.Parameters["C"].DbType);
            System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
        }
    }
}
