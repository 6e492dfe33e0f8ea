// Stand-in for the code that the Silverlight build generates from App.xaml.
using System;
using System.Windows;

namespace SilverlightApplication9
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication9;component/App.xaml", UriKind.Relative));
        }
    }
}
