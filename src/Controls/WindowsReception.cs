/*
 * Draws a hotel reception calendar: room names down the left, day captions along the top, and a
 * grid of day-by-room cells filling the rest, each part in its own ScrollViewer. Scrolling the
 * grid moves the other two parts with it, and scrolling to either end moves ActualDate by one
 * period. A change to Rooms, ActualDate or TimePeroid restarts a one-second timer, and the three
 * parts are rebuilt only when it fires. The three parts, the grid's ScrollViewer and the timer are
 * static and shared, so each instance that loads takes them from the previous one. In the grid,
 * clicking an existing reservation marks it and asks for a state-change view, while clicking a
 * free cell from GetSimplyActualDate's date onward starts a new range that grows by dragging or
 * with Left Shift held and is published through SelectedReservation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ReservationView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Controls
{
    /// <summary>
    /// Canvas that positions the three scroll areas by absolute coordinates; sizes come from the
    /// tile constants below.
    /// </summary>
    public class WindowsReception : Canvas
    {
        #region Private Static Element

        /// <summary>
        /// Created anew on every Loaded, unlike the static data viewer, and kept in step with it by
        /// the ScrollChanged handler.
        /// </summary>
        private ScrollViewer scrollViewerRooms;
        private ScrollViewer scrollViewerDateInfo;
        /// <summary>
        /// Static and shared by every instance, so it has to be removed from its old parent Canvas
        /// before it can be added to a new one.
        /// </summary>
        private static ScrollViewer scrollViewerData = new ScrollViewer();

        /// <summary>
        /// Single shared content elements; each must be detached from its old ScrollViewer before
        /// being set as new content.
        /// </summary>
        private static RoomBarCanvas roomBarCanvas;
        private static CalendarDataCanvas calendarDataCanvas;
        private static CalendarHeaderDateInfo calendarHeaderDateInfo;
        /// <summary>
        /// Debounce timer: property changes restart it, and its Tick rebuilds the layout once.
        /// </summary>
        private static DispatcherTimer propertyChangingDelayTimer;
        /// <summary>
        /// Handlers kept in fields so the next layout pass can unsubscribe the previous instance's
        /// lambdas from the shared viewer.
        /// </summary>
        private static RoutedEventHandler scrollViewerDataLoaded;
        private static ScrollChangedEventHandler scrollViewerDataScrollChanged;

        /// <summary>
        /// Instance whose Rooms, ActualDate or TimePeroid last changed; the timer's Tick reads its
        /// values.
        /// </summary>
        private static WindowsReception actualWindowsReception;

        #endregion

        #region Public Element

        /// <summary>
        /// Points the shared grid at the newest instance, so grid clicks write SelectedReservation
        /// on it; calendarDataCanvas already exists because the static constructor runs first.
        /// </summary>
        public WindowsReception()
        {
            this.Loaded += WindowsReception_Loaded;
            calendarDataCanvas.SetParent(this);
        }

        /// <summary>
        /// Width of the room-name column on the left.
        /// </summary>
        public const int RoomTileWidth = 150;
        /// <summary>
        /// Width of one day column, in both the header and the grid.
        /// </summary>
        public const int ReservationTileWidth = 100;
        /// <summary>
        /// Height of one room row and of the date header.
        /// </summary>
        public const int TileHeight = 30;

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty RoomsProperty;
        public static readonly DependencyProperty ActualDateProperty;
        public static readonly DependencyProperty TimePeroidProperty;
        public static readonly DependencyProperty SelectedReservationProperty;
        public static readonly DependencyProperty EnableJumpPagesProperty;

        /// <summary>
        /// The shared parts and the timer are created before the three properties that take
        /// refreshWhenPropertyChanged are registered.
        /// </summary>
        static WindowsReception()
        {
            SelectedReservationProperty = DependencyProperty.Register("SelectedReservation", typeof(TimePeroid), typeof(WindowsReception), new PropertyMetadata(null));
            EnableJumpPagesProperty = DependencyProperty.Register("EnableJumpPages", typeof(bool), typeof(WindowsReception), new PropertyMetadata(true));

            roomBarCanvas = new RoomBarCanvas();
            calendarHeaderDateInfo = new CalendarHeaderDateInfo();
            calendarDataCanvas = new CalendarDataCanvas();

            propertyChangingDelayTimer = new DispatcherTimer();
            propertyChangingDelayTimer.Tick += propertyChangingDelayTimer_Tick;
            propertyChangingDelayTimer.Interval = TimeSpan.FromSeconds(1);

            // The default is the current date at midnight, evaluated once when the type is first
            // used.
            ActualDateProperty = DependencyProperty.Register("ActualDate", typeof(DateTime), typeof(WindowsReception), new PropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), refreshWhenPropertyChanged));
            RoomsProperty = DependencyProperty.Register("Rooms", typeof(List<RoomToReservationCalendar>), typeof(WindowsReception), new PropertyMetadata(null, refreshWhenPropertyChanged));
            // Only TimePeroid.Days is used: that many days are shown on each side of ActualDate,
            // so the default 30 gives 61 columns.
            TimePeroidProperty = DependencyProperty.Register("TimePeroid", typeof(TimeSpan), typeof(WindowsReception), new PropertyMetadata(TimeSpan.FromDays(30), refreshWhenPropertyChanged));
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Runs once after property changes stop for one second, then stops itself, so a burst of
        /// changes costs a single rebuild.
        /// </summary>
        private static void propertyChangingDelayTimer_Tick(object sender, EventArgs e)
        {
            if (actualWindowsReception != null)
            {
                roomBarCanvas.RefreshLayout(actualWindowsReception.Rooms);
                calendarHeaderDateInfo.RefreshLayout(actualWindowsReception.ActualDate, actualWindowsReception.TimePeroid);
                calendarDataCanvas.RefreshLayout(actualWindowsReception.ActualDate, actualWindowsReception.TimePeroid, actualWindowsReception.Rooms);

                // UpdateLayout first so that ScrollableWidth reflects the new canvas width. Half
                // of it centres the ActualDate column: 6100 wide with a 1000 viewport gives a
                // scrollable width of 5100 and an offset of 2550, so the view spans 2550–3550 and
                // the actual column at 3000–3100 sits in the middle.
                scrollViewerData.UpdateLayout();
                scrollViewerData.ScrollToHorizontalOffset(scrollViewerData.ScrollableWidth / 2);
            }

            propertyChangingDelayTimer.Stop();
        }

        /// <summary>
        /// Shared callback for Rooms, ActualDate and TimePeroid; the latest changed instance
        /// becomes the one the Tick refreshes.
        /// </summary>
        private static void refreshWhenPropertyChanged(DependencyObject control, DependencyPropertyChangedEventArgs e)
        {
            actualWindowsReception = control as WindowsReception;

            // Stop followed by Start restarts the one-second interval, so the Tick waits until a
            // second has passed without changes.
            if (propertyChangingDelayTimer.IsEnabled)
            {
                propertyChangingDelayTimer.Stop();
                propertyChangingDelayTimer.Start();
            }
            else
            {
                propertyChangingDelayTimer.Start();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// One grid row per entry, in list order; Key is the room id used for lookups, Value is the
        /// label, and Capacity is copied into new selections.
        /// </summary>
        public List<RoomToReservationCalendar> Rooms
        {
            get
            {
                return (List<RoomToReservationCalendar>)GetValue(RoomsProperty);
            }

            set
            {
                SetValue(RoomsProperty, value);
            }
        }

        /// <summary>
        /// Date of the centre column; the grid spans ActualDate minus TimePeroid.Days to ActualDate
        /// plus TimePeroid.Days.
        /// </summary>
        public DateTime ActualDate
        {
            get
            {
                return (DateTime)GetValue(ActualDateProperty);
            }

            set
            {
                SetValue(ActualDateProperty, value);
            }
        }

        public TimeSpan TimePeroid
        {
            get
            {
                return (TimeSpan)GetValue(TimePeroidProperty);
            }

            set
            {
                SetValue(TimePeroidProperty, value);
            }
        }

        /// <summary>
        /// Range of free cells picked in the grid; it is set to null when an existing reservation
        /// is clicked, when a clicked day is earlier than GetSimplyActualDate's date, or when the
        /// range falls outside the rebuilt window.
        /// </summary>
        public TimePeroid SelectedReservation
        {
            get
            {
                return (TimePeroid)GetValue(SelectedReservationProperty);
            }

            set
            {
                SetValue(SelectedReservationProperty, value);
            }
        }

        /// <summary>
        /// When true (the default), scrolling the grid to either horizontal end moves ActualDate by
        /// one period.
        /// </summary>
        public bool EnableJumpPages
        {
            get
            {
                return (bool)GetValue(EnableJumpPagesProperty);
            }

            set
            {
                SetValue(EnableJumpPagesProperty, value);
            }
        }

        #endregion

        private void WindowsReception_Loaded(object sender, RoutedEventArgs e)
        {
            calculateSizeAndPrepareLayout();
        }

        /// <summary>
        /// Sizes are taken from ActualWidth and ActualHeight at the moment Loaded fires; within
        /// this class nothing else recalculates them.
        /// </summary>
        private void calculateSizeAndPrepareLayout()
        {
            // Captured by both lambdas; it stays false until the data viewer's Loaded has centred
            // it, so the starting offset of zero does not trigger a jump back one period.
            bool isEnabled = false;

            scrollViewerRooms = new ScrollViewer();
            scrollViewerRooms.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            scrollViewerRooms.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewerRooms.Width = RoomTileWidth;
            scrollViewerRooms.Height = ActualHeight - TileHeight;
            SetTop(scrollViewerRooms, TileHeight);
            SetLeft(scrollViewerRooms, 0.0);

            roomBarCanvas.RefreshLayout(Rooms);
            // A WPF element can have only one parent, so the shared room bar is taken out of the
            // viewer of an earlier instance before being reused.
            if (roomBarCanvas.Parent != null)
                (roomBarCanvas.Parent as ScrollViewer).Content = null;
            scrollViewerRooms.Content = roomBarCanvas;

            Children.Add(scrollViewerRooms);

            scrollViewerDateInfo = new ScrollViewer();
            scrollViewerDateInfo.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewerDateInfo.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

            // Same width and left edge as the data viewer, so an equal horizontal offset lines the
            // date captions up with the grid columns.
            scrollViewerDateInfo.Width = ActualWidth - RoomTileWidth;
            scrollViewerDateInfo.Height = TileHeight;
            SetTop(scrollViewerDateInfo, .0);
            SetLeft(scrollViewerDateInfo, RoomTileWidth);

            calendarHeaderDateInfo.RefreshLayout(ActualDate, TimePeroid);
            if (calendarHeaderDateInfo.Parent != null)
                (calendarHeaderDateInfo.Parent as ScrollViewer).Content = null;

            scrollViewerDateInfo.Content = calendarHeaderDateInfo;

            Children.Add(scrollViewerDateInfo);

            // Removing the stored handlers first stops lambdas from an earlier layout pass from
            // firing again on the shared viewer.
            scrollViewerData.Loaded -= scrollViewerDataLoaded;
            scrollViewerData.ScrollChanged -= scrollViewerDataScrollChanged;
            scrollViewerData.Loaded += scrollViewerDataLoaded = (o, arg) =>
                                           {
                                               scrollViewerData.ScrollToHorizontalOffset(scrollViewerData.ScrollableWidth / 2);
                                               isEnabled = true;
                                           };

            // The grid drives the other two viewers: room rows follow its vertical offset and date
            // captions follow its horizontal offset.
            scrollViewerData.ScrollChanged += scrollViewerDataScrollChanged = (o, arg) =>
                                                   {
                                                       scrollViewerRooms.ScrollToVerticalOffset(arg.VerticalOffset);
                                                       scrollViewerDateInfo.ScrollToHorizontalOffset(arg.HorizontalOffset);

                                                       // A zero ExtentWidthChange means the offset moved
                                                       // without the content width changing, so a rebuild
                                                       // that resizes the grid does not count as reaching
                                                       // an edge.
                                                       if (arg.ExtentWidthChange == 0 && EnableJumpPages)
                                                       {
                                                           // At the right end, ActualDate moves forward by
                                                           // Days. The property callback then schedules a
                                                           // rebuild, and the Tick scrolls back to the centre.
                                                           if (arg.HorizontalOffset == scrollViewerData.ScrollableWidth)
                                                           {
                                                               // Releasing mouse capture ends any drag that is
                                                               // holding the mouse, so it does not keep pressing
                                                               // against the edge while the page changes.
                                                               Mouse.Capture(null);
                                                               ActualDate = ActualDate.AddDays(TimePeroid.Days);
                                                           }

                                                           // The left end moves back by one period, but only
                                                           // once the initial centring has run.
                                                           if (arg.HorizontalOffset == 0.0 && isEnabled)
                                                           {
                                                               Mouse.Capture(null);
                                                               ActualDate = ActualDate.AddDays(-TimePeroid.Days);
                                                           }
                                                       }
                                                   };

            scrollViewerData.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            scrollViewerData.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scrollViewerData.Width = ActualWidth - RoomTileWidth;
            scrollViewerData.Height = ActualHeight - TileHeight;
            SetTop(scrollViewerData, TileHeight);
            SetLeft(scrollViewerData, RoomTileWidth);

            calendarDataCanvas.RefreshLayout(ActualDate, TimePeroid, Rooms);

            scrollViewerData.Content = calendarDataCanvas;

            // The shared viewer may still belong to another instance's Canvas and must leave it
            // before Children.Add.
            if (scrollViewerData.Parent != null)
            {
                var parentCanvas = scrollViewerData.Parent as Canvas;
                parentCanvas.Children.Remove(scrollViewerData);
            }

            Children.Add(scrollViewerData);
        }

        #region Subclasses

        /// <summary>
        /// Draws the date captions as raw visuals; the VisualCollection overrides below tell WPF
        /// which children to render.
        /// </summary>
        class CalendarHeaderDateInfo : FrameworkElement
        {
            private VisualCollection visuals;
            public CalendarHeaderDateInfo()
            {
                visuals = new VisualCollection(this);
            }

            private void AddVisual(Visual visual)
            {
                visuals.Add(visual);
            }

            protected override Visual GetVisualChild(int index)
            {
                return visuals[index];
            }

            protected override int VisualChildrenCount
            {
                get
                {
                    return visuals.Count;
                }
            }

            public void RefreshLayout(DateTime actualDate, TimeSpan timePeroid)
            {
                visuals.Clear();

                // 2·Days+1 columns: 30 days gives 61 × 100 = 6100. The extra scrollbar thickness
                // lets this hidden-scrollbar viewer scroll as far as the data viewer, whose
                // visible scrollbar takes up some of its viewport.
                Width = (2 * timePeroid.Days + 1) * WindowsReception.ReservationTileWidth + SystemParameters.HorizontalScrollBarHeight;

                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                System.Globalization.Calendar calendar = currentCulture.Calendar;

                double left = 0.0;
                int days = timePeroid.Days;
                // Past days come first, oldest on the left, so column index k holds actualDate
                // minus Days plus k.
                for (int i = days; i > 0; i--)
                {
                    DateTime date = actualDate.AddDays(-i);
                    AddVisual(ControlHelper.CreateDateTimeHeader(new Point(left, 0.0), date.ToShortDateString() + "\n" + ControlHelper.PolishDayOfWeek(calendar.GetDayOfWeek(date))));
                    left += WindowsReception.ReservationTileWidth;
                }

                // The ActualDate caption uses a different header style and lands at left = Days ×
                // 100, for example 3000 when Days is 30.
                AddVisual(ControlHelper.CreateActualDateTimeHeader(new Point(left, 0.0), actualDate.ToShortDateString() + "\n" + ControlHelper.PolishDayOfWeek(calendar.GetDayOfWeek(actualDate))));
                left += WindowsReception.ReservationTileWidth;

                for (int i = 1; i <= days; i++)
                {
                    DateTime date = actualDate.AddDays(i);
                    AddVisual(ControlHelper.CreateDateTimeHeader(new Point(left, 0.0), date.ToShortDateString() + "\n" + ControlHelper.PolishDayOfWeek(calendar.GetDayOfWeek(date))));
                    left += WindowsReception.ReservationTileWidth;
                }
            }
        }

        /// <summary>
        /// Column of room labels, one TileHeight row per room, matching the grid rows.
        /// </summary>
        class RoomBarCanvas : FrameworkElement
        {
            private VisualCollection visuals;
            private List<RoomToReservationCalendar> rooms;

            public RoomBarCanvas()
            {
                visuals = new VisualCollection(this);
                this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }

            private void AddVisual(Visual visual)
            {
                visuals.Add(visual);
            }

            protected override Visual GetVisualChild(int index)
            {
                return visuals[index];
            }

            protected override int VisualChildrenCount
            {
                get
                {
                    return visuals.Count;
                }
            }

            public void RefreshLayout(List<RoomToReservationCalendar> rooms)
            {
                visuals.Clear();
                // A null room list gives zero height and no tiles. The extra scrollbar thickness
                // matches the data viewer's viewport, which loses that much height to its
                // horizontal scrollbar.
                Height = rooms != null ? rooms.Count * WindowsReception.TileHeight + SystemParameters.HorizontalScrollBarHeight : 0;
                this.rooms = rooms;

                for (int roomCount = rooms != null ? rooms.Count : 0, i = 0; i < roomCount; i++)
                {
                    AddVisual(ControlHelper.CreateVisualRoom(new Point(0.0, i * WindowsReception.TileHeight), rooms[i].Value));
                }
            }
        }

        /// <summary>
        /// The grid itself: it keeps the visible window and rooms from the last RefreshLayout,
        /// draws reservations through a ReservationLogic built for that window, and handles clicks
        /// and drags for marking or selecting.
        /// </summary>
        class CalendarDataCanvas : System.Windows.Controls.Panel
        {
            private VisualCollection visuals;
            private List<RoomToReservationCalendar> rooms;
            /// <summary>
            /// Visual of the range currently being selected; it is replaced every time the range
            /// changes length.
            /// </summary>
            private DrawingVisual selectedReservation;

            private DateTime actualDateTime;
            private TimeSpan timePeroid;

            /// <summary>
            /// Top-left corner of the first selected cell; dragging is limited to its row.
            /// </summary>
            private Point startReservationPoint;
            private int indexYStartReservationPoint;

            /// <summary>
            /// True from a left press on a free cell until the button is released.
            /// </summary>
            private bool isDragging;

            /// <summary>
            /// Snapped top-left corners of the selected cells, starting with the start cell; its
            /// count is the number of selected days.
            /// </summary>
            private List<Point> actualPointsReservationCollection;

            private WindowsReception parent;

            private ReservationLogic reservationLogic;

            /// <summary>
            /// Existing reservation that is currently drawn as marked, if any.
            /// </summary>
            private ReservationToDrawInCalendar selectedVisualReservation;

            public CalendarDataCanvas()
            {
                visuals = new VisualCollection(this);
                this.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                // Tiled brush that draws one 100×30 cell outline, repeated in absolute units so
                // the background lines match the tile constants.
                var brush = new DrawingBrush();
                var drawing = new GeometryDrawing();
                drawing.Brush = new SolidColorBrush(Color.FromRgb(250, 250, 250));
                drawing.Pen = new Pen(new SolidColorBrush(Color.FromRgb(20, 20, 20)), 0.1);
                var geometryGroup = new GeometryGroup();
                geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Size(WindowsReception.ReservationTileWidth, WindowsReception.TileHeight))));
                drawing.Geometry = geometryGroup;
                brush.Drawing = drawing;
                brush.Viewport = new Rect(new Size(WindowsReception.ReservationTileWidth, WindowsReception.TileHeight));
                brush.ViewportUnits = BrushMappingMode.Absolute;
                brush.TileMode = TileMode.Tile;

                Background = brush;

                // On an "RRR" message, the pending selection is cleared. If reservationLogic
                // already holds the message's Id, its old drawing and entry are removed first, so
                // the reservation is redrawn rather than duplicated.
                Messenger.Default.Register<ReservationToDrawInCalendar>(this, "RRR", p =>
                                                                        {
                                                                            parent.SelectedReservation = null;

                                                                            remove(selectedReservation);

                                                                            if (reservationLogic.SprawczCzyZawieraRezerwacje(p.Id))
                                                                            {
                                                                                remove(p.DrawedReservation);
                                                                                reservationLogic.UsunRezerwacje(p.Id);
                                                                            }
                                                                            reservationLogic.Dodajrezerwacje(p);
                                                                            AddVisual(reservationLogic.NarysujOperacje(p, 3));
                                                                        });
            }

            private void AddVisual(Visual visual)
            {
                visuals.Add(visual);
            }

            private void AddVisual(IEnumerable<Visual> visualCollection)
            {
                foreach (var visual in visualCollection)
                {
                    AddVisual(visual);
                }
            }

            protected override Visual GetVisualChild(int index)
            {
                return visuals[index];
            }

            protected override int VisualChildrenCount
            {
                get
                {
                    return visuals.Count;
                }
            }

            #region Private Methods

            /// <summary>
            /// Snaps down to the containing cell's top-left corner; for example (257, 75) gives
            /// (200, 60) with indexX 2 and indexY 2.
            /// </summary>
            private Point getRoundPointAndIndexes(Point orginal, out int indexX, out int indexY)
            {
                int newX = (int)orginal.X - (int)orginal.X % WindowsReception.ReservationTileWidth;
                int newY = (int)orginal.Y - (int)orginal.Y % WindowsReception.TileHeight;

                indexX = newX / WindowsReception.ReservationTileWidth;
                indexY = newY / WindowsReception.TileHeight;

                return new Point(newX, newY);
            }

            private int getIndexXByPoint(Point p)
            {
                return (int)p.X / WindowsReception.ReservationTileWidth;
            }

            private int getIndexYByPoint(Point p)
            {
                return (int)p.Y / WindowsReception.TileHeight;
            }

            private void remove(Visual visual)
            {
                if (visual != null)
                    visuals.Remove(visual);
            }

            /// <summary>
            /// Column k maps to the window's first date plus k days, and the row maps to rooms by
            /// index.
            /// </summary>
            private RoomToReservationCalendar getDataRoomAndDateFromPoint(out DateTime date, Point clickedPoint)
            {
                var indexX = getIndexXByPoint(clickedPoint);
                var indexY = getIndexYByPoint(clickedPoint);

                var firstDateActual = actualDateTime.AddDays(-timePeroid.Days);
                date = firstDateActual.AddDays(indexX);

                return rooms[indexY];
            }

            private Point getPointByIndexes(int indexX, int indexY)
            {
                return new Point(indexX * WindowsReception.ReservationTileWidth, indexY * WindowsReception.TileHeight);
            }

            #endregion

            #region Public Methods
            public void SetParent(WindowsReception parent)
            {
                this.parent = parent;
            }
            #endregion

            #region Protected Methods

            /// <summary>
            /// One click either marks an existing reservation or starts a new one-day selection,
            /// depending on what the clicked cell holds.
            /// </summary>
            protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
            {
                var point = e.GetPosition(this);

                int indexX, indexY;
                var roundPoint = getRoundPointAndIndexes(point, out indexX, out indexY);
                // Cell date: window start plus the column index. With Days = 30, column 30 is
                // actualDateTime itself.
                var realDate = actualDateTime.AddDays(-timePeroid.Days).AddDays(indexX);

                // Any earlier selection is discarded before the click is handled.
                if (actualPointsReservationCollection != null && actualPointsReservationCollection.Any())
                {
                    remove(selectedReservation);
                    actualPointsReservationCollection = new List<Point>();
                }

                var clickedReservation = reservationLogic.SpradzCzyRezerwacjaIZwroc(realDate, rooms[indexY].Key);

                if (clickedReservation != null)
                {
                    // Clicking the reservation that is already marked does nothing, so no message
                    // is sent twice.
                    if (selectedVisualReservation == clickedReservation)
                    {
                        return;
                    }

                    // The previously marked reservation is redrawn with the visuals that
                    // OdznaczOperacje returns before the new one is marked.
                    if (selectedVisualReservation != null)
                    {
                        remove(selectedVisualReservation.DrawedReservation);
                        AddVisual(reservationLogic.OdznaczOperacje(selectedVisualReservation));
                    }

                    // The clicked reservation is stored on ReservationLocator before the "RM"
                    // message is sent, so whoever receives the view type can read it there.
                    ReservationLocator.ActualChageStateRezervation = clickedReservation;
                    Messenger.Default.Send<Type>(typeof(ReservationChangeStanOfReservationView), "RM");

                    parent.SelectedReservation = null;
                    remove(clickedReservation.DrawedReservation);

                    AddVisual(reservationLogic.ZaznaczOperacje(clickedReservation));

                    selectedVisualReservation = clickedReservation;
                }
                else
                {
                    var startDate = GeneralHelper.GetSimplyActualDate();

                    // Only cells on or after GetSimplyActualDate's date can start a selection;
                    // earlier cells just clear it.
                    if (startDate <= realDate)
                    {
                        DateTime date;
                        var room = this.getDataRoomAndDateFromPoint(out date, point);

                        // The new selection starts as one day on the clicked room, carrying its
                        // Key, Value and Capacity.
                        parent.SelectedReservation = new TimePeroid()
                        {
                            StartDate = date,
                            Id = room.Key,
                            Days = 1,
                            Name = room.Value,
                            Capacity = room.Capacity
                        };

                        actualPointsReservationCollection = new List<Point>();

                        isDragging = true;
                        startReservationPoint = roundPoint;
                        indexYStartReservationPoint = indexY;

                        selectedReservation = ReservationLogic.NarysujKsztaltRezerwacji(roundPoint, 1, 3);
                        AddVisual(selectedReservation);
                        actualPointsReservationCollection.Add(roundPoint);
                    }
                    else
                    {
                        parent.SelectedReservation = null;
                    }
                }
            }

            /// <summary>
            /// Resizes the selection while the button is held, or afterwards while Left Shift is
            /// held and a selection still has points.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                if (isDragging || (Keyboard.IsKeyDown(Key.LeftShift) && parent.SelectedReservation != null && actualPointsReservationCollection != null && actualPointsReservationCollection.Any()))
                {
                    var point = e.GetPosition(this);

                    int indexX, indexY;
                    var roundPoint = getRoundPointAndIndexes(point, out indexX, out indexY);
                    // Y is pinned to the start row, so the range stays on one room whatever row
                    // the pointer is over.
                    roundPoint = new Point(roundPoint.X, startReservationPoint.Y);

                    var realDate = actualDateTime.AddDays(-timePeroid.Days).AddDays(indexX);

                    // Grows only to the right, into a column not yet taken and free in
                    // reservationLogic.
                    if (roundPoint.X > startReservationPoint.X && !actualPointsReservationCollection.Contains(roundPoint) && reservationLogic.SpradzCzyRezerwacjaIZwroc(realDate, rooms[indexYStartReservationPoint].Key) == null)
                    {
                        var actualIndex = getIndexXByPoint(actualPointsReservationCollection[actualPointsReservationCollection.Count - 1]);

                        // Grows only by the column right after the last one, so the range stays
                        // continuous; a fast move that skips columns adds nothing until the
                        // pointer comes back to the next column.
                        if (indexX == actualIndex + 1)
                        {
                            remove(selectedReservation);
                            actualPointsReservationCollection.Add(roundPoint);
                            selectedReservation = ReservationLogic.NarysujKsztaltRezerwacji(startReservationPoint, actualPointsReservationCollection.Count, 3);
                            AddVisual(selectedReservation);
                        }
                    }

                    // Moving left trims points past the pointer. For example, start at column 5
                    // with points 5, 6, 7 and pointer at 6: 7 is removed, leaving 2 days.
                    var toRemove = new List<Point>();

                    foreach (var reservationPoint in actualPointsReservationCollection)
                    {
                        if (reservationPoint != startReservationPoint)
                        {
                            if (reservationPoint.X > roundPoint.X)
                                toRemove.Add(reservationPoint);
                        }
                    }

                    foreach (var reservationPoint in toRemove)
                    {
                        actualPointsReservationCollection.Remove(reservationPoint);
                    }

                    toRemove = null;

                    // The selection's Days follows the point count, and both the selection and its
                    // shape are replaced whenever they differ.
                    if (parent.SelectedReservation.Days != actualPointsReservationCollection.Count)
                    {
                        parent.SelectedReservation = new TimePeroid(parent.SelectedReservation, actualPointsReservationCollection.Count);
                        remove(selectedReservation);
                        selectedReservation = ReservationLogic.NarysujKsztaltRezerwacji(startReservationPoint, actualPointsReservationCollection.Count, 3);
                        AddVisual(selectedReservation);
                    }
                }
            }

            /// <summary>
            /// Points are kept after release, so Left Shift can still extend the range.
            /// </summary>
            protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
            {
                isDragging = false;
            }

            #endregion

            /// <summary>
            /// After a rebuild, puts the selection shape back on the new grid if its room is shown
            /// and its whole range lies inside the window; otherwise the selection is cleared.
            /// </summary>
            private void refreshReservation()
            {
                if (parent.SelectedReservation != null)
                {
                    var listaIdKwaterNaEkranie = rooms.Select(r => r.Key).ToList();

                    if (listaIdKwaterNaEkranie.Contains(parent.SelectedReservation.Id))
                    {
                        var indexYRoom = listaIdKwaterNaEkranie.IndexOf(parent.SelectedReservation.Id);

                        var dataPoczatku = actualDateTime.AddDays(-timePeroid.Days);
                        var dataKoncaDateTimePlusLong = actualDateTime.AddDays(timePeroid.Days);
                        var startSelectedReservation = parent.SelectedReservation.StartDate;
                        // The end is the last included day: StartDate plus Days minus 1.
                        var endSelectedReservation = parent.SelectedReservation.StartDate.AddDays(parent.SelectedReservation.Days - 1);

                        if (startSelectedReservation >= dataPoczatku
                            && startSelectedReservation <= dataKoncaDateTimePlusLong
                            && endSelectedReservation >= dataPoczatku
                            && endSelectedReservation <= dataKoncaDateTimePlusLong)
                        {
                            // The start column is the whole-day difference from the window start;
                            // for example a start 5 days after it maps to column 5.
                            var differenceBetweenFirstDateAndStartReservation = parent.SelectedReservation.StartDate - dataPoczatku;
                            var numberFirstTile = differenceBetweenFirstDateAndStartReservation.Days;

                            startReservationPoint = getPointByIndexes(numberFirstTile, indexYRoom);
                            indexYStartReservationPoint = indexYRoom;
                            remove(selectedReservation);
                            selectedReservation = ReservationLogic.NarysujKsztaltRezerwacji(startReservationPoint, parent.SelectedReservation.Days, 3);
                            AddVisual(selectedReservation);
                        }
                        else
                        {
                            parent.SelectedReservation = null;
                        }
                    }
                    else
                    {
                        parent.SelectedReservation = null;
                    }
                }
            }

            /// <summary>
            /// Called from the Tick and on Loaded. It clears all visuals, stores the new window,
            /// and sizes the canvas to 2·Days+1 columns by the room count.
            /// </summary>
            public void RefreshLayout(DateTime actualDate, TimeSpan timePeroid, List<RoomToReservationCalendar> rooms)
            {
                visuals.Clear();

                actualDateTime = actualDate;
                this.timePeroid = timePeroid;
                this.rooms = rooms;

                Width = (2 * timePeroid.Days + 1) * WindowsReception.ReservationTileWidth;
                Height = rooms == null ? 0 : rooms.Count * WindowsReception.TileHeight;
                // The point list is emptied, so Left Shift cannot extend a restored selection
                // until a new click starts one.
                actualPointsReservationCollection = new List<Point>();

                refreshReservation();

                // A new ReservationLogic is built for the window's first and last dates and the
                // shown room keys; a null room list gives an empty key list.
                reservationLogic = new ReservationLogic(actualDate.AddDays(-timePeroid.Days), actualDate.AddDays(timePeroid.Days), (rooms ?? new List<RoomToReservationCalendar>()).Select(r => r.Key).ToList());

                AddVisual(reservationLogic.ZwrocKsztaltyObiektowRezerwacji());
            }
        }

        #endregion
    }
}
