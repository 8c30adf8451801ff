/*
 * Defines change-notifying record types for settings, platforms (also used for playlists and
 * platform categories), games, playlist and category membership, controllers, custom fields and
 * thumbnails, plus static helpers that work on them. Each lookup helper takes a collection view
 * passed as object, reads its underlying ObservableCollection, and returns the first record whose
 * key matches, or null or empty on no match or a wrong type. Two path resolvers fill media file
 * paths. PlatformDetails_UpdatePaths probes theme override folders first, then LaunchBox folders.
 * GameDetails_UpdatePaths searches folders stored on the game's platform record, so that record
 * must be passed in alongside the game. Both resolvers set PathsUpdated once they finish, and any
 * later call for the same record returns at once until a caller clears that flag.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace COMMUNITY_Theme_Creator_Library
{
    /// <summary>
    /// Holds no instance state: everything in it is a nested record type, a constant or a static
    /// helper, so callers use it through the class name and never need an instance.
    /// </summary>
    public class DataModel
    {
        /// <summary>
        /// Key/value pair for one application setting. Settings_RetrieveValue finds an entry by
        /// exact SettingKey and returns its SettingValue.
        /// </summary>
        public class Settings : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged for the given name. The null-conditional call means a record
            /// with no subscribers raises nothing and does not throw. Because it is public, outside
            /// code can raise a change for any name, including one that is not a property. Every
            /// record type in this class repeats this member unchanged.
            /// </summary>
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _SettingKey = "";
            /// <summary>
            /// Every string property in these records follows this pattern. The old and new values
            /// are compared after both are mapped from null to "", so replacing "" with null (or
            /// null with "") neither stores the value nor raises an event. Going from "abc" to null
            /// does store null, so a getter can return null even though each field starts as "".
            /// The comparison is ordinal and case-sensitive: changing "Arcade" to "arcade" raises a
            /// notification, while assigning the same text again raises nothing.
            /// </summary>
            public string SettingKey { get { return _SettingKey; } set { if ((_SettingKey ?? "") != (value ?? "")) { _SettingKey = value; NotifyPropertyChanged("SettingKey"); } } }

            string _SettingValue = "";
            /// <summary>
            /// This is what Settings_RetrieveValue hands back for a matching key. A null stored
            /// here is returned as null, not mapped to string.Empty, so callers must be ready for
            /// both.
            /// </summary>
            public string SettingValue { get { return _SettingValue; } set { if ((_SettingValue ?? "") != (value ?? "")) { _SettingValue = value; NotifyPropertyChanged("SettingValue"); } } }
        }
        /// <summary>
        /// One record shape serves three kinds of entry: platforms, playlists and platform
        /// categories. The caller says which kind it is by passing a PlatformPlaylistCategory_Enum
        /// value to PlatformDetails_UpdatePaths. Name, NestedName and ScrapeAs drive lookup and
        /// folder naming. The Folder_ properties give the base folders that GameDetails_UpdatePaths
        /// searches for each game on this platform. The image and video path properties hold the
        /// results of PlatformDetails_UpdatePaths.
        /// </summary>
        public class PlatformDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _Name = "";
            /// <summary>
            /// First key for PlatformDetails_RetrieveInformation (exact, case-sensitive match).
            /// Both path resolvers also pass it through Functions.ScrubInvalidCharactersFromString
            /// to build a folder or file-name part, so changing it changes where media is searched
            /// for.
            /// </summary>
            public string Name { get { return _Name; } set { if ((_Name ?? "") != (value ?? "")) { _Name = value; NotifyPropertyChanged("Name"); } } }

            string _NestedName = "";
            /// <summary>
            /// Read only when the entry is resolved as a Playlist. It is then scrubbed and passed
            /// to the file finders as a third name part. For platforms and platform categories that
            /// part stays "".
            /// </summary>
            public string NestedName { get { return _NestedName; } set { if ((_NestedName ?? "") != (value ?? "")) { _NestedName = value; NotifyPropertyChanged("NestedName"); } } }

            string _Category = "";
            public string Category { get { return _Category; } set { if ((_Category ?? "") != (value ?? "")) { _Category = value; NotifyPropertyChanged("Category"); } } }

            string _ScrapeAs = "";
            /// <summary>
            /// Second lookup key. PlatformDetails_RetrieveInformation tries it only when no
            /// record's Name matches, so a record whose Name equals the search text always wins
            /// over one whose ScrapeAs does.
            /// </summary>
            public string ScrapeAs { get { return _ScrapeAs; } set { if ((_ScrapeAs ?? "") != (value ?? "")) { _ScrapeAs = value; NotifyPropertyChanged("ScrapeAs"); } } }

            string _FilterCriteria = "";
            public string FilterCriteria { get { return _FilterCriteria; } set { if ((_FilterCriteria ?? "") != (value ?? "")) { _FilterCriteria = value; NotifyPropertyChanged("FilterCriteria"); } } }

            string _ReleaseDate = "";
            /// <summary>
            /// Release date, counts and hardware fields on this record are all kept as text.
            /// Nothing in this class parses them, so any numeric or date use must parse and handle
            /// bad input itself.
            /// </summary>
            public string ReleaseDate { get { return _ReleaseDate; } set { if ((_ReleaseDate ?? "") != (value ?? "")) { _ReleaseDate = value; NotifyPropertyChanged("ReleaseDate"); } } }

            string _Developer = "";
            public string Developer { get { return _Developer; } set { if ((_Developer ?? "") != (value ?? "")) { _Developer = value; NotifyPropertyChanged("Developer"); } } }

            string _Manufacturer = "";
            public string Manufacturer { get { return _Manufacturer; } set { if ((_Manufacturer ?? "") != (value ?? "")) { _Manufacturer = value; NotifyPropertyChanged("Manufacturer"); } } }

            string _Cpu = "";
            public string Cpu { get { return _Cpu; } set { if ((_Cpu ?? "") != (value ?? "")) { _Cpu = value; NotifyPropertyChanged("Cpu"); } } }

            string _Memory = "";
            public string Memory { get { return _Memory; } set { if ((_Memory ?? "") != (value ?? "")) { _Memory = value; NotifyPropertyChanged("Memory"); } } }

            string _Graphics = "";
            public string Graphics { get { return _Graphics; } set { if ((_Graphics ?? "") != (value ?? "")) { _Graphics = value; NotifyPropertyChanged("Graphics"); } } }

            string _Sound = "";
            public string Sound { get { return _Sound; } set { if ((_Sound ?? "") != (value ?? "")) { _Sound = value; NotifyPropertyChanged("Sound"); } } }

            string _Display = "";
            public string Display { get { return _Display; } set { if ((_Display ?? "") != (value ?? "")) { _Display = value; NotifyPropertyChanged("Display"); } } }

            string _Media = "";
            public string Media { get { return _Media; } set { if ((_Media ?? "") != (value ?? "")) { _Media = value; NotifyPropertyChanged("Media"); } } }

            string _TotalGameCount = "";
            public string TotalGameCount { get { return _TotalGameCount; } set { if ((_TotalGameCount ?? "") != (value ?? "")) { _TotalGameCount = value; NotifyPropertyChanged("TotalGameCount"); } } }

            string _MaxControllers = "";
            public string MaxControllers { get { return _MaxControllers; } set { if ((_MaxControllers ?? "") != (value ?? "")) { _MaxControllers = value; NotifyPropertyChanged("MaxControllers"); } } }

            string _Notes = "";
            public string Notes { get { return _Notes; } set { if ((_Notes ?? "") != (value ?? "")) { _Notes = value; NotifyPropertyChanged("Notes"); } } }

            string _GamesFileXML = "";
            public string GamesFileXML { get { return _GamesFileXML; } set { if ((_GamesFileXML ?? "") != (value ?? "")) { _GamesFileXML = value; NotifyPropertyChanged("GamesFileXML"); } } }


            /// <summary>
            /// Base folder of front box images for games on this platform. GameDetails_UpdatePaths
            /// passes it straight to Functions.LocateFileNameUsingVariants_New as the folder to
            /// search, with no existence or empty check of its own.
            /// </summary>
            string _Folder_Box_Front = "";
            public string Folder_Box_Front { get { return _Folder_Box_Front; } set { if ((_Folder_Box_Front ?? "") != (value ?? "")) { _Folder_Box_Front = value; NotifyPropertyChanged("Folder_Box_Front"); } } }

            string _Folder_Box_Front_Reconstructed = "";
            /// <summary>
            /// Second place searched for a game's front image, used only when Folder_Box_Front gave
            /// no result.
            /// </summary>
            public string Folder_Box_Front_Reconstructed { get { return _Folder_Box_Front_Reconstructed; } set { if ((_Folder_Box_Front_Reconstructed ?? "") != (value ?? "")) { _Folder_Box_Front_Reconstructed = value; NotifyPropertyChanged("Folder_Box_Front_Reconstructed"); } } }

            string _Folder_Box_Back = "";
            public string Folder_Box_Back { get { return _Folder_Box_Back; } set { if ((_Folder_Box_Back ?? "") != (value ?? "")) { _Folder_Box_Back = value; NotifyPropertyChanged("Folder_Box_Back"); } } }

            string _Folder_Box_Back_Reconstructed = "";
            /// <summary>
            /// Second place searched for a game's back image, used only when Folder_Box_Back gave
            /// no result.
            /// </summary>
            public string Folder_Box_Back_Reconstructed { get { return _Folder_Box_Back_Reconstructed; } set { if ((_Folder_Box_Back_Reconstructed ?? "") != (value ?? "")) { _Folder_Box_Back_Reconstructed = value; NotifyPropertyChanged("Folder_Box_Back_Reconstructed"); } } }

            string _Folder_Box_3D = "";
            /// <summary>
            /// Searched for Box3DImagePath. If a game has a 3D box image, it takes priority over
            /// the front image in Box3DOrNormalImagePath.
            /// </summary>
            public string Folder_Box_3D { get { return _Folder_Box_3D; } set { if ((_Folder_Box_3D ?? "") != (value ?? "")) { _Folder_Box_3D = value; NotifyPropertyChanged("Folder_Box_3D"); } } }

            string _Folder_Advertisement_Flyer_Front = "";
            public string Folder_Advertisement_Flyer_Front { get { return _Folder_Advertisement_Flyer_Front; } set { if ((_Folder_Advertisement_Flyer_Front ?? "") != (value ?? "")) { _Folder_Advertisement_Flyer_Front = value; NotifyPropertyChanged("Folder_Advertisement_Flyer_Front"); } } }

            string _Folder_Advertisement_Flyer_Back = "";
            public string Folder_Advertisement_Flyer_Back { get { return _Folder_Advertisement_Flyer_Back; } set { if ((_Folder_Advertisement_Flyer_Back ?? "") != (value ?? "")) { _Folder_Advertisement_Flyer_Back = value; NotifyPropertyChanged("Folder_Advertisement_Flyer_Back"); } } }

            string _Folder_Arcade_Cabinet = "";
            public string Folder_Arcade_Cabinet { get { return _Folder_Arcade_Cabinet; } set { if ((_Folder_Arcade_Cabinet ?? "") != (value ?? "")) { _Folder_Arcade_Cabinet = value; NotifyPropertyChanged("Folder_Arcade_Cabinet"); } } }

            string _Folder_Arcade_Circuit_Board = "";
            public string Folder_Arcade_Circuit_Board { get { return _Folder_Arcade_Circuit_Board; } set { if ((_Folder_Arcade_Circuit_Board ?? "") != (value ?? "")) { _Folder_Arcade_Circuit_Board = value; NotifyPropertyChanged("Folder_Arcade_Circuit_Board"); } } }

            string _Folder_Arcade_Control_Panel = "";
            public string Folder_Arcade_Control_Panel { get { return _Folder_Arcade_Control_Panel; } set { if ((_Folder_Arcade_Control_Panel ?? "") != (value ?? "")) { _Folder_Arcade_Control_Panel = value; NotifyPropertyChanged("Folder_Arcade_Control_Panel"); } } }

            string _Folder_Arcade_Controls_Information = "";
            public string Folder_Arcade_Controls_Information { get { return _Folder_Arcade_Controls_Information; } set { if ((_Folder_Arcade_Controls_Information ?? "") != (value ?? "")) { _Folder_Arcade_Controls_Information = value; NotifyPropertyChanged("Folder_Arcade_Controls_Information"); } } }

            string _Folder_Arcade_Marquee = "";
            /// <summary>
            /// Searched for a game's MarqueeImagePath. This is an image folder, separate from
            /// Folder_Marquee_Video, which is searched for the marquee video with the video
            /// extensions.
            /// </summary>
            public string Folder_Arcade_Marquee { get { return _Folder_Arcade_Marquee; } set { if ((_Folder_Arcade_Marquee ?? "") != (value ?? "")) { _Folder_Arcade_Marquee = value; NotifyPropertyChanged("Folder_Arcade_Marquee"); } } }

            string _Folder_Marquee_Video = "";
            public string Folder_Marquee_Video { get { return _Folder_Marquee_Video; } set { if ((_Folder_Marquee_Video ?? "") != (value ?? "")) { _Folder_Marquee_Video = value; NotifyPropertyChanged("Folder_Marquee_Video"); } } }


            string _Folder_Banner = "";
            public string Folder_Banner { get { return _Folder_Banner; } set { if ((_Folder_Banner ?? "") != (value ?? "")) { _Folder_Banner = value; NotifyPropertyChanged("Folder_Banner"); } } }


            string _Folder_Cart_Front = "";
            /// <summary>
            /// First of three folders tried in order for a game's CartFrontImagePath. The others
            /// are Folder_Fanart_Cart_Front and then Folder_Disc.
            /// </summary>
            public string Folder_Cart_Front { get { return _Folder_Cart_Front; } set { if ((_Folder_Cart_Front ?? "") != (value ?? "")) { _Folder_Cart_Front = value; NotifyPropertyChanged("Folder_Cart_Front"); } } }

            string _Folder_Cart_Back = "";
            /// <summary>
            /// First of two folders tried for CartBackImagePath. Folder_Fanart_Cart_Back is
            /// searched only if this one gives nothing.
            /// </summary>
            public string Folder_Cart_Back { get { return _Folder_Cart_Back; } set { if ((_Folder_Cart_Back ?? "") != (value ?? "")) { _Folder_Cart_Back = value; NotifyPropertyChanged("Folder_Cart_Back"); } } }

            string _Folder_Cart_3D = "";
            /// <summary>
            /// Searched for Cart3DImagePath. If found, that image takes priority over the cart
            /// front in Cart3DOrNormalImagePath.
            /// </summary>
            public string Folder_Cart_3D { get { return _Folder_Cart_3D; } set { if ((_Folder_Cart_3D ?? "") != (value ?? "")) { _Folder_Cart_3D = value; NotifyPropertyChanged("Folder_Cart_3D"); } } }


            string _Folder_Clear_Logo = "";
            public string Folder_Clear_Logo { get { return _Folder_Clear_Logo; } set { if ((_Folder_Clear_Logo ?? "") != (value ?? "")) { _Folder_Clear_Logo = value; NotifyPropertyChanged("Folder_Clear_Logo"); } } }


            string _Folder_Disc = "";
            /// <summary>
            /// Last fallback for a game's CartFrontImagePath, not a source for DiscImagePath. A
            /// game with no cart art can therefore show a disc image in the cart slots.
            /// </summary>
            public string Folder_Disc { get { return _Folder_Disc; } set { if ((_Folder_Disc ?? "") != (value ?? "")) { _Folder_Disc = value; NotifyPropertyChanged("Folder_Disc"); } } }


            string _Folder_Fanart_Box_Front = "";
            public string Folder_Fanart_Box_Front { get { return _Folder_Fanart_Box_Front; } set { if ((_Folder_Fanart_Box_Front ?? "") != (value ?? "")) { _Folder_Fanart_Box_Front = value; NotifyPropertyChanged("Folder_Fanart_Box_Front"); } } }

            string _Folder_Fanart_Box_Back = "";
            public string Folder_Fanart_Box_Back { get { return _Folder_Fanart_Box_Back; } set { if ((_Folder_Fanart_Box_Back ?? "") != (value ?? "")) { _Folder_Fanart_Box_Back = value; NotifyPropertyChanged("Folder_Fanart_Box_Back"); } } }

            string _Folder_Fanart_Cart_Front = "";
            public string Folder_Fanart_Cart_Front { get { return _Folder_Fanart_Cart_Front; } set { if ((_Folder_Fanart_Cart_Front ?? "") != (value ?? "")) { _Folder_Fanart_Cart_Front = value; NotifyPropertyChanged("Folder_Fanart_Cart_Front"); } } }

            string _Folder_Fanart_Cart_Back = "";
            public string Folder_Fanart_Cart_Back { get { return _Folder_Fanart_Cart_Back; } set { if ((_Folder_Fanart_Cart_Back ?? "") != (value ?? "")) { _Folder_Fanart_Cart_Back = value; NotifyPropertyChanged("Folder_Fanart_Cart_Back"); } } }

            string _Folder_Fanart_Background = "";
            /// <summary>
            /// Searched once for a game's BackgroundImagePath. Unlike the platform background,
            /// there is no second folder or random pick for games.
            /// </summary>
            public string Folder_Fanart_Background { get { return _Folder_Fanart_Background; } set { if ((_Folder_Fanart_Background ?? "") != (value ?? "")) { _Folder_Fanart_Background = value; NotifyPropertyChanged("Folder_Fanart_Background"); } } }

            string _Folder_Fanart_Disc = "";
            public string Folder_Fanart_Disc { get { return _Folder_Fanart_Disc; } set { if ((_Folder_Fanart_Disc ?? "") != (value ?? "")) { _Folder_Fanart_Disc = value; NotifyPropertyChanged("Folder_Fanart_Disc"); } } }


            string _Folder_Screenshot_Gameplay = "";
            /// <summary>
            /// Searched for ScreenshotImagePath. No other screenshot folder on this record is
            /// consulted by the resolvers here.
            /// </summary>
            public string Folder_Screenshot_Gameplay { get { return _Folder_Screenshot_Gameplay; } set { if ((_Folder_Screenshot_Gameplay ?? "") != (value ?? "")) { _Folder_Screenshot_Gameplay = value; NotifyPropertyChanged("Folder_Screenshot_Gameplay"); } } }

            string _Folder_Screenshot_Game_Title = "";
            public string Folder_Screenshot_Game_Title { get { return _Folder_Screenshot_Game_Title; } set { if ((_Folder_Screenshot_Game_Title ?? "") != (value ?? "")) { _Folder_Screenshot_Game_Title = value; NotifyPropertyChanged("Folder_Screenshot_Game_Title"); } } }

            string _Folder_Screenshot_Game_Select = "";
            public string Folder_Screenshot_Game_Select { get { return _Folder_Screenshot_Game_Select; } set { if ((_Folder_Screenshot_Game_Select ?? "") != (value ?? "")) { _Folder_Screenshot_Game_Select = value; NotifyPropertyChanged("Folder_Screenshot_Game_Select"); } } }

            string _Folder_Screenshot_Game_Over = "";
            public string Folder_Screenshot_Game_Over { get { return _Folder_Screenshot_Game_Over; } set { if ((_Folder_Screenshot_Game_Over ?? "") != (value ?? "")) { _Folder_Screenshot_Game_Over = value; NotifyPropertyChanged("Folder_Screenshot_Game_Over"); } } }

            string _Folder_Screenshot_High_Scores = "";
            public string Folder_Screenshot_High_Scores { get { return _Folder_Screenshot_High_Scores; } set { if ((_Folder_Screenshot_High_Scores ?? "") != (value ?? "")) { _Folder_Screenshot_High_Scores = value; NotifyPropertyChanged("Folder_Screenshot_High_Scores"); } } }


            string _Folder_Steam_Banner = "";
            public string Folder_Steam_Banner { get { return _Folder_Steam_Banner; } set { if ((_Folder_Steam_Banner ?? "") != (value ?? "")) { _Folder_Steam_Banner = value; NotifyPropertyChanged("Folder_Steam_Banner"); } } }

            string _Folder_Steam_Poster = "";
            public string Folder_Steam_Poster { get { return _Folder_Steam_Poster; } set { if ((_Folder_Steam_Poster ?? "") != (value ?? "")) { _Folder_Steam_Poster = value; NotifyPropertyChanged("Folder_Steam_Poster"); } } }

            string _Folder_Steam_Screenshot = "";
            public string Folder_Steam_Screenshot { get { return _Folder_Steam_Screenshot; } set { if ((_Folder_Steam_Screenshot ?? "") != (value ?? "")) { _Folder_Steam_Screenshot = value; NotifyPropertyChanged("Folder_Steam_Screenshot"); } } }



            string _Folder_Video = "";
            /// <summary>
            /// Root of the game video search. Each comma-separated entry of the priority list
            /// passed to GameDetails_UpdatePaths is joined under it as a subfolder, and an empty
            /// entry means this folder itself.
            /// </summary>
            public string Folder_Video { get { return _Folder_Video; } set { if ((_Folder_Video ?? "") != (value ?? "")) { _Folder_Video = value; NotifyPropertyChanged("Folder_Video"); } } }

            string _Folder_Theme_Video = "";
            public string Folder_Theme_Video { get { return _Folder_Theme_Video; } set { if ((_Folder_Theme_Video ?? "") != (value ?? "")) { _Folder_Theme_Video = value; NotifyPropertyChanged("Folder_Theme_Video"); } } }

            string _Folder_Manual = "";
            public string Folder_Manual { get { return _Folder_Manual; } set { if ((_Folder_Manual ?? "") != (value ?? "")) { _Folder_Manual = value; NotifyPropertyChanged("Folder_Manual"); } } }

            string _Folder_Music = "";
            public string Folder_Music { get { return _Folder_Music; } set { if ((_Folder_Music ?? "") != (value ?? "")) { _Folder_Music = value; NotifyPropertyChanged("Folder_Music"); } } }

            string _ImageVideoView = "";
            /// <summary>
            /// For a platform entry this receives the first video found by the four-step chain in
            /// PlatformDetails_UpdatePaths. It may end up as a randomly chosen file when only the
            /// last step finds something, so two resolutions of different records can show
            /// different videos.
            /// </summary>
            public string ImageVideoView { get { return _ImageVideoView; } set { if ((_ImageVideoView ?? "") != (value ?? "")) { _ImageVideoView = value; NotifyPropertyChanged("ImageVideoView"); } } }

            string _MarqueeVideo = "";
            public string MarqueeVideo { get { return _MarqueeVideo; } set { if ((_MarqueeVideo ?? "") != (value ?? "")) { _MarqueeVideo = value; NotifyPropertyChanged("MarqueeVideo"); } } }

            string _BannerImagePath = "";
            /// <summary>
            /// Filled from the theme override Banner folder, or else from the LaunchBox
            /// Images/&lt;main folder&gt;/&lt;name&gt;/Banner folder. Device and clear logo paths
            /// use the same two-step shape with their own folder names.
            /// </summary>
            public string BannerImagePath { get { return _BannerImagePath; } set { if ((_BannerImagePath ?? "") != (value ?? "")) { _BannerImagePath = value; NotifyPropertyChanged("BannerImagePath"); } } }

            string _DeviceImagePath = "";
            public string DeviceImagePath { get { return _DeviceImagePath; } set { if ((_DeviceImagePath ?? "") != (value ?? "")) { _DeviceImagePath = value; NotifyPropertyChanged("DeviceImagePath"); } } }

            string _ClearLogoImagePath = "";
            public string ClearLogoImagePath { get { return _ClearLogoImagePath; } set { if ((_ClearLogoImagePath ?? "") != (value ?? "")) { _ClearLogoImagePath = value; NotifyPropertyChanged("ClearLogoImagePath"); } } }

            string _BackgroundImagePath = "";
            /// <summary>
            /// Filled by a three-step chain: theme override Fanart, then LaunchBox Images/&lt;main
            /// folder&gt;/&lt;name&gt;/Fanart, then a random image from Images/&lt;name&gt;/Fanart
            /// - Background. The last step skips the main folder level.
            /// </summary>
            public string BackgroundImagePath { get { return _BackgroundImagePath; } set { if ((_BackgroundImagePath ?? "") != (value ?? "")) { _BackgroundImagePath = value; NotifyPropertyChanged("BackgroundImagePath"); } } }


            string _DefaultBoxImagePath = "";
            public string DefaultBoxImagePath { get { return _DefaultBoxImagePath; } set { if ((_DefaultBoxImagePath ?? "") != (value ?? "")) { _DefaultBoxImagePath = value; NotifyPropertyChanged("DefaultBoxImagePath"); } } }

            string _Default3DBoxImagePath = "";
            public string Default3DBoxImagePath { get { return _Default3DBoxImagePath; } set { if ((_Default3DBoxImagePath ?? "") != (value ?? "")) { _Default3DBoxImagePath = value; NotifyPropertyChanged("Default3DBoxImagePath"); } } }

            string _DefaultCartImagePath = "";
            public string DefaultCartImagePath { get { return _DefaultCartImagePath; } set { if ((_DefaultCartImagePath ?? "") != (value ?? "")) { _DefaultCartImagePath = value; NotifyPropertyChanged("DefaultCartImagePath"); } } }

            string _Default3DCartImagePath = "";
            public string Default3DCartImagePath { get { return _Default3DCartImagePath; } set { if ((_Default3DCartImagePath ?? "") != (value ?? "")) { _Default3DCartImagePath = value; NotifyPropertyChanged("Default3DCartImagePath"); } } }


            string _CustomImage1Path = "";
            /// <summary>
            /// CustomImage1Path to CustomImage9Path on a platform come only from the theme's Custom
            /// Images/Custom Images N/&lt;main folder&gt; folders. They are overwritten on every
            /// resolution with no LaunchBox fallback, so a missing file gives whatever the finder
            /// returns for no match.
            /// </summary>
            public string CustomImage1Path { get { return _CustomImage1Path; } set { if ((_CustomImage1Path ?? "") != (value ?? "")) { _CustomImage1Path = value; NotifyPropertyChanged("CustomImage1Path"); } } }

            string _CustomImage2Path = "";
            public string CustomImage2Path { get { return _CustomImage2Path; } set { if ((_CustomImage2Path ?? "") != (value ?? "")) { _CustomImage2Path = value; NotifyPropertyChanged("CustomImage2Path"); } } }

            string _CustomImage3Path = "";
            public string CustomImage3Path { get { return _CustomImage3Path; } set { if ((_CustomImage3Path ?? "") != (value ?? "")) { _CustomImage3Path = value; NotifyPropertyChanged("CustomImage3Path"); } } }

            string _CustomImage4Path = "";
            public string CustomImage4Path { get { return _CustomImage4Path; } set { if ((_CustomImage4Path ?? "") != (value ?? "")) { _CustomImage4Path = value; NotifyPropertyChanged("CustomImage4Path"); } } }

            string _CustomImage5Path = "";
            public string CustomImage5Path { get { return _CustomImage5Path; } set { if ((_CustomImage5Path ?? "") != (value ?? "")) { _CustomImage5Path = value; NotifyPropertyChanged("CustomImage5Path"); } } }

            string _CustomImage6Path = "";
            public string CustomImage6Path { get { return _CustomImage6Path; } set { if ((_CustomImage6Path ?? "") != (value ?? "")) { _CustomImage6Path = value; NotifyPropertyChanged("CustomImage6Path"); } } }

            string _CustomImage7Path = "";
            public string CustomImage7Path { get { return _CustomImage7Path; } set { if ((_CustomImage7Path ?? "") != (value ?? "")) { _CustomImage7Path = value; NotifyPropertyChanged("CustomImage7Path"); } } }

            string _CustomImage8Path = "";
            public string CustomImage8Path { get { return _CustomImage8Path; } set { if ((_CustomImage8Path ?? "") != (value ?? "")) { _CustomImage8Path = value; NotifyPropertyChanged("CustomImage8Path"); } } }

            string _CustomImage9Path = "";
            public string CustomImage9Path { get { return _CustomImage9Path; } set { if ((_CustomImage9Path ?? "") != (value ?? "")) { _CustomImage9Path = value; NotifyPropertyChanged("CustomImage9Path"); } } }

            bool _PathsUpdated = false;
            /// <summary>
            /// Guard for PlatformDetails_UpdatePaths. It is set true only after every path has been
            /// assigned, so a call that threw midway or was skipped for missing arguments leaves it
            /// false and the next call retries. Setting it false by hand is the only way shown here
            /// to force a fresh search.
            /// </summary>
            public bool PathsUpdated { get { return _PathsUpdated; } set { if (_PathsUpdated != value) { _PathsUpdated = value; NotifyPropertyChanged("PathsUpdated"); } } }
        }
        /// <summary>
        /// A single game in a platform, playlist or category. Its identity and name fields come
        /// from the caller. Its media path fields are filled by GameDetails_UpdatePaths, which
        /// searches the folders held by the game's platform record. PlayTime also derives two
        /// display strings.
        /// </summary>
        public class GameDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _ID = "";
            /// <summary>
            /// Key for GameDetails_RetrieveInformation (exact, case-sensitive). It is also the
            /// third name variant passed to the file finder for every standard media lookup, but
            /// not for the custom image layers.
            /// </summary>
            public string ID { get { return _ID; } set { if ((_ID ?? "") != (value ?? "")) { _ID = value; NotifyPropertyChanged("ID"); } } }

            string _LaunchBoxDbId = "";
            /// <summary>
            /// Used as the first name variant for the nine custom image layers. The standard media
            /// lookups use ApplicationFileNameWithoutExtension in that position instead.
            /// </summary>
            public string LaunchBoxDbId { get { return _LaunchBoxDbId; } set { if ((_LaunchBoxDbId ?? "") != (value ?? "")) { _LaunchBoxDbId = value; NotifyPropertyChanged("LaunchBoxDbId"); } } }

            string _Title = "";
            public string Title { get { return _Title; } set { if ((_Title ?? "") != (value ?? "")) { _Title = value; NotifyPropertyChanged("Title"); } } }

            string _Platform = "";
            public string Platform { get { return _Platform; } set { if ((_Platform ?? "") != (value ?? "")) { _Platform = value; NotifyPropertyChanged("Platform"); } } }

            string _ApplicationFileNameWithoutExtension = "";
            /// <summary>
            /// First name variant handed to Functions.LocateFileNameUsingVariants_New for videos,
            /// screenshots, box, cart, logo, banner and arcade images, ahead of Title and ID.
            /// </summary>
            public string ApplicationFileNameWithoutExtension { get { return _ApplicationFileNameWithoutExtension; } set { if ((_ApplicationFileNameWithoutExtension ?? "") != (value ?? "")) { _ApplicationFileNameWithoutExtension = value; NotifyPropertyChanged("ApplicationFileNameWithoutExtension"); } } }

            string _ApplicationPath = "";
            public string ApplicationPath { get { return _ApplicationPath; } set { if ((_ApplicationPath ?? "") != (value ?? "")) { _ApplicationPath = value; NotifyPropertyChanged("ApplicationPath"); } } }

            string _Completed = "";
            public string Completed { get { return _Completed; } set { if ((_Completed ?? "") != (value ?? "")) { _Completed = value; NotifyPropertyChanged("Completed"); } } }

            string _DateAdded = "";
            public string DateAdded { get { return _DateAdded; } set { if ((_DateAdded ?? "") != (value ?? "")) { _DateAdded = value; NotifyPropertyChanged("DateAdded"); } } }

            string _DateModified = "";
            public string DateModified { get { return _DateModified; } set { if ((_DateModified ?? "") != (value ?? "")) { _DateModified = value; NotifyPropertyChanged("DateModified"); } } }

            string _Developer = "";
            public string Developer { get { return _Developer; } set { if ((_Developer ?? "") != (value ?? "")) { _Developer = value; NotifyPropertyChanged("Developer"); } } }

            string _Favorite = "";
            public string Favorite { get { return _Favorite; } set { if ((_Favorite ?? "") != (value ?? "")) { _Favorite = value; NotifyPropertyChanged("Favorite"); } } }

            string _LastPlayedDate = "";
            public string LastPlayedDate { get { return _LastPlayedDate; } set { if ((_LastPlayedDate ?? "") != (value ?? "")) { _LastPlayedDate = value; NotifyPropertyChanged("LastPlayedDate"); } } }

            string _Notes = "";
            public string Notes { get { return _Notes; } set { if ((_Notes ?? "") != (value ?? "")) { _Notes = value; NotifyPropertyChanged("Notes"); } } }

            string _Publisher = "";
            public string Publisher { get { return _Publisher; } set { if ((_Publisher ?? "") != (value ?? "")) { _Publisher = value; NotifyPropertyChanged("Publisher"); } } }

            string _Rating = "";
            public string Rating { get { return _Rating; } set { if ((_Rating ?? "") != (value ?? "")) { _Rating = value; NotifyPropertyChanged("Rating"); } } }

            string _ReleaseDate = "";
            public string ReleaseDate { get { return _ReleaseDate; } set { if ((_ReleaseDate ?? "") != (value ?? "")) { _ReleaseDate = value; NotifyPropertyChanged("ReleaseDate"); } } }

            string _ReleaseYear = "";
            public string ReleaseYear { get { return _ReleaseYear; } set { if ((_ReleaseYear ?? "") != (value ?? "")) { _ReleaseYear = value; NotifyPropertyChanged("ReleaseYear"); } } }

            string _SortTitle = "";
            public string SortTitle { get { return _SortTitle; } set { if ((_SortTitle ?? "") != (value ?? "")) { _SortTitle = value; NotifyPropertyChanged("SortTitle"); } } }

            string _Source = "";
            public string Source { get { return _Source; } set { if ((_Source ?? "") != (value ?? "")) { _Source = value; NotifyPropertyChanged("Source"); } } }

            string _StarRatingFloat = "";
            /// <summary>
            /// The star rating fields are plain strings, like every other numeric field here, and
            /// no code in this class converts or compares them numerically.
            /// </summary>
            public string StarRatingFloat { get { return _StarRatingFloat; } set { if ((_StarRatingFloat ?? "") != (value ?? "")) { _StarRatingFloat = value; NotifyPropertyChanged("StarRatingFloat"); } } }

            string _CommunityStarRating = "";
            public string CommunityStarRating { get { return _CommunityStarRating; } set { if ((_CommunityStarRating ?? "") != (value ?? "")) { _CommunityStarRating = value; NotifyPropertyChanged("CommunityStarRating"); } } }

            string _CommunityOrLocalStarRating = "";
            public string CommunityOrLocalStarRating { get { return _CommunityOrLocalStarRating; } set { if ((_CommunityOrLocalStarRating ?? "") != (value ?? "")) { _CommunityOrLocalStarRating = value; NotifyPropertyChanged("CommunityOrLocalStarRating"); } } }

            string _Status = "";
            public string Status { get { return _Status; } set { if ((_Status ?? "") != (value ?? "")) { _Status = value; NotifyPropertyChanged("Status"); } } }

            string _Series = "";
            public string Series { get { return _Series; } set { if ((_Series ?? "") != (value ?? "")) { _Series = value; NotifyPropertyChanged("Series"); } } }

            string _Version = "";
            public string Version { get { return _Version; } set { if ((_Version ?? "") != (value ?? "")) { _Version = value; NotifyPropertyChanged("Version"); } } }

            string _PlayMode = "";
            public string PlayMode { get { return _PlayMode; } set { if ((_PlayMode ?? "") != (value ?? "")) { _PlayMode = value; NotifyPropertyChanged("PlayMode"); } } }

            string _Region = "";
            public string Region { get { return _Region; } set { if ((_Region ?? "") != (value ?? "")) { _Region = value; NotifyPropertyChanged("Region"); } } }

            string _PlayCount = "";
            public string PlayCount { get { return _PlayCount; } set { if ((_PlayCount ?? "") != (value ?? "")) { _PlayCount = value; NotifyPropertyChanged("PlayCount"); } } }

            string _Portable = "";
            public string Portable { get { return _Portable; } set { if ((_Portable ?? "") != (value ?? "")) { _Portable = value; NotifyPropertyChanged("Portable"); } } }

            string _Broken = "";
            public string Broken { get { return _Broken; } set { if ((_Broken ?? "") != (value ?? "")) { _Broken = value; NotifyPropertyChanged("Broken"); } } }

            string _GenresString = "";
            public string GenresString { get { return _GenresString; } set { if ((_GenresString ?? "") != (value ?? "")) { _GenresString = value; NotifyPropertyChanged("GenresString"); } } }

            string _MaxPlayers = "";
            public string MaxPlayers { get { return _MaxPlayers; } set { if ((_MaxPlayers ?? "") != (value ?? "")) { _MaxPlayers = value; NotifyPropertyChanged("MaxPlayers"); } } }

            string _ReleaseType = "";
            public string ReleaseType { get { return _ReleaseType; } set { if ((_ReleaseType ?? "") != (value ?? "")) { _ReleaseType = value; NotifyPropertyChanged("ReleaseType"); } } }

            string _PlayTime = "";
            /// <summary>
            /// Setting this text also recomputes PlayTimeHms and PlayTimeHours, but only when the
            /// text actually changes under the null-as-empty rule. A new record, or one set to null
            /// or "", keeps both derived fields at "" rather than a zero display.
            /// </summary>
            public string PlayTime
            {
                get { return _PlayTime; }
                set
                {
                    if ((_PlayTime ?? "") != (value ?? ""))
                    {
                        _PlayTime = value;
                        // Notification for PlayTime is raised before the derived values change. A
                        // handler reading PlayTimeHms at this point still sees the previous value,
                        // and then receives separate events for PlayTimeHms and PlayTimeHours as
                        // each is assigned.
                        NotifyPropertyChanged("PlayTime");

                        double playTimeSecondsValue;
                        try
                        {
                            // The text is read as seconds using the current culture's number
                            // format. For example, "5400" gives 5400.0, and null gives 0.
                            playTimeSecondsValue = Convert.ToDouble(value);
                        }
                        catch
                        {
                            // Any text the conversion rejects, such as "abc", is treated as zero
                            // seconds. That gives "0h 00m 00s" and "0 hours" rather than an error.
                            playTimeSecondsValue = 0.0;
                        }

                        // Fractions of a second are kept here but dropped by the display below,
                        // which shows whole seconds only. For example, "90.5" shows as "0h 01m
                        // 30s".
                        TimeSpan t = TimeSpan.FromSeconds(playTimeSecondsValue);
                        // Worked example: "3725" gives "1h 02m 05s". Whole days count in the hours,
                        // so "90061" gives "25h 01m 01s".
                        PlayTimeHms = string.Format("{0:D1}h {1:D2}m {2:D2}s", (int)t.TotalHours, t.Minutes, t.Seconds);
                        // Decimal hours with no rounding, formatted with the current culture. For
                        // example, "5400" gives "1.5 hours" and "3725" gives "1.0347222222222223
                        // hours" on a period-decimal culture.
                        PlayTimeHours = (playTimeSecondsValue / 3600).ToString() + " hours";
                    }
                }
            }

            string _PlayTimeHms = "";
            /// <summary>
            /// Derived from PlayTime but still publicly settable. A direct assignment here does not
            /// change PlayTime, and it is overwritten the next time PlayTime changes.
            /// </summary>
            public string PlayTimeHms { get { return _PlayTimeHms; } set { if ((_PlayTimeHms ?? "") != (value ?? "")) { _PlayTimeHms = value; NotifyPropertyChanged("PlayTimeHms"); } } }

            string _PlayTimeHours = "";
            public string PlayTimeHours { get { return _PlayTimeHours; } set { if ((_PlayTimeHours ?? "") != (value ?? "")) { _PlayTimeHours = value; NotifyPropertyChanged("PlayTimeHours"); } } }

            string _ManualPath = "";
            public string ManualPath { get { return _ManualPath; } set { if ((_ManualPath ?? "") != (value ?? "")) { _ManualPath = value; NotifyPropertyChanged("ManualPath"); } } }

            string _ImageVideoView = "";
            public string ImageVideoView { get { return _ImageVideoView; } set { if ((_ImageVideoView ?? "") != (value ?? "")) { _ImageVideoView = value; NotifyPropertyChanged("ImageVideoView"); } } }

            string _MarqueeVideo = "";
            public string MarqueeVideo { get { return _MarqueeVideo; } set { if ((_MarqueeVideo ?? "") != (value ?? "")) { _MarqueeVideo = value; NotifyPropertyChanged("MarqueeVideo"); } } }

            string _ScreenshotImagePath = "";
            public string ScreenshotImagePath { get { return _ScreenshotImagePath; } set { if ((_ScreenshotImagePath ?? "") != (value ?? "")) { _ScreenshotImagePath = value; NotifyPropertyChanged("ScreenshotImagePath"); } } }

            string _MarqueeImagePath = "";
            public string MarqueeImagePath { get { return _MarqueeImagePath; } set { if ((_MarqueeImagePath ?? "") != (value ?? "")) { _MarqueeImagePath = value; NotifyPropertyChanged("MarqueeImagePath"); } } }

            string _Box3DOrNormalImagePath = "";
            /// <summary>
            /// Set by GameDetails_UpdatePaths on every resolution: Box3DImagePath when one was
            /// found, otherwise FrontImagePath, which can itself be empty. For example, no 3D box
            /// plus a front at "...\Box - Front\Game.png" gives that front path.
            /// </summary>
            public string Box3DOrNormalImagePath { get { return _Box3DOrNormalImagePath; } set { if ((_Box3DOrNormalImagePath ?? "") != (value ?? "")) { _Box3DOrNormalImagePath = value; NotifyPropertyChanged("Box3DOrNormalImagePath"); } } }

            string _FrontImagePath = "";
            public string FrontImagePath { get { return _FrontImagePath; } set { if ((_FrontImagePath ?? "") != (value ?? "")) { _FrontImagePath = value; NotifyPropertyChanged("FrontImagePath"); } } }

            string _BackImagePath = "";
            public string BackImagePath { get { return _BackImagePath; } set { if ((_BackImagePath ?? "") != (value ?? "")) { _BackImagePath = value; NotifyPropertyChanged("BackImagePath"); } } }

            string _Box3DImagePath = "";
            /// <summary>
            /// Written only when empty. A value assigned before resolution is kept and still wins
            /// the Box3DOrNormalImagePath choice.
            /// </summary>
            public string Box3DImagePath { get { return _Box3DImagePath; } set { if ((_Box3DImagePath ?? "") != (value ?? "")) { _Box3DImagePath = value; NotifyPropertyChanged("Box3DImagePath"); } } }

            string _BackgroundImagePath = "";
            public string BackgroundImagePath { get { return _BackgroundImagePath; } set { if ((_BackgroundImagePath ?? "") != (value ?? "")) { _BackgroundImagePath = value; NotifyPropertyChanged("BackgroundImagePath"); } } }

            string _Cart3DOrNormalImagePath = "";
            /// <summary>
            /// Same choice as Box3DOrNormalImagePath for carts: Cart3DImagePath when present, else
            /// CartFrontImagePath. That second value may have come from the cart fanart or disc
            /// folders.
            /// </summary>
            public string Cart3DOrNormalImagePath { get { return _Cart3DOrNormalImagePath; } set { if ((_Cart3DOrNormalImagePath ?? "") != (value ?? "")) { _Cart3DOrNormalImagePath = value; NotifyPropertyChanged("Cart3DOrNormalImagePath"); } } }

            string _Cart3DImagePath = "";
            public string Cart3DImagePath { get { return _Cart3DImagePath; } set { if ((_Cart3DImagePath ?? "") != (value ?? "")) { _Cart3DImagePath = value; NotifyPropertyChanged("Cart3DImagePath"); } } }

            string _CartFrontImagePath = "";
            /// <summary>
            /// Filled from the first of Folder_Cart_Front, Folder_Fanart_Cart_Front and Folder_Disc
            /// that yields a file. Each step runs only while this is still null or empty.
            /// </summary>
            public string CartFrontImagePath { get { return _CartFrontImagePath; } set { if ((_CartFrontImagePath ?? "") != (value ?? "")) { _CartFrontImagePath = value; NotifyPropertyChanged("CartFrontImagePath"); } } }

            string _CartBackImagePath = "";
            public string CartBackImagePath { get { return _CartBackImagePath; } set { if ((_CartBackImagePath ?? "") != (value ?? "")) { _CartBackImagePath = value; NotifyPropertyChanged("CartBackImagePath"); } } }

            string _DiscImagePath = "";
            public string DiscImagePath { get { return _DiscImagePath; } set { if ((_DiscImagePath ?? "") != (value ?? "")) { _DiscImagePath = value; NotifyPropertyChanged("DiscImagePath"); } } }

            string _ClearLogoImagePath = "";
            public string ClearLogoImagePath { get { return _ClearLogoImagePath; } set { if ((_ClearLogoImagePath ?? "") != (value ?? "")) { _ClearLogoImagePath = value; NotifyPropertyChanged("ClearLogoImagePath"); } } }

            string _PlatformClearLogoImagePath = "";
            public string PlatformClearLogoImagePath { get { return _PlatformClearLogoImagePath; } set { if ((_PlatformClearLogoImagePath ?? "") != (value ?? "")) { _PlatformClearLogoImagePath = value; NotifyPropertyChanged("PlatformClearLogoImagePath"); } } }

            string _BannerImagePath = "";
            public string BannerImagePath { get { return _BannerImagePath; } set { if ((_BannerImagePath ?? "") != (value ?? "")) { _BannerImagePath = value; NotifyPropertyChanged("BannerImagePath"); } } }

            string _ArcadeControlsInformationImagePath = "";
            public string ArcadeControlsInformationImagePath { get { return _ArcadeControlsInformationImagePath; } set { if ((_ArcadeControlsInformationImagePath ?? "") != (value ?? "")) { _ArcadeControlsInformationImagePath = value; NotifyPropertyChanged("ArcadeControlsInformationImagePath"); } } }

            string _ArcadeCabinetImagePath = "";
            public string ArcadeCabinetImagePath { get { return _ArcadeCabinetImagePath; } set { if ((_ArcadeCabinetImagePath ?? "") != (value ?? "")) { _ArcadeCabinetImagePath = value; NotifyPropertyChanged("ArcadeCabinetImagePath"); } } }

            string _ArcadeCircuitBoardImagePath = "";
            public string ArcadeCircuitBoardImagePath { get { return _ArcadeCircuitBoardImagePath; } set { if ((_ArcadeCircuitBoardImagePath ?? "") != (value ?? "")) { _ArcadeCircuitBoardImagePath = value; NotifyPropertyChanged("ArcadeCircuitBoardImagePath"); } } }

            string _ArcadeControlPanelImagePath = "";
            public string ArcadeControlPanelImagePath { get { return _ArcadeControlPanelImagePath; } set { if ((_ArcadeControlPanelImagePath ?? "") != (value ?? "")) { _ArcadeControlPanelImagePath = value; NotifyPropertyChanged("ArcadeControlPanelImagePath"); } } }


            string _CustomImage1Path = "";
            /// <summary>
            /// Unlike the standard media fields, CustomImage1Path to CustomImage9Path are
            /// reassigned on every resolution, even when already set. They are searched under the
            /// theme's Custom Images/Custom Images N/Games/&lt;platform name&gt; folders.
            /// </summary>
            public string CustomImage1Path { get { return _CustomImage1Path; } set { if ((_CustomImage1Path ?? "") != (value ?? "")) { _CustomImage1Path = value; NotifyPropertyChanged("CustomImage1Path"); } } }

            string _CustomImage2Path = "";
            public string CustomImage2Path { get { return _CustomImage2Path; } set { if ((_CustomImage2Path ?? "") != (value ?? "")) { _CustomImage2Path = value; NotifyPropertyChanged("CustomImage2Path"); } } }

            string _CustomImage3Path = "";
            public string CustomImage3Path { get { return _CustomImage3Path; } set { if ((_CustomImage3Path ?? "") != (value ?? "")) { _CustomImage3Path = value; NotifyPropertyChanged("CustomImage3Path"); } } }

            string _CustomImage4Path = "";
            public string CustomImage4Path { get { return _CustomImage4Path; } set { if ((_CustomImage4Path ?? "") != (value ?? "")) { _CustomImage4Path = value; NotifyPropertyChanged("CustomImage4Path"); } } }

            string _CustomImage5Path = "";
            public string CustomImage5Path { get { return _CustomImage5Path; } set { if ((_CustomImage5Path ?? "") != (value ?? "")) { _CustomImage5Path = value; NotifyPropertyChanged("CustomImage5Path"); } } }

            string _CustomImage6Path = "";
            public string CustomImage6Path { get { return _CustomImage6Path; } set { if ((_CustomImage6Path ?? "") != (value ?? "")) { _CustomImage6Path = value; NotifyPropertyChanged("CustomImage6Path"); } } }

            string _CustomImage7Path = "";
            public string CustomImage7Path { get { return _CustomImage7Path; } set { if ((_CustomImage7Path ?? "") != (value ?? "")) { _CustomImage7Path = value; NotifyPropertyChanged("CustomImage7Path"); } } }

            string _CustomImage8Path = "";
            public string CustomImage8Path { get { return _CustomImage8Path; } set { if ((_CustomImage8Path ?? "") != (value ?? "")) { _CustomImage8Path = value; NotifyPropertyChanged("CustomImage8Path"); } } }

            string _CustomImage9Path = "";
            public string CustomImage9Path { get { return _CustomImage9Path; } set { if ((_CustomImage9Path ?? "") != (value ?? "")) { _CustomImage9Path = value; NotifyPropertyChanged("CustomImage9Path"); } } }


            string _Badge_Amazon = "";
            /// <summary>
            /// None of the Badge_ properties is assigned by the resolvers or helpers in this class;
            /// each holds whatever text a caller sets, under the same null-as-empty change rule.
            /// </summary>
            public string Badge_Amazon { get { return _Badge_Amazon; } set { if ((_Badge_Amazon ?? "") != (value ?? "")) { _Badge_Amazon = value; NotifyPropertyChanged("Badge_Amazon"); } } }

            string _Badge_Broken = "";
            public string Badge_Broken { get { return _Badge_Broken; } set { if ((_Badge_Broken ?? "") != (value ?? "")) { _Badge_Broken = value; NotifyPropertyChanged("Badge_Broken"); } } }

            string _Badge_Completed = "";
            public string Badge_Completed { get { return _Badge_Completed; } set { if ((_Badge_Completed ?? "") != (value ?? "")) { _Badge_Completed = value; NotifyPropertyChanged("Badge_Completed"); } } }

            string _Badge_Documents = "";
            public string Badge_Documents { get { return _Badge_Documents; } set { if ((_Badge_Documents ?? "") != (value ?? "")) { _Badge_Documents = value; NotifyPropertyChanged("Badge_Documents"); } } }

            string _Badge_EpicGames = "";
            public string Badge_EpicGames { get { return _Badge_EpicGames; } set { if ((_Badge_EpicGames ?? "") != (value ?? "")) { _Badge_EpicGames = value; NotifyPropertyChanged("Badge_EpicGames"); } } }

            string _Badge_Favorite = "";
            public string Badge_Favorite { get { return _Badge_Favorite; } set { if ((_Badge_Favorite ?? "") != (value ?? "")) { _Badge_Favorite = value; NotifyPropertyChanged("Badge_Favorite"); } } }

            string _Badge_GamepadSupport = "";
            public string Badge_GamepadSupport { get { return _Badge_GamepadSupport; } set { if ((_Badge_GamepadSupport ?? "") != (value ?? "")) { _Badge_GamepadSupport = value; NotifyPropertyChanged("Badge_GamepadSupport"); } } }

            string _Badge_GOG = "";
            public string Badge_GOG { get { return _Badge_GOG; } set { if ((_Badge_GOG ?? "") != (value ?? "")) { _Badge_GOG = value; NotifyPropertyChanged("Badge_GOG"); } } }

            string _Badge_Hidden = "";
            public string Badge_Hidden { get { return _Badge_Hidden; } set { if ((_Badge_Hidden ?? "") != (value ?? "")) { _Badge_Hidden = value; NotifyPropertyChanged("Badge_Hidden"); } } }

            string _Badge_Installed = "";
            public string Badge_Installed { get { return _Badge_Installed; } set { if ((_Badge_Installed ?? "") != (value ?? "")) { _Badge_Installed = value; NotifyPropertyChanged("Badge_Installed"); } } }

            string _Badge_JoystickSupport = "";
            public string Badge_JoystickSupport { get { return _Badge_JoystickSupport; } set { if ((_Badge_JoystickSupport ?? "") != (value ?? "")) { _Badge_JoystickSupport = value; NotifyPropertyChanged("Badge_JoystickSupport"); } } }

            string _Badge_KeyboardSupport = "";
            public string Badge_KeyboardSupport { get { return _Badge_KeyboardSupport; } set { if ((_Badge_KeyboardSupport ?? "") != (value ?? "")) { _Badge_KeyboardSupport = value; NotifyPropertyChanged("Badge_KeyboardSupport"); } } }

            string _Badge_LightGunSupport = "";
            public string Badge_LightGunSupport { get { return _Badge_LightGunSupport; } set { if ((_Badge_LightGunSupport ?? "") != (value ?? "")) { _Badge_LightGunSupport = value; NotifyPropertyChanged("Badge_LightGunSupport"); } } }

            string _Badge_MAMEHighScores = "";
            public string Badge_MAMEHighScores { get { return _Badge_MAMEHighScores; } set { if ((_Badge_MAMEHighScores ?? "") != (value ?? "")) { _Badge_MAMEHighScores = value; NotifyPropertyChanged("Badge_MAMEHighScores"); } } }

            string _Badge_MotionSupport = "";
            public string Badge_MotionSupport { get { return _Badge_MotionSupport; } set { if ((_Badge_MotionSupport ?? "") != (value ?? "")) { _Badge_MotionSupport = value; NotifyPropertyChanged("Badge_MotionSupport"); } } }

            string _Badge_MouseSupport = "";
            public string Badge_MouseSupport { get { return _Badge_MouseSupport; } set { if ((_Badge_MouseSupport ?? "") != (value ?? "")) { _Badge_MouseSupport = value; NotifyPropertyChanged("Badge_MouseSupport"); } } }

            string _Badge_MultipleDiscs = "";
            public string Badge_MultipleDiscs { get { return _Badge_MultipleDiscs; } set { if ((_Badge_MultipleDiscs ?? "") != (value ?? "")) { _Badge_MultipleDiscs = value; NotifyPropertyChanged("Badge_MultipleDiscs"); } } }

            string _Badge_MultipleVersions = "";
            public string Badge_MultipleVersions { get { return _Badge_MultipleVersions; } set { if ((_Badge_MultipleVersions ?? "") != (value ?? "")) { _Badge_MultipleVersions = value; NotifyPropertyChanged("Badge_MultipleVersions"); } } }

            string _Badge_NotInstalled = "";
            public string Badge_NotInstalled { get { return _Badge_NotInstalled; } set { if ((_Badge_NotInstalled ?? "") != (value ?? "")) { _Badge_NotInstalled = value; NotifyPropertyChanged("Badge_NotInstalled"); } } }

            string _Badge_Origin = "";
            public string Badge_Origin { get { return _Badge_Origin; } set { if ((_Badge_Origin ?? "") != (value ?? "")) { _Badge_Origin = value; NotifyPropertyChanged("Badge_Origin"); } } }

            string _Badge_EA = "";
            public string Badge_EA { get { return _Badge_EA; } set { if ((_Badge_EA ?? "") != (value ?? "")) { _Badge_EA = value; NotifyPropertyChanged("Badge_EA"); } } }

            string _Badge_PaddleSupport = "";
            public string Badge_PaddleSupport { get { return _Badge_PaddleSupport; } set { if ((_Badge_PaddleSupport ?? "") != (value ?? "")) { _Badge_PaddleSupport = value; NotifyPropertyChanged("Badge_PaddleSupport"); } } }

            string _Badge_Portable = "";
            public string Badge_Portable { get { return _Badge_Portable; } set { if ((_Badge_Portable ?? "") != (value ?? "")) { _Badge_Portable = value; NotifyPropertyChanged("Badge_Portable"); } } }

            string _Badge_RhythmSupport = "";
            public string Badge_RhythmSupport { get { return _Badge_RhythmSupport; } set { if ((_Badge_RhythmSupport ?? "") != (value ?? "")) { _Badge_RhythmSupport = value; NotifyPropertyChanged("Badge_RhythmSupport"); } } }

            string _Badge_Steam = "";
            public string Badge_Steam { get { return _Badge_Steam; } set { if ((_Badge_Steam ?? "") != (value ?? "")) { _Badge_Steam = value; NotifyPropertyChanged("Badge_Steam"); } } }

            string _Badge_TrackballSupport = "";
            public string Badge_TrackballSupport { get { return _Badge_TrackballSupport; } set { if ((_Badge_TrackballSupport ?? "") != (value ?? "")) { _Badge_TrackballSupport = value; NotifyPropertyChanged("Badge_TrackballSupport"); } } }

            string _Badge_Unplayed = "";
            public string Badge_Unplayed { get { return _Badge_Unplayed; } set { if ((_Badge_Unplayed ?? "") != (value ?? "")) { _Badge_Unplayed = value; NotifyPropertyChanged("Badge_Unplayed"); } } }

            string _Badge_Uplay = "";
            public string Badge_Uplay { get { return _Badge_Uplay; } set { if ((_Badge_Uplay ?? "") != (value ?? "")) { _Badge_Uplay = value; NotifyPropertyChanged("Badge_Uplay"); } } }

            string _Badge_VrSupport = "";
            public string Badge_VrSupport { get { return _Badge_VrSupport; } set { if ((_Badge_VrSupport ?? "") != (value ?? "")) { _Badge_VrSupport = value; NotifyPropertyChanged("Badge_VrSupport"); } } }

            string _Badge_WheelYokeSupport = "";
            public string Badge_WheelYokeSupport { get { return _Badge_WheelYokeSupport; } set { if ((_Badge_WheelYokeSupport ?? "") != (value ?? "")) { _Badge_WheelYokeSupport = value; NotifyPropertyChanged("Badge_WheelYokeSupport"); } } }

            string _Badge_Xbox = "";
            public string Badge_Xbox { get { return _Badge_Xbox; } set { if ((_Badge_Xbox ?? "") != (value ?? "")) { _Badge_Xbox = value; NotifyPropertyChanged("Badge_Xbox"); } } }

            bool _PathsUpdated = false;
            /// <summary>
            /// Guard for GameDetails_UpdatePaths. It is set only at the very end of a full run, so
            /// an exception from a file lookup leaves it false and the whole game is retried next
            /// time.
            /// </summary>
            public bool PathsUpdated { get { return _PathsUpdated; } set { if (_PathsUpdated != value) { _PathsUpdated = value; NotifyPropertyChanged("PathsUpdated"); } } }
        }
        /// <summary>
        /// Links a game to a playlist by name and ID, with a few display fields. No helper here
        /// searches collections of this type.
        /// </summary>
        public class PlaylistGameDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _Playlist = "";
            public string Playlist { get { return _Playlist; } set { if ((_Playlist ?? "") != (value ?? "")) { _Playlist = value; NotifyPropertyChanged("Playlist"); } } }

            string _Title = "";
            public string Title { get { return _Title; } set { if ((_Title ?? "") != (value ?? "")) { _Title = value; NotifyPropertyChanged("Title"); } } }

            string _ID = "";
            public string ID { get { return _ID; } set { if ((_ID ?? "") != (value ?? "")) { _ID = value; NotifyPropertyChanged("ID"); } } }

            string _Platform = "";
            public string Platform { get { return _Platform; } set { if ((_Platform ?? "") != (value ?? "")) { _Platform = value; NotifyPropertyChanged("Platform"); } } }

            string _Favorite = "";
            public string Favorite { get { return _Favorite; } set { if ((_Favorite ?? "") != (value ?? "")) { _Favorite = value; NotifyPropertyChanged("Favorite"); } } }

            string _LastPlayedDate = "";
            public string LastPlayedDate { get { return _LastPlayedDate; } set { if ((_LastPlayedDate ?? "") != (value ?? "")) { _LastPlayedDate = value; NotifyPropertyChanged("LastPlayedDate"); } } }
        }
        /// <summary>
        /// Links a game to a category, carrying the playlist name too. Like PlaylistGameDetails, it
        /// is only a change-notifying holder in this class.
        /// </summary>
        public class CategoryGameDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _Category = "";
            public string Category { get { return _Category; } set { if ((_Category ?? "") != (value ?? "")) { _Category = value; NotifyPropertyChanged("Category"); } } }

            string _Title = "";
            public string Title { get { return _Title; } set { if ((_Title ?? "") != (value ?? "")) { _Title = value; NotifyPropertyChanged("Title"); } } }

            string _ID = "";
            public string ID { get { return _ID; } set { if ((_ID ?? "") != (value ?? "")) { _ID = value; NotifyPropertyChanged("ID"); } } }

            string _Platform = "";
            public string Platform { get { return _Platform; } set { if ((_Platform ?? "") != (value ?? "")) { _Platform = value; NotifyPropertyChanged("Platform"); } } }

            string _Playlist = "";
            public string Playlist { get { return _Playlist; } set { if ((_Playlist ?? "") != (value ?? "")) { _Playlist = value; NotifyPropertyChanged("Playlist"); } } }

            string _Favorite = "";
            public string Favorite { get { return _Favorite; } set { if ((_Favorite ?? "") != (value ?? "")) { _Favorite = value; NotifyPropertyChanged("Favorite"); } } }

            string _LastPlayedDate = "";
            public string LastPlayedDate { get { return _LastPlayedDate; } set { if ((_LastPlayedDate ?? "") != (value ?? "")) { _LastPlayedDate = value; NotifyPropertyChanged("LastPlayedDate"); } } }
        }
        /// <summary>
        /// Controller entry searched by ID through ControllerDetails_RetrieveInformation. Category
        /// and Name are not used by any shown helper.
        /// </summary>
        public class ControllerDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _Category = "";
            public string Category { get { return _Category; } set { if ((_Category ?? "") != (value ?? "")) { _Category = value; NotifyPropertyChanged("Category"); } } }

            string _ID = "";
            public string ID { get { return _ID; } set { if ((_ID ?? "") != (value ?? "")) { _ID = value; NotifyPropertyChanged("ID"); } } }

            string _Name = "";
            public string Name { get { return _Name; } set { if ((_Name ?? "") != (value ?? "")) { _Name = value; NotifyPropertyChanged("Name"); } } }
        }
        /// <summary>
        /// A single custom field name. CustomFieldDetails_RetrieveInformation matches on it exactly
        /// and case-sensitively.
        /// </summary>
        public class CustomFieldDetails : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _CustomField = "";
            public string CustomField { get { return _CustomField; } set { if ((_CustomField ?? "") != (value ?? "")) { _CustomField = value; NotifyPropertyChanged("CustomField"); } } }
        }
        /// <summary>
        /// Holds one image path per game plus identity fields. No helper in this class reads or
        /// fills it.
        /// </summary>
        public class ThumbnailImagelist : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            string _ID = "";
            public string ID { get { return _ID; } set { if ((_ID ?? "") != (value ?? "")) { _ID = value; NotifyPropertyChanged("ID"); } } }

            string _Platform = "";
            public string Platform { get { return _Platform; } set { if ((_Platform ?? "") != (value ?? "")) { _Platform = value; NotifyPropertyChanged("Platform"); } } }

            string _Title = "";
            public string Title { get { return _Title; } set { if ((_Title ?? "") != (value ?? "")) { _Title = value; NotifyPropertyChanged("Title"); } } }

            string _Image = "";
            public string Image { get { return _Image; } set { if ((_Image ?? "") != (value ?? "")) { _Image = value; NotifyPropertyChanged("Image"); } } }

            string _LastPlayedDate = "";
            public string LastPlayedDate { get { return _LastPlayedDate; } set { if ((_LastPlayedDate ?? "") != (value ?? "")) { _LastPlayedDate = value; NotifyPropertyChanged("LastPlayedDate"); } } }
        }

        /// <summary>
        /// Chooses the folder layout in PlatformDetails_UpdatePaths. The numbers are explicit and 2
        /// has no name. A value cast from 2, or any other unnamed number, matches no switch case
        /// and leaves the main folder, sub folder and sub-sub folder as "".
        /// </summary>
        public enum PlatformPlaylistCategory_Enum
        {
            Platforms = 0,
            Playlists = 1,
            Platform_Categories = 3
        }

        /// <summary>
        /// Space-separated, dot-prefixed, lowercase extension list handed unchanged to the
        /// Functions file finders for every image lookup. Adding an extension here widens every
        /// image search at once.
        /// </summary>
        public const string ValidImageTypes = ".png .jpg .jpeg .bmp";

        /// <summary>
        /// Extension list in the same format as ValidImageTypes, used for both the platform video
        /// chain and the game video and marquee video lookups.
        /// </summary>
        public const string ValidVideoTypes = ".mkv .avi .mp4";

        /// <summary>
        /// Returns the SettingValue of the first Settings entry whose SettingKey equals
        /// pSettingsKey exactly. pSettingsView must be an ICollectionView whose SourceCollection is
        /// an ObservableCollection&lt;Settings&gt;. A null view, another collection type or no
        /// match all give string.Empty.
        /// </summary>
        public static string Settings_RetrieveValue(object pSettingsView, string pSettingsKey)
        {
            Settings myResult = null;
            try
            {
                // SourceCollection is the underlying collection, not the filtered or sorted view.
                // A setting hidden by the view's filter is still found, and with duplicate keys
                // the earliest one in source order wins.
                myResult = ((ObservableCollection<Settings>)((ICollectionView)pSettingsView).SourceCollection).Where(x => x.SettingKey == pSettingsKey).FirstOrDefault();

                if (myResult != null)
                {
                    return myResult.SettingValue;
                }
            }
            catch { }

            // Reached on no match and after any swallowed exception, so callers cannot tell a
            // missing key from a broken view, or from a setting whose value really is "".
            return string.Empty;
        }

        /// <summary>
        /// Finds a platform, playlist or platform category record by Name, then by ScrapeAs. The
        /// view must wrap an ObservableCollection&lt;PlatformDetails&gt;. Any cast or null failure
        /// returns null, as a miss does.
        /// </summary>
        public static PlatformDetails PlatformDetails_RetrieveInformation(object pPlatformPlaylistOrPlatformCategoryView, string pPlatformPlaylistOrPlatformCategory)
        {
            PlatformDetails myResult = null;
            try
            {
                ICollectionView myObject = (ICollectionView)pPlatformPlaylistOrPlatformCategoryView;
                // Name is tried first across the whole collection before ScrapeAs is looked at.
                // For example, if record A has Name "X" and record B has ScrapeAs "X", searching
                // "X" always returns A, whatever their order.
                myResult = ((ObservableCollection<PlatformDetails>)myObject.SourceCollection).Where(x => x.Name == pPlatformPlaylistOrPlatformCategory).FirstOrDefault();

                // *** If the item could not be found by Name, try finding it by Scrape As ***
                if (myResult == null)
                {
                    // Runs only on a Name miss. It also picks the first matching record in source
                    // order, so two records sharing a ScrapeAs value resolve to the earlier one.
                    myResult = ((ObservableCollection<PlatformDetails>)myObject.SourceCollection).Where(x => x.ScrapeAs == pPlatformPlaylistOrPlatformCategory).FirstOrDefault();
                }
            }
            catch
            {
                // Exceptions from the casts, such as a null view or a view over another element
                // type, end here, and the method returns null just as for a miss.
                myResult = null;
            }

            return myResult;
        }
        /// <summary>
        /// Returns the first GameDetails whose ID equals pId exactly. The view must wrap an
        /// ObservableCollection&lt;GameDetails&gt;; otherwise, or on no match, the result is null.
        /// </summary>
        public static GameDetails GameDetails_RetrieveInformation(object pGame, string pId)
        {
            GameDetails myResult = null;
            try
            {
                // Searches the unfiltered source collection in its stored order. With duplicate
                // IDs, the first one stored is returned.
                myResult = ((ObservableCollection<GameDetails>)((ICollectionView)pGame).SourceCollection).Where(x => x.ID == pId).FirstOrDefault();
            }
            catch
            {
                myResult = null;
            }

            return myResult;
        }

        /// <summary>
        /// Fills the platform-level media paths (video, banner, device, clear logo, background and
        /// nine custom layers) on one PlatformDetails record. Each media kind is searched first in
        /// the theme's override folders, then in the LaunchBox folders. pFilter chooses the
        /// Platforms, Playlists or Platform Categories layout. pThemeName is only checked for being
        /// non-empty. All paths are reassigned, and then PathsUpdated is set.
        /// </summary>
        public static void PlatformDetails_UpdatePaths(PlatformDetails pPlatformPlaylistOrPlatformCategoryEntry, string pLaunchBoxPath, string pThemeName, string pThemePath, PlatformPlaylistCategory_Enum pFilter)
        {
            // Returns at once for a record already resolved, which avoids repeating the disk
            // searches. A null entry gives false through the null-conditional, so it falls through
            // to the argument check below.
            if (pPlatformPlaylistOrPlatformCategoryEntry?.PathsUpdated == true)
            {
                return;
            }
            // Any null entry or empty path argument skips the whole method without touching the
            // record or PathsUpdated. A later call with full arguments therefore still does the
            // work.
            if (pPlatformPlaylistOrPlatformCategoryEntry != null && !string.IsNullOrEmpty(pLaunchBoxPath) && !string.IsNullOrEmpty(pThemeName) && !string.IsNullOrEmpty(pThemePath))
            {
                string myPath;

                // Folder parts for the file finders. They start as "" so that an unnamed enum
                // value leaves them empty rather than unassigned.
                string myMainFolder = "";
                string mySubFolder = "";
                string mySubSubFolder = "";

                // Turns the theme path into the theme root by removing "BigBox Media Overrides" in
                // any letter case. For example, "D:\Themes\Neon\BigBox Media Overrides" becomes
                // "D:\Themes\Neon\", while "D:\Themes\Neon" is unchanged. Both then lead to the
                // same override folders once Path.Combine adds the folder name back below.
                string myThemePath = pThemePath.Replace("BigBox Media Overrides\\", "", StringComparison.InvariantCultureIgnoreCase);
                myThemePath = pThemePath.Replace("BigBox Media Overrides", "", StringComparison.InvariantCultureIgnoreCase);

                // *** Determine Launch Box Main Folder value ***
                switch (pFilter)
                {
                    case PlatformPlaylistCategory_Enum.Platforms:
                        myMainFolder = "Platforms";
                        // For platforms and platform categories only the scrubbed Name is used.
                        // The sub-sub folder part stays "".
                        mySubFolder = Functions.ScrubInvalidCharactersFromString(pPlatformPlaylistOrPlatformCategoryEntry.Name);
                        break;
                    case PlatformPlaylistCategory_Enum.Playlists:
                        myMainFolder = "Playlists";
                        mySubFolder = Functions.ScrubInvalidCharactersFromString(pPlatformPlaylistOrPlatformCategoryEntry.Name);
                        // Only playlists pass a nested name as well. It goes to the _AltName
                        // finders and the GetFirstFile finder as an extra name part, but not to
                        // the custom layer lookups, which use the plain finder with mySubFolder
                        // alone.
                        mySubSubFolder = Functions.ScrubInvalidCharactersFromString(pPlatformPlaylistOrPlatformCategoryEntry.NestedName);
                        break;
                    case PlatformPlaylistCategory_Enum.Platform_Categories:
                        myMainFolder = "Platform Categories";
                        mySubFolder = Functions.ScrubInvalidCharactersFromString(pPlatformPlaylistOrPlatformCategoryEntry.Name);
                        break;
                }

                // *** Video ***
                myPath = Path.Combine(myThemePath, "BigBox Media Overrides", "Videos", myMainFolder);
                // Step one of four. For a platform named "Arcade", the search covers <theme
                // root>\BigBox Media Overrides\Videos\Platforms using the scrubbed name. Each
                // later step runs only while ImageVideoView is still null or empty after the
                // previous assignment.
                pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidVideoTypes, true);
                if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView))
                {
                    // *** Video not found in theme "Media Overrides" folder so try finding video in Video folder for LaunchBox instead ***
                    myPath = Path.Combine(pLaunchBoxPath, "Videos", myMainFolder);
                    // Step two repeats the same name search under <LaunchBox>\Videos\<main
                    // folder>. For "Arcade" as a platform, that is <LaunchBox>\Videos\Platforms.
                    pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidVideoTypes, true);
                    if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView))
                    {
                        // *** Video not found in Video folder for LaunchBox so try finding a video in the Video\[Platform]\Theme folder instead ***
                        myPath = Path.Combine(pLaunchBoxPath, "Videos", mySubFolder, "Theme");
                        // Step three looks inside the entry's own video folder. The main folder is
                        // not part of this path, so for "Arcade" it is
                        // <LaunchBox>\Videos\Arcade\Theme even when the entry is a playlist or
                        // category.
                        pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidVideoTypes, true);
                        if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView))
                        {
                            // *** Video not found in Video\[Platform]\Theme folder so try finding a random video in the Video\[Platform] folder instead ***
                            myPath = Path.Combine(pLaunchBoxPath, "Videos", mySubFolder);
                            // Last step: any file with a video extension from
                            // <LaunchBox>\Videos\<name>, picked at random. Repeated runs on fresh
                            // records can pick different files. A record already marked
                            // PathsUpdated keeps its first pick.
                            pPlatformPlaylistOrPlatformCategoryEntry.ImageVideoView = Functions.GetRandomFile(myPath, ValidVideoTypes);
                        }
                    }
                }

                // *** Banner ***
                myPath = Path.Combine(myThemePath, "BigBox Media Overrides", "Images", myMainFolder, "Banner");
                // Theme override banner lookup. For a playlist it searches <theme root>\BigBox
                // Media Overrides\Images\Playlists\Banner using both the playlist name and its
                // nested name.
                pPlatformPlaylistOrPlatformCategoryEntry.BannerImagePath = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidImageTypes, true);
                if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.BannerImagePath))
                {
                    // *** Banner not found in theme "Media Overrides" folder so try finding image in Image >> [Main Folder] >> [Platform] >> Banner folder for LaunchBox instead ***
                    myPath = Path.Combine(pLaunchBoxPath, "Images", myMainFolder, mySubFolder, "Banner");
                    // The LaunchBox fallback switches to GetFirstFileUsingPreferredExtensions and
                    // puts the entry name into the folder path. For the platform "Arcade" that
                    // folder is <LaunchBox>\Images\Platforms\Arcade\Banner.
                    pPlatformPlaylistOrPlatformCategoryEntry.BannerImagePath = Functions.GetFirstFileUsingPreferredExtensions(myPath, mySubFolder, mySubSubFolder, ValidImageTypes);
                }

                // *** Device ***
                myPath = Path.Combine(myThemePath, "BigBox Media Overrides", "Images", myMainFolder, "Device");
                // Device image: same two-step pattern as the banner, with "Device" as the last
                // folder part in both the override and the LaunchBox paths.
                pPlatformPlaylistOrPlatformCategoryEntry.DeviceImagePath = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidImageTypes, true);
                if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.DeviceImagePath))
                {
                    // *** Device not found in theme "Media Overrides" folder so try finding image in Image >> [Main Folder] >> [Platform] >> Device folder for LaunchBox instead ***
                    myPath = Path.Combine(pLaunchBoxPath, "Images", myMainFolder, mySubFolder, "Device");
                    pPlatformPlaylistOrPlatformCategoryEntry.DeviceImagePath = Functions.GetFirstFileUsingPreferredExtensions(myPath, mySubFolder, mySubSubFolder, ValidImageTypes);
                }

                // *** Clear Logo ***
                myPath = Path.Combine(myThemePath, "BigBox Media Overrides", "Images", myMainFolder, "Clear Logo");
                // Clear logo: same two-step pattern, ending in a "Clear Logo" folder in both
                // places.
                pPlatformPlaylistOrPlatformCategoryEntry.ClearLogoImagePath = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidImageTypes, true);
                if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.ClearLogoImagePath))
                {
                    // *** Clear Logo not found in theme "Media Overrides" folder so try finding image in Image >> [Main Folder] >> [Platform] >> Clear Logo folder for LaunchBox instead ***
                    myPath = Path.Combine(pLaunchBoxPath, "Images", myMainFolder, mySubFolder, "Clear Logo");
                    pPlatformPlaylistOrPlatformCategoryEntry.ClearLogoImagePath = Functions.GetFirstFileUsingPreferredExtensions(myPath, mySubFolder, mySubSubFolder, ValidImageTypes);
                }


                // *** Background image ***
                myPath = Path.Combine(myThemePath, "BigBox Media Overrides", "Images", myMainFolder, "Fanart");
                // The background reads from folders named "Fanart", not "Background". Renaming
                // those folders on disk means changing both this path and the LaunchBox path
                // below.
                pPlatformPlaylistOrPlatformCategoryEntry.BackgroundImagePath = Functions.FindExactFileUsingPreferredExtensions_AltName(myPath, mySubFolder, mySubSubFolder, ValidImageTypes, true);
                if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.BackgroundImagePath))
                {
                    // *** Fanart not found in theme "Media Overrides" folder so try finding images in Image >> [Main Folder] >> [Platform] >> Fanart folder for LaunchBox instead ***
                    myPath = Path.Combine(pLaunchBoxPath, "Images", myMainFolder, mySubFolder, "Fanart");
                    // Second background step, using the first match under <LaunchBox>\Images\<main
                    // folder>\<name>\Fanart.
                    pPlatformPlaylistOrPlatformCategoryEntry.BackgroundImagePath = Functions.GetFirstFileUsingPreferredExtensions(myPath, mySubFolder, mySubSubFolder, ValidImageTypes);
                    if (string.IsNullOrEmpty(pPlatformPlaylistOrPlatformCategoryEntry.BackgroundImagePath))
                    {
                        // *** Fanart not found in Fanart folder for LaunchBox so try finding a random image in the Image >> [Platform] >> Fanart - Background folder instead ***
                        myPath = Path.Combine(pLaunchBoxPath, "Images", mySubFolder, "Fanart - Background");
                        // Third step: a random image from <LaunchBox>\Images\<name>\Fanart -
                        // Background. As with the video, the result can differ between runs.
                        pPlatformPlaylistOrPlatformCategoryEntry.BackgroundImagePath = Functions.GetRandomFile(myPath, ValidImageTypes);
                    }
                }

                // *** Custom Layer 1 - 9 ***
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 1", myMainFolder);
                // The custom layers are looked up with the non-AltName finder, using the scrubbed
                // name and no nested name. For a playlist, layer 1 is therefore searched in <theme
                // root>\Custom Images\Custom Images 1\Playlists. Each of the nine assignments
                // replaces the previous value unconditionally.
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage1Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 2", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage2Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 3", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage3Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 4", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage4Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 5", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage5Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 6", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage6Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 7", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage7Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 8", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage8Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 9", myMainFolder);
                pPlatformPlaylistOrPlatformCategoryEntry.CustomImage9Path = Functions.FindExactFileUsingPreferredExtensions(myPath, mySubFolder, ValidImageTypes, true);

                // Set last, so that the early return above only triggers for records that
                // completed every lookup.
                pPlatformPlaylistOrPlatformCategoryEntry.PathsUpdated = true;
            }
        }

        /// <summary>
        /// Fills one game's media paths from folders stored on its platform record (the Folder_
        /// properties), then nine custom layers from the theme. Standard fields are searched only
        /// while empty and may fall back to further folders. The two "3D or normal" fields are
        /// chosen after their inputs. pPlatformPlaylistOrPlatformCategoryEntry must be non-null
        /// whenever pGameEntry is, and pVideoTypePriorities must be non-null when ImageVideoView is
        /// empty, since both are used without checks.
        /// </summary>
        public static void GameDetails_UpdatePaths(PlatformDetails pPlatformPlaylistOrPlatformCategoryEntry, GameDetails pGameEntry, string pLaunchBoxPath, string pThemeName, string pThemePath, string pVideoTypePriorities)
        {
            // Returns early for a game already resolved. Clearing PathsUpdated reruns only the
            // lookups for fields that are still empty, plus the custom layers and the two "3D or
            // normal" choices, which are always reassigned.
            if (pGameEntry?.PathsUpdated == true)
            {
                return;
            }
            // Missing game or path arguments skip everything, leaving PathsUpdated false so the
            // game is retried later.
            if (pGameEntry != null && !string.IsNullOrEmpty(pLaunchBoxPath) && !string.IsNullOrEmpty(pThemeName) && !string.IsNullOrEmpty(pThemePath))
            {
                string myPath;

                // Unlike the platform resolver, the folder part here is the platform record's
                // scrubbed Name, not "Platforms" or "Playlists". It is only used for the custom
                // layer paths.
                string myMainFolder = Functions.ScrubInvalidCharactersFromString(pPlatformPlaylistOrPlatformCategoryEntry.Name);
                string myTitle = Functions.ScrubInvalidCharactersFromString(pGameEntry.Title);

                // Same root normalisation as in PlatformDetails_UpdatePaths: any "BigBox Media
                // Overrides" in any letter case is removed, so that only the theme root feeds the
                // Custom Images paths below.
                string myThemePath = pThemePath.Replace("BigBox Media Overrides\\", "", StringComparison.InvariantCultureIgnoreCase);
                myThemePath = pThemePath.Replace("BigBox Media Overrides", "", StringComparison.InvariantCultureIgnoreCase);

                // *** Video ***
                if (string.IsNullOrEmpty(pGameEntry.ImageVideoView))
                {
                    // Priority list of subfolders under Folder_Video, comma-separated. For
                    // example, "Recordings, Trailers," yields "Recordings", " Trailers" and "".
                    // These are trimmed inside the loop, so the search order is
                    // Folder_Video\Recordings, Folder_Video\Trailers, then Folder_Video itself.
                    string[] videoTypesArray = pVideoTypePriorities.Split(",");
                    foreach (string videoFileType in videoTypesArray)
                    {
                        // An entry that trims to empty keeps this value, so a blank or trailing
                        // entry in the list searches the base video folder directly.
                        string videoPath = pPlatformPlaylistOrPlatformCategoryEntry.Folder_Video;
                        if (!string.IsNullOrEmpty(videoFileType.Trim()))
                        {
                            videoPath = Path.Combine(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Video, videoFileType.Trim());
                        }

                        // Each attempt overwrites ImageVideoView. If every folder misses, the
                        // field keeps whatever the last attempt returned. Videos are searched by
                        // file name, title and ID with false in the fourth argument, whereas every
                        // standard image lookup below passes true.
                        pGameEntry.ImageVideoView = Functions.LocateFileNameUsingVariants_New(videoPath,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              false,
                                                                                                              1,
                                                                                                              ValidVideoTypes);
                        // Stops at the first folder that yields a file, so list order is priority
                        // order.
                        if (!string.IsNullOrEmpty(pGameEntry.ImageVideoView))
                        {
                            break;
                        }
                    }
                }

                // *** Marquee video ***
                if (string.IsNullOrEmpty(pGameEntry.MarqueeVideo))
                {
                    // The marquee video has a single source folder and no fallback.
                    pGameEntry.MarqueeVideo = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Marquee_Video,
                                                                                                        pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                        pGameEntry.Title,
                                                                                                        pGameEntry.ID,
                                                                                                        false,
                                                                                                        1,
                                                                                                        ValidVideoTypes);
                }

                // *** Screenshot image ***
                if (string.IsNullOrEmpty(pGameEntry.ScreenshotImagePath))
                {
                    // The screenshot comes only from the gameplay screenshot folder. Other
                    // screenshot folders on the platform record are not tried here.
                    pGameEntry.ScreenshotImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Screenshot_Gameplay,
                                                                                                               pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                               pGameEntry.Title,
                                                                                                               pGameEntry.ID,
                                                                                                               true,
                                                                                                               1,
                                                                                                               ValidImageTypes);
                }

                // *** Marquee image ***
                if (string.IsNullOrEmpty(pGameEntry.MarqueeImagePath))
                {
                    pGameEntry.MarqueeImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Arcade_Marquee,
                                                                                                            pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                            pGameEntry.Title,
                                                                                                            pGameEntry.ID,
                                                                                                            true,
                                                                                                            1,
                                                                                                            ValidImageTypes);
                }

                // *** Front image ***
                if (string.IsNullOrEmpty(pGameEntry.FrontImagePath))
                {
                    // The front image comes first from the box front folder, then from the
                    // reconstructed box front folder.
                    pGameEntry.FrontImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Box_Front,
                                                                                                          pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                          pGameEntry.Title,
                                                                                                          pGameEntry.ID,
                                                                                                          true,
                                                                                                          1,
                                                                                                          ValidImageTypes);
                }
                // Runs after the previous block in every case, but it searches only while
                // FrontImagePath is still empty. A preset value or a first-step hit therefore
                // skips it.
                if (string.IsNullOrEmpty(pGameEntry.FrontImagePath))
                {
                    pGameEntry.FrontImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Box_Front_Reconstructed,
                                                                                                          pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                          pGameEntry.Title,
                                                                                                          pGameEntry.ID,
                                                                                                          true,
                                                                                                          1,
                                                                                                          ValidImageTypes);
                }

                // *** Back image ***
                if (string.IsNullOrEmpty(pGameEntry.BackImagePath))
                {
                    // The back image uses the same two-step order as the front: Folder_Box_Back
                    // first, then the reconstructed back folder.
                    pGameEntry.BackImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Box_Back,
                                                                                                         pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                         pGameEntry.Title,
                                                                                                         pGameEntry.ID,
                                                                                                         true,
                                                                                                         1,
                                                                                                         ValidImageTypes);
                }
                // Second back image step, searching Folder_Box_Back_Reconstructed only while
                // BackImagePath is still empty.
                if (string.IsNullOrEmpty(pGameEntry.BackImagePath))
                {
                    pGameEntry.BackImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Box_Back_Reconstructed,
                                                                                                         pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                         pGameEntry.Title,
                                                                                                         pGameEntry.ID,
                                                                                                         true,
                                                                                                         1,
                                                                                                         ValidImageTypes);
                }

                // *** Box3D ***
                if (string.IsNullOrEmpty(pGameEntry.Box3DImagePath))
                {
                    // Must stay ahead of the Box3DOrNormalImagePath choice below, which reads the
                    // result.
                    pGameEntry.Box3DImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Box_3D,
                                                                                                          pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                          pGameEntry.Title,
                                                                                                          pGameEntry.ID,
                                                                                                          true,
                                                                                                          1,
                                                                                                          ValidImageTypes);
                }
                // Placed after both front image steps, so that the fallback sees the final front
                // path. Moving this block earlier would copy an empty front path for games that
                // only have reconstructed art.
                if (!string.IsNullOrEmpty(pGameEntry.Box3DImagePath))
                {
                    pGameEntry.Box3DOrNormalImagePath = pGameEntry.Box3DImagePath;
                }
                else
                {
                    pGameEntry.Box3DOrNormalImagePath = pGameEntry.FrontImagePath;
                }

                // *** Background ***
                if (string.IsNullOrEmpty(pGameEntry.BackgroundImagePath))
                {
                    // The background comes from a single folder, Folder_Fanart_Background. There
                    // is no random fallback for games.
                    pGameEntry.BackgroundImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Fanart_Background,
                                                                                                               pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                               pGameEntry.Title,
                                                                                                               pGameEntry.ID,
                                                                                                               true,
                                                                                                               1,
                                                                                                               ValidImageTypes);
                }

                // *** Cart3D ***
                if (string.IsNullOrEmpty(pGameEntry.Cart3DImagePath))
                {
                    // The Cart3D lookup has to run before the Cart3DOrNormalImagePath choice
                    // below.
                    pGameEntry.Cart3DImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Cart_3D,
                                                                                                           pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                           pGameEntry.Title,
                                                                                                           pGameEntry.ID,
                                                                                                           true,
                                                                                                           1,
                                                                                                           ValidImageTypes);
                }

                // *** CartFront ***
                if (string.IsNullOrEmpty(pGameEntry.CartFrontImagePath))
                {
                    // First of three cart front steps. Each later one runs only while
                    // CartFrontImagePath is still empty.
                    pGameEntry.CartFrontImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Cart_Front,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }
                if (string.IsNullOrEmpty(pGameEntry.CartFrontImagePath))
                {
                    // Second cart front step: cart front fanart.
                    pGameEntry.CartFrontImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Fanart_Cart_Front,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }
                if (string.IsNullOrEmpty(pGameEntry.CartFrontImagePath))
                {
                    // Third step: the disc image folder. A disc image found here fills the cart
                    // front field, and through Cart3DOrNormalImagePath possibly the combined cart
                    // field too.
                    pGameEntry.CartFrontImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Disc,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }

                // Chosen after all three cart front steps for the same reason as the box choice.
                // For example, with no 3D cart and only a disc image, this ends up as the disc
                // image path.
                if (!string.IsNullOrEmpty(pGameEntry.Cart3DImagePath))
                {
                    pGameEntry.Cart3DOrNormalImagePath = pGameEntry.Cart3DImagePath;
                }
                else
                {
                    pGameEntry.Cart3DOrNormalImagePath = pGameEntry.CartFrontImagePath;
                }

                // *** CartBack ***
                if (string.IsNullOrEmpty(pGameEntry.CartBackImagePath))
                {
                    // The cart back takes two steps: Folder_Cart_Back, then
                    // Folder_Fanart_Cart_Back.
                    pGameEntry.CartBackImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Cart_Back,
                                                                                                             pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                             pGameEntry.Title,
                                                                                                             pGameEntry.ID,
                                                                                                             true,
                                                                                                             1,
                                                                                                             ValidImageTypes);
                }
                if (string.IsNullOrEmpty(pGameEntry.CartBackImagePath))
                {
                    // Second cart back step, searching cart back fanart only while
                    // CartBackImagePath is still empty.
                    pGameEntry.CartBackImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Fanart_Cart_Back,
                                                                                                             pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                             pGameEntry.Title,
                                                                                                             pGameEntry.ID,
                                                                                                             true,
                                                                                                             1,
                                                                                                             ValidImageTypes);
                }

                // *** Clear Logo ***
                if (string.IsNullOrEmpty(pGameEntry.ClearLogoImagePath))
                {
                    // The clear logo comes from a single folder and has no theme override or
                    // LaunchBox fallback at game level.
                    pGameEntry.ClearLogoImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Clear_Logo,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }

                // *** Banner ***
                if (string.IsNullOrEmpty(pGameEntry.BannerImagePath))
                {
                    // The banner likewise has one folder and no fallback.
                    pGameEntry.BannerImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Banner,
                                                                                                           pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                           pGameEntry.Title,
                                                                                                           pGameEntry.ID,
                                                                                                           true,
                                                                                                           1,
                                                                                                           ValidImageTypes);
                }

                // *** ControlsInformationImages ***
                if (string.IsNullOrEmpty(pGameEntry.ArcadeControlsInformationImagePath))
                {
                    // The four arcade image lookups below each use one platform folder and run
                    // only while their field is empty.
                    pGameEntry.ArcadeControlsInformationImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Arcade_Controls_Information,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }

                // *** Arcade Cabinet ***
                if (string.IsNullOrEmpty(pGameEntry.ArcadeCabinetImagePath))
                {
                    // Arcade cabinet image, searched once in Folder_Arcade_Cabinet and only while
                    // ArcadeCabinetImagePath is empty.
                    pGameEntry.ArcadeCabinetImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Arcade_Cabinet,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }

                // *** Arcade Circuit Board ***
                if (string.IsNullOrEmpty(pGameEntry.ArcadeCircuitBoardImagePath))
                {
                    // Arcade circuit board image, searched once in Folder_Arcade_Circuit_Board
                    // under the same empty-field rule.
                    pGameEntry.ArcadeCircuitBoardImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Arcade_Circuit_Board,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }

                // *** Control Panel Image ***
                if (string.IsNullOrEmpty(pGameEntry.ArcadeControlPanelImagePath))
                {
                    // Arcade control panel image, searched once in Folder_Arcade_Control_Panel
                    // under the same empty-field rule.
                    pGameEntry.ArcadeControlPanelImagePath = Functions.LocateFileNameUsingVariants_New(pPlatformPlaylistOrPlatformCategoryEntry.Folder_Arcade_Control_Panel,
                                                                                                              pGameEntry.ApplicationFileNameWithoutExtension,
                                                                                                              pGameEntry.Title,
                                                                                                              pGameEntry.ID,
                                                                                                              true,
                                                                                                              1,
                                                                                                              ValidImageTypes);
                }


                // *** Custom Layer 1 - 9 ***
                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 1", "Games", myMainFolder);
                // For a game "Pac-Man" on platform "Arcade", layer 1 is searched in <theme
                // root>\Custom Images\Custom Images 1\Games\Arcade. The name keys are
                // LaunchBoxDbId, then Title, with null in the ID slot and false in the fourth
                // argument. The assignment is unconditional, so every run replaces the previous
                // value.
                pGameEntry.CustomImage1Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 2", "Games", myMainFolder);
                // Layer 2: same lookup as layer 1, under Custom Images 2. The same pattern
                // continues through layer 9, each under its own numbered folder.
                pGameEntry.CustomImage2Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 3", "Games", myMainFolder);
                pGameEntry.CustomImage3Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 4", "Games", myMainFolder);
                pGameEntry.CustomImage4Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 5", "Games", myMainFolder);
                pGameEntry.CustomImage5Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 6", "Games", myMainFolder);
                pGameEntry.CustomImage6Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 7", "Games", myMainFolder);
                pGameEntry.CustomImage7Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 8", "Games", myMainFolder);
                pGameEntry.CustomImage8Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                myPath = Path.Combine(myThemePath, "Custom Images", "Custom Images 9", "Games", myMainFolder);
                pGameEntry.CustomImage9Path = Functions.LocateFileNameUsingVariants_New(myPath,
                                                                                                    pGameEntry.LaunchBoxDbId,
                                                                                                    pGameEntry.Title,
                                                                                                    null,
                                                                                                    false,
                                                                                                    1,
                                                                                                    ValidImageTypes);

                // Marks the game resolved only after every field has been assigned, so the early
                // return above never skips a partly finished game.
                pGameEntry.PathsUpdated = true;
            }
        }

        /// <summary>
        /// Returns the first ControllerDetails whose ID equals pID exactly. The view must wrap an
        /// ObservableCollection&lt;ControllerDetails&gt;; otherwise, or with no match, the result
        /// is null.
        /// </summary>
        public static ControllerDetails ControllerDetails_RetrieveInformation(object pControllerView, string pID)
        {
            ControllerDetails myResult = null;
            try
            {
                // Searches the unfiltered source collection, so a controller hidden by the view's
                // filter can still be returned. With duplicate IDs, the first one stored wins.
                myResult = ((ObservableCollection<ControllerDetails>)((ICollectionView)pControllerView).SourceCollection).Where(x => x.ID == pID).FirstOrDefault();
            }
            catch
            {
                myResult = null;
            }

            return myResult;
        }

        /// <summary>
        /// Returns the first CustomFieldDetails whose CustomField text equals pCustomField exactly.
        /// A wrong view type, a null view or a miss all give null.
        /// </summary>
        public static CustomFieldDetails CustomFieldDetails_RetrieveInformation(object pCustomFieldView, string pCustomField)
        {
            CustomFieldDetails myResult = null;
            try
            {
                // The match is ordinal and case-sensitive, so "Region" does not find "region". As
                // with the other lookups, the underlying collection is searched, not the view's
                // filtered order.
                myResult = ((ObservableCollection<CustomFieldDetails>)((ICollectionView)pCustomFieldView).SourceCollection).Where(x => x.CustomField == pCustomField).FirstOrDefault();
            }
            catch
            {
                myResult = null;
            }

            return myResult;
        }
    }
}
