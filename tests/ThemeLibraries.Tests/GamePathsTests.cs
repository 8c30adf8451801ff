/*
 * Pins down how DataModel.GameDetails_UpdatePaths fills a GameDetails with media paths by
 * searching the platform's folders and a theme's custom image folder. TempFolder lays out real
 * empty files so each lookup hits the disk. Each test builds folders, runs the search through the
 * UpdatePaths helper, then reads the game's path properties. The asserts show which folder wins
 * when several hold a match, that misses come back as empty strings, and that PathsUpdated gates
 * repeat searches.
 */
using System.IO;
using COMMUNITY_Theme_Creator_Library;
using Xunit;

namespace ThemeLibraries.Tests
{
    public class GamePathsTests
    {
        /// <summary>
        /// Fixes the arguments every search test shares: the temp root as the third argument,
        /// "Mine" as the fourth and the temp "theme" folder as the theme folder. Only the platform,
        /// the game and the video priority list vary from test to test.
        /// </summary>
        private static void UpdatePaths(TempFolder folder, DataModel.PlatformDetails platform, DataModel.GameDetails game, string videoTypePriorities)
        {
            DataModel.GameDetails_UpdatePaths(platform, game, folder.Root, "Mine", folder.Folder("theme"), videoTypePriorities);
        }

        [Fact]
        public void PlayTime_CountsWholeDaysInTheHours()
        {
            // PlayTime holds seconds: 90061 is 25 hours (90000 s) plus 61 s. The expected text
            // shows that whole days fold into the hour count instead of being split off.
            var game = new DataModel.GameDetails { PlayTime = "90061" };

            Assert.Equal("25h 01m 01s", game.PlayTimeHms);
        }

        [Fact]
        public void GameDetails_UpdatePaths_FillsTheGameMediaFromThePlatformFolders()
        {
            using var folder = new TempFolder();
            // Both the Trailers subfolder and the video root hold a Star Fox clip, and with
            // "Trailers," as the priority list the subfolder copy must win.
            string trailer = folder.File("video/Trailers/Star Fox.mp4");
            folder.File("video/Star Fox.mp4");
            string box = folder.File("box/Star Fox.png");
            string box3D = folder.File("box3d/Star Fox.png");
            // Only a name with a region suffix exists here, so the fanart match shows the lookup
            // accepts a title followed by such a suffix.
            string fanart = folder.File("fanart/Star Fox (USA).jpg");
            string cabinet = folder.File("cabinet/Star Fox.png");
            // The custom image sits under the theme folder in a Custom Images 2 branch keyed by
            // platform name. It must land in CustomImage2Path while CustomImage1Path stays empty.
            string custom = folder.File("theme/Custom Images/Custom Images 2/Games/SNES/Star Fox.png");
            var platform = new DataModel.PlatformDetails
            {
                Name = "SNES",
                Folder_Video = folder.Folder("video"),
                Folder_Box_Front = folder.Folder("box"),
                Folder_Box_3D = folder.Folder("box3d"),
                Folder_Fanart_Background = folder.Folder("fanart"),
                Folder_Arcade_Cabinet = folder.Folder("cabinet"),
            };
            var game = new DataModel.GameDetails { Title = "Star Fox" };

            UpdatePaths(folder, platform, game, "Trailers,");

            Assert.Equal(trailer, game.ImageVideoView);
            Assert.Equal(box, game.FrontImagePath);
            Assert.Equal(box3D, game.Box3DOrNormalImagePath);
            Assert.Equal(fanart, game.BackgroundImagePath);
            Assert.Equal(cabinet, game.ArcadeCabinetImagePath);
            Assert.Equal(custom, game.CustomImage2Path);
            Assert.Equal("", game.CustomImage1Path);
            Assert.True(game.PathsUpdated);
        }

        [Fact]
        public void GameDetails_UpdatePaths_FallsBackToTheReconstructedBoxFrontWhenBoxFrontIsNotSet()
        {
            using var folder = new TempFolder();
            string reconstructed = folder.File("reconstructed/Star Fox.png");
            // Only the reconstructed box front folder is set, so the front image and the
            // 3D-or-normal image both resolve to it. Unset folders yield empty strings rather than
            // null.
            var platform = new DataModel.PlatformDetails { Name = "SNES", Folder_Box_Front_Reconstructed = folder.Folder("reconstructed") };
            var game = new DataModel.GameDetails { Title = "Star Fox" };

            UpdatePaths(folder, platform, game, "");

            Assert.Equal(reconstructed, game.FrontImagePath);
            Assert.Equal(reconstructed, game.Box3DOrNormalImagePath);
            Assert.Equal("", game.BackImagePath);
            Assert.Equal("", game.ImageVideoView);
        }

        [Fact]
        public void GameDetails_UpdatePaths_FallsBackThroughTheCartAndBoxBackFolders()
        {
            using var folder = new TempFolder();
            string disc = folder.File("disc/F-Zero.png");
            string cartBack = folder.File("fanartcartback/F-Zero.png");
            string boxBack = folder.File("boxbackreconstructed/F-Zero.png");
            // Both cart front folders exist but are empty, so the cart front and the cart
            // 3D-or-normal image must both come from the disc folder.
            var platform = new DataModel.PlatformDetails
            {
                Name = "SNES",
                Folder_Cart_Front = folder.Folder("cartfront"),
                Folder_Fanart_Cart_Front = folder.Folder("fanartcartfront"),
                Folder_Disc = folder.Folder("disc"),
                Folder_Fanart_Cart_Back = folder.Folder("fanartcartback"),
                Folder_Box_Back_Reconstructed = folder.Folder("boxbackreconstructed"),
            };
            var game = new DataModel.GameDetails { Title = "F-Zero" };

            UpdatePaths(folder, platform, game, "");

            Assert.Equal(disc, game.CartFrontImagePath);
            Assert.Equal(disc, game.Cart3DOrNormalImagePath);
            Assert.Equal(cartBack, game.CartBackImagePath);
            Assert.Equal(boxBack, game.BackImagePath);
        }

        [Fact]
        public void GameDetails_UpdatePaths_FallsBackToTheVideoFolderAfterTheListedSubfolders()
        {
            using var folder = new TempFolder();
            // Star Fox sits in the priority subfolder but F-Zero does not, so the search must drop
            // to the video folder itself.
            folder.File("video/Trailers/Star Fox.mp4");
            string video = folder.File("video/F-Zero.mp4");
            var platform = new DataModel.PlatformDetails { Name = "SNES", Folder_Video = folder.Folder("video") };
            var game = new DataModel.GameDetails { Title = "F-Zero" };

            UpdatePaths(folder, platform, game, "Trailers,");

            Assert.Equal(video, game.ImageVideoView);
        }

        [Fact]
        public void GameDetails_UpdatePaths_SearchesOnlyOnceAndOnlyWithAllInputs()
        {
            using var folder = new TempFolder();
            var platform = new DataModel.PlatformDetails { Name = "SNES", Folder_Box_Front = folder.Folder("box") };
            var game = new DataModel.GameDetails { Title = "Star Fox" };

            // An empty third argument leaves an input missing, so no search runs and PathsUpdated
            // stays false.
            DataModel.GameDetails_UpdatePaths(platform, game, "", "Mine", folder.Root, "");
            Assert.False(game.PathsUpdated);

            UpdatePaths(folder, platform, game, "");
            // The box file is created only after a successful search, so the next call must not
            // search again. FrontImagePath stays empty until PathsUpdated is cleared by hand.
            string box = folder.File("box/Star Fox.png");
            UpdatePaths(folder, platform, game, "");

            Assert.True(game.PathsUpdated);
            Assert.Equal("", game.FrontImagePath);

            game.PathsUpdated = false;
            UpdatePaths(folder, platform, game, "");
            Assert.Equal(box, game.FrontImagePath);
        }
    }
}
