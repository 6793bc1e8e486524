using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace EasyBuildSQL
{
    /// <summary>
    ///Clase que ejecuta un procedimento almacenado en el servidor de base de datos
    /// </summary>
    public class ebStoredProc : ebDataSet
    {
        /// <summary>
        /// Used as CommandText with CommandType.StoredProcedure.
        /// </summary>
        private string fProcedureName;

        #region Constructores
        public ebStoredProc(string Procedure, string UserName, string Password, string DBName, string Server, DataBaseType DBType):
            base(UserName,  Password,  DBName,  Server,  DBType)
        {
            fProcedureName = Procedure;
        }

        /// <summary>
        /// Inicializa una instancia de la clase
        /// </summary>
        public ebStoredProc(string Procedure, ConnectionCredentials Credentials) :
            base(Credentials)
        {
            fProcedureName = Procedure;
        }
        #endregion

        #region Métodos Externos

        public DbParameter AddParameter(string Name, DbType Type, ParameterDirection Direction)
        {
            return this.CreateParameter(Name, Type, Direction, null, 0);
        }

        public DbParameter AddParameter(string Name, DbType Type)
        {
            return this.CreateParameter(Name, Type, ParameterDirection.Input, null, 0);
        }
                
        /// <summary>
        /// Prepara el objeto para poder ser ejecutado, cuando se modifican las propiedades interiores o se adicionan parametros
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize must run first so fInited is already true when CreateParameter is
            // called below; otherwise CreateParameter would call Initialize again.
            base.Initialize();
            
            fCommand.CommandText = fProcedureName;
            fCommand.CommandType = CommandType.StoredProcedure;
            // Only MSSQL gets a return value parameter; ParameterName keeps the '@' and
            // upper-cases it.
            if (fDBType == DataBaseType.MSSQL)
                CreateParameter("@RETURN_VALUE", DbType.Int32, ParameterDirection.ReturnValue);
        }

        /// <summary>
        /// Prepara el objeto si aún no ha sido inicializado
        /// </summary>
        private void Finish()
        {
            // A procedure called with no parameters still gets its CommandText and CommandType set
            // here.
            if (!fInited)
                this.Initialize();
        }

        /// <summary>
        /// Ejecuta el procedimento indicado
        /// </summary>
        /// <returns>true: si se obtuvo los datos indicados</returns>
        public override bool Execute()
        {
            this.Finish();
            try
            {
                this.fConnection.Open();
                this.fCommand.Connection = this.fConnection.Connection;
                this.fCommand.ExecuteNonQuery();
                this.fConnection.Close();
                return true;
            }
            catch (Exception Error)
            {
                this.fConnection.Close();
                this.fErrorSQL = Error.Message;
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
                this.fConnection.Open();
                this.fCommand.Connection = fConnection.Connection;
                // CloseConnection ties the connection to the reader, so the caller must close the
                // reader. On failure null is returned.
                return fCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception Error)
            {
                this.fConnection.Close();
                this.fErrorSQL = Error.Message;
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
                this.fConnection.Open();
                this.fCommand.Connection = fConnection.Connection;
                // A database type with no case here returns an empty DataSet.
                switch (fDBType)
                {
                    case DataBaseType.MSSQL:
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
                this.fConnection.Close();
                this.fErrorSQL = Error.Message;
                return null;
            }
        }
        #endregion
    }
}
