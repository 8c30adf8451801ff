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
        /// Answers false while the item has no generated container. Otherwise it scrolls the
        /// container's centre to the middle of the viewport and answers true.
        /// </summary>
        private static bool TryScrollToCenterOfView(ItemsControl itemsControl, object item)
        {
            UIElement container = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
            if (container == null) return false;

            ScrollContentPresenter presenter = null;
            for (Visual visual = container; visual != null && visual != itemsControl; visual = VisualTreeHelper.GetParent(visual) as Visual)
            {
                presenter = visual as ScrollContentPresenter;
                if (presenter != null) break;
            }
            if (presenter == null) return false;

            // A presenter that scrolls by pixels is the scroll info itself; one that scrolls by
            // items hands that to the panel inside its ItemsPresenter.
            IScrollInfo scrollInfo = !presenter.CanContentScroll ? presenter :
                presenter.Content as IScrollInfo ??
                FirstVisualChild(presenter.Content as ItemsPresenter) as IScrollInfo ??
                presenter;

            Size size = container.RenderSize;
            Point center = container.TransformToAncestor((Visual)scrollInfo).Transform(new Point(size.Width / 2, size.Height / 2));
            center.X += scrollInfo.HorizontalOffset;
            center.Y += scrollInfo.VerticalOffset;

            // A stack panel that scrolls by items counts its offsets in items, not pixels.
            if (scrollInfo is StackPanel || scrollInfo is VirtualizingStackPanel)
            {
                double logicalCenter = itemsControl.ItemContainerGenerator.IndexFromContainer(container) + 0.5;
                Orientation orientation = scrollInfo is StackPanel ? ((StackPanel)scrollInfo).Orientation : ((VirtualizingStackPanel)scrollInfo).Orientation;
                if (orientation == Orientation.Horizontal)
                    center.X = logicalCenter;
                else
                    center.Y = logicalCenter;
            }

            if (scrollInfo.CanVerticallyScroll) scrollInfo.SetVerticalOffset(CenteringOffset(center.Y, scrollInfo.ViewportHeight, scrollInfo.ExtentHeight));
            if (scrollInfo.CanHorizontallyScroll) scrollInfo.SetHorizontalOffset(CenteringOffset(center.X, scrollInfo.ViewportWidth, scrollInfo.ExtentWidth));
            return true;
        }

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
