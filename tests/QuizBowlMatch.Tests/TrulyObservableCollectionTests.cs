/*
 * Checks that TrulyObservableCollection turns a held item's PropertyChanged into a single Replace
 * event at that item's index, and that items it no longer holds after Clear raise nothing through
 * it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using QuizBowlMatch.Model;
using Xunit;

namespace QuizBowlMatch.Tests
{
    public class TrulyObservableCollectionTests
    {
        class Item : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Change()
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));
            }
        }

        [Fact]
        public void AnItemChangeIsOneReplaceWhileTheItemIsHeld()
        {
            Item first = new Item();
            Item added = new Item();
            TrulyObservableCollection<Item> items = new TrulyObservableCollection<Item>(new List<Item> { first });
            items.Add(added);
            List<NotifyCollectionChangedEventArgs> events = new List<NotifyCollectionChangedEventArgs>();
            // Subscribing after Add keeps the Add's own event out of the list.
            items.CollectionChanged += (s, e) => events.Add(e);

            added.Change();
            Assert.Single(events);
            Assert.Equal(NotifyCollectionChangedAction.Replace, events[0].Action);
            Assert.Equal(1, events[0].NewStartingIndex);

            items.Clear();
            // Clear raises its own event, which is discarded, so only what the items raise
            // afterwards is counted.
            events.Clear();
            first.Change();
            added.Change();
            Assert.Empty(events);
        }
    }
}
