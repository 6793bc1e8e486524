using System;
using System.Text;
using System.Data.Common;

namespace EasyBuildSQL
{
	/// <summary>
	/// Prepara los datos para agregarlos en una tabla
	/// </summary>
	public class DataINSERT : DataModify
	{
        private StringBuilder fFields;
		private StringBuilder fValues;
        private Boolean fReturnIDENTITY;

		/// <summary>
		/// Crea una instancia de la sentencia SQL para ser utilizada.
		/// </summary>
		/// <param name="Command">Comando de base de datos utilizado en la sentencia SQL</param>
		/// <param name="DBType">Tipo de base de datos para crear la sentencia SQL</param>
		/// <param name="Table">Nombre de la tabla para agregar, actualizar o eliminar</param>
        public DataINSERT(DbCommand Command, DataBaseType DBType, string Table)
			:base(Command,DBType,Table)
		{
		}

        /// <summary>
        /// La sentencia retornará el valor del campo SERIAL
        /// </summary>
        public bool ReturnIDENTITY
        {
            get
            {
                return fReturnIDENTITY;
            }
            set
            {
                fReturnIDENTITY = value;
            }
        }

		/// <summary>
		/// Añade un campo a la sentencia SQL
		/// </summary>
		/// <param name="Field">Nombre del campo donde se colocará el valor</param>
		/// <param name="Parameter">Valor del campo</param>
		/// <param name="isLiteral">Indica si el valor es un literal</param>
		protected override void Add(string Field, string Parameter, bool isLiteral)
		{
			// The base call runs Initiate on first use, which creates the builders, so it must
			// come before fFields is touched.
			base.Add(Field, Parameter, isLiteral);
			// fFields starts as "(", so a length above 1 means a field is already present.
			// Separators go into both lists so fields and values stay paired by position.
			if (fFields.Length > 1)
			{
				fFields.Append(",");
				fValues.Append(",");
			}
			fFields.Append(Field);
			if (isLiteral)
			{
                fValues.Append(Parameter);
			}
			else
			{
                // A non-literal value becomes a placeholder. For parameter "Id", MySQL gets "?Id"
                // and every other type gets "@Id".
                switch (fDBType)
                {
                    case DataBaseType.MySQL:
                        fValues.Append(String.Format("?{0}", Parameter));
                        break;
                    default:
                        fValues.Append(String.Format("@{0}", Parameter));
                        break;
                }
			}
		}
		
		/// <summary>
		/// Prepara la clase para la inserción de campos en la sentencia SQL
		/// </summary>
		public override void Initiate()
		{
			base.Initiate();
			fFields = new StringBuilder();
			fValues = new StringBuilder();
			// These opening delimiters seed the builders, and Finish treats a length of 1 as "no
			// fields added".
			fFields.Append("(");
			fValues.Append(" VALUES (");
		}

        /// <summary>
        /// Concluye la sentencia SQL agregando los delimitadores finales
        /// </summary>
		public override void Finish()
		{
			// Starting the sentence here lets base.Finish pass its initiation check.
			if (fFields.Length <= 1 && !fInitiated)
			{
				this.Initiate();
			}
			// No INSERT text is emitted when no field was added.
			if (fFields.Length > 1)
			{
				base.AddText(String.Format("INSERT INTO {0}", fTable));
				fFields.Append(")");
				// The statement ends with ";" so the identity query can follow as a separate
				// statement.
				fValues.Append(");");
				base.AddText(fFields.ToString());
				base.AddText(fValues.ToString());
                // UseIdentityEnabled chooses which identity query is appended. Database types
                // other than MSSQL and MySQL get none.
                if (fReturnIDENTITY)
                {
                    switch (fDBType)
                    {
                        case DataBaseType.MSSQL:
                            if (this.UseIdentityEnabled)
                            {
                                base.AddText(MSSQL.ReturnIDENTITYAvailable);
                            }
                            else
                            {
                                base.AddText(MSSQL.ReturnIDENTITY);
                            }
                            break;
                        case DataBaseType.MySQL:
                            if (this.UseIdentityEnabled)
                            {
                                base.AddText(MySQL.ReturnIDENTITYAvailable);
                            }
                            else
                            {
                                base.AddText(MySQL.ReturnIDENTITY);
                            }
                            break;
                    }
                }
			}
			base.Finish();
		}
	}
}
