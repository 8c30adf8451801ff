/*
 * Wraps the child element Media, choosing between the requested video and a not-found video and
 * switching between looping playback and a paused preview frame. The Source setter forwards a Uri
 * to SourceProperty only when it is absolute and names an existing local file; any other non-null
 * Uri is replaced by NotFoundSource. With Preview set, the video is muted on load, paused, and
 * moved to 1.25 seconds once opened. Without Preview, playback starts on load and restarts from 1
 * ms whenever it ends. Unloading stops playback and clears Source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Windows.Media;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCVideo : System.Windows.Controls.ContentControl
    {
        //Source
        private Uri _Source;
        public static readonly DependencyProperty SourceProperty =
         DependencyProperty.Register("Source", typeof(Uri), typeof(UCVideo));
        /// <summary>
        /// Example: an absolute Uri for an existing file is applied as given, while a relative Uri
        /// or a missing file applies NotFoundSource. The getter returns the Uri last assigned, not
        /// the one that was applied.
        /// </summary>
        public new Uri Source
        {
            get
            {
                return _Source;
            }

            set
            {
                if (_Source != value)
                {
                    _Source = value;
                    if (_Source == null)
                    {
                        base.SetValue(SourceProperty, null);
                    }
                    else if (_Source.IsAbsoluteUri && File.Exists(_Source.LocalPath))
                    {
                        base.SetValue(SourceProperty, _Source);
                    }
                    else
                    {
                        base.SetValue(SourceProperty, _NotFoundSource);
                    }
                }
            }
        }

        //NotFoundSource
        private Uri _NotFoundSource;
        /// <summary>
        /// Read only when Source is assigned, so it should be set first. Changing it later does not
        /// replace a Source already applied.
        /// </summary>
        public Uri NotFoundSource
        {
            get
            {
                return _NotFoundSource;
            }

            set
            {
                if (_NotFoundSource != value)
                {
                    _NotFoundSource = value;
                }
            }
        }

        //Stretch
        private Stretch _Stretch = Stretch.Uniform;
        /// <summary>
        /// Forwarded to Media.Stretch only when the value changes. Uniform is just the starting
        /// value of the field.
        /// </summary>
        public new Stretch Stretch
        {
            get
            {
                return _Stretch;
            }

            set
            {
                if (_Stretch != value)
                {
                    _Stretch = value;
                    this.Media.Stretch = value;
                }
            }
        }

        //IsMuted
        private bool _IsMutedProperty;
        public static readonly DependencyProperty IsMutedProperty =
         DependencyProperty.Register("IsMuted", typeof(bool), typeof(UCVideo));
        /// <summary>
        /// The setter writes IsMutedProperty; Media itself is muted in VideoControl_Loaded when
        /// Preview is set.
        /// </summary>
        public new bool IsMuted
        {
            get
            {
                return _IsMutedProperty;
            }

            set
            {
                if (_IsMutedProperty != value)
                {
                    _IsMutedProperty = value;
                    base.SetValue(IsMutedProperty, value);
                }
            }
        }

        //Preview
        private bool _Preview;
        /// <summary>
        /// The load, open and end handlers read this flag, so it needs to be set before the control
        /// loads. Changing it later does not pause or play the video by itself.
        /// </summary>
        public bool Preview
        {
            get
            {
                return _Preview;
            }

            set
            {
                if (_Preview != value)
                {
                    _Preview = value;
                }
            }
        }

        public UCVideo()
        {
            InitializeComponent();
        }

        private void Media_Loaded(object sender, RoutedEventArgs e)
        {
            // ScrubbingEnabled lets the paused preview show the frame at the position set in
            // Media_MediaOpened.
            this.Media.ScrubbingEnabled = true;
            if (this.Preview)
            {
                this.Media.Pause();
            }
            else
            {
                this.Media.Play();
            }
        }

        private void Media_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (this.Preview)
            {
                this.Media.Pause();
                // The preview frame is taken 1.25 seconds into the video.
                this.Media.Position = TimeSpan.FromSeconds(1.25);
            }
        }

        private void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (!this.Preview)
            {
                // Seeking to 1 ms and playing again loops the video until the control unloads.
                this.Media.Position = TimeSpan.FromMilliseconds(1);
                this.Media.Play();
            }
        }

        private void VideoControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Preview)
            {
                this.Media.IsMuted = true;
            }
        }

        private void VideoControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Media.Stop();
            // Going through the setter pushes null to SourceProperty.
            this.Source = null;
            GC.Collect();
        }
    }
}
