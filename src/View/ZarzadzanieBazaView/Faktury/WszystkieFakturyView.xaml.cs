using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZarzadzanieHotelem.Contracts;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.Faktury
{
    /// <summary>
    /// Interaction logic for WszystkieFakturyView.xaml
    /// </summary>
    public partial class WszystkieFakturyView : UserControl, IOkno
    {
        public WszystkieFakturyView()
        {
            InitializeComponent();

            this.SetBinding(ActiveKeyProperty, new Binding("ActiveKey") { Source = DataContext });
            this.SetBinding(WindowTitleProperty, new Binding("Title") { Source = DataContext });
        }

        #region Dependency Properties

        ///<summary>
        /// DependencyProperty Definition
        /// A data structure that represents the active key data to bind between the view and the model.
        ///</summary>
        public static readonly DependencyProperty ActiveKeyProperty = DependencyProperty.Register("ActiveKey", typeof(int), typeof(WszystkieFakturyView), new PropertyMetadata(0));

        public int ActiveKey
        {
            get { return (int)GetValue(ActiveKeyProperty); }
            set { SetValue(ActiveKeyProperty, value); }
        }

        ///<summary>
        /// DependencyProperty Definition
        /// A data structure that represents the window title to bind between the view and the model.
        ///</summary>
        ///<doc ignore="true" />
        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(String), typeof(WszystkieFakturyView), new PropertyMetadata(null));

        public String WindowTitle
        {
            get { return (String)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        ///<summary>
        /// A data structure that represents the prefferred width of the application present to the shell view.
        ///</summary>
        ///<doc ignore="true" />
        public Double PrefferedWidth
        {
            get { return 600; }
        }

        ///<summary>
        /// A data structure that represents the preferred height of the application present to the shell view.
        ///</summary>
        ///<doc ignore="true" />
        public Double PrefferedHeight
        {
            get { return 480; }
        }
            #endregion
    }
}
