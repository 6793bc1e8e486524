using System;

/// <summary>
/// Contiene la descripción del uso de
/// instrucciones SQL propias de MySQL
/// </summary>
public static class MySQL
{
    /// <summary>
    /// Instrucción que no agrega nada a determinado campo
    /// </summary>
    public const string NULL = "NULL";

    /// <summary>
    /// Instrucción que agrega la fecha de hoy a un campo, incluida la hora actual
    /// </summary>
    public const string GETDATE = "CURRENT_TIMESTAMP";

    /// <summary>
    /// Instrucción que agrega el último id/serial de una tabla
    /// </summary>
	public const string IDENTITY = "LAST_INSERT_ID()";

    /// <summary>
    /// Set para el obtener el último ID
    /// </summary>
	public const string GetIDENTITY = "SET @ID_NEWRECORD = LAST_INSERT_ID();";
	
	/// <summary>
    /// Instrucción que retorna el último id/serial de una tabla
    /// </summary>
    public const string ReturnIDENTITY = "SELECT LAST_INSERT_ID() AS NEWRECORD;";

    /// <summary>
    /// Instrucción que retorna el último id/serial de una tabla
    /// </summary>
    public const string ReturnIDENTITYAvailable = "SELECT @ID_NEWRECORD AS NEWRECORD;";

    /// <summary>
    /// Identificador de retorno del IDENTITY
    /// </summary>
    public const string IDENTITY_AVAILABLE = "@ID_NEWRECORD";

	/// <summary>
    /// Inicio de sentencia SQL con transacción
    /// </summary>
    public const string BEGIN_TRANSACTION = "START TRANSACTION;\n";

    /// <summary>
    /// Finalización de sentencia SQL con transacción
    /// </summary>
    public const string COMMIT = "\nCOMMIT;";

	/// <summary>
	/// Convierte un objeto DateTime a su representación en cadena para MySQL
	/// </summary>
	/// <param name="valor">Fecha a convertir</param>
	public static string DateTimeToStr(DateTime valor)
	{
		// The quoted 'YYYY-MM-DD HH:MM:SS' string is read directly by DATETIME and TIMESTAMP
		// columns. Fractional seconds are never written, and the value goes out as it is, with no
		// time zone conversion for its Kind.
		return String.Format("'{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}'", valor);
	}
	/// <summary>
	/// Convierte un valor booleano a su representación en  cadena para MySQL (0 ó 1)
	/// </summary>
	/// <param name="valor">Valor booleano a convertir</param>
	public static string BoolToStr(bool valor)
	{
		// The result is inserted unquoted. In MySQL, TRUE and FALSE are the integers 1 and 0, and
		// BOOLEAN columns are TINYINT(1).
		if (valor)
			return "1";
		else
			return "0";
	}
}
