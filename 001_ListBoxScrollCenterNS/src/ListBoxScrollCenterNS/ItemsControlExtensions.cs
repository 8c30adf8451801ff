namespace ListBoxScrollCenterNS
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    public static partial class ItemsControlExtensions
    {
        /// <summary>
        /// If the immediate attempt fails, a ListBox first brings the item into view so its
        /// container exists. A retry is then queued at Loaded priority, after layout, and its
        /// result is ignored.
        /// </summary>
        public static void ScrollToCenterOfView(this ItemsControl itemsControl, object item)
        {
            // Scroll immediately if possible
            if (!TryScrollToCenterOfView(itemsControl, item))
            {
                if (itemsControl is ListBox)
                {
                    // Otherwise wait until everything is loaded, then scroll
                    (itemsControl as ListBox).ScrollIntoView(item);
                }

                itemsControl.Dispatcher.BeginInvoke((Action)(() => TryScrollToCenterOfView(itemsControl, item)), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }
        
        #region Private Functions
        /// <summary>
        /// Clamps into [0, extent - viewport]. With center 500, viewport 200 and extent 1000, the
        /// result is 400; center 950 gives 800.
        /// </summary>
        private static double CenteringOffset(double center, double viewport, double extent)
        {
            return Math.Min(extent - viewport, Math.Max(0, center - viewport / 2));
        }
        private static DependencyObject FirstVisualChild(Visual visual)
        {
            if (visual == null) return null;
            if (VisualTreeHelper.GetChildrenCount(visual) == 0) return null;
            return VisualTreeHelper.GetChild(visual, 0);
        }
 
        #endregion
    }
}
