/*
 * Draws the cells of a room and date booking grid as retained drawings. Each Create method opens a
 * new DrawingVisual, draws one rectangle at the given point with the shared static pens and
 * brushes, optionally places text at a fixed offset inside it, and returns the visual for the
 * caller to host. Room label cells are 150 by 30 and date cells are 100 by 30. The class also
 * walks the visual tree upward to find an ancestor of a requested type, and maps weekdays to
 * Polish names.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZarzadzanieHotelem.Contracts;
using System.Globalization;

namespace ZarzadzanieHotelem.Controls
{
    public class ControlHelper
    {
        /// <summary>
        /// Date headers and test rectangles use cellSize; room labels use the wider size below, so
        /// one room column spans one and a half date columns.
        /// </summary>
        static Size cellSize = new Size(WindowsReception.ReservationTileWidth, WindowsReception.TileHeight);
        static Size roomCellSize = new Size(WindowsReception.RoomTileWidth, WindowsReception.TileHeight);
        /// <summary>
        /// These pens and brushes are shared by every visual this class draws, so a change to one
        /// of them affects all drawings that use it.
        /// </summary>
        static Pen pen = new Pen(Brushes.White, 0.5);
        static Pen darkPen = new Pen(Brushes.Black, 0.5);
        static Brush brush = new SolidColorBrush(Color.FromArgb(255, 200, 200, 200));
        static Brush emptyCellBrush = new SolidColorBrush(Color.FromArgb(255, 229, 211, 189));
        

        /// <summary>
        /// Recurses through VisualTreeHelper.GetParent and returns the nearest ancestor assignable
        /// to T, never the child itself, or null once the root is passed. It is an instance method,
        /// so callers construct a ControlHelper to use it.
        /// </summary>
        public T FindParent<T>(DependencyObject child) where T : class
        {
            var parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null)
                return null;
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            return FindParent<T>(parentObject);

        }

        public static DrawingVisual CreateVisualRoom(Point pt, string number) {
            DrawingVisual drawingVisual = new DrawingVisual();
            // Disposing the context at the end of the using block closes it, which commits the
            // drawing into the visual; commands issued after that would not appear.
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                context.DrawRectangle(brush, darkPen, new Rect(pt, roomCellSize));
                // Text sits 20 right and 5 down inside the cell: with pt at (0, 30) the rectangle
                // spans x 0 to 150 and y 30 to 60, and the number is drawn at (20, 35).
                context.DrawText(new FormattedText(number, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 16, Brushes.Black), new Point(pt.X + 20, pt.Y + 5));
            }
            return drawingVisual;
        }

        public static DrawingVisual CreateDateTimeHeader(Point pt, string date)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                context.DrawRectangle(brush, darkPen, new Rect(pt, cellSize));
                // Date text is smaller, at size 10, and only 2 down from the cell's top edge.
                context.DrawText(new FormattedText(date, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 10, Brushes.Black), new Point(pt.X + 20, pt.Y + 2));
            }
            return drawingVisual;
        }

        public static DrawingVisual CreateActualDateTimeHeader(Point pt, string date)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                // Uses the same geometry as CreateDateTimeHeader and differs only in colours, dark
                // orange with white text, so the current date stands out.
                context.DrawRectangle(Brushes.DarkOrange, pen, new Rect(pt, cellSize));
                context.DrawText(new FormattedText(date, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 10, Brushes.White), new Point(pt.X + 20, pt.Y + 2));
            }
            return drawingVisual;
        }

        public static DrawingVisual CreateTestRec(Point pt)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                // Draws a plain light blue date-sized cell with no text.
                context.DrawRectangle(Brushes.LightBlue, pen, new Rect(pt, cellSize));          
            }
            return drawingVisual;
        }

        public static string PolishDayOfWeek(DayOfWeek dayOfWeek) { 
        switch(dayOfWeek)
        {
            case DayOfWeek.Friday:
                return "piątek";
            case DayOfWeek.Monday:
                return "poniedziałek";
            case DayOfWeek.Saturday:
                return "sobota";
            case DayOfWeek.Sunday:
                return "niedziela";
            case DayOfWeek.Thursday:
                return "czwartek";
            case DayOfWeek.Tuesday:
                return "wtorek";
            case DayOfWeek.Wednesday:
                return "środa";
            // Reached only by values outside the seven defined days, such as a cast from 7, which
            // then read as Monday with a capital letter.
            default:
                return "Poniedziałek";
        }
        }
    }
}
