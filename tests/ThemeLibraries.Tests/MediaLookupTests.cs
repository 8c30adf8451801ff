/*
 * Exercises the file lookups in COMMUNITY_Theme_Creator_Library.Functions that find an image on
 * disk from a title, a game id, or a name and alternate name. Results are limited to a
 * space-separated list of preferred extensions. Each test writes empty files into a TempFolder and
 * checks which full path or bare file name comes back. The tests cover the order in which
 * candidates are tried and how instance numbers pick among several matches. They also check that
 * missing folders, names and matches all answer with an empty string.
 */
using System.IO;
using System.Linq;
using COMMUNITY_Theme_Creator_Library;
using Xunit;

namespace ThemeLibraries.Tests
{
    public class MediaLookupTests
    {
        /// <summary>
        /// Extensions are separated by spaces, and the tests rely on .png being tried before .jpg.
        /// </summary>
        private const string Images = ".png .jpg";

        [Fact]
        public void LocateFileNameUsingVariants_New_TriesGameIdThenTitleThenTheFuzzyMatch()
        {
            using var folder = new TempFolder();
            string byId = folder.File("SMW-1234.png");
            string byTitle = folder.File("Super Mario World.png");
            string fuzzy = folder.File("Super Mario World (USA).jpg");

            // A non-empty game id matches the file whose name contains it, here SMW-1234, ahead of
            // the exact title. With an empty id the exact title wins, and once that file is gone
            // the fuzzy word match finds the (USA) .jpg.
            Assert.Equal(byId, Functions.LocateFileNameUsingVariants_New(folder.Root, "", "Super Mario World", "1234", false, 1, Images));
            Assert.Equal(byTitle, Functions.LocateFileNameUsingVariants_New(folder.Root, "", "Super Mario World", "", false, 1, Images));
            File.Delete(byTitle);
            Assert.Equal(fuzzy, Functions.LocateFileNameUsingVariants_New(folder.Root, "", "Super Mario World", "", false, 1, Images));
        }

        [Fact]
        public void LocateFileNameUsingVariants_New_AnswersEmptyWhenNothingIsFound()
        {
            using var folder = new TempFolder();
            folder.File("Other Game.png");

            Assert.Equal("", Functions.LocateFileNameUsingVariants_New(Path.Combine(folder.Root, "missing"), "", "Other Game", "", false, 1, Images));
            Assert.Equal("", Functions.LocateFileNameUsingVariants_New(folder.Root, "", "Star Fox", "", false, 1, Images));
            Assert.Equal("", Functions.LocateFileNameUsingVariants_New("", "", "Star Fox", "", false, 1, Images));
        }

        [Fact]
        public void LocateFileNameUsingVariants_New_ClampsTheGameIdInstanceToTheMatches()
        {
            using var folder = new TempFolder();
            string only = folder.File("game-77.png");

            // Only one file contains 77, so asking for instance 5 or instance 0 both return it
            // rather than an empty string.
            Assert.Equal(only, Functions.LocateFileNameUsingVariants_New(folder.Root, "", "", "77", false, 5, Images));
            Assert.Equal(only, Functions.LocateFileNameUsingVariants_New(folder.Root, "", "", "77", false, 0, Images));
        }

        [Fact]
        public void LocateFileName_MatchesWordsInAnyOrderAndCountsInstances()
        {
            using var folder = new TempFolder();
            string reversed = folder.File("a/World Hello.png");
            string second = folder.File("b/Hello World.png");
            folder.File("Hello World Again.png");

            // Words are compared in any order and subfolders are searched, but a file with an
            // extra word such as Again is not a match. The two hits come back in no fixed order,
            // hence the sort, and a third instance is empty.
            string first = Functions.LocateFileName(folder.Root, "Hello World", 1, "", false, Images, true, null);
            string other = Functions.LocateFileName(folder.Root, "Hello World", 2, "", false, Images, true, null);

            Assert.Equal(new[] { reversed, second }, new[] { first, other }.OrderBy(x => x));
            Assert.Equal("", Functions.LocateFileName(folder.Root, "Hello World", 3, "", false, Images, true, null));
        }

        [Fact]
        public void LocateFileName_SecondPassIgnoresThePreferredExtensions()
        {
            using var folder = new TempFolder();
            string gif = folder.File("Star Fox.gif");

            // No .png or .jpg exists, so the gif can only come from a pass that drops the
            // extension filter.
            Assert.Equal(gif, Functions.LocateFileName(folder.Root, "Star Fox", 1, "", false, Images, true, null));
        }

        [Fact]
        public void LocateFileName_StopCharacterCutsTheFileNameBeforeMatching()
        {
            using var folder = new TempFolder();
            string tagged = folder.File("Star Fox (USA) (Rev 1).png");

            // With "-" absent, the region and revision tags stay part of the name and block a
            // match. Cutting at the first "(" leaves just Star Fox.
            Assert.Equal("", Functions.LocateFileName(folder.Root, "Star Fox", 1, "-", false, Images, true, null));
            Assert.Equal(tagged, Functions.LocateFileName(folder.Root, "Star Fox", 1, "(", true, Images, true, null));
        }

        [Fact]
        public void LocateFileName_AnswersEmptyForAMissingFolder()
        {
            using var folder = new TempFolder();

            Assert.Equal("", Functions.LocateFileName(Path.Combine(folder.Root, "missing"), "Star Fox", 1, "", false, Images, true, null));
        }

        [Fact]
        public void GetWordsFromString_CutsAtTheStopCharacterAndSplitsOnPunctuation()
        {
            // The boolean picks the cut: false keeps the text before the last stop character, true
            // the text before the first. Words come back in upper case, split on spaces and
            // punctuation, with symbols dropped and accents removed.
            Assert.Equal(new[] { "A-B" }, Functions.GetWordsFromString("A-B-C", "-", false));
            Assert.Equal(new[] { "A" }, Functions.GetWordsFromString("A-B-C", "-", true));
            Assert.Equal(new[] { "TITLE" }, Functions.GetWordsFromString("(Title) (USA)", "(", false));
            Assert.Equal(new[] { "STAR", "FOX", "64", "E" }, Functions.GetWordsFromString(" star_fox.64 & É ", "", false));
        }

        [Fact]
        public void FindExactFileUsingPreferredExtensions_AltName_TriesEachExtensionBeforeTheNextName()
        {
            using var folder = new TempFolder();
            string alt = folder.File("Alt.png");
            folder.File("Main.jpg");

            // Alt.png beats Main.jpg because each extension is tried for both names before the
            // next extension. With the last argument false, only the file name is returned.
            Assert.Equal(alt, Functions.FindExactFileUsingPreferredExtensions_AltName(folder.Root, "Main", "Alt", Images, true));
            Assert.Equal("Main.jpg", Functions.FindExactFileUsingPreferredExtensions_AltName(folder.Root, "Main", "", Images, false));
            Assert.Equal("", Functions.FindExactFileUsingPreferredExtensions_AltName(Path.Combine(folder.Root, "missing"), "Main", "Alt", Images, true));
        }

        [Fact]
        public void FindExactFileUsingPreferredExtensions_AnswersEmptyForAMissingFolderOrName()
        {
            using var folder = new TempFolder();

            Assert.Equal("", Functions.FindExactFileUsingPreferredExtensions(Path.Combine(folder.Root, "missing"), "Main", Images, true));
            Assert.Equal("", Functions.FindExactFileUsingPreferredExtensions(folder.Root, "", Images, true));
        }

        [Fact]
        public void GetFirstFileUsingPreferredExtensions_FindsANameOrAltNameInsideFileNames()
        {
            using var folder = new TempFolder();
            folder.File("Nintendo 64 logo.gif");
            string logo = folder.File("sub/Nintendo 64 logo.png");

            // Names match case-insensitively anywhere inside a file name, and subfolders are
            // searched. The top-level .gif is passed over for the preferred .png. The alternate
            // name is used when the main one finds nothing.
            Assert.Equal(logo, Functions.GetFirstFileUsingPreferredExtensions(folder.Root, "nintendo 64", "", Images));
            Assert.Equal(logo, Functions.GetFirstFileUsingPreferredExtensions(folder.Root, "Sega", "64 LOGO", Images));
            Assert.Equal("", Functions.GetFirstFileUsingPreferredExtensions(folder.Root, "Sega", "", Images));
        }

        [Fact]
        public void GetRandomFile_PicksAPreferredFileFromTheTopFolderOnly()
        {
            using var folder = new TempFolder();
            string image = folder.File("one.png");
            folder.File("notes.txt");
            folder.File("sub/two.png");

            // one.png is the only top-level file with a preferred extension, which makes the
            // random pick predictable.
            Assert.Equal(image, Functions.GetRandomFile(folder.Root, Images));
            Assert.Equal("", Functions.GetRandomFile(Path.Combine(folder.Root, "missing"), Images));
        }
    }
}
