using System;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace EasyBuildSQL
{
    /// <summary>
    ///Clase que agrega registros a una tabla de la base de datos por medio de una sentencia INSERT
    /// </summary>
    public class ebINSERT:ebDataModify
    {
        private DataINSERT fInsert;
        private int fIdentity=0;

		#region Constructores
        public ebINSERT(string Table, string UserName, string Password, string DBName, string Server, DataBaseType DBType) :
            base(Table, UserName, Password, DBName, Server, DBType)
        {
            // fCommand already exists because the base constructor ran first. Assigning fSentencia
            // makes the inherited Add methods write to this INSERT.
            fInsert = new DataINSERT(fCommand, DBType,Table);
            fSentencia = fInsert;
            this.Initialize();
        }

        public ebINSERT(string Table,ConnectionCredentials Credentials) :
            base(Table, Credentials)
        {
            fInsert = new DataINSERT(fCommand, Credentials.ObtainDBType(), Table);
            fSentencia = fInsert;
            this.Initialize();
        }
		#endregion

		#region Propiedades
        public int Identity
        { get { return fIdentity; } }

        public bool ReturnIDENTITY
        {
            get { return fInsert.ReturnIDENTITY;}
            set { fInsert.ReturnIDENTITY = value;}
        }
		#endregion

		#region Metodos externos

        /// <summary>
        /// Prepara el objeto para poder ser ejecutado, cuando se modifican las propiedades interiores o se adicionan parametros
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            fInsert.Initiate();
        }

        /// <summary>
        /// Ejecuta la sentencia en el servidor de base de datos
        /// </summary>
        /// <returns>True si la ejecución fue con exito</returns>
        public override bool Execute()
        {
            try
            {
                // Finish completes SentenceSQL, so it must run before CommandText is read.
                fInsert.Finish();
                fCommand.CommandText = fInsert.SentenceSQL;
                fConnection.Open();
                fCommand.Connection = fConnection.Connection;
                // Identity changes only when ReturnIDENTITY is true and otherwise keeps its
                // previous value. A DBNull scalar makes Convert.ToInt32 throw, so Execute returns
                // false.
                if (fInsert.ReturnIDENTITY)
                    fIdentity = Convert.ToInt32(fCommand.ExecuteScalar());
                else
                    fCommand.ExecuteNonQuery();
                fConnection.Close();
                return true;
            }
            catch (Exception Error)
            {
                // The connection is closed on both paths, so each Execute opens its own.
                fConnection.Close();
                fErrorSQL = Error.Message;
                return false;
            }
        }
		#endregion
    }
}
