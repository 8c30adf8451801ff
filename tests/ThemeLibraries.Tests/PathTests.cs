using System.IO;
using COMMUNITY_Theme_Creator_Library;
using Xunit;

namespace ThemeLibraries.Tests
{
    public class PathTests
    {
        [Fact]
        public void ConvertUriToLocal_RebuildsATaggedPathFromItsRootWithBackslashes()
        {
            Assert.Equal(@"C:\LaunchBox\Images\Box.png", Functions.ConvertUriToLocal("C:/LaunchBox/Images/Box.png"));
            // Mixed separators are accepted, and the result uses backslashes throughout.
            Assert.Equal(@"D:\LB\Themes\Mine\x.png", Functions.ConvertUriToLocal(@"D:\LB\Themes/Mine/x.png"));
        }

        [Fact]
        public void ConvertUriToLocal_LeavesUntaggedPathsAndALeadingTagAlone()
        {
            Assert.Equal("/srv/media/box.png", Functions.ConvertUriToLocal("/srv/media/box.png"));
            // A tag at the very start has no root before it, so the path is returned as given.
            Assert.Equal("/Themes/x.png", Functions.ConvertUriToLocal("/Themes/x.png"));
        }

        [Fact]
        public void ConvertUriToLocal_TakesAPackUriRootFromTheLibraryFolder()
        {
            string libraryFolder = Path.GetDirectoryName(typeof(Functions).Assembly.Location);
            // The expected root is derived from the assembly's own folder, so the assertions hold
            // wherever the tests run.
            string root = Functions.ExtractPathLeftOfTag(libraryFolder);

            Assert.Equal(root, Functions.ReturnLBPath("pack://siteoforigin:,,,/Themes/Mine"));
            Assert.Equal((root + "/Themes/Mine/x.png").Replace("/", @"\"), Functions.ConvertUriToLocal("pack://siteoforigin:,,,/Themes/Mine/x.png"));
        }

        [Fact]
        public void ExtractPathLeftOfTag_CutsBeforeTheFirstTagAfterTheStart()
        {
            Assert.Equal(@"C:\LaunchBox", Functions.ExtractPathLeftOfTag(@"C:\LaunchBox\Themes\Mine"));
            Assert.Equal("C:/LaunchBox", Functions.ReturnLBPath("C:/LaunchBox/Plugins/x.dll"));
            Assert.Equal(@"\Images\x", Functions.ExtractPathLeftOfTag(@"\Images\x"));
            Assert.Equal(@"C:\Games", Functions.ExtractPathLeftOfTag(@"C:\Games"));
        }

        [Theory]
        [InlineData("Platform Or Playlist", "Favorites", "Arcade", "", "C:/Media/Favorites.png")]
        [InlineData("Platform Or Playlist", "", "Arcade", "", "C:/Media/Arcade.png")]
        [InlineData("Platform Or Playlist", "", "", "", "")]
        [InlineData("Platform", "Favorites", "Arcade", "", "C:/Media/Arcade.png")]
        [InlineData("Game", "", "Arcade", "Pac-Man", "C:/Media/Games/Arcade/Pac-Man.png")]
        [InlineData("Game", "", "Arcade", "", "")]
        [InlineData("logo.jpg", "", "Arcade", "", "C:/Media/logo.jpg")]
        [InlineData("", "", "Arcade", "", "")]
        public void ReturnFileName_BuildsThePathForTheSelection(string selection, string playlist, string platform, string game, string expected)
        {
            // Platform Or Playlist prefers the playlist name, Platform ignores it, and Game adds
            // Games and the platform folder. Any other selection is used as a file name with no
            // extension added. An empty name gives an empty string.
            Assert.Equal(expected, Functions.ReturnFileName("C:/Media", playlist, platform, game, selection, ".png"));
        }
    }
}
