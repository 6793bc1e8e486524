using System;

/// <summary>
/// Contiene la descripción del uso de
/// instrucciones SQL propias del SQL de Microsoft
/// </summary>
public static class MSSQL
{
	/// <summary>
	/// Instrucción que no agrega nada a determinado campo
	/// </summary>
	public const string NULL = "NULL";
	
	/// <summary>
	/// Instrucción que agrega la fecha de hoy a un campo, incluida la hora actual
	/// </summary>
	public const string GETDATE = "GETDATE()";

	/// <summary>
	/// Instrucción que agrega el último id/serial de una tabla
	/// </summary>
	public const string IDENTITY = "CAST(scope_identity() AS int)";
	
	/// <summary>
	/// Declara un dato tipo INT para obtener el último ID
	/// </summary>
	public const string DeclareIDENTITY = "DECLARE @NEWRECORD int";
	
	/// <summary>
	/// Set para el obtener el último ID
	/// </summary>
	public const string GetIDENTITY = "SET @NEWRECORD = CAST(scope_identity() AS int)";
	
	/// <summary>
	/// Instrucción que retorna el último id/serial de una tabla
	/// </summary>
	public const string ReturnIDENTITY = "SELECT NEWRECORD = CAST(scope_identity() AS int)";

	/// <summary>
	/// Instrucción que retorna el último id/serial de una tabla
	/// </summary>
	public const string ReturnIDENTITYAvailable = "SELECT NEWRECORD = @NEWRECORD";

	/// <summary>
	/// Identificador de retorno del IDENTITY
	/// </summary>
	public const string IDENTITY_AVAILABLE = "@NEWRECORD";

    /// <summary>
    /// Define las opciones de conexion
    /// </summary>
    public const string CONNECTION_OPTIONS = @"SET DATEFORMAT DMY " +
                                        " SET QUOTED_IDENTIFIER OFF " +
                                        " SET ANSI_PADDING OFF " +
                                        " SET ANSI_WARNINGS OFF " +
                                        " SET XACT_ABORT ON";

    /// <summary>
    /// Inicio de sentencia SQL con o sin transacción
    /// </summary>
    public const string BEGIN_TRANSACTION = CONNECTION_OPTIONS + "\nBEGIN TRANSACTION";

    /// <summary>
    /// Finalización de sentencia SQL con o sin transacción
    /// </summary>
    public const string COMMIT = "\nCOMMIT";

	/// <summary>
	/// Convierte un objeto DateTime a su representación en cadena para MS-SQL
	/// </summary>
	/// <param name="valor">Fecha a convertir</param>
	public static string DateTimeToStr(DateTime valor)
	{
		// Style 120 reads the text as yyyy-mm-dd hh:mi:ss no matter what SET DATEFORMAT is in
		// effect, so the DMY set in CONNECTION_OPTIONS cannot swap day and month. Separators sit
		// outside the format items, so they stay literal under any culture. smalldatetime rounds
		// seconds to the nearest minute and only covers 1900-01-01 through 2079-06-06; values
		// outside that range make the conversion fail.
		return String.Format("CONVERT(smalldatetime, '{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}', 120)", valor);
	}
	
	/// <summary>
	/// Convierte un valor booleano a su representación en  cadena para MS-SQL (0 ó 1)
	/// </summary>
	/// <param name="valor">Valor booleano a convertir</param>
	public static string BoolToStr(bool valor)
	{
		// Unquoted 1 or 0 is the literal a bit column takes.
		if (valor)
			return "1";
		else
			return "0";
	}
}
