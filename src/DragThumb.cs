/*
 * Lets a panel be dragged by a handle inside it. On each DragDelta it finds the nearest IOkno
 * ancestor, which must be a Control placed directly in a Panel and positioned with Canvas.Left and
 * Canvas.Top. It applies the delta only if the moved rectangle stays wholly inside the moving
 * area, which starts at x 0 and y HeightOfAlarmArea and is the parent's width minus
 * WidthOfPassiveArea wide and the parent's height less HeightOfAlarmArea tall. Otherwise it may pin the element to
 * an edge or corner of that area.
 */
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using ZarzadzanieHotelem.Controls;
using ZarzadzanieHotelem.Contracts;


namespace ZarzadzanieHotelem
{
    public class DragThumb : Thumb
    {
        public DragThumb() 
        {
            this.DragDelta += new DragDeltaEventHandler(DragThumb_DragDelta);
        }

        private void DragThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The ancestor search matches on IOkno; the cast to Control gives null when that
            // ancestor is not a Control, and nothing moves.
            Control iOknoElement = (new ControlHelper()).FindParent<IOkno>(this) as Control;
            Panel parentPanel = iOknoElement != null ? iOknoElement.Parent as Panel : null;
            if (iOknoElement != null && parentPanel != null)
            {
                // Positions and sizes are truncated to whole pixels for the bounds checks only.
                int left = (int)Canvas.GetLeft(iOknoElement);
                int top = (int)Canvas.GetTop(iOknoElement);
                int width = (int)iOknoElement.ActualWidth;
                int height = (int)iOknoElement.ActualHeight;
                int leftAreaOfMoving = 0;
                int topAreaOfMoving = ApplicationSettings.HeightOfAlarmArea;
                // Example: a parent of 1000 by 700 gives an area of Rect(0, 50, 900, 650), whose
                // bottom edge is the parent's bottom edge, 700.
                int widthOfMovingArea = (int)parentPanel.ActualWidth - ApplicationSettings.WidthOfPassiveArea;
                int heighthOfMovingArea = (int)(parentPanel.ActualHeight) - ApplicationSettings.HeightOfAlarmArea;
                Rect movingRect = new Rect(left + e.HorizontalChange, top + e.VerticalChange, width, height);
                Rect areaOfMovingRect = new Rect(leftAreaOfMoving, topAreaOfMoving, widthOfMovingArea, heighthOfMovingArea);
                // Intersect shrinks the area rectangle to the overlap, so equal width and height
                // mean the moved rectangle lies wholly inside. With no overlap it becomes
                // Rect.Empty, whose width is negative infinity, so the test fails.
                areaOfMovingRect.Intersect(movingRect);
                if (areaOfMovingRect.Width == movingRect.Width && areaOfMovingRect.Height == movingRect.Height)
                {
                    // The delta is added to the untruncated Canvas values, so fractional positions
                    // keep their fraction.
                    Canvas.SetTop(iOknoElement, Canvas.GetTop(iOknoElement) + e.VerticalChange);
                    Canvas.SetLeft(iOknoElement, Canvas.GetLeft(iOknoElement) + e.HorizontalChange);
                }
                else
                {
                    // These branches test the current, pre-delta position. An element still inside
                    // the area matches none of them, so that delta is simply dropped. One already
                    // outside, for example after the parent shrank, is pulled back: the first four
                    // branches handle one side out with the other axis inside, and the last four
                    // handle corners.
                    if (left < leftAreaOfMoving && (top >= topAreaOfMoving && top <= topAreaOfMoving + heighthOfMovingArea) && ((top + height) >= topAreaOfMoving && (top + height) <= topAreaOfMoving + heighthOfMovingArea))
                    {
                        Canvas.SetTop(iOknoElement, top);
                        Canvas.SetLeft(iOknoElement, leftAreaOfMoving);
                    }
                    else if (((left + width) > (leftAreaOfMoving + widthOfMovingArea)) && (top >= topAreaOfMoving && top <= topAreaOfMoving + heighthOfMovingArea) && ((top + height) >= topAreaOfMoving && (top + height) <= topAreaOfMoving + heighthOfMovingArea))
                    {
                        Canvas.SetTop(iOknoElement, top);
                        // The right edge is widthOfMovingArea because leftAreaOfMoving is 0.
                        // Example: the area is 700 wide and a 200-wide element is at left 750, so
                        // 950 > 700 and left becomes 500.
                        Canvas.SetLeft(iOknoElement, (widthOfMovingArea) - width);

                    }
                    else if (top < topAreaOfMoving && (left >= leftAreaOfMoving && left <= leftAreaOfMoving + widthOfMovingArea) && ((left + width) >= leftAreaOfMoving && (left + width) <= leftAreaOfMoving + widthOfMovingArea))
                    {
                        Canvas.SetTop(iOknoElement, topAreaOfMoving);
                        Canvas.SetLeft(iOknoElement, left);
                    }
                    else if (((top + height) > (topAreaOfMoving + heighthOfMovingArea)) && (left >= leftAreaOfMoving && left <= leftAreaOfMoving + widthOfMovingArea) && ((left + width) >= leftAreaOfMoving && (left + width) <= leftAreaOfMoving + widthOfMovingArea))
                    {
                        Canvas.SetTop(iOknoElement, (topAreaOfMoving + heighthOfMovingArea) - height);
                        Canvas.SetLeft(iOknoElement, left);

                    }
                    else if (left < leftAreaOfMoving && top < topAreaOfMoving)
                    {
                        Canvas.SetTop(iOknoElement, topAreaOfMoving);
                        Canvas.SetLeft(iOknoElement, leftAreaOfMoving);
                    }
                    else if (left < leftAreaOfMoving && ((top + height) > (topAreaOfMoving + heighthOfMovingArea)))
                    {
                        Canvas.SetTop(iOknoElement, (topAreaOfMoving + heighthOfMovingArea) - height);
                        Canvas.SetLeft(iOknoElement, leftAreaOfMoving);

                    }
                    else if (((left + width) > (leftAreaOfMoving + widthOfMovingArea)) && ((top + height) > (topAreaOfMoving + heighthOfMovingArea)))
                    {
                        Canvas.SetTop(iOknoElement, (topAreaOfMoving + heighthOfMovingArea) - height);
                        Canvas.SetLeft(iOknoElement, (widthOfMovingArea) - width);

                    }
                    else if (((left + width) > (leftAreaOfMoving + widthOfMovingArea)) && top < topAreaOfMoving)
                    {
                        Canvas.SetTop(iOknoElement, topAreaOfMoving);
                        Canvas.SetLeft(iOknoElement, (widthOfMovingArea) - width);

                    }
                }
            }
            // Marking the event handled stops DragDelta from bubbling further, even when no IOkno
            // ancestor was found.
            e.Handled = true;
        }

        

        
    }
}
