using System;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Data.Common;

namespace EasyBuildSQL
{
    /// <summary>
    /// Encapsula los datos requeridos y las funciones para la conexión con el servidor de base de datos
    /// </summary>
    public class ebConnection
    {
        protected string FUserName;
        protected string FServer;
        protected string FDBName;
        protected string FPassword;
        protected string FConnectionString;
        protected string FConnectionError;
        protected DbConnection FConnection;
        protected DataBaseType FDataBase= DataBaseType.MSSQL;
        
		/// <summary>
		/// Inicializa una instancia de la clase
		/// </summary>
        public ebConnection(DataBaseType DB, string UserName, string Password, string DBName, string Server)
		{
            this.PrepareebConnection(DB, UserName, Password, DBName, Server);
		}

        /// <summary>
        /// Only these five entries are read, and the connection object is built once from them.
        /// </summary>
        public ebConnection(ConnectionCredentials Credentials)
        {
            PrepareebConnection(Credentials.ObtainDBType(),
                                Credentials["UserName"], 
                                Credentials["Password"], 
                                Credentials["DBName"], 
                                Credentials["Server"]);
        }

        /// <summary>
        /// Indica el tipo de base de datos al que doy acceso
        /// </summary>
        public DataBaseType DataBase { get { return this.FDataBase; } }        

        //Propiedades...........................
        public string UserName               
        {
            get { return this.FUserName; } 
            set { this.FUserName = value; }
        }

        public string Server                 
        {
            get { return this.FServer; } 
            set { this.FServer = value; }
        }

        public string DBName                 
        {
            get { return this.FDBName; } 
            set { this.FDBName = value; }
        }

        public string Password               
        {
            get { return this.FPassword; } 
            set { this.FPassword = value; }
        }

        public string ConnectionString       
        { 
            // The string is rebuilt from the current field values on every read, and each read
            // overwrites FConnectionString.
            get { return this.ReturnConnectionString(); }
        }

        public DbConnection Connection { get { return this.FConnection; } }
        public string ConnectionError { get { return this.FConnectionError; } }

        /// <summary>
        /// prepara la clase para hacer la conexion
        /// </summary>
        protected void PrepareebConnection(DataBaseType DB, string UserName, string Password, string DBName, string Server)
        {
            this.FDataBase = DB;
            this.FUserName = UserName;
            this.FServer = Server;
            this.FDBName = DBName;
            this.FPassword = Password;
            // This is called for its side effect. It fills FConnectionString, which the switch
            // below hands to the provider's constructor.
            this.ReturnConnectionString();
            // The connection is created only here. Setting UserName, Server, DBName or Password
            // later changes ConnectionString but not the string already held by Connection. A type
            // other than MSSQL or MySQL leaves Connection null.
            switch (FDataBase)
            {
                case DataBaseType.MSSQL:
                    this.FConnection = new SqlConnection(this.FConnectionString);
                    break;
                case DataBaseType.MySQL:
                    this.FConnection = new MySqlConnection(this.FConnectionString);
                    break;
            }
        }

		///<summary>
        ///Compone el string para conectar con el servidor
		///</summary>
        protected string ReturnConnectionString()
        {
            switch (this.FDataBase)
            {
                case DataBaseType.MSSQL:
                    // Trusted_Connection=False makes SQL Server authenticate with the User ID and
                    // Password given. With Persist Security Info=True the password stays in the
                    // connection's ConnectionString after it is opened.
                    this.FConnectionString = String.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3};Trusted_Connection=False", FServer, FDBName, FUserName, FPassword);
                    break;
                case DataBaseType.MySQL:
                    // Allow User Variables=True lets the SQL text use @variables that are not
                    // bound as command parameters.
                    this.FConnectionString = String.Format("Data Source={0};Database={1};User Id={2};Password={3}; Allow User Variables=True", FServer, FDBName, FUserName, FPassword);
                    break;
            }
            return this.FConnectionString;
        }

        /// <summary>
        /// Abre una conexión con el servidor de base de datos
        /// </summary>
        /// <returns>True: Si se pudo establecer la conexión con exito</returns>
        public bool Open()
        {
            // Any exception, including opening an already open connection, becomes false with its
            // message in ConnectionError. Success clears the message, so it reflects the last Open
            // or Close.
            try
            {
                this.FConnection.Open();
                this.FConnectionError = "";
                return true;
            }
            catch (Exception OpenError)
            {
                this.FConnectionError = OpenError.Message;
                return false;
            }
        }

        /// <summary>
        /// Cierra una conexión con el servidor de base de datos
        /// </summary>
        public void Close()
        {
            try
            {
                this.FConnection.Close();
                this.FConnectionError = "";
            }
            catch (Exception OpenError)
            {
                this.FConnectionError = OpenError.Message;
            }
        }
    }
}
