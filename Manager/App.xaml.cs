/*
 * WPF entry point that starts the shared startup object. On success it shows the main window bound
 * to that object. On failure it shows the error text and exits with code 1. On exit it stops the
 * startup object, but only after a successful start.
 */
using System.Windows;
using UssManagement.Controls;
using UssManagement.Localization;
using UssManagement.Views;

namespace UssManagement
{
    public partial class App : Application
    {
        private readonly ManagerStartup _startup = new ManagerStartup();
        private bool _started;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var errorText = _startup.Start(new DialogService());
            if (errorText != null)
            {
                MessageBox.Show(errorText, Strings.mainTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
                return;
            }

            _started = true;
            MainWindow = new MainWindow { DataContext = _startup };
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // State and Components are only set when Start returns null, so Stop is skipped after
            // a failed start.
            if (_started)
            {
                _startup.Stop();
            }

            base.OnExit(e);
        }
    }
}
