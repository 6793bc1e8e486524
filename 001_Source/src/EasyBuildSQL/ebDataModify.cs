using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace EasyBuildSQL
{
    /// <summary>
    /// Base for statements that write rows. A derived class must assign fSentencia in its
    /// constructor. Every Add method forwards to it and throws NullReferenceException while it is
    /// null.
    /// </summary>
    public abstract class ebDataModify:ebSQL
    {
        protected string fTable = "";
        protected DataModify fSentencia = null;

        //Inicializa una instancia de la clase
        public ebDataModify(string Table, string UserName, string Password, string DBName, string Server,  DataBaseType DBType) :
            base( UserName,  Password,  DBName,  Server,  DBType)
        {
            // The ebSQL base constructor has already created the connection and fCommand by the
            // time the table name is stored, so derived constructors can hand fCommand on.
            fTable = Table;
        }

        //Inicializa una instancia de la clase
        public ebDataModify(string Table, ConnectionCredentials Credentials)
            : base(Credentials["UserName"],
                   Credentials["Password"],
                   Credentials["DBName"],
                   Credentials["Server"],
                   Credentials.ObtainDBType())
        {
            fTable = Table;
        }

        /// <summary>
        /// Agrega un parámetro al string de la sentencia, el nombre del parámetro es igual al nombre del campo y se devuelve el objeto para envíar datos hacia el servidor mediante la propiedad .value del parámetro
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Value"></param>
        public virtual void AddValue(string Field, object Value)
        {
            // AddValue is the only virtual forwarder, so a derived class can change how plain
            // values are added while the typed AddField overloads stay fixed.
            fSentencia.AddValue(Field, Value);
        }
        /// <summary>
        /// Adiciona manualmente la pareja (field = :param)
        /// </summary>
        /// <param name="Field">String</param>
        /// <param name="Parameter">String</param>
        public void AddField(string Field, string Parameter, DbType Type, object Value, int Large)
        {
            // Overloads without Parameter leave the choice of parameter name to the statement
            // object.
            fSentencia.AddField(Field, Parameter, Type, Value, Large);
        }
        public void AddField(string Field, DbType Type, Object Value, int Large)
        {
            fSentencia.AddField(Field, Type, Value, Large);
        }
        public void AddField(string Field, DbType Type, Object Value)
        {
            fSentencia.AddField(Field, Type, Value);
        }
        public void AddField(string Field, string Parameter, DbType Type, Object Value)
        {
            fSentencia.AddField(Field, Parameter, Type, Value);
        }

        public void AddBLOB(string Field, string Parameter, string FileName)
        {
            // Only the file name or stream is passed on here. Any reading of the content is done
            // by the statement object.
            fSentencia.AddBLOB(Field, Parameter, FileName);
        }
        public void AddBLOB(string Field, string FileName)
        {
            fSentencia.AddBLOB(Field, FileName);
        }
        public void AddBLOB(string Field, string Parameter, System.IO.Stream Stream)
        {
            fSentencia.AddBLOB(Field, Parameter, Stream);
        }
        public void AddBLOB(string Field, System.IO.Stream Stream)
        {
            fSentencia.AddBLOB(Field, Stream);
        }
        /// <summary>
        /// Adiciona manualmente un campo TEXT cuyo contenido se lee de un archivo, usando el parámetro indicado
        /// </summary>
        /// <param name="Field" type="string">Nombre del campo TEXT</param>
        /// <param name="Parameter" type="string">Nombre del parámetro</param>
        /// <param name="FileName" type="string">Nombre del archivo que contiene el string</param>
        public void AddTEXT(string Field, string Parameter, string FileName)
        {
            fSentencia.AddTEXT(Field, Parameter, FileName);
        }
        /// <summary>
        /// Adiciona manualmente un campo TEXT cuyo contenido se lee de un archivo
        /// </summary>
        /// <param name="Field" type="string">Nombre del campo TEXT</param>
        /// <param name="FileName" type="string">Nombre del archivo que contiene el string</param>
        public void AddTEXT(string Field, string FileName)
        {
            fSentencia.AddTEXT(Field, FileName);
        }
        /// <summary>
        /// Adiciona manualmente la pareja (field = null),
        /// </summary>
        /// <param name="Field" type="string">Nombre del campo</param>
        public void AddNULL(string Field)
        {
            fSentencia.AddNULL(Field);
        }
        /// <summary>
        /// Adiciona manualmente un campo con la fecha actual del servidor
        /// </summary>
        /// <param name="Field" type="string">Nombre del campo</param>
        public void AddGETDATE(string Field)
        {
            fSentencia.AddGETDATE(Field);
        }
    }
}
