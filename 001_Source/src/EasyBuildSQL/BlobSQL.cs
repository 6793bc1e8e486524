using System.Data.OleDb;
using System.Data.Common;
using System.IO;

/// <summary>
/// Carga datos de archivos y flujos para campos BLOB y de texto.
/// </summary>
public static class BlobSQL
{
	/// <summary>
	/// Carga el archivo especificado en un arreglo tipo bytes
	/// </summary>
	/// <param name="FileName">Nombre del archivo</param>
	/// <returns>un arreglo tipo bytes</returns>
	public static byte[] LoadFromFile(string FileName)
	{
		// A missing file returns null rather than throwing, so callers must check the result
		// before using it.
		if (File.Exists(FileName))
		{
			FileStream InputFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
			BinaryReader Reader = new BinaryReader(InputFile);
			// The length is cast to int, so one call reads at most int.MaxValue bytes.
			byte[] ArrayData = Reader.ReadBytes((int)InputFile.Length);
			Reader.Close();
			InputFile.Close();
			return ArrayData;
		}
		return null;
	}
	
	/// <summary>
	/// Carga el archivo especificado de texto plano en una cadena
	/// </summary>
	/// <param name="FileName">Nombre y ruta del archivo</param>
	/// <returns>una cadena</returns>
	public static string LoadTextFromFile(string FileName)
	{
		if (File.Exists(FileName))
		{
			FileStream InputFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
			TextReader Reader = new StreamReader(InputFile);
			// A StreamReader built without an encoding detects a byte-order mark and otherwise
			// reads the file as UTF-8.
			string strData = Reader.ReadToEnd();
			Reader.Close();
			InputFile.Close();
			return strData;
		}
		return null;
	}
	
	/// <summary>
	/// Extrae el contenido del MemoryStream parcial y guarda en un arreglo tipo bytes
	/// </summary>
	/// <param name="Stream">Datos leídos del archivo</param>
	/// <returns>un arreglo tipo bytes</returns>
	public static byte[] LoadFromStream(MemoryStream Stream)
	{
		// An empty stream returns null, not an empty array.
		if (Stream.Length > 0)
		{
			// Rewinds first so the whole content is read wherever the caller left the position.
			Stream.Position = 0;
			// The final true keeps the stream open after the reader is closed, so the caller still
			// owns it.
			BinaryReader Reader = new BinaryReader(Stream, System.Text.Encoding.UTF8, true);
			byte[] ArrayData = Reader.ReadBytes((int)Stream.Length);
			Reader.Close();
			return ArrayData;
		}
		return null;
	}
	
	/// <summary>
	/// Extrae el contenido del Stream parcial y guarda en un arreglo tipo bytes
	/// </summary>
	/// <param name="Stream">Datos leídos del archivo</param>
	/// <returns>un arreglo tipo bytes</returns>
	public static byte[] LoadFromStream(Stream Stream)
	{
		// Length and Position need a seekable stream; a non-seekable one throws
		// NotSupportedException here.
		if (Stream.Length > 0)
		{
			Stream.Position = 0;
			BinaryReader Reader = new BinaryReader(Stream, System.Text.Encoding.UTF8, true);
			byte[] ArrayData = Reader.ReadBytes((int)Stream.Length);
			Reader.Close();
			return ArrayData;
		}
		return null;
	}
}
