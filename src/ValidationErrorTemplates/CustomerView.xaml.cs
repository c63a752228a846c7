/*
 * Code-behind for a window whose content and bindings are all loaded from its XAML by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValidationMethods.ValidationErrorTemplates
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : Window
    {
        public CustomerView()
        {
            InitializeComponent();
        }
    }
}
