/*
 * Checks ebBATCH, which gathers several INSERT and UPDATE sentences and runs them together against
 * the sample MySQL database. Each sentence is opened with Batch.Insert or Batch.Update, filled
 * with fields and closed with Finish before the next one may start. GetIdentity, called once
 * ReturnIDENTITY is set, keeps the new identity so that later sentences can use it through
 * AddIdentity. Rows are read back with Sample1.Row. A failure gives a false or null result, with
 * the message in ErrorSQL.
 */
using System;
using System.Data;
using System.Data.Common;
using EasyBuildSQL;
using Xunit;

namespace EasyBuildSQL.Tests
{
    public class BatchTests
    {
        // The person's INSERT, as frmExecuteBatchSQL.ExecBatch_Click builds it, followed by GetIdentity
        static ebBATCH PersonBatch(string LastName)
        {
            ebBATCH Batch = new ebBATCH(Sample1.Credentials);
            DataINSERT Person = Batch.Insert("person");
            Person.AddField("firstname", DbType.String, "Batch");
            Person.AddField("lastname", DbType.String, LastName);
            Person.AddNULL("photo");
            Person.AddField("civilstateID", DbType.Int16, 2);
            Person.Finish();
            // ReturnIDENTITY is set before GetIdentity: on a fresh batch where it is not set,
            // GetIdentity throws NotSupportedException, as
            // SentencesMustBeFinishedAndIdentityAskedFor shows.
            Batch.ReturnIDENTITY = true;
            Batch.GetIdentity();
            return Batch;
        }

        [Fact]
        public void BatchLinksPersonAndAddressInOneTransaction()
        {
            string LastName = Sample1.UniqueName();
            ebBATCH Batch = PersonBatch(LastName);

            DataINSERT Address = Batch.Insert("physical_address");
            Address.AddField("street", DbType.String, "Calle 1");
            Address.AddField("city", DbType.String, "Bogota");
            Address.AddValue("countryID", 3);
            Address.AddNULL("phone");
            Address.AddField("fax", DbType.String, "555");
            Address.Finish();

            DataINSERT Link = Batch.Insert("address_person");
            // With UseIdentityEnabled on, AddIdentity takes the person's identity kept by
            // GetIdentity. With it off, AddIdentity takes the identity of the latest INSERT, here
            // physical_address. The SQL Server text in MSSQLTests shows these two forms as
            // @NEWRECORD and scope_identity().
            Link.UseIdentityEnabled = true;
            Link.AddIdentity("personID");
            Link.UseIdentityEnabled = false;
            Link.AddIdentity("addressID");
            Link.AddField("addresstypeID", DbType.Int16, 2);
            Link.Finish();
            // This test never reads Batch.Identity, so ReturnIDENTITY is cleared before Execute;
            // the tests that read Identity leave it set.
            Batch.ReturnIDENTITY = false;
            Assert.True(Batch.Execute(), Batch.ErrorSQL);

            // The joins return a row only if address_person links this person to the new address,
            // so a non-null row proves that both identities were written.
            DataRow Row = Sample1.Row("SELECT pa.street, pa.countryID, pa.fax, ap.addresstypeID FROM person p " +
                "INNER JOIN address_person ap ON p.personID = ap.personID " +
                "INNER JOIN physical_address pa ON ap.addressID = pa.addressID WHERE p.lastname = ?ID", LastName);
            Assert.NotNull(Row);
            Assert.Equal("Calle 1", Row["street"]);
            Assert.Equal(3, ebField.AsInteger(Row["countryID"]));
            Assert.Equal("555", Row["fax"]);
            Assert.Equal(2, ebField.AsInteger(Row["addresstypeID"]));
        }

        [Fact]
        public void OpenDataSetGivesTheNewIdentityAfterTheRowsAskedFor()
        {
            string LastName = Sample1.UniqueName();
            ebBATCH Batch = PersonBatch(LastName);
            Batch.AddSQL("SELECT country_name FROM country WHERE countryID = 2;");
            DataSet DS = Batch.OpenDataSet();
            Assert.True(DS != null, Batch.ErrorSQL);
            // Table 0 holds the country SELECT added after the person INSERT, and Batch.Identity
            // still gives the new person's id.
            Assert.Equal("Peru", DS.Tables[0].Rows[0][0]);
            Assert.Equal(LastName, Sample1.Row("SELECT lastname FROM person WHERE personID = ?ID", Batch.Identity)[0]);
        }

        [Fact]
        public void UpdateJoinsItsConditionClauses()
        {
            int PersonID = Sample1.NewPerson(Sample1.UniqueName());
            ebBATCH Batch = new ebBATCH(Sample1.Credentials);
            DataUPDATE Update = Batch.Update("person");
            Update.AddField("firstname", DbType.String, "Both");
            Update.AddCondition("personID = " + PersonID);
            // The second clause carries its own AND, so the clauses are joined as given and the
            // caller writes the connector.
            Update.AddCondition("AND civilstateID IS NULL");
            Update.Finish();
            Assert.True(Batch.Execute(), Batch.ErrorSQL);
            Assert.Equal("Both", Sample1.Row("SELECT firstname FROM person WHERE personID = ?ID", PersonID)[0]);
        }

        [Fact]
        public void OpenDataReaderGivesTheNewIdentity()
        {
            string LastName = Sample1.UniqueName();
            ebBATCH Batch = PersonBatch(LastName);
            DbDataReader Reader = Batch.OpenDataReader();
            Assert.True(Reader != null, Batch.ErrorSQL);
            Reader.Close();
            Assert.Equal(LastName, Sample1.Row("SELECT lastname FROM person WHERE personID = ?ID", Batch.Identity)[0]);
        }

        [Fact]
        public void SentencesMustBeFinishedAndIdentityAskedFor()
        {
            ebBATCH Batch = new ebBATCH(Sample1.Credentials);
            // A fresh batch has no sentence and ReturnIDENTITY is not set, and GetIdentity throws
            // in that state.
            Assert.Throws<NotSupportedException>(() => Batch.GetIdentity());
            DataINSERT Person = Batch.Insert("person");
            Person.AddField("lastname", DbType.String, "Open");
            // While the person INSERT is unfinished, opening another sentence of either kind
            // throws.
            Assert.Throws<NotSupportedException>(() => Batch.Insert("physical_address"));
            Assert.Throws<NotSupportedException>(() => Batch.Update("person"));
        }

        [Fact]
        public void AFailingBatchGivesFalseWithTheError()
        {
            ebBATCH Batch = new ebBATCH(Sample1.Credentials);
            DataINSERT Insert = Batch.Insert("no_such_table");
            Insert.AddValue("a", 1);
            Insert.Finish();
            Assert.False(Batch.Execute());
            Assert.Contains("no_such_table", Batch.ErrorSQL);
        }
    }
}
