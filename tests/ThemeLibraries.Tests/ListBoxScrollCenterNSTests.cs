/*
 * Checks the text helpers in ListBoxScrollCenterNS.Functions: case and number formatting, word
 * capitalising, and the Left, Right and KeyValue string extensions. It also covers what each
 * returns for empty, missing or out-of-range input.
 */
using ListBoxScrollCenterNS;
using Xunit;

namespace ThemeLibraries.Tests
{
    public class ListBoxScrollCenterNSTests
    {
        /// <summary>
        /// Number formats read a comma as a decimal point. Format "0" turning 7.5 into 7 shows that
        /// extra digits are cut, not rounded.
        /// </summary>
        [Theory]
        [InlineData("hELLO wORLD", "All lowercase", "hello world")]
        [InlineData("hELLO wORLD", "All uppercase", "HELLO WORLD")]
        [InlineData("hELLO wORLD", "Uppercase 1st letter", "Hello world")]
        [InlineData("hELLO wORLD", "Uppercase 1st letter per word", "Hello World")]
        [InlineData("7.5", "0", "7")]
        [InlineData("7", "0.0", "7.0")]
        [InlineData("7,25", "0.0", "7.2")]
        public void FormatTextValue_AppliesEachFormat(string value, string format, string expected)
        {
            Assert.Equal(expected, Functions.FormatTextValue(value, format));
        }

        [Fact]
        public void FormatTextValue_LeavesUnknownFormatsAndEmptyInputAlone()
        {
            // Format names must match exactly here: a lower-case "all lowercase" is not
            // recognised, so the value comes back unchanged.
            Assert.Equal("MiXeD", Functions.FormatTextValue("MiXeD", "all lowercase"));
            Assert.Equal("", Functions.FormatTextValue("", "0.0"));
            Assert.Null(Functions.FormatTextValue(null, "All uppercase"));
        }

        [Fact]
        public void Upper1stLetterOfWord_StartsWordsOnlyAfterSpacesAndLetsANonLetterTakeTheCapital()
        {
            Assert.Equal("1st Place", Functions.Upper1stLetterOfWord("1ST PLACE", true));
            Assert.Equal("Rock-and-roll Hall", Functions.Upper1stLetterOfWord("rock-AND-roll hall", false));
        }

        [Fact]
        public void StringHelpers_CutAndReadKeyValues()
        {
            Assert.Equal("ab", "abcd".Left(2));
            // A negative length behaves like its magnitude, and a length past the end returns the
            // whole string.
            Assert.Equal("ab", "abcd".Left(-2));
            Assert.Equal("abcd", "abcd".Left(10));
            Assert.Equal("cd", "abcd".Right(2));
            Assert.Equal("Doom", "title<Doom/> name<Quake/>".KeyValue("title"));
        }

        [Fact]
        public void KeyValue_AnswersEmptyForAMissingKeyOrTerminator()
        {
            Assert.Equal("", "name<Doom/>".KeyValue("title"));
            Assert.Equal("", "name<Doom".KeyValue("name"));
            Assert.Equal("", "".KeyValue("name"));
        }
    }
}
