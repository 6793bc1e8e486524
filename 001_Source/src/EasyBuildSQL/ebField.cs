/*
 * Static helpers for values read from database rows. ebField turns a column value into a .NET
 * type, giving that type's default for DBNull. ebBLOBField writes a byte-array column to a file or
 * memory stream, reporting failure with a false, empty or null result instead of throwing. The
 * temporary-file overloads pick a directory and random name, then go through the three-argument
 * SaveToFile.
 */
using System;

namespace EasyBuildSQL
{
    /// <summary>
    /// Each converter returns a fixed fallback for DBNull.Value (0, false, empty string, '\0' or
    /// DateTime.MinValue) and otherwise uses Convert. Convert throws on values it cannot convert or
    /// that overflow; for example, AsByte(300) raises OverflowException.
    /// </summary>
    public static class ebField
    {
        /// <summary>
        /// A null reference is not DBNull, so it reaches Field.ToString() and throws
        /// NullReferenceException.
        /// </summary>
        public static string AsString(object Field)
        {
            if (Convert.IsDBNull(Field))
                return "";
            else
                return Field.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 rounds a double to the nearest even integer on ties, so 2.5 gives 2 and
        /// 3.5 gives 4. ebBATCH reads identities through this method.
        /// </summary>
        public static int AsInteger(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToInt32(Field);
        }

        public static Int64 AsInt64(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToInt64(Field);
        }

        public static bool AsBoolean(object Field)
        {
            if (Convert.IsDBNull(Field))
                return false;
            else
                return Convert.ToBoolean(Field);
        }

        public static DateTime AsDateTime(object Field)
        {
            if (Convert.IsDBNull(Field))
                return DateTime.MinValue;
            else
                return Convert.ToDateTime(Field);
        }

        public static double AsDouble(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToDouble(Field);
        }

        public static float AsSingle(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToSingle(Field);
        }

        public static byte AsByte(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToByte(Field);
        }

        /// <summary>
        /// Convert.ToChar accepts a one-character string; a longer string throws FormatException.
        /// </summary>
        public static char AsChar(object Field)
        {
            if (Convert.IsDBNull(Field))
                return '\0';
            else
                return Convert.ToChar(Field);
        }

        /// <summary>
        /// Unsigned result: a negative column value such as -1 throws OverflowException rather than
        /// wrapping.
        /// </summary>
        public static UInt16 AsWord(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToUInt16(Field);
        }


        public static UInt32 AsLong(object Field)
        {
            if (Convert.IsDBNull(Field))
                return 0;
            else
                return Convert.ToUInt32(Field);
        }
    }
	/// <summary>
	/// Writes only byte[] values to disk or memory; any other type, null, or an I/O error ends in a
	/// false, empty or null result.
	/// </summary>
	public static class ebBLOBField
	{
		/// <summary>
		/// Guarda un campo de tipo BLOB en un archivo
		/// </summary>
		/// <param name="Field"></param>
		/// <param name="Directory"></param>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public static bool SaveToFile(Object Field, string Directory, string FileName)
		{
			bool Ok = false;
			System.IO.FileStream Stream;
			string Combined;
			byte[] Blob;
			System.IO.BinaryWriter Writer;
			try
			{
				// Both the null and the non-byte[] exceptions are caught below and turned into
				// false.
				if (Field == null)
					throw new ArgumentNullException("Field is null");
				if (Field.GetType().FullName != "System.Byte[]")
                    throw new ArgumentException("Field must be Byte[]");
				else if(!Convert.IsDBNull(Field))
					{
						Combined = System.IO.Path.Combine(Directory, FileName);
						// An existing file at the same path is deleted first, then FileMode.Create
						// writes the whole array.
						if (System.IO.File.Exists(Combined))
							System.IO.File.Delete(Combined);
						Stream = new System.IO.FileStream(Combined, System.IO.FileMode.Create);
						Writer = new System.IO.BinaryWriter(Stream);
						Blob=(byte[])Field;
						Writer.Write(Blob);
						Writer.Flush();
						Writer.Close();
						Stream.Close();
						Ok=true;
					}
			}
			catch
			{
				// Any exception, including directory or permission errors, becomes false.
				Ok = false;
			}
			return Ok;
		}

		/// <summary>
        /// Guarda un campo de tipo BLOB en un archivo temporal
		/// </summary>
		/// <param name="Directory"></param>
		/// <param name="FileExtension"></param>
        /// <param name="Field"></param>
		/// <returns>Nombre del archivo temporal. (String.Empty es porque hubo un error)</returns>
        public static string SaveToFile(string Directory, string FileExtension, Object Field)
		{
			// Only the exact empty string selects the temp directory. A null Directory reaches
			// Path.Combine, which throws inside the inner SaveToFile and yields String.Empty.
			if (Directory == string.Empty)
				Directory = System.IO.Path.GetTempPath();
			// GetRandomFileName gives a name with its own extension, which ChangeExtension
			// replaces; for example, "q1w2e3r4.t5y" with "pdf" becomes "q1w2e3r4.pdf". An empty
			// FileExtension keeps the random extension.
			string FileName = System.IO.Path.GetRandomFileName();
            if (FileExtension!=string.Empty)
              FileName = System.IO.Path.ChangeExtension(FileName, FileExtension);
			// On success the full path is returned so the caller can open or delete the file;
			// failure gives String.Empty.
			if (SaveToFile(Field, Directory, FileName))
				return System.IO.Path.Combine(Directory, FileName);
			return String.Empty;
		}

        /// <summary>
        /// Guarda un campo de tipo BLOB en un archivo temporal
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="FileExtension"></param>
        /// <returns>Nombre del archivo temporal. (String.Empty es porque hubo un error)</returns>
		public static string SaveToFile(Object Field, string FileExtension)
		{
            string TempDir=System.IO.Path.GetTempPath();
            return SaveToFile(TempDir,FileExtension, Field);
		}

		/// <summary>
        /// Guarda un campo de tipo BLOB en un stream de memoria
		/// </summary>
        /// <param name="Field"></param>
		/// <returns></returns>
        public static System.IO.MemoryStream SaveToMemoryStream(Object Field)
        {
            // MemoryStream(byte[]) wraps the array without copying it, cannot grow, and starts at
            // position 0.
            System.IO.MemoryStream Ok=null;
            try
            {
                if (Field == null)
                    throw new ArgumentNullException("Field is null");
                else if (Field.GetType().FullName != "System.Byte[]")
                    throw new ArgumentException("Field must be Byte[]");
                else if (!Convert.IsDBNull(Field))
                {
                    Ok = new System.IO.MemoryStream((byte[])Field);
                }
            }
            catch
            {
                Ok = null;
			}
            return Ok;
        }
    }
}
