// Stand-in for the code that the Silverlight build generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SilverlightApplication9
{
    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal RadGridView GrdDragEntidades;
        internal RadGridView GrdConvocados;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication9;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.GrdDragEntidades = (RadGridView)this.FindName("GrdDragEntidades");
            this.GrdConvocados = (RadGridView)this.FindName("GrdConvocados");
        }
    }
}
