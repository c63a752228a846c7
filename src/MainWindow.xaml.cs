using System.Windows;

namespace ValidationMethods
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // App sets a MainWindowViewModel as DataContext, whose ShowViewCommand each button
            // runs with its ValidationViews value.
            InitializeComponent();
        }
    }
}
