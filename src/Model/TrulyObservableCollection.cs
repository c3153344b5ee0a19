/*
 * Re-raises property changes of its items as Replace notifications, so a binding refreshes when an
 * item changes even though membership did not.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QuizBowlMatch.Model {
    public sealed class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged {
        /// <summary>
        /// Keeps item subscriptions in step with membership by hooking added items and unhooking
        /// removed ones.
        /// </summary>
        private void FullObservableCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(e.NewItems != null) {
                foreach(Object item in e.NewItems) {
                    ((INotifyPropertyChanged)item).PropertyChanged += ItemPropertyChanged;
                }
            }

            if(e.OldItems != null) {
                foreach(Object item in e.OldItems) {
                    ((INotifyPropertyChanged)item).PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        public TrulyObservableCollection() : base() {
            CollectionChanged += FullObservableCollectionCollectionChanged;
        }

        /// <summary>
        /// Chains to the default constructor first so the handler is attached before Add runs for
        /// each item.
        /// </summary>
        public TrulyObservableCollection(IEnumerable<T> pItems) : this() {
            foreach(var item in pItems) {
                this.Add(item);
            }
        }

        /// <summary>
        /// Clear raises a Reset event that carries no OldItems, so items are unhooked here before
        /// removal.
        /// </summary>
        protected override void ClearItems() {
            foreach(T item in this) {
                item.PropertyChanged -= ItemPropertyChanged;
            }

            base.ClearItems();
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Reports the item as replaced by itself at its own index.
            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender, this.IndexOf((T)sender));
            OnCollectionChanged(args);
        }
    }
}
