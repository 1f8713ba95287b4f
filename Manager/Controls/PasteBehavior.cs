/*
 * Attaches to a UI element and cancels any paste whose Unicode text is longer than twenty
 * characters, while pastes without Unicode text pass through unchanged. The pasting handler is
 * registered when the behavior attaches and removed before the base detach runs.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace UssManagement.Controls
{
    public class PasteBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        protected override void OnDetaching()
        {
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
            base.OnDetaching();
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Passing true also accepts data that can be converted to Unicode text, so plain text
            // pastes are checked as well.
            if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
                return;

            string text = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            if (text.Length > _maxPastedTextLength)
            {
                // Cancelling stops the whole paste instead of trimming it, so a 21-character
                // string pastes nothing.
                e.CancelCommand();
            }
        }

        private readonly int _maxPastedTextLength = 20;
    }
}
