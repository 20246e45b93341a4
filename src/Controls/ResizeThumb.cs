/*
 * A drag handle resizes the nearest ancestor implementing IOkno inside its parent Panel, keeping a
 * minimum size and keeping the item's right and bottom edges inside the panel, with the configured
 * passive area excluded from the usable width.
 */
namespace ZarzadzanieHotelem.Controls
{
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using ZarzadzanieHotelem.Contracts;

    public class ResizeThumb : System.Windows.Controls.Primitives.Thumb
    {
        /// <summary>
        /// Overwritten from ApplicationSettings on every drag, so these values only matter before
        /// the first drag.
        /// </summary>
        private double minWidth = 200; //constraints
        private double minHeight = 150;

        public ResizeThumb()
        {
            this.DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Walks up from the thumb to the nearest IOkno; the result is null if that ancestor is
            // not a Control.
            Control designerItem = new ControlHelper().FindParent<IOkno>(this) as Control;
            Panel canvas = designerItem != null ? designerItem.Parent as Panel : null;

            if (designerItem != null && canvas != null)
            {
                // Takes the smaller of the setting and 150: a setting of 100 gives 100, a setting
                // of 300 gives 150.
                this.minHeight = ApplicationSettings.MinHeightIOknoElements < 150 ? ApplicationSettings.MinHeightIOknoElements : 150;
                this.minWidth = ApplicationSettings.MinWidthIOknoElements < 200 ? ApplicationSettings.MinWidthIOknoElements : 200;

                double left = Canvas.GetLeft(designerItem);
                double top = Canvas.GetTop(designerItem);
                double width = designerItem.ActualWidth;
                double height = designerItem.ActualHeight;
                // Removing the passive area width keeps the item out of that strip, e.g. a 1000
                // wide panel with a 200 wide area leaves 800.
                double canvasWidth = canvas.ActualWidth - ApplicationSettings.WidthOfPassiveArea;
                double canvasHeigth = canvas.ActualHeight;

                if ((height + e.VerticalChange) < this.minHeight)
                {
                    designerItem.Height = this.minHeight;
                }
                else
                {
                    designerItem.Height += e.VerticalChange;
                }

                if ((width + e.HorizontalChange) < this.minWidth)
                {
                    designerItem.Width = this.minWidth;
                }
                else
                {
                    designerItem.Width += e.HorizontalChange;
                }

                // Applied after the minimum-size step and uses the pre-drag width: with 800 usable
                // width, left 500, width 250 and change +100, 850 > 800 sets Width to 300.
                if ((left + width + e.HorizontalChange) > canvasWidth)
                {
                    designerItem.Width = canvasWidth - left;
                }

                if ((top + height + e.VerticalChange) > canvasHeigth)
                {
                    designerItem.Height = canvasHeigth - top;
                }
            }

            // Marked handled even when no item was found, so the drag is not processed further up
            // the tree.
            e.Handled = true;
        }
    }
}
