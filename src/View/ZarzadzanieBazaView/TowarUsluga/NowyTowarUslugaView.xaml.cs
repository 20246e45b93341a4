/*
 * Code-behind for a control acting as an IOkno window. After its XAML is loaded, ActiveKey and
 * WindowTitle are bound to the ActiveKey and Title properties of the DataContext present at
 * construction. The control reports a preferred size that is fixed at 600 by 480.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZarzadzanieHotelem.Contracts;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.TowarUsluga
{
    public partial class NowyTowarUslugaView : UserControl, IOkno
    {
        #region FIELD

        /// <summary>
        /// Int-valued dependency property with a default of 0, read and written through ActiveKey.
        /// </summary>
        public static readonly DependencyProperty ActiveKeyProperty =
            DependencyProperty.Register("ActiveKey", typeof(int), typeof(NowyTowarUslugaView), new PropertyMetadata(0));

        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register("WindowTitle", typeof(string), typeof(NowyTowarUslugaView), new PropertyMetadata(null));

        #endregion

        #region CONSTRUCTOR

        public NowyTowarUslugaView()
        {
            InitializeComponent();

            // DataContext is read only once here, so these bindings keep pointing at that object
            // even if DataContext is replaced later.
            SetBinding(ActiveKeyProperty, new Binding("ActiveKey") { Source = DataContext });
            SetBinding(WindowTitleProperty, new Binding("Title") { Source = DataContext });
        }

        #endregion

        #region PROPERTY

        public int ActiveKey
        {
            get { return (int)GetValue(ActiveKeyProperty); }
            set { SetValue(ActiveKeyProperty, value); }
        }

        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        public double PrefferedWidth
        {
            get { return 600.0; }
        }

        /// <summary>
        /// Height is always 480 and does not depend on content.
        /// </summary>
        public double PrefferedHeight
        {
            get { return 480.0; }
        }

        #endregion
    }
}
