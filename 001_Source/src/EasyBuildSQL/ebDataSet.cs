using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace EasyBuildSQL
{
    //<summary>
    //Clase abstracta que obtiene datos desde el servidor
    //</summary>
    public abstract class ebDataSet:ebSQL
    {
        /// <summary>
        /// Set by Initialize; while false, CreateParameter runs Initialize first, so the first
        /// parameter added also prepares the object.
        /// </summary>
        protected bool fInited;
        
        //Inicializa una instancia de la clase
        public ebDataSet(string UserName, string Password, string DBName, string Server, DataBaseType DBType) :
            base( UserName,  Password,  DBName,  Server,  DBType)
        {
        }

        public ebDataSet(ConnectionCredentials Credentials):base(Credentials)
        {
        }

        public abstract DbDataReader OpenDataReader();
        public abstract DataSet OpenDataSet();

        /// <summary>
        /// Prepara el objeto para poder ser ejecutado
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Set after base.Initialize and before any subclass adds parameters in its own
            // Initialize, so those CreateParameter calls do not start Initialize again.
            fInited = true;
        }

        private string ParameterName(string Name)
        {
            if (this is ebQuery)
            {
                if (Name[0] != '?')
                    Name = '?' + Name;
                return Name.ToUpper();
            }

            switch (fDBType)
            {
                case DataBaseType.MSSQL:
                    if (Name[0] != '@')
                        Name = '@' + Name;
                    return Name.ToUpper();
                case DataBaseType.MySQL:
                    // Replace removes every '@' in the name, not only the leading one.
                    if (Name[0] == '@')
                        Name = Name.Replace("@", "");
                    return "v_"+Name.ToUpper();

                default:
                    if (Name[0] == '@')
                        Name = Name.Replace("@", "");
                    return Name.ToUpper();    
            }
            
        }
       
        /// <summary>
        /// Crea el parametro indicado por Name además lo adiciona a la lista que será env. al servidor 
        /// </summary>
        protected DbParameter CreateParameter(string Name, DbType Type, ParameterDirection Direction)
        {
            return this.CreateParameter(Name, Type, Direction, null, 0);
        }
        protected DbParameter CreateParameter(string Name, DbType Type, ParameterDirection Direction, object Value)
        {
            return this.CreateParameter(Name, Type, Direction, Value, 0);
        }

		/// <summary>
        /// Crea el parametro indicado por Name con un tamaño especificado por Large. Adicionalmente 
        /// se adiciona a la lista que será envíada al servidor.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="Type"></param>
		/// <param name="Direction"></param>
		/// <param name="Value"></param>
		/// <param name="Large"></param>
		/// <returns></returns>
		protected DbParameter CreateParameter(string Name, DbType Type, ParameterDirection Direction, object Value, int Large)
		{
            // Parameters go on fCommand, so the object must be initialized before the first one is
            // created.
            if (!this.fInited)
                Initialize();

            DbParameter parameter = fCommand.CreateParameter();
			parameter.DbType = Type;
			parameter.Direction = Direction;
			parameter.ParameterName = ParameterName(Name);
            // A null Value leaves the provider's default instead of setting DBNull; a Large of 0
            // keeps the default size.
            if (Value != null)
                parameter.Value = Value;
            if (Large != 0)
              parameter.Size = Large;
            fCommand.Parameters.Add(parameter);
            return parameter;
		}

		/// <summary>
		/// Devuelve el objeto parámetro que será envíado al servidor
		/// </summary>
		/// <param name="Name"></param>
		/// <returns>System.Data.Common.DbParameter</returns>
        public DbParameter Parameter(string Name)
		{
            // The same normalization is applied, so callers pass the name as they gave it to
            // CreateParameter.
            return this.fCommand.Parameters[ParameterName(Name)];
		}

		/// <summary>
		/// Agrega un valor del tipo BLOB mediante un archivo que lo contiene a cualquier sentencia
		/// </summary>
		/// <param name="Parameter"></param>
		/// <param name="FileName"></param>
		/// <returns>True: si se ejecuto con exito</returns>
        public bool AddParameterBLOB(string Parameter, string FileName)
        {
            bool Ok=false;
            // The parameter is added even when false is returned, so the command still carries it.
            DbParameter parameter = CreateParameter(Parameter, DbType.Binary, ParameterDirection.Input);
            // A null or empty FileName sends DBNull and returns false.
            if (string.IsNullOrEmpty(FileName))
            {
                parameter.Value = System.DBNull.Value;
            }
            else  
            {
                byte[] Blob=BlobSQL.LoadFromFile(FileName);
                if (Blob != null && Blob.Length>0)		
                {
                    parameter.Value = Blob;
				    Ok = true;
                }
			}
            return Ok;
        }

        /// <summary>
        /// Agrega un valor del tipo BLOB mediante un Stream a cualquier sentencia
        /// </summary>
        /// <param name="Parameter"></param>
        /// <param name="Stream"></param>
        /// <returns>True: si se ejecuto con exito</returns>
        public bool AddParameterBLOB(string Parameter, System.IO.Stream Stream)
        {
            bool Ok = false;
            DbParameter parameter = CreateParameter(Parameter, DbType.Binary, ParameterDirection.Input);
            // The stream's Length must be readable. An empty stream leaves Value unset and returns
            // false.
            if (Stream.Length != 0)
            {
                byte[] Blob = BlobSQL.LoadFromStream(Stream);
                if (Blob.Length > 0)
                {
                    parameter.Value = Blob;
                    Ok = true;
                }
            }
            return Ok;
        }

	}
        
}
