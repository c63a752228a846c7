using System.Windows;

namespace ValidationMethods.ExceptionValidationRule
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : Window
    {
        public CustomerView()
        {
            // InitializeComponent builds the elements declared in this namespace's
            // CustomerView.xaml.
            InitializeComponent();
        }
    }
}
