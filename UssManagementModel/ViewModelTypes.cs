namespace UssManagement
{
    /// <summary>
    /// View model that can reload its data
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Reloads the view model's data from its sources.
        /// </summary>
        void Refresh();
    }

    /// <summary>
    /// Severity of a journal entry. Error is used for operations that the service reported as
    /// failed.
    /// </summary>
    public enum JournalStatus
    {
        Information,
        Error
    }

    /// <summary>
    /// Shows dialogs for the dialog models
    /// </summary>
    public interface IDialogService
    {
        /// <returns>True if the user has answered yes</returns>
        bool ShowDialog<T>(T dialogModel) where T : DialogModelBase;
    }

    /// <summary>
    /// Shared title and text for every dialog. ShowDialog accepts only types derived from this
    /// class.
    /// </summary>
    public abstract class DialogModelBase
    {
        public string Title { get; set; }

        public string InformationText { get; set; }
    }

    /// <summary>
    /// Question with the answers yes and no
    /// </summary>
    public class ConfirmationDialogModel : DialogModelBase
    {
    }

    /// <summary>
    /// Message to the user
    /// </summary>
    public class InformationDialogModel : DialogModelBase
    {
    }
}
