/*
 * Loads a tab-separated language file into a static map from short ids to text, which GetString
 * then serves to callers. LoadDictionary(string) turns a dictionary name into a path under the
 * DICTIONARIES folder beside the executable, remembers that path and parses it.
 * LoadDictionary(bool) re-parses whichever path was remembered last, so it fails with a message
 * box until a named load has set one. GetAvailableDictionaries lists the names that can be passed
 * to LoadDictionary(string).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SelriZo.Dictionary
{
    /// <summary>
    /// Summary description for DictionaryHelper.
    /// </summary>
    public class DictionaryHelper
    {
        /// <summary>
        /// Splits each line into an id field and a text field.
        /// </summary>
        static char separator = '\t';
		/// <summary>
		/// Set only by LoadDictionary(string), so it stays empty until a dictionary has been loaded
		/// by name.
		/// </summary>
		static string _localizedStringsFilename = String.Empty;
		static string _dictionariesFolder = String.Empty;

        const string newLine = "\n";
        const string DICTIONARIES_FOLDER = "DICTIONARIES";
        const string DICTIONARY_FILE_EXTENSION = ".dict";
        const string DICTIONARY_FILE_PATTERN = "*.dict";

        /// <summary>
        /// Cleared and refilled in place on every parse, so lookups after a failed parse see only
        /// the entries read before the failure.
        /// </summary>
        static Dictionary<short, string> _localizedStrings = new Dictionary<short, string>();
        static Dictionary<short, string> LocalizedStrings
        {
            get { return DictionaryHelper._localizedStrings; }
        }

        static string LocalizedStringsFilename
        {
            get { return _localizedStringsFilename; }
            set { _localizedStringsFilename = value; }
        }
    
        public static string DictionariesFolder
        {
            get { return System.IO.Path.Combine(Application.StartupPath, DICTIONARIES_FOLDER); }
        }

        /// <summary>
        /// Re-reads the remembered file; with an empty path File.Exists returns false and the
        /// method shows the error and returns false.
        /// </summary>
        public static bool LoadDictionary(bool forceReload)
        {
            if (!File.Exists(LocalizedStringsFilename))
            {
                MessageBox.Show(string.Format("Language file <{0}> not found.", LocalizedStringsFilename), "Missing dictionary file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            ParseLocalizedStringsFile();
            return true;
        }

        public static bool LoadDictionary(string dictionaryName)
        {
            string FileName = GetDictionaryFilePathFromName(dictionaryName);
            
            if (!File.Exists(FileName))
            {
                MessageBox.Show(string.Format("Language file <{0}> not found.", FileName), "Missing dictionary file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            _localizedStringsFilename = FileName;
            ParseLocalizedStringsFile();
            return true;
        }

        /// <summary>
        /// A missing id does not throw: id 7 with no entry returns "#string[7]#", which makes
        /// untranslated ids visible in the UI.
        /// </summary>
        public static string GetString(short stringId)
        {
            if (_localizedStrings.ContainsKey(stringId))
                return _localizedStrings[stringId];
            return String.Format("#string[{0}]#", stringId);
        }

        private static void ParseLocalizedStringsFile()
        {
            // Clearing first stops entries from the previously loaded language from surviving a
            // switch.
            LocalizedStrings.Clear();

            string[] lines = IOFileHelper.SplitFileByLine(LocalizedStringsFilename);
            for (int i = 0; i < lines.Length; i++)
            {
                short fieldId;
                string fieldValue;
                // Trim also removes edge tabs, so "5\t" becomes "5", splits into one field and is
                // skipped; a text containing a tab gives three fields and is skipped too.
                string line = lines[i].Trim();
                string[] parsedLine = line.Split(separator);
                if ((parsedLine.Length == 2) && (!parsedLine[0].StartsWith("#")))
                {
                    // Throws FormatException or OverflowException for ids that are not numbers or
                    // lie outside -32768..32767.
                    fieldId = Int16.Parse(parsedLine[0].Trim());
                    fieldValue = parsedLine[1].Trim();
                    // Removes NUL characters that may pad the end of the file.
                    if (i == lines.Length - 1) fieldValue = fieldValue.Trim(new char[] { '\0' });
                    // A duplicate id throws and stops the parse.
                    LocalizedStrings.Add(fieldId, fieldValue);
                }
            }
        }

        private static string AddLocalizedRecord(short id, string textValue)
        {
            // Builds a line in the parsed format, e.g. id 12 and "Open" give "12\tOpen\n".
            return id.ToString() + separator + textValue + newLine;
        }

        public static List<string> GetAvailableDictionaries()
        {
            List<string> mFiles = new List<string>();
            string DirPath = System.IO.Path.Combine(Application.StartupPath, DICTIONARIES_FOLDER);
            // The folder is created if it is missing, so a first run returns an empty list instead
            // of throwing.
            if(!Directory.Exists(DirPath)) Directory.CreateDirectory(DirPath);
            string[] allFiles = Directory.GetFiles(DirPath, DICTIONARY_FILE_PATTERN);
            if (allFiles.Length > 0)
            {
                for (int i = 0; i < allFiles.Length; i++)
                {
                    // GetFiles already returns full paths, and Combine returns the second argument
                    // when it is rooted.
                    string completePath = System.IO.Path.Combine(DirPath, allFiles[i]);
                    string dictionaryName = System.IO.Path.GetFileNameWithoutExtension(completePath);
                    mFiles.Add(dictionaryName);
                }
            }
            return mFiles;
        }

        public static string GetDictionaryFilePathFromName(string dictionaryName)
        {
            string DirPath = System.IO.Path.Combine(Application.StartupPath, DICTIONARIES_FOLDER);
            if (!Directory.Exists(DirPath)) Directory.CreateDirectory(DirPath);

            // "English" becomes <startup>\DICTIONARIES\English.dict.
            string filePath = System.IO.Path.Combine(DirPath, dictionaryName);
            filePath += DICTIONARY_FILE_EXTENSION;
            return filePath;
        }
    }
}
