using System.Data.Common;

namespace EasyBuildSQL
{
    /// <summary>
    /// Tipo de base de datos
    /// </summary>
    public enum DataBaseType
    {
        /// <summary>
        /// Microsoft SQL
        /// </summary>
        MSSQL
        ,
        /// <summary>
        /// MySQL
        /// </summary>
        MySQL
        ,
        /// <summary>
        /// Postgres
        /// </summary>
        Postgres
    }
}
