/*
 * A user control that mirrors its data context's ActiveKey and Title properties into its ActiveKey
 * and WindowTitle dependency properties by way of constructor bindings. It also gives a constant
 * preferred size of 600 wide by 480 high.
 */
using System.Windows;
using System.Windows.Controls;
using ZarzadzanieHotelem.Contracts;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.KategoriaTowarUsluga
{
    public partial class NowaKategoriaTowarUslugaView : UserControl, IOkno
    {
        public static readonly DependencyProperty ActiveKeyProperty = DependencyProperty.Register("ActiveKey", typeof(int), typeof(NowaKategoriaTowarUslugaView), new PropertyMetadata(0));
        public int ActiveKey { get { return (int)GetValue(ActiveKeyProperty); } set { SetValue(ActiveKeyProperty, value); } }

        /// <summary>
        /// Starts as null and is filled from the source's Title property, not from a property named
        /// WindowTitle.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(NowaKategoriaTowarUslugaView), new PropertyMetadata(null));
        public string WindowTitle { get { return (string)GetValue(WindowTitleProperty); } set { SetValue(WindowTitleProperty, value); } }

        public NowaKategoriaTowarUslugaView()
        {
            // Runs before the bindings so that a DataContext assigned in the markup is the object
            // they capture as their source.
            InitializeComponent();
            SetBinding(ActiveKeyProperty, new System.Windows.Data.Binding("ActiveKey") { Source = DataContext });
            SetBinding(WindowTitleProperty, new System.Windows.Data.Binding("Title") { Source = DataContext });
        }

        public double PrefferedWidth
        {
            get { return 600; }
        }

        public double PrefferedHeight
        {
            get { return 480; }
        }
    }
}
