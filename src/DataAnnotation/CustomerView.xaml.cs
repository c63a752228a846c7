using System.Windows;
namespace ValidationMethods.DataAnnotation
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : Window
    {
        public CustomerView()
        {
            // Builds the controls from the XAML, whose bindings resolve against the window's
            // DataContext.
            InitializeComponent();
        }
    }
}
