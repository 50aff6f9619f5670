/*
 * Tests Document's static language setting: Save writes it as a "lang=N" line, Read parses that
 * line back, and two getters turn the index into UI and thread culture names. Each test sets the
 * shared statics IsAbroad and lang itself before it acts.
 */
using System.IO;
using System.Text;
using Convert2Rinex;
using Xunit;

namespace Convert2Rinex.Tests
{
    /// <summary>
    /// The named collection keeps these tests from running in parallel with each other, as they all
    /// share Document's statics.
    /// </summary>
    [Collection("Document")]
    public class DocumentTests
    {
        static void ReadText(string text)
        {
            // Read sees the text as an ASCII stream.
            using (var sr = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(text))))
                Document.Read(sr);
        }

        [Fact]
        public void SaveThenReadRoundTripsTheLangLine()
        {
            Document.IsAbroad = true;
            Document.lang = 3;
            var ms = new MemoryStream();
            // Disposing the writer flushes it before ToArray reads the bytes.
            using (var sw = new StreamWriter(ms)) Document.Save(sw);
            string text = Encoding.ASCII.GetString(ms.ToArray());
            Assert.Equal("lang=3", text.TrimEnd());
            // Clearing lang shows that the 3 after Read came from the text.
            Document.lang = 0;
            ReadText(text);
            Assert.Equal(3, Document.lang);
        }

        /// <summary>
        /// Indexes 2 to 4 keep their own UI culture but put threads in English, while 9 falls back
        /// to Chinese as 0 does.
        /// </summary>
        [Theory]
        [InlineData(0, "zh-cn", "zh-cn")]
        [InlineData(1, "en", "en")]
        [InlineData(2, "ru", "en")]
        [InlineData(3, "pt", "en")]
        [InlineData(4, "es-AR", "en")]
        [InlineData(9, "zh-cn", "zh-cn")]
        public void CultureNamesFollowTheLanguageIndex(int lang, string ui, string thread)
        {
            Document.lang = lang;
            Assert.Equal(ui, Document.GetUILanguageString());
            Assert.Equal(thread, Document.GetThreadLanguageString());
        }

        [Theory]
        [InlineData("lang=x")]
        public void AMalformedLineLeavesLangUnchanged(string line)
        {
            Document.IsAbroad = false;
            Document.lang = 4;
            ReadText(line + "\n");
            // IsAbroad is restored before the assert, so a failing check still leaves it true.
            Document.IsAbroad = true;
            Assert.Equal(4, Document.lang);
        }

        [Fact]
        public void AtHomeAGoodLineIsResetToChinese()
        {
            Document.IsAbroad = false;
            Document.lang = 1;
            ReadText("lang=2\n");
            Document.IsAbroad = true;
            Assert.Equal(0, Document.lang);
        }
    }
}
