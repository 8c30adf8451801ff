/*
 * Covers the text helpers in COMMUNITY_Theme_Creator_Library.Functions and
 * TextCompanionConversions.FormatDateTime. These split delimited lists, apply case and number
 * formats, capitalise words, scrub file names, read key values and format dates. The tests include
 * what each returns for empty, unparsable or out-of-range input.
 */
using System;
using System.Globalization;
using COMMUNITY_Theme_Creator_Library;
using Xunit;

namespace ThemeLibraries.Tests
{
    public class TextTests
    {
        /// <summary>
        /// The first delimiter present, checked in the order semicolon, slash, comma, splits the
        /// value, so a/b,c splits on the slash. Parts are trimmed, instance 0 returns the whole
        /// value and a missing instance returns an empty string.
        /// </summary>
        [Theory]
        [InlineData("a/b;c", 1, "a/b")]
        [InlineData("a/b,c", 2, "b,c")]
        [InlineData("a, b ,c", 2, "b")]
        [InlineData("a;b", 3, "")]
        [InlineData("a;b", 0, "a;b")]
        public void GetDelimittedValue_PrefersSemicolonThenSlashThenComma(string value, int instance, string expected)
        {
            Assert.Equal(expected, Functions.GetDelimittedValue(value, instance));
        }

        /// <summary>
        /// Unlike the ListBoxScrollCenterNS version, format names match in any case. A comma is
        /// read as the decimal point, and unknown formats leave the value as it is.
        /// </summary>
        [Theory]
        [InlineData("hELLO wORLD", "all lowercase", "hello world")]
        [InlineData("hELLO wORLD", "ALL UPPERCASE", "HELLO WORLD")]
        [InlineData("hELLO wORLD", "Uppercase 1st letter", "Hello world")]
        [InlineData("hELLO wORLD", "Uppercase 1st letter per word", "Hello World")]
        [InlineData("4.5", "0", "4")]
        [InlineData("4", "0.0", "4.0")]
        [InlineData("4,53", "0.0", "4.5")]
        [InlineData("Keep", "Something else", "Keep")]
        public void FormatTextValue_AppliesEachFormatIgnoringCase(string value, string format, string expected)
        {
            Assert.Equal(expected, Functions.FormatTextValue(value, format));
        }

        [Fact]
        public void Upper1stLetterOfWord_SkipsWordsThatStartWithANonLetter()
        {
            Assert.Equal("1st Place", Functions.Upper1stLetterOfWord("1ST PLACE", true));
            Assert.Equal("(usa) Edition", Functions.Upper1stLetterOfWord("(USA) EDITION", true));
        }

        [Fact]
        public void ScrubInvalidCharactersFromString_ReplacesEachFileNameCharacterWithAnUnderscore()
        {
            // Each of the ten characters here, the apostrophe included, becomes one underscore.
            Assert.Equal("a_b_c_d_e_f_g_h_i_j_k", Functions.ScrubInvalidCharactersFromString("a\\b/c:d*e?f\"g<h>i|j'k"));
        }

        [Fact]
        public void StringExtensions_ReadKeyValuesAndQuote()
        {
            Assert.Equal("12", "Font<Arial/>Size<12/>".KeyValue("Size"));
            Assert.Equal("", "Font<Arial/>".KeyValue("Size"));
            Assert.Equal("", "Size<12".KeyValue("Size"));
            Assert.Null(((string)null).KeyValue("Size"));
            Assert.Equal("\"Arcade\"", "Arcade".WithinDoubleQuotes());
            Assert.Equal("ab", "abc".Left(-2));
            Assert.Equal("bc", "abc".Right(2));
        }

        /// <summary>
        /// hhtick prints the 12-hour hour and adds a decimal digit for each whole twelve minutes.
        /// For example, 40 minutes gives 3, 59 gives 4, and 5 minutes gives no digit at all.
        /// Unparsable or empty input returns an empty string.
        /// </summary>
        [Theory]
        [InlineData("2024-03-05 15:40", "yyyy-MM-dd HH:mm", "2024-03-05 15:40")]
        [InlineData("2024-03-05 15:40", "hhtick", "03.3")]
        [InlineData("2024-03-05 15:05", "hhtick", "03")]
        [InlineData("2024-03-05 15:59", "hhtick", "03.4")]
        [InlineData("not a date", "yyyy", "")]
        [InlineData("", "yyyy", "")]
        public void FormatDateTime_FormatsAndAddsATickPerTwelveMinutes(string value, string format, string expected)
        {
            Assert.Equal(expected, TextCompanionConversions.FormatDateTime(value, format));
        }

        [Fact]
        public void FormatDateTime_ReadsNowAsTheCurrentTimeInAnyCulture()
        {
            Assert.Equal(DateTime.Now.Year.ToString(), TextCompanionConversions.FormatDateTime("*NOW", "yyyy"));

            CultureInfo previous = CultureInfo.CurrentCulture;
            // th-TH uses the Thai Buddhist calendar by default, whose year differs from the
            // Gregorian one, so this checks that *NOW still yields the Gregorian year. The finally
            // block restores the culture for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                Assert.Equal(DateTime.Now.Year.ToString(), TextCompanionConversions.FormatDateTime("*NOW", "yyyy"));
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
