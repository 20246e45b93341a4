/*
 * Code-behind for a user control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.MainView
{
    public partial class ObiektHotelowyDaneView : UserControl
    {
        public ObiektHotelowyDaneView()
        {
            InitializeComponent();
        }
    }
}
