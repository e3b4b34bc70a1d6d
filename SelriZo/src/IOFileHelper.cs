using System;
using System.IO;
using System.Text;

namespace SelriZo
{
	/// <summary>
	/// Classe di servizio per leggere e scrivere su file.
	/// </summary>
	internal class IOFileHelper
	{
		/// <summary>
		/// Apre il file di input e lo divide in righe (newline).
		/// E' compatibile dos/unix.
		/// </summary>  
		public static string[] SplitFileByLine(string FileName)
		{
			//Creo il lettore di file di testo
			StreamReader inFile = null;
			try {
				inFile = new StreamReader(FileName);

				//Uso StringBuilder per velocizzare l'aggiunta di stringhe
				StringBuilder fileBuffer=new StringBuilder();

				//Leggo tutto il file a blocchi di 32k a response buffer
				char[] iBuff=new char[32 * 1024];
				int read;
				// ReadBlock returns 0 only at end of stream, and only the chars it reports are
				// appended, so a short last block adds no stale characters.
				while ( (read = inFile.ReadBlock(iBuff, 0, iBuff.Length)) > 0) {
					fileBuffer.Append(iBuff, 0, read);
					iBuff=new char[32 * 1024];
				}

				//Elimino dallo StringBuilder i caratteri di newline dos (\r)
				fileBuffer=fileBuffer.Replace("\r\n", "\n");

				//Divido per i restanti caratteri di newline unix (\n)
				return fileBuffer.ToString().Split(('\n'));
			} catch (Exception e) {
				// Any failure, including a missing file or access denied, is rethrown as
				// IOException with the original kept as InnerException.
				throw new IOException("Impossibile leggere il file " 
					+ FileName, e);
			} finally {
				//Operazioni da fare al termine del try/catch
				if (inFile != null) 
					inFile.Close();
			}	
		}

		public static string[] SplitFileByLineOnSemicolon(string FileName)
		{
			//Creo il lettore di file di testo
			StreamReader inFile = null;
			try {
				inFile = new StreamReader(FileName);

				//Uso StringBuilder per velocizzare l'aggiunta di stringhe
				StringBuilder fileBuffer=new StringBuilder();

				//Leggo tutto il file a blocchi di 32k a response buffer
				char[] iBuff=new char[32 * 1024];
				int read;
				while ( (read = inFile.ReadBlock(iBuff, 0, iBuff.Length)) > 0) {
					fileBuffer.Append(iBuff, 0, read);
					iBuff=new char[32 * 1024];
				}

				//Elimino dallo StringBuilder i caratteri di newline dos (\r)
				fileBuffer=fileBuffer.Replace("\r\n", "\n");

				//Elimino i restanti caratteri di newline unix (\n)
				fileBuffer=fileBuffer.Replace("\n", "");

				//Divido per il carattere ';'
				return fileBuffer.ToString().Split((';'));
			} catch (Exception e) {
				throw new IOException("Impossibile leggere il file " 
					+ FileName, e);
			} finally {
				//Operazioni da fare al termine del try/catch
				if (inFile != null) 
					inFile.Close();
			}	
		}
	}
}
