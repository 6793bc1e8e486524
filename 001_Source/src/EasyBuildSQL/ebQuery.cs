using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace EasyBuildSQL
{
    /// <summary>
    ///Clase que extrae datos de las tablas y vistas de la base de datos por medio de una sentencia SELECT
    /// </summary>
    public class ebQuery:ebDataSet
    {
        /// <summary>
        /// When true, Initialize opens the text with BEGIN_TRANSACTION and Finish appends COMMIT.
        /// </summary>
        private bool fUseTransaction = false;
        private StringBuilder fSQL=null;
        

        #region Constructores
        public ebQuery(string UserName, string Password, string DBName, string Server, DataBaseType DBType) :
            base(UserName,  Password,  DBName,  Server,  DBType)
        {
        }

        public ebQuery(ConnectionCredentials Credentials)
            : base(Credentials)
        {
        }
        #endregion

        #region Métodos Internos
        /// <summary>
        /// Builds CommandText from fSQL before every execution. COMMIT is appended only while
        /// CommandText is still empty, so running the object again does not append it twice.
        /// </summary>
        private void Finish()
        {
            if (fSQL != null)
            {
                if (fUseTransaction && String.IsNullOrEmpty(fCommand.CommandText)) //el COMMIT se agrega solo en la primera ejecución
                {
                    switch (fDBType)
                    {
                        case DataBaseType.MSSQL:
                            fSQL.Append(MSSQL.COMMIT);
                            break;
                        case DataBaseType.MySQL:
                            fSQL.Append(MySQL.COMMIT);
                            break;
                    }
                }
                // On MSSQL the '?' names become '@' both in the text and on the parameters, e.g.
                // "?ID" becomes "@ID". StringBuilder.Replace is case sensitive and names are
                // upper-cased, so placeholders in the text must be written in upper case.
                if (fDBType == DataBaseType.MSSQL)
                {
                    foreach (DbParameter Parameter in fCommand.Parameters)
                    {
                        string key = Parameter.ParameterName;
                        string value = Parameter.ParameterName.Replace("?", "@");

                        fSQL = fSQL.Replace(key, value);
                        Parameter.ParameterName = value;
                    }
                    fCommand.CommandText = fSQL.ToString().Trim();
                }
                else
                {
                    // Other database types get a trailing ';' if the text lacks one; MSSQL text is
                    // only trimmed.
                    fCommand.CommandText = fSQL.ToString().Trim();
                    if (!fCommand.CommandText.EndsWith(";"))
                      fCommand.CommandText+=";";
                }
            }
            else
                fCommand.CommandText=String.Empty;
        }
        #endregion

        #region Métodos externos
        /// <summary>
        /// Prepara el objeto para poder ser ejecutado, cuando se modifican las propiedades interiores o se adicionan parametros
        /// </summary>
        protected override void Initialize()
        {
            // Discards any earlier text. A transaction starts with BEGIN_TRANSACTION; without one,
            // MSSQL starts with CONNECTION_OPTIONS instead.
            base.Initialize();
            fSQL = new StringBuilder();
            if (fUseTransaction)
            {
                switch (fDBType)
                {
                    case DataBaseType.MSSQL:
                        fSQL.AppendLine(MSSQL.BEGIN_TRANSACTION);
                        break;
                    case DataBaseType.MySQL:
                        fSQL.AppendLine(MySQL.BEGIN_TRANSACTION);
                        break;
                }
            }
            else
                if(fDBType==DataBaseType.MSSQL)
                  fSQL.AppendLine(MSSQL.CONNECTION_OPTIONS);
        }

        /// <summary>
        /// Define el tipo de inicialización que llevará a cabo la sentencia
        /// </summary>
        /// <param name="Clean"> True: si se debe resetear los objetos que contiene la sentencia</param>
        /// <param name="UseTransaction"> True: si se desea envolver la sentencia en una transaccion</param>
        public void Init(bool Clean, bool UseTransaction)
        {
            // Rebuilds when there is no text yet, when Clean is asked for, or whenever
            // UseTransaction is true. Init(false, false) on an existing object keeps its text and
            // its transaction flag.
            if ((fSQL == null) || (Clean) || (UseTransaction))
            {
                this.fUseTransaction = UseTransaction;
                this.Initialize();
            }
        }

        public void Init()
        {
            this.Init(true, false);
        }
        public void Init(bool Clean)
        {
            this.Init(Clean, false);
        }

        /// <summary>
        /// Devuelve la sentencia en formato SQL
        /// </summary>
        /// <returns>String</returns>
        public string SQL
        {
            get
            {
                // Empty before the first Init, AddSQL or parameter.
                if (fSQL == null)
                    return "";
                else
                    return fSQL.ToString();
            }
        }

        /// <summary>
        /// Crea otro parámetro que será añadido al string de la sentencia y se devuelve el objeto para envíar datos hacia el servidor mediante la propiedad .value del parámetro
        /// </summary>
        /// <returns>DbParameter</returns>
        public DbParameter AddParameter(string Name, DbType Type, object Value, int Large)
        {
            return this.CreateParameter(Name, Type, ParameterDirection.Input, Value, Large);
        }
        /// <summary>
        /// Crea otro parámetro que será añadido al string de la sentencia y se devuelve el objeto para envíar datos hacia el servidor mediante la propiedad .value del parámetro
        /// </summary>
        /// <returns>DbParameter</returns>
        public DbParameter AddParameter(string Name, DbType Type, object Value)
        {
            return this.CreateParameter(Name, Type, ParameterDirection.Input, Value, 0);
        }

        /// <summary>
        /// Adiciona manualmente más texto a la sentencia SQL
        /// </summary>
        public void AddSQL(string SQL)
        {
            if (!this.fInited)
                Initialize();
            // AppendLine keeps each added fragment on its own line.
            fSQL.AppendLine(SQL);
        }

        /// <summary>
        /// Ejecuta la sentencia indicada
        /// </summary>
        /// <returns>true: si se obtuvo los datos indicados</returns>
        public override bool Execute()
        {
            this.Finish();
            try
            {
                fConnection.Open();
                fCommand.Connection =  fConnection.Connection;
                // The connection is closed on both paths; failures return false with the message
                // in fErrorSQL instead of throwing.
                fCommand.ExecuteNonQuery();
                fConnection.Close();
                return true;
            }
            catch (Exception Error)
            {
                fConnection.Close();
                fErrorSQL = Error.Message;
                return false;
            }
        }

        /// <summary>
        /// Abre un DataReader con los datos solicitados
        /// </summary>
        /// <returns>True: si se obtuvo los datos indicados</returns>
        public override DbDataReader OpenDataReader()
        {
            this.Finish();
            try
            {
                fConnection.Open();
                fCommand.Connection = fConnection.Connection;
                // CloseConnection ties the connection to the reader, so the caller must close the
                // reader. On failure null is returned.
                return fCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception Error)
            {
                fConnection.Close();
                fErrorSQL = Error.Message;
                return null;
            }
        }

        /// <summary>
        /// Abre una readonly DataSet con los datos solicitados
        /// </summary>
        /// <returns>DataSet. null si hubo error</returns>
        public override DataSet OpenDataSet()
        {
            this.Finish();
            try
            {
                DataSet Datos = new DataSet();
                fConnection.Open();
                fCommand.Connection = fConnection.Connection;
                // A database type with no case here returns an empty DataSet.
                switch (fDBType)
                {
                    case DataBaseType.MSSQL:
                        // The cast requires fCommand to be the provider's own command type.
                        DbDataAdapter SQLAdapter = new SqlDataAdapter((SqlCommand)fCommand);
                        SQLAdapter.Fill(Datos);
                        break;
                    case DataBaseType.MySQL:
                        DbDataAdapter MySQLAdapter = new MySqlDataAdapter((MySqlCommand)fCommand);
                        MySQLAdapter.Fill(Datos);
                        break;
                }
                fConnection.Close();
                return Datos;
            }
            catch (Exception Error)
            {
                fConnection.Close();
                fErrorSQL = Error.Message;
                return null;
            }
        }
       
        #endregion
    }
}
