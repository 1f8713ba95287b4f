/*
 * Observable collection of editable models that subscribes to each item's PropertyChanged while it
 * holds the item and unsubscribes when the item leaves. A change to one of the tracked property
 * names calls the optional callback and raises IsDirty, which is true while any item has unsaved
 * changes. AcceptChanges and RejectChanges apply to every item and then raise IsDirty once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace UssManagement.Helpers
{
    /// <summary>
    /// Collection that reports the changes of the tracked properties of its items
    /// </summary>
    public class ItemObservableCollection<T> : ObservableCollection<T> where T : EditableObject<T>
    {
        private readonly List<string> _trackedPropertyNames;
        private readonly Action _onItemChanged;

        public ItemObservableCollection(List<string> trackedPropertyNames, Action onItemChanged)
        {
            _trackedPropertyNames = trackedPropertyNames;
            _onItemChanged = onItemChanged;
        }

        /// <summary>
        /// Makes the inherited protected PropertyChanged event public, so code holding the
        /// collection can listen for IsDirty.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        public bool IsDirty
        {
            get { return Items.Any(item => item.IsDirty); }
        }

        public void AcceptChanges()
        {
            foreach (var item in Items)
            {
                item.AcceptChanges();
            }

            OnPropertyChanged(new PropertyChangedEventArgs("IsDirty"));
        }

        public void RejectChanges()
        {
            foreach (var item in Items)
            {
                item.RejectChanges();
            }

            OnPropertyChanged(new PropertyChangedEventArgs("IsDirty"));
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Unsubscribes before removal so a removed item no longer marks the collection dirty.
            this[index].PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].PropertyChanged -= ItemPropertyChanged;
            base.SetItem(index, item);
            item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void ClearItems()
        {
            // Unhooks each item first, since the base ClearItems does not go through RemoveItem.
            foreach (var item in Items)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }

            base.ClearItems();
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names not in the tracked list are ignored and raise nothing.
            if (_trackedPropertyNames.Contains(e.PropertyName))
            {
                _onItemChanged?.Invoke();
                OnPropertyChanged(new PropertyChangedEventArgs("IsDirty"));
            }
        }
    }
}
