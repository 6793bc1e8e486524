using System;
using System.Text;
using System.Data.Common;

namespace EasyBuildSQL
{
	/// <summary>
	/// Prepara los datos para actualizarlos en una tabla
	/// </summary>
	public class DataUPDATE : DataModify
	{
		private StringBuilder fFields = null;
		private StringBuilder fCondition = null;

        /// <summary>
        /// Crea una instancia de la sentencia SQL para ser utilizada.
        /// </summary>
        /// <param name="Command">Comando de base de datos utilizado en la sentencia SQL</param>
        /// <param name="DBType">Tipo de base de datos para crear la sentencia SQL</param>
        /// <param name="Table">Nombre de la tabla para agregar, actualizar o eliminar</param>
		public DataUPDATE(DbCommand Command, DataBaseType DBType, string Table)
			:base(Command,DBType,Table)
		{
		}
		
		/// <summary>
		/// Cadena de condición de la sentencia
		/// </summary>
		public string Condition
		{
			get
			{
				if (fCondition == null)
				{
					return "";
				}
				else
				{
					return fCondition.ToString();
				}
			}
			set
			{
				 // The setter discards any clauses added earlier.
				 fCondition = new StringBuilder(value);
			}
		}

        /// <summary>
        /// Añade una cláusula a la condición de la sentencia SQL
        /// </summary>
        /// <param name="Clause">Nombre del campo o cláusula a aplicarse en la sentencia SQL</param>
		public void AddCondition(string Clause)
		{
			if (fCondition == null)
			{
				fCondition = new StringBuilder(Clause);
			}
			else
			{
				// Clauses are joined by a line break only, so each later clause must carry its own
				// AND/OR. "Id = 1" then "AND Active = 1" gives "Id = 1" newline "AND Active = 1".
				fCondition.AppendLine().Append(Clause);
			}
		}
		
		/// <summary>
		/// Añade un campo a la sentencia SQL
		/// con la bandera para indicar si es literal el valor del campo
		/// </summary>
		/// <param name="Field">Nombre del campo donde se colocará el valor</param>
		/// <param name="Parameter">Valor del campo</param>
		/// <param name="isLiteral">Indica si el valor del campo es un literal</param>
		protected override void Add(string Field, string Parameter, bool isLiteral)
		{
			base.Add(Field, Parameter, isLiteral);
			// Unlike INSERT, fFields starts empty, so any length means a previous assignment needs
			// a comma.
			if (fFields.Length > 0)
			{
				fFields.Append(",");
			}
			if (isLiteral)
			{
				// A literal is written directly; AddValue("Qty", 5) produces "Qty = 5".
				fFields.Append(String.Format("{0} = {1}", Field, Parameter));
			}
			else
            {
                switch (fDBType)
                {
                    case DataBaseType.MySQL:
                        // For field and parameter "Name", this gives "Name = ?Name" on MySQL and
                        // "Name = @Name" otherwise.
                        fFields.Append(String.Format("{0} = ?{1}", Field, Parameter));
                        break;
                    default:
                        fFields.Append(String.Format("{0} = @{1}", Field, Parameter));
                        break;
                }
            }
		}
		
		/// <summary>
		/// Prepara la clase para el ingreso de los campos a la sentencia SQL
		/// </summary>
		public override void Initiate()
		{
			base.Initiate();
			fFields = new StringBuilder();
		}

		/// <summary>
		/// Concluye la sentencia SQL agregando los delimitadores finales
		/// </summary>
		public override void Finish()
		{
			// Starting the sentence here lets base.Finish pass its initiation check.
			if (fFields.Length == 0 && !fInitiated)
			{
				this.Initiate();
			}
			if (fFields.Length > 0)
			{
				this.AddText(String.Format("UPDATE {0} SET", fTable));
				// An UPDATE without a condition is refused, so a missing WHERE never touches every
				// row. The UPDATE header has already been added when this throws.
				if (fCondition == null || fCondition.Length == 0)
				{
					throw new NotSupportedException("DataUPDATE.Finalizar: La condici�n de la sentencia de actualizaci�n SQL no puede estar vac�a");
				}
				this.AddText(fFields.ToString());
				this.AddText(String.Format("WHERE {0};", fCondition));
			}
			base.Finish();
		}
	}
}
