using System;
using System.Data;
using System.Text;
using System.Data.Common;

namespace EasyBuildSQL
{
	/// <summary>
	/// Contiene las características de una clase que contiene una sentencia SQL
	/// </summary>
	public abstract class SQLSentence
	{
		/// <summary>
		/// Text is kept here while parameters go straight onto the shared command passed in, so the
		/// command owns them.
		/// </summary>
		private StringBuilder fSentence;
		private DbCommand fCommand;
		/// <summary>
		/// Only a default; the constructor always overwrites it.
		/// </summary>
		protected DataBaseType fDBType = DataBaseType.MSSQL;
		/// <summary>
		/// Crea una instancia de la sentencia SQL para ser utilizada
		/// </summary>
		/// <param name="Command">Comando de base de datos utilizado en la sentencia SQL</param>
		/// <param name="DBType">Tipo de base de datos para crear la sentencia SQL</param>
		public SQLSentence(DbCommand Command, DataBaseType DBType)
		{
			fSentence = new StringBuilder();
			fCommand = Command;
			fDBType = DBType;
		}
		
		/// <summary>
		/// Sentencia SQL creada
		/// </summary>
		public string SentenceSQL
		{
			get
			{
				return fSentence.ToString();
			}
		}
		
		/// <summary>
		/// Añade al final de la sentencia SQL el texto especificado
		/// </summary>
		/// <param name="SQL">Cadena que se desea añadir al final de la sentencia SQL</param>
		protected void AddText(string SQL)
		{
			// AppendLine ends every fragment with a newline, so adjoining fragments never run
			// together.
			fSentence.AppendLine(SQL);
		}
		
		/// <summary>
		/// Crea un parámetro de la sentencia SQL
		/// </summary>
		/// <param name="Name">Nombre del parámetro en la sentencia SQL</param>
		/// <param name="Type">Tipo de dato en el que se convertirá el valor</param>
		/// <param name="Value">Valor del parámetro</param>
		/// <param name="Large">Tamaño del dato especificado</param>
		/// <returns>El parámetro creado</returns>
		protected DbParameter CreateParameter(string Name, DbType Type, object Value, int Large)
		{
			// Unlike ebDataSet, no prefix is added; the name is only upper-cased, e.g. "@id"
			// becomes "@ID", so callers supply the prefix their provider expects.
			DbParameter objParam = fCommand.CreateParameter();
			objParam.ParameterName = Name.ToUpper();
			objParam.DbType = Type;
			objParam.Direction = ParameterDirection.Input;
			// A null Value leaves the provider's default instead of DBNull; a Large of 0 keeps the
			// default size.
			if (Value != null)
			{
				objParam.Value = Value;
			}
			if (Large != 0)
			{
				objParam.Size = Large;
			}
			// The parameter is added every time the method is called.
			fCommand.Parameters.Add(objParam);
			return objParam;
		}
		
		/// <summary>
		/// Crea un parámetro de la sentencia SQL
		/// </summary>
		/// <param name="Name">Nombre del parámetro en la sentencia SQL</param>
		/// <param name="Type">Tipo de dato en el que se convertirá el valor</param>
		/// <param name="Value">Valor del parámetro</param>
		protected DbParameter CreateParameter(string Name, DbType Type, object Value)
		{
			return CreateParameter(Name, Type, Value, 0);
		}

		protected void ClearSentence()
		{
			// Clears the text only; parameters already added remain on the command.
			fSentence.Length = 0;
		}
	}

	/// <summary>
	/// Manipula instrucciones SQL básicas para la sentencia
	/// </summary>
	public class ebSQLSentence : SQLSentence
	{
		/// <summary>
		/// Crea una instancia de la sentencia SQL para ser utilizada
		/// </summary>
		/// <param name="Command">Comando de base de datos utilizado en la sentencia SQL</param>
		/// <param name="DBType">Tipo de base de datos para crear la sentencia SQL</param>
		public ebSQLSentence(DbCommand Command, DataBaseType DBType)
			: base(Command, DBType)
		{
		}
		
		/// <summary>
		/// Añade al final de la sentencia SQL el texto especificado
		/// </summary>
		/// <param name="SQL">Cadena que se desea añadir al final de la sentencia SQL</param>
		public void Add(string SQL)
		{
			base.AddText(SQL);
		}
		
		/// <summary>
		/// Crea un parámetro de la sentencia SQL
		/// </summary>
		/// <param name="Name">Nombre del parámetro en la sentencia SQL</param>
		/// <param name="Type">Tipo de dato en el que se convertirá el valor</param>
		/// <param name="Value">Valor del parámetro</param>
		/// <param name="Large">Tamaño del campo especificado</param>
		/// <returns>Un objeto tipo DBParameter</returns>
		public DbParameter AddParameter(string Name, DbType Type, object Value, int Large)
		{
			return CreateParameter(Name, Type, Value, Large);
		}
		
		/// <summary>
		/// Crea un parámetro de la sentencia SQL
		/// </summary>
		/// <param name="Name">Nombre del parámetro en la sentencia SQL</param>
		/// <param name="Type">Tipo de dato en el que se convertirá el valor</param>
		/// <param name="Value">Valor del parámetro</param>
		public DbParameter AddParameter(string Name, DbType Type, object Value)
		{
			return CreateParameter(Name, Type, Value, 0);
		}

		/// <summary>
		/// Inicia la sentencia SQL
		/// </summary>
		public void Clear()
		{
			// Parameters added earlier stay on the command after Clear.
			ClearSentence();
		}

	}

}
