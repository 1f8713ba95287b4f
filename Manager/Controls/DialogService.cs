using System.Windows;
using UssManagement.Localization;

namespace UssManagement.Controls
{
    /// <summary>
    /// Shows a confirmation as a yes / no question and an information as a message
    /// </summary>
    public class DialogService : IDialogService
    {
        public bool ShowDialog<T>(T dialogModel) where T : DialogModelBase
        {
            var isQuestion = dialogModel is ConfirmationDialogModel;
            var text = dialogModel.InformationText ?? string.Empty;
            var title = dialogModel.Title ?? Strings.mainTitle;
            var buttons = isQuestion ? MessageBoxButton.YesNo : MessageBoxButton.OK;
            var image = isQuestion ? MessageBoxImage.Question : MessageBoxImage.Information;
            return Application.Current.Dispatcher.Invoke(() =>
            {
                // No owner while the program starts: there is no main window yet
                var owner = Application.Current.MainWindow;
                var result = owner != null
                    ? MessageBox.Show(owner, text, title, buttons, image)
                    : MessageBox.Show(text, title, buttons, image);
                return result == MessageBoxResult.Yes;
            });
        }
    }
}
