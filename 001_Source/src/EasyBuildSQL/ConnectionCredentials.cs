using System;
using System.Collections.Generic;

namespace EasyBuildSQL
{
    /// <summary>
    /// Connection data is held as a dictionary under the fixed keys UserName, Password, DBName,
    /// Server and DBType.
    /// </summary>
    public class ConnectionCredentials: Dictionary<string,string>
    {
         /// <summary>
        /// Crea un conjunto de keys que contienen los datos de conexión
        /// </summary>
        public ConnectionCredentials(string UserName, string Password, string DBName, string Server, string DBType)
        {
            this.Clear();
            this.Add("UserName", UserName);
            this.Add("Password", Password);
            this.Add("DBName", DBName);
            this.Add("Server", Server);
            this.Add("DBType", DBType);
        }

        /// <summary>
        /// Devuelve el tipo de base de datos almacenado en la key de la colección de datos de conexión.
        /// En el caso de no existir la key, la función devuelve el valor por defecto de tipo MSSQL.
        /// </summary>
        /// <returns></returns>
        public DataBaseType ObtainDBType()
        {
            string DBtype = string.Empty;
            try
            {
                // The indexer throws KeyNotFoundException if the key was removed, and that case
                // falls back to MSSQL.
                DBtype = this["DBType"];
            }
            catch (KeyNotFoundException)
            {
                DBtype = "MSSQL";
            }
            // Matching is case-sensitive, so "mysql" or any unknown text is treated as MSSQL.
            switch (DBtype)
            {
                case "MSSQL":
                    return DataBaseType.MSSQL;
                case "MySQL":
                    return DataBaseType.MySQL;
                default:
                    return DataBaseType.MSSQL;
            }
        }

        /// <summary>
        /// Asigna o agrega la key definiendo el tipo de base de datos a utilizar.
        /// </summary>
        /// <param name="DBType"></param>
        public void AssignDBType(DataBaseType DBType)
        {
            // Writes the same strings that ObtainDBType recognises, so the type survives a round
            // trip.
            string InnerDBType = "MSSQL";
            switch (DBType)
            {
                case DataBaseType.MSSQL:
                    InnerDBType = "MSSQL";
                    break;
                case DataBaseType.MySQL:
                    InnerDBType = "MySQL";
                    break;
                default:
                    InnerDBType = "MSSQL";
                    break;
            }
            try
            {
                // Assigning through the indexer replaces the value, or adds the key if it is
                // missing.
                this["DBType"]=InnerDBType;
            }
            catch (KeyNotFoundException)
            {
                this.Add("DBType", "MSSQL");
            }
        }
    }
}
