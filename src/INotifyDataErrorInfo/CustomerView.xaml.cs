/*
 * Code-behind that only loads the window's XAML-defined content.
 */
using System.Windows;

namespace ValidationMethods.INotifyDataErrorInfo
{
    public partial class CustomerView : Window
    {
        public CustomerView()
        {
            InitializeComponent();
        }
    }
}
