using System;
using System.Data;
using System.Data.Common;
using System.IO;

namespace EasyBuildSQL
{
    /// <summary>
    /// Contiene las características de una instrucción SQL de inserción, actualización o eliminación de registros en una tabla
    /// </summary>
    public abstract class DataModify : SQLSentence
	{
		/// <summary>
		/// Evento. Notifica la finalización de una instrucción SQL
		/// </summary>
		public event EventHandler Finished;

		/// <summary>
		/// Verifica los eventos
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected virtual void OnFinished(EventArgs e)
		{
			// Copying the handler to a local means an unsubscribe between the check and the call
			// cannot leave it null.
			EventHandler handler = this.Finished;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Crea una instancia de la sentencia SQL para ser utilizada.
		/// </summary>
		/// <param name="Command">Comando de base de datos utilizado en la sentencia SQL</param>
		/// <param name="DBType">Tipo de base de datos para crear la sentencia SQL</param>
		/// <param name="Table">Nombre de la tabla para agregar, actualizar o eliminar</param>
		public DataModify(DbCommand Command, DataBaseType DBType, string Table)
			:base(Command,DBType)
		{
			fTable = Table;
		}
		
		/// <summary>
		/// Nombre de la tabla para agregar, actualizar o eliminar
		/// </summary>
		protected string fTable;

        /// <summary>
        /// Nombre del campo que obtiene el valor asignado en la inserción
        /// </summary>
        public string IdentityValueEnabled { get; set; }

        /// <summary>
        /// Indica si se está usando IDENTITY()
        /// </summary>
        public bool UseIdentityEnabled { get; set; }
		
		/// <summary>
		/// Añade un campo a la sentencia SQL
		/// con conversión del valor a cadena
		/// </summary>
		/// <param name="Field">Nombre del campo donde se colocará el valor</param>
		/// <param name="Value">Valor del campo</param>
		public virtual void AddValue(string Field, object Value)
		{
			// Null, numbers, enums, dates and bools are written into the SQL text as literals.
			// Strings and chars become parameters.
			string Parameter = string.Empty;
			if (Value == null)
			{
				AddNULL(Field);
				return;
			}
			if (Value.GetType().IsEnum)
			{
				// An enum is written as its integer value; a member with value 3 becomes "3".
				Parameter = Convert.ToInt64(Value).ToString();
			}
			else
			{
				// The match uses the lower-cased CLR type name. Any unlisted type throws,
				// including byte[] (name "byte[]"), which has to go through AddBLOB or AddField.
				switch (Value.GetType().Name.ToLowerInvariant())
				{
					case "int":
					case "int16":
					case "int32":
					case "int64":
					case "short":
					case "long":
					case "uint64":
					case "uint32":
					case "uint16":
					case "float":
					case "single":
					case "double":
					case "decimal":
					case "byte":
						// Invariant culture keeps '.' as the decimal separator whatever the thread
						// culture is, so 1.5 stays "1.5".
						Parameter = Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "datetime":
						DateTime Fecha = (DateTime)Value;
						switch (fDBType)
						{
							case DataBaseType.MSSQL:
								Parameter = MSSQL.DateTimeToStr(Fecha);
								break;
							case DataBaseType.MySQL:
								Parameter = MySQL.DateTimeToStr(Fecha);
								break;
						}
						break;
					case "bool":
					case "boolean":
						bool val = (bool)Value;
						switch (fDBType)
						{
							case DataBaseType.MSSQL:
								Parameter = MSSQL.BoolToStr(val);
								break;
							case DataBaseType.MySQL:
								Parameter = MySQL.BoolToStr(val);
								break;
						}
						break;
					case "string":
						// The string goes in through a parameter named after the field, so its
						// text is never placed in the SQL.
						AddField(Field, DbType.AnsiString, Value);
						return;
					case "char":
						AddField(Field, DbType.AnsiStringFixedLength, Value);
						return;
					default:
						throw new InvalidCastException("AddValue: no se pudo determinar el tipo del valor entregado como par�metro");
				}
			}
			// Everything that reaches this line is a literal already formatted for the target
			// database.
			Add(Field, Parameter, true);
		}

		/// <summary>
		/// Añade un campo a la sentencia SQL
		/// con especificación de si el valor es un literal o no
		/// </summary>
		/// <param name="Field">Nombre del campo donde se colocará el valor</param>
		/// <param name="Parameter">Valor del campo</param>
		/// <param name="isLiteral">Indica si el valor del campo es un literal</param>
		protected virtual void Add(string Field, string Parameter, bool isLiteral)
		{
			// The sentence starts itself on the first field, so callers need not call Initiate.
			if (!fInitiated)
			{
				Initiate();
			}
		}

		/// <summary>
		/// Añade un campo a la sentencia SQL
		/// </summary>
		/// <param name="Field">Nombre del campo donde se colocará el valor</param>
		/// <param name="Parameter">Parámetro creado en la sentencia SQL</param>
		protected virtual void Add(string Field, string Parameter)
		{
			Add(Field, Parameter, false);
		}

        /// <summary>
        /// Indica que la construcción de la actualización de registro ha sido iniciada.
        /// </summary>
		protected bool fInitiated = false;
		
		/// <summary>
		/// Prepara la clase para asignar nuevos parámetros a la sentencia SQL
		/// </summary>
		public virtual void Initiate()
		{
			fInitiated = true;
		}
		
		/// <summary>
		/// Finaliza la construcción de la sentencia SQL
		/// </summary>
		public virtual void Finish()
		{
			// Calling Finish without an Initiate throws. The flag is reset so the next Add starts
			// a new sentence.
			if (!fInitiated) throw new NotSupportedException("DataModify.Finish: sentence with bad initiation ");
			fInitiated = false;
			// The event fires after the reset; a subscriber reading SentenceSQL at this point sees
			// the completed text.
			if (this.Finished != null)
			{
				this.Finished(this, new EventArgs());
			}
		}

		/// <summary>
		/// Agrega una campo a la sentencia SQL
		/// y crea un parámetro para la sentnecia SQL
		/// </summary>
		/// <param name="Name">Nombre del atributo en la sentencia SQL</param>
		/// <param name="Parameter">Nombre del parámetro a ser asignado en la sentencia SQL</param>
		/// <param name="Type">Tipo del dato</param>
		/// <param name="Value">Valor del campo</param>
		/// <param name="Large">Tamaño del campo</param>
		public void AddField(string Name, string Parameter, DbType Type, object Value, int Large)
		{
			// One name serves as both the SQL placeholder and the DbParameter name, so the two
			// always match.
			this.Add(Name, Parameter);
			CreateParameter(Parameter, Type, Value, Large);
		}

		/// <summary>
		/// Agrega una campo a la sentencia SQL
		/// y crea un parámetro para la sentnecia SQL
		/// </summary>
		/// <param name="Name">Nombre del campo a ser asignado en la sentncia SQL</param>
		/// <param name="Type">Tipo del dato</param>
		/// <param name="Value">Valor del campo</param>
		/// <param name="Large">Tamaño del campo</param>
		public void AddField(string Name, DbType Type, object Value, int Large)
		{
			AddField(Name, Name, Type, Value, Large);
		}

		/// <summary>
		/// Agrega una campo a la sentencia SQL
		/// y crea un parámetro para la sentnecia SQL
		/// </summary>
		/// <param name="Name">Nombre del campo a ser asignado en la sentencia SQL</param>
		/// <param name="Type">Tipo del dato</param>
		/// <param name="Value">Valor del campo</param>
		public void AddField(string Name, DbType Type, object Value)
		{
			AddField(Name, Type, Value, 0);
		}

		/// <summary>
		/// Agrega una campo a la sentencia SQL
		/// y crea un parámetro para la sentnecia SQL
		/// </summary>
		/// <param name="Name">Nombre del campo a ser asignado en la sentencia SQL</param>
		/// <param name="Parameter">Nombre del parámetro a ser asignado en la sentencia SQL</param>
		/// <param name="Type">Tipo del dato</param>
		/// <param name="Value">Valor del campo</param>
		public void AddField(string Name, string Parameter, DbType Type, object Value)
		{
			AddField(Name, Parameter, Type, Value, 0);
		}
		
		/// <summary>
		/// Introduce un BLOB determinado por un archivo
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="Parameter">Parámetro SQL para ser utilizado</param>
		/// <param name="FileName">Nombre completo del archivo que contiene el dato BLOB</param>
		public void AddBLOB(string Field, string Parameter, string FileName)
		{
            // When the file does not exist, a NULL literal is stored instead of a parameter.
            if (File.Exists(FileName))
            {
                // The parameter is created with a null value and filled afterwards. An empty file
                // leaves it null.
                DbParameter objParam = CreateParameter(Parameter, DbType.Binary, null);
                Add(Field, Parameter);
                if (FileName.Length > 0)
                {
                    byte[] ArrayData = BlobSQL.LoadFromFile(FileName);
                    if (ArrayData.Length > 0)
                    {
                        objParam.Value = ArrayData;
                    }
                }
            }
            else
            {
                this.AddNULL(Field);
            }
		}
		
		/// <summary>
		/// Introduce un BLOB determinado por un archivo
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="FileName">Nombre completo del archivo que contiene el dato BLOB</param>
		public void AddBLOB(string Field, string FileName)
		{
			AddBLOB(Field, Field, FileName);
		}
		
		/// <summary>
		/// Introduce un BLOB determinado por un flujo de datos
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="Parameter">Parámetro SQL para ser utilizado</param>
		/// <param name="Stream">Flujo de información del archivo que contiene el dato BLOB</param>
		public void AddBLOB(string Field, string Parameter, Stream Stream)
		{
			// A zero-length stream leaves the parameter null. LoadFromStream rewinds the stream
			// before reading.
			DbParameter objParam = CreateParameter(Parameter, DbType.Binary, null);
			Add(Field, Parameter);
			if (Stream.Length > 0)
			{
				byte[] ArrayData = BlobSQL.LoadFromStream(Stream);
				if (ArrayData.Length > 0)
				{
					objParam.Value = ArrayData;
				}
			}
		}
		
		/// <summary>
		/// Introduce un BLOB determinado por un flujo de datos
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="Stream">Flujo de información del archivo que contiene el dato BLOB</param>
		public void AddBLOB(string Field, Stream Stream)
		{
			AddBLOB(Field, Field, Stream);
		}
		
		/// <summary>
		/// Introduce un TEXTO determinado por un archivo
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="Parameter">Parámetro SQL para ser utilizado</param>
		/// <param name="FileName">Nombre completo del archivo que contiene el dato BLOB</param>
		public void AddTEXT(string Field, string Parameter, string FileName)
		{
            if (File.Exists(FileName))
            {
                // File text is sent as DbType.String in a single parameter.
                DbParameter objParam = CreateParameter(Parameter, DbType.String, null);
                Add(Field, Parameter);
                if (FileName.Length > 0)
                {
                    objParam.Value = BlobSQL.LoadTextFromFile(FileName);
                }
            }
            else
            {
                this.AddNULL(Field);
            }
		}
		
		/// <summary>
		/// Introduce un TEXTO determinado por un archivo
		/// </summary>
		/// <param name="Field">Campo donde se especificará el dato BLOB</param>
		/// <param name="FileName">Nombre completo del archivo que contiene el dato BLOB</param>
		public void AddTEXT(string Field, string FileName)
		{
			AddTEXT(Field, Field, FileName);
		}
		
		/// <summary>
		/// Inserta el valor de NULO para el campo de la tabla especificado
		/// </summary>
		/// <param name="Field">Campo donde se especificará el valor NULO</param>
		public void AddNULL(string Field)
		{
			string Valor = null;
			switch (fDBType)
			{
				case DataBaseType.MSSQL:
					Valor = MSSQL.NULL;
					break;
				case DataBaseType.MySQL:
					Valor = MySQL.NULL;
					break;
			}
			// NULL is written as a keyword literal, not as a parameter.
			Add(Field, Valor, true);
		}
		
		/// <summary>
		/// Inserta el valor de GETDATE para el campo de la tabla especificado
		/// </summary>
		/// <param name="Field">Campo donde se especificará el valor GETDATE</param>
		public void AddGETDATE(string Field)
		{
			string Valor = null;
			switch (fDBType)
			{
				case DataBaseType.MSSQL:
					Valor = MSSQL.GETDATE;
					break;
				case DataBaseType.MySQL:
					Valor = MySQL.GETDATE;
					break;
			}
			Add(Field, Valor, true);
		}
				
		/// <summary>
		/// Añade al sql la función de obtener identifcación para el campo especificado
		/// </summary>
		/// <param name="Field">Campo donde se especificará el IDENTITY</param>
		public void AddIdentity(string Field)
		{
            // UseIdentityEnabled selects the form of the identity expression. Other database types
            // write IdentityValueEnabled as literal text.
            switch (fDBType)
            {
                case DataBaseType.MSSQL:
                    if (this.UseIdentityEnabled)
                    {
                        Add(Field, MSSQL.IDENTITY_AVAILABLE, true);
                    }
                    else
                    {
                        Add(Field, MSSQL.IDENTITY, true);
                    }
                    break;
                case DataBaseType.MySQL:
                    if (this.UseIdentityEnabled)
                    {
                        Add(Field, MySQL.IDENTITY_AVAILABLE, true);
                    }
                    else
                    {
						Add(Field, MySQL.IDENTITY, true);
                    }
                    break;
				default:
					Add(Field, IdentityValueEnabled, true);
					break;
            }
		}
	}
}
