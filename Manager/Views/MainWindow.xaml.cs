/*
 * Main window code-behind that refreshes the view model of a newly selected tab.
 */
using System.Windows;
using System.Windows.Controls;

namespace UssManagement.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the view model of the selected tab
        /// </summary>
        private void TabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Checks the source because SelectionChanged also bubbles up from selectors nested
            // inside a tab.
            if (e.Source is TabControl tabControl)
            {
                ((tabControl.SelectedItem as FrameworkElement)?.DataContext as IViewModel)?.Refresh();
            }
        }
    }
}
