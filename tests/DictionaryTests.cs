/*
 * Loads a language file written for the test by its name and checks which lines become strings.
 * Comment lines, lines without a tab and lines with extra fields are skipped, and both CRLF and LF
 * line endings are read.
 */
using System.IO;
using SelriZo.Dictionary;
using Xunit;

namespace SiteManager.Tests
{
    public class DictionaryTests
    {
        [Fact]
        public void LanguageFileLoadsByNameSkippingCommentsAndMalformedLines()
        {
            string name = "TestLanguage";
            string path = DictionaryHelper.GetDictionaryFilePathFromName(name);
            // The record for 1001 ends with a bare LF and the file's last record, so the reader
            // must accept both line endings and a last line without CRLF.
            File.WriteAllText(path,
                "# a comment\r\n1012\tClose\r\nnot a record\r\n1000\tLogged out\textra\r\n\r\n1001\tUser saved\n");
            try
            {
                Assert.True(DictionaryHelper.LoadDictionary(name));
                Assert.Contains(name, DictionaryHelper.GetAvailableDictionaries());
                Assert.Equal("Close", DictionaryHelper.GetString(1012));
                Assert.Equal("User saved", DictionaryHelper.GetString(DictionaryConstants.USER_SUCCESSFULLY_SAVED));
                // The 1000 record carries a third tab field and is dropped, so its id falls back
                // to the bracketed placeholder text instead of "Logged out".
                Assert.Equal("#string[1000]#", DictionaryHelper.GetString(DictionaryConstants.LOGGED_OUT));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
