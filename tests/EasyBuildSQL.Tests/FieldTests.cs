/*
 * Checks the conversion helpers of ebField and the byte helpers of ebBLOBField. ebField turns
 * values of other types into the type asked for and gives that type's default for DBNull.
 * ebBLOBField writes a byte array read from the database to a named file, a temp file or a
 * MemoryStream, and turns away values that are not bytes.
 */
using System;
using System.Data.Common;
using System.IO;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class FieldTests
    {
        [Fact]
        public void FieldsConvertValuesAndDefaultOnDBNull()
        {
            Assert.Equal("12", ebField.AsString(12L));
            Assert.Equal(12, ebField.AsInteger(12UL));
            Assert.Equal(12L, ebField.AsInt64("12"));
            Assert.True(ebField.AsBoolean((sbyte)1));
            Assert.Equal(new DateTime(2001, 2, 3), ebField.AsDateTime(new DateTime(2001, 2, 3)));
            Assert.Equal(1.5, ebField.AsDouble(1.5m));
            // AsChar reads an integer as a character code, so 65 gives 'A'.
            Assert.Equal('A', ebField.AsChar(65));

            // DBNull gives an empty string, zero, false, '\0' or DateTime.MinValue instead of an
            // exception.
            object Null = DBNull.Value;
            Assert.Equal("", ebField.AsString(Null));
            Assert.Equal(0, ebField.AsInteger(Null));
            Assert.Equal(0L, ebField.AsInt64(Null));
            Assert.False(ebField.AsBoolean(Null));
            Assert.Equal(DateTime.MinValue, ebField.AsDateTime(Null));
            Assert.Equal(0.0, ebField.AsDouble(Null));
            Assert.Equal(0f, ebField.AsSingle(Null));
            Assert.Equal((byte)0, ebField.AsByte(Null));
            Assert.Equal('\0', ebField.AsChar(Null));
            Assert.Equal((ushort)0, ebField.AsWord(Null));
            Assert.Equal(0u, ebField.AsLong(Null));
        }

        [Fact]
        public void BLOBFieldSavesWhatTheDatabaseGives()
        {
            byte[] Photo = { 10, 20, 30 };
            // Only photo is set, sent through a stream, and Identity then lets the SELECT find
            // this row.
            ebINSERT Insert = new ebINSERT("person", Sample1.Credentials);
            Insert.AddBLOB("photo", new MemoryStream(Photo));
            Insert.ReturnIDENTITY = true;
            Assert.True(Insert.Execute(), Insert.ErrorSQL);

            ebQuery Query = new ebQuery(Sample1.Credentials);
            Query.AddSQL("SELECT photo FROM person WHERE personID = ?ID");
            Query.AddParameter("ID", System.Data.DbType.Int32, Insert.Identity);
            DbDataReader Reader = Query.OpenDataReader();
            Assert.True(Reader.Read());
            object Field = Reader[0];
            Reader.Close();

            string Directory = Path.GetTempPath();
            // Given a directory and a name, SaveToFile reports success as a bool. Given only an
            // extension, it creates a temp file and returns its path, which ends in that
            // extension.
            Assert.True(ebBLOBField.SaveToFile(Field, Directory, "ebBLOBField.jpg"));
            Assert.Equal(Photo, File.ReadAllBytes(Path.Combine(Directory, "ebBLOBField.jpg")));
            string TempFile = ebBLOBField.SaveToFile(Field, "jpg");
            Assert.EndsWith(".jpg", TempFile);
            Assert.Equal(Photo, File.ReadAllBytes(TempFile));
            Assert.Equal(Photo, ebBLOBField.SaveToMemoryStream(Field).ToArray());
        }

        [Fact]
        public void BLOBFieldRefusesWhatIsNotBytes()
        {
            // A string or null gives false, DBNull gives an empty path, and DBNull or null gives a
            // null stream, so callers check the result before using it.
            Assert.False(ebBLOBField.SaveToFile((object)"text", Path.GetTempPath(), "refused.jpg"));
            Assert.False(ebBLOBField.SaveToFile((object)null, Path.GetTempPath(), "refused.jpg"));
            Assert.Equal(string.Empty, ebBLOBField.SaveToFile(DBNull.Value, "jpg"));
            Assert.Null(ebBLOBField.SaveToMemoryStream(DBNull.Value));
            Assert.Null(ebBLOBField.SaveToMemoryStream(null));
        }
    }
}
