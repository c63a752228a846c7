using System.Windows;

namespace ValidationMethods.ValidationRules
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named elements are null until it runs.
        /// </summary>
        public CustomerView()
        {
            InitializeComponent();
        }
    }
}
