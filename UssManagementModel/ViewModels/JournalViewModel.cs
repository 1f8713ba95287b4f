/*
 * Keeps an in-memory event journal for the UI. JournalEntry holds one record's status, time, name
 * and description, and JournalViewModel lists entries newest first, capped at 100. It offers
 * commands to clear all entries after a confirmation dialog and to copy the selected entry's
 * description to the clipboard. Each command is enabled only when it has something to act on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using UssManagement.Helpers;
using UssManagement.Localization;

namespace UssManagement.ViewModels
{
	public sealed class JournalEntry : DomainModelBase
	{
		private JournalStatus _status;
		private long _dateAndTime;
		private string _eventName;
		private string _eventDescription;

		/// <summary>
		/// A fixed per-instance GUID used for hashing, so the hash stays the same when properties
		/// change.
		/// </summary>
		private readonly string _guid = Guid.NewGuid().ToString();

		public JournalStatus Status
		{
			get => _status;

			set => SetProperty(ref _status, value);
		}

		public long DateAndTime
		{
			get => _dateAndTime;

			set => SetProperty(ref _dateAndTime, value);
		}

		public string EventName
		{
			get => _eventName;

			set => SetProperty(ref _eventName, value);
		}

		public string EventDescription
		{
			get => _eventDescription;

			set => SetProperty(ref _eventDescription, value);
		}

		/// <summary>
		/// Only the description is copied; status, time and name are left out.
		/// </summary>
		public string ToClipboardText()
		{
			return EventDescription;
		}

		public override int GetHashCode()
		{
			return _guid.GetHashCode();
		}
	}

	public sealed class JournalViewModel : DomainModelBase
	{
		private IDialogService _dialogService;

		private ObservableCollection<JournalEntry> _entries;
		private JournalEntry _selectedEntry;

		private readonly int _journalMaxSize = 100;

		public JournalViewModel(IDialogService dialogService)
		{
			// CanExecute predicates: clearing needs at least one entry, and copying needs a
			// selection.
			ClearAllCommand = new RelayCommand(ClearAllHandler, () => Entries.Count != 0);
			CopyEntryInfoCommand = new RelayCommand(CopyEntryInfo, () => SelectedEntry != null);

			Entries = new ObservableCollection<JournalEntry>();

			_dialogService = dialogService;
		}

		public RelayCommand ClearAllCommand { get; set; }
		public RelayCommand CopyEntryInfoCommand { get; set; }

		public ObservableCollection<JournalEntry> Entries
		{
			get => _entries;
			set => SetProperty(ref _entries, value);
		}

		public JournalEntry SelectedEntry
		{
			get => _selectedEntry;

			set => SetProperty(ref _selectedEntry, value);
		}

		public void AddEntry(JournalEntry entry)
		{
			InteropCommandService.LogStack();
			// When the journal holds 100 entries, the last (oldest) one is removed before the new
			// entry goes to index 0, so the count stays at 100.
			if (Entries.Count == _journalMaxSize)
			{
				Entries.Remove(Entries.Last());
			}

			Entries.Insert(0, entry);
		}

		private void ClearAllHandler()
		{
			InteropCommandService.LogStack();
			var isConfirmed = _dialogService.ShowDialog<ConfirmationDialogModel>(new ConfirmationDialogModel()
			{
				Title = Strings.journalDialogClearTitle,
				InformationText = Strings.journalDialogClearQuestion
			});

			// Declining the confirmation leaves the entries untouched.
			if (isConfirmed == false)
			{
				return;
			}

			Entries.Clear();
		}

		private void CopyEntryInfo()
		{
			InteropCommandService.LogStack();
			// Guards against a null selection when the method runs without going through the
			// CanExecute check.
			if (SelectedEntry != null)
			{
				Clipboard.SetText(SelectedEntry.ToClipboardText());
			}
		}
	}
}
