/*
 * At startup, creates MainWindow with a new MainWindowViewModel as its data context, then shows
 * it.
 */
using ValidationMethods.ExceptionValidationRule;

namespace ValidationMethods
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            var main = new MainWindow {DataContext = new MainWindowViewModel()};
            main.Show();
        }
    }
}
