/*
 * Reads a whole text file into memory and splits it into records, either one per line or one per
 * semicolon. Each method reads in 32K-character blocks, normalizes CRLF to LF and wraps any
 * failure in an IOException.
 */
using System;
using System.IO;
using System.Text;

namespace SelriZo.Dictionary
{
    /// <summary>
    /// Summary description for IOFileHelper.
    /// </summary>
	class IOFileHelper
	{
        public static string[] SplitFileByLine(string FileName)
        {
            StreamReader Reader=null;

            try
            {
                // Uses Encoding.Default, unlike the semicolon variant, which uses the reader's
                // default encoding.
                Reader = new StreamReader(FileName, Encoding.Default);
                StringBuilder fileContents = new StringBuilder();
                char[] readData = new char[32 * 1024];
                int charsRead;
                // ReadBlock returns 0 only at end of file.
                while ((charsRead = Reader.ReadBlock(readData, 0, readData.Length)) > 0)
                {
                    fileContents.Append(readData, 0, charsRead);
                    readData = new char[32 * 1024];
                }
                // Replacing other 'newline' characters with '\n' (0A)
                fileContents = fileContents.Replace("\r\n", "\n");
                // A lone '\r' is kept, and a file ending in a newline yields a final empty
                // element.
                return fileContents.ToString().Split('\n');

            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException.
                throw new IOException("Impossibile leggere il file " + FileName, ex);
            }

            finally
            {
                // Runs on success and on failure, so the file handle is released either way.
                if(Reader!=null)Reader.Close();
            }
        }

		public static string[] SplitFileByLineOnSemicolon(string FileName)
		{
            StreamReader Reader = null;

			try
			{
				Reader = new StreamReader(FileName);

				StringBuilder fileContents = new StringBuilder();
				char[] readData = new char[32 * 1024];
				int charsRead;
				while((charsRead = Reader.ReadBlock(readData, 0, readData.Length)) > 0)
				{
					fileContents.Append(readData, 0, charsRead);
					readData = new char[32 * 1024];
				}

				fileContents = fileContents.Replace("\r\n", "\n");
				// Line breaks vanish without a space, so text on adjacent lines joins and a record
				// may span lines.
				fileContents = fileContents.Replace("\n", "");  // to remove newlines
				// "a;b;\n" becomes "a;b;" and splits into "a", "b" and "".
				return fileContents.ToString().Split(';');
			}
			catch(Exception ex)
			{
				throw new IOException("Impossibile leggere il file " + FileName, ex);
			}
			finally
			{
                if(Reader != null) Reader.Close();
			}
		}

    }
}
