using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace EasyBuildSQL
{
    /// <summary>
    /// Each instance owns one ebConnection and one provider command, both matched to DBType. A type
    /// other than MSSQL or MySQL leaves fCommand null.
    /// </summary>
    public abstract class ebSQL
    {
        protected ebConnection fConnection;
        protected DbCommand fCommand;
        protected string fErrorSQL;
        public abstract bool Execute();
        protected DataBaseType fDBType = DataBaseType.MSSQL;

        public ebSQL(string UserName, string Password, string DBName, string Server, DataBaseType DBType)
        {
            PrepareebSQL(UserName, Password, DBName, Server, DBType);
        }

        public ebSQL(ConnectionCredentials Credentials)
        {
            this.PrepareebSQL(Credentials["UserName"],
                              Credentials["Password"],
                              Credentials["DBName"],
                              Credentials["Server"],
                              Credentials.ObtainDBType());
        }

        //suport
        protected void PrepareebSQL(string UserName, string Password, string DBName, string Server, DataBaseType DBType)
        {
            this.fDBType = DBType;
            this.fConnection = new ebConnection(DBType, UserName, Password, DBName, Server);
            switch (DBType)
            {
                case DataBaseType.MSSQL:
                    fCommand = new SqlCommand();
                    break;
                case DataBaseType.MySQL:
                    fCommand = new MySqlCommand();
                    break;
            }
        }

        /// <summary>
        /// Indica si hubo error cuando se envío el query hacia el servidor. Si no hubo error se devuelve un string vacío.
        /// </summary>
        public string ErrorSQL
        {
            get { return this.fErrorSQL; }
        }

        public void Clear()
        {
            this.Initialize();
        }

        /// <summary>
        /// Prepara el objeto para poder ser ejecutado, cuando se modifican las propiedades interiores o se adicionan parametros
        /// </summary>
        protected virtual void Initialize()
        {
            // Detaches the connection and drops the text and parameters so the same command can be
            // built again. ebINSERT calls this before resetting its own statement.
            this.fCommand.Connection = null;
            this.fCommand.CommandText = "";
            this.fCommand.Parameters.Clear();
        }
    }
}
