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
            return Application.Current.Dispatcher.Invoke(() =>
                MessageBox.Show(Application.Current.MainWindow, dialogModel.InformationText ?? string.Empty, dialogModel.Title ?? Strings.mainTitle,
                                isQuestion ? MessageBoxButton.YesNo : MessageBoxButton.OK,
                                isQuestion ? MessageBoxImage.Question : MessageBoxImage.Information) == MessageBoxResult.Yes);
        }
    }
}
