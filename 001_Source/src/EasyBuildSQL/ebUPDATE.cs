using System;

namespace EasyBuildSQL
{
	/// <summary>
	/// Contiene las características de una instrucción SQL de actualización de registro
	/// </summary>
	public class ebUPDATE : ebDataModify
	{
		/// <summary>
		/// Also assigned to fSentencia, so both fields refer to the same sentence.
		/// </summary>
		private DataUPDATE fUpdate;

        /// <summary>
        /// Crea un objeto ebUPDATE
        /// </summary>
        /// <param name="Table">Tabla de la base de datos en la que se actualizarán los datos</param>
        /// <param name="UserName">Usuario</param>
        /// <param name="Password">Contraseña de acceso</param>
        /// <param name="DBName">Base de datos especificada</param>
        /// <param name="Server">Servidor a conectarse</param>
        /// <param name="DBType">Base de datos para la cual crear las sentencias</param>
        public ebUPDATE(string Table, string UserName, string Password, string DBName, string Server, DataBaseType DBType)
			:base(Table,UserName,Password,DBName,Server,DBType)
		{
			// fUpdate must exist before Initialize runs, because the override calls
			// fUpdate.Initiate.
			fUpdate = new DataUPDATE(fCommand,DBType, Table);
			fSentencia = fUpdate;
			Initialize();
		}

        /// <summary>
        /// Crea un objeto ebUPDATE desde un objeto con las credenciales de acceso a la base de datos
        /// </summary>
        /// <param name="Table">Tabla de la base de datos en la que se actualizarán los datos</param>
        /// <param name="Credentials">Credenciales de acceso a la base de datos</param>
        public ebUPDATE(string Table, ConnectionCredentials Credentials)
            : base(Table, Credentials)
        {
            // The database type comes from the credentials, not from a parameter.
            fUpdate = new DataUPDATE(fCommand, Credentials.ObtainDBType(), Table);
            fSentencia = fUpdate;
            Initialize();
        }

        /// <summary>
        /// Prepara la clase para su uso
        /// </summary>
        protected override void Initialize()
		{
			base.Initialize();
			fUpdate.Initiate();
		}

        /// <summary>
        /// Nombre de la cláusula o campos tomados como referencia para actualizar los registros de la tabla
        /// </summary>
        public string Condition
		{
			get
			{
				return fUpdate.Condition;
			}
			set
			{
				fUpdate.Condition = value;
			}
		}

        /// <summary>
        /// Ejecuta la instrucción SQL
        /// </summary>
        /// <returns>true: si la instrucción SQL se ejecuta correctamente
        /// false: si la instrucción SQL no se ejecuta correctamente</returns>
		public override bool Execute()
		{
			try
			{
				// Finish is inside the try, so its errors also end up in fErrorSQL.
				fUpdate.Finish();
				fCommand.CommandText = fUpdate.SentenceSQL;
				// An empty sentence skips the round trip and still returns true.
				if(fCommand.CommandText.Length > 0)
				{
					fConnection.Open();
					fCommand.Connection = fConnection.Connection;
					fCommand.ExecuteNonQuery();
					fConnection.Close();
				}
				return true;
			}
			catch(Exception ex)
			{
				fConnection.Close();
				fErrorSQL = ex.Message;
				return false;
			}
		}
	}
}
