/*
 * Builds one multi-statement SQL batch that runs inside a transaction. The constructor's
 * Initialize call starts the text with the begin-transaction statement. Insert and Update hand out
 * sentence builders bound to the shared command, while free SQL and parameters collect in fScript
 * between them. A builder's SQL joins fSQLBatch only when its Finished event fires, and only one
 * builder may be open at a time. Execute, OpenDataReader and OpenDataSet call Finish, which
 * appends the pending script, the optional identity return and the commit, opens the connection
 * and runs the whole text as one command.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace EasyBuildSQL
{
    /// <summary>
    /// Encapsula un grupo de sentencias SQL que se enviaran como un lote al servidor y se ejecutaran como una sola transacción
    /// </summary>
    public class ebBATCH : ebSQL 
    {
        /// <summary>
        /// Whole batch text in execution order; it only ever grows by appends, since nothing in
        /// this class removes text from it.
        /// </summary>
        private StringBuilder fSQLBatch;
        /// <summary>
        /// Holds free SQL and parameters added between sentences. It is flushed into fSQLBatch when
        /// a sentence opens and again in Finish. It shares fCommand, so every parameter ends up on
        /// the one command.
        /// </summary>
        private ebSQLSentence fScript;
        /// <summary>
        /// True from Insert/Update until the builder raises Finished; while true,
        /// CheckOpenedSentence refuses every new building step.
        /// </summary>
        private bool fSentenceIsOpen; 
       
        #region Sentencias
        private SQLSentence OpenedSQLSentence;
        #endregion

        #region IDENTITY
        /// <summary>
        /// Table of the most recent Insert; GetIdentity only checks that it is not null.
        /// </summary>
        private string fCurrentTableINSERT=null;
        private bool fReturnIDENTITY;
        private int fIdentity;
        /// <summary>
        /// Set by GetIdentity and passed to later Insert builders as UseIdentityEnabled; Finish
        /// resets it when ReturnIDENTITY is on.
        /// </summary>
        protected bool fIdentityAvailable;
        #endregion

        #region Propiedades
        /// <summary>
        /// Indica si se reportara el ID del registro INSERTado cuando se ejecute la sentencia.
        /// </summary>
        public bool ReturnIDENTITY { get { return fReturnIDENTITY; } set { fReturnIDENTITY = value; } }
        /// <summary>
        /// ID del registro INSERTado cuando la propiedad ReturnIDENTITY esta en TRUE
        /// </summary>
        public int Identity { get { return fIdentity; } }
        #endregion
    
        #region Constructores
        /// <summary>
        /// Both constructors build fScript on the command the base class created. Initialize then
        /// empties that command and seeds the batch with the begin-transaction text.
        /// </summary>
        public ebBATCH(string UserName, string Password, string DBName, string Server, DataBaseType DBType):base(UserName, Password, DBName, Server, DBType)
        {
            fScript = new ebSQLSentence(fCommand, DBType);
            fSQLBatch = new StringBuilder();
            this.Initialize();
        }

        public ebBATCH(ConnectionCredentials Credentials):base(Credentials)
        {
            fScript = new ebSQLSentence(fCommand, Credentials.ObtainDBType());
            fSQLBatch = new StringBuilder();
            this.Initialize();
        }
        #endregion
        #region Protected
        /// <summary>
        /// Guard at the start of every building step. It throws NotSupportedException while a
        /// sentence is unfinished; otherwise it drops the reference to the last finished sentence.
        /// </summary>
        protected void CheckOpenedSentence()
        {
            if (fSentenceIsOpen)
                throw new NotSupportedException("ebBATCH: Hay una sentencia SQL que espera ser finalizada");
            if (OpenedSQLSentence != null)
                OpenedSQLSentence=null;
        }

        /// <summary>
        /// Marks Sentence as the open one and first moves any free SQL waiting in fScript into the
        /// batch, so text added before Insert/Update stays ahead of that sentence.
        /// </summary>
        protected void RegisterOpenedSentence(SQLSentence Sentence)
        {
            fSentenceIsOpen=true;
            OpenedSQLSentence = Sentence;
            fSQLBatch.AppendLine(fScript.SentenceSQL);
            fScript.Clear();
        }

        #endregion
        #region Metodos externos
        /// <summary>
        /// base.Initialize empties the command's text, parameters and connection. The engine's
        /// begin-transaction statement then becomes the first line of the batch; any other DBType
        /// adds nothing.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            switch (fDBType)
            {
                case DataBaseType.MSSQL:
                    fSQLBatch.AppendLine(MSSQL.BEGIN_TRANSACTION);
                    break;
                case DataBaseType.MySQL:
                    fSQLBatch.AppendLine(MySQL.BEGIN_TRANSACTION);
                    break;
            }
        }
        /// <summary>
        /// Crea una sentencia INSERT
        /// </summary>
        /// <param name="Table">Nombre de la Tabla</param>
        /// <returns>DataINSERT</returns>
        public DataINSERT Insert(string Table)
        {
            // The builder writes its parameters straight onto fCommand; its SQL is collected later
            // by SentenceFinished, not here.
            this.CheckOpenedSentence();
            DataINSERT INSERT = new DataINSERT(fCommand, fDBType, Table);
            INSERT.Finished += this.SentenceFinished;
            // Lets this INSERT use the identity made available by an earlier GetIdentity call.
            INSERT.UseIdentityEnabled = fIdentityAvailable;
            fCurrentTableINSERT = Table;
            RegisterOpenedSentence(INSERT);
            return INSERT;
        }
       
        /// <summary>
        /// Crea una sentencia UPDATE
        /// </summary>
        /// <param name="Table">Nombre de la Tabla</param>
        /// <returns>DataUPDATE</returns>
        public DataUPDATE Update(string Table)
        {
            this.CheckOpenedSentence();
            DataUPDATE UPDATE = new DataUPDATE(fCommand, fDBType, Table);
            UPDATE.Finished += this.SentenceFinished;
            RegisterOpenedSentence(UPDATE);
            return UPDATE;
        }

        /// <summary>
        /// Finished handler for both builders. It reopens the batch for new steps and appends the
        /// completed sentence's SQL after any free SQL flushed when the sentence opened.
        /// </summary>
        private void SentenceFinished(object sender, EventArgs e)
        {
            fSentenceIsOpen = false;
            fSQLBatch.AppendLine(OpenedSQLSentence.SentenceSQL);
        }

        /// <summary>
        /// Refused while a sentence is open, so free SQL never lands inside a half-built INSERT or
        /// UPDATE.
        /// </summary>
        public void AddSQL(string SQL)
        {
            this.CheckOpenedSentence();
            fScript.Add(SQL);
        }

        public DbParameter AddParameter(string Name, DbType Type, int Large)
        {
            this.CheckOpenedSentence();
            return fScript.AddParameter(Name, Type, null, Large);
        }

        public DbParameter AddParameter(string Name, DbType Type)
        {
            // A size of 0 is passed through unchanged to fScript.AddParameter.
            return this.AddParameter(Name, Type, 0);
        }

        /// <summary>
        /// Usar si en una sentencia INSERT, el ID se puede obtener hasta el final, al terminar de construir toda la sentencia INSERT
        /// Ud deberá usar esta función luego de crear la sentencia, pero sin antes llamar a Execute() ó a OpenDataSet()
        /// </summary>
        public void GetIdentity()
        {
            // Needs ReturnIDENTITY set and at least one Insert made, otherwise it throws. The
            // lines go straight into fSQLBatch, so free SQL still waiting in fScript will follow
            // them. MSSQL gets a declaration line plus the fetch line; MySQL gets only the fetch
            // line.
            if (fReturnIDENTITY && fCurrentTableINSERT!=null)
            {
                switch (fDBType)
                {
                    case DataBaseType.MSSQL:
                        fSQLBatch.AppendLine(MSSQL.DeclareIDENTITY);
                        fSQLBatch.AppendLine(MSSQL.GetIDENTITY);
                        break;
                    case DataBaseType.MySQL:
                        fSQLBatch.AppendLine(MySQL.GetIDENTITY);
                        break;
                }
                fIdentityAvailable = true;
            }
            else
                throw new NotSupportedException("ebBATCH.GetIdentity: No se ha definido el retorno de IDENTITY");
        }
        
        /// <summary>
        /// Finish runs inside the try, so a failure while building, opening or executing is caught.
        /// The connection is then closed, the message is kept in ErrorSQL and false is returned.
        /// </summary>
        public override bool Execute()
        {
            try
            {
                Finish();
                // With ReturnIDENTITY, ExecuteScalar returns the first column of the first row,
                // which is converted to int.
                if (fReturnIDENTITY)
                    fIdentity = Convert.ToInt32(fCommand.ExecuteScalar());
                else
                    fCommand.ExecuteNonQuery();
                fConnection.Close();
                return true;
            }
            catch (Exception e)
            {
                fConnection.Close();
                fErrorSQL = e.Message;
                return false;
            }
        }

        public DbDataReader OpenDataReader()
        {
            try
            {
                Finish();
                // CloseConnection ties the connection's life to the reader, so the caller must
                // close the reader to release the connection.
                DbDataReader DataReader = fCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The first row is consumed to read the identity from column 0, where DBNull gives
                // 0. The returned reader is therefore already past that row.
                if (fReturnIDENTITY)
                {   
                    DataReader.Read();
                    fIdentity = ebField.AsInteger(DataReader[0]);
                }
                return DataReader;
            }
            catch (Exception e)
            {
                fConnection.Close();
                fErrorSQL = e.Message;
                return null;
            }
        }

        public DataSet OpenDataSet()
        {
            try
            {
                Finish();
                DbDataAdapter Adapter;
                DataSet Datos = new DataSet();
                // Switches on the connection's engine, which was built from the same DBType as
                // fDBType; each cast matches the command type created for that engine.
                switch (fConnection.DataBase)
                {
                    case DataBaseType.MSSQL:
                        Adapter = new SqlDataAdapter((SqlCommand)fCommand);
                        Adapter.Fill(Datos);
                        break;
                    case DataBaseType.MySQL:
                        Adapter = new MySqlDataAdapter((MySqlCommand)fCommand);
                        Adapter.Fill(Datos);
                        break;
                }

                if (fReturnIDENTITY)
                {
                    // The identity is read from column NEWRECORD in the first row of the last
                    // result table, since Finish appends the identity-return text just before
                    // COMMIT.
                    DataRow fila = Datos.Tables[Datos.Tables.Count - 1].Rows[0];
                    fIdentity = ebField.AsInteger(fila["NEWRECORD"]);
                }
                fConnection.Close();
                return Datos;
            }
            catch (Exception e)
            {
                fConnection.Close();
                fErrorSQL = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Closes the batch. With ReturnIDENTITY, the engine's identity-return text goes in before
        /// COMMIT. The remaining script is then appended, the full text becomes the command text,
        /// and the connection is opened and attached.
        /// </summary>
        private void Finish()
        {
            switch (fDBType)
            {
                case DataBaseType.MSSQL:
                    if (fReturnIDENTITY)
                    {
                        fScript.Add(MSSQL.ReturnIDENTITYAvailable);
                        fIdentityAvailable = false;
                    }
                    fScript.Add(MSSQL.COMMIT);
                    break;
                case DataBaseType.MySQL:
                    if (fReturnIDENTITY)
                    {
                        fScript.Add(MySQL.ReturnIDENTITYAvailable);
                        fIdentityAvailable = false;
                    }
                    fScript.Add(MySQL.COMMIT);
                    break;
            }
            fSQLBatch.AppendLine(fScript.SentenceSQL);
            fCommand.CommandText = fSQLBatch.ToString();
            // ebConnection.Open returns false instead of throwing when opening fails, so such a
            // failure only surfaces when the command executes.
            fConnection.Open();
            fCommand.Connection = fConnection.Connection;
        }
        #endregion

    }
}
