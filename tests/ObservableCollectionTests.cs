/*
 * Checks the read-only view and the replaceable collection. The view mirrors its list and
 * re-raises each change, and Replace raises a single event. Clear on an empty collection raises
 * nothing, and Replace(null) empties the collection. Record collects every event in order and is
 * also used by the merged-collection tests.
 */
namespace Wcct.Infrastructure.Tests {
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using Xunit;

    public class ObservableCollectionTests {
        [Fact]
        public void ReadOnlyViewFollowsItsList() {
            var list = new SpecializedObservableCollection<string> { "a" };
            ISpecializedObservableCollection<string> view = new ReadOnlySpecializedObservableCollection<string>(list);
            // Events are recorded on the view, not the list, so these are the events the view
            // raises itself.
            var raised = Record(view);

            list.Add("b");
            list.Remove("a");

            Assert.Equal(new[] { "b" }, view);
            Assert.Equal(new List<NotifyCollectionChangedAction> { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove },
                raised.ConvertAll(e => e.Action));
        }

        [Fact]
        public void ReplaceSwapsTheContentsInOneNotification() {
            var collection = new ReplaceableSpecializedObservableCollection<string>();
            var raised = Record(collection);

            collection.Add("a");
            // The count stays the same (one item for one), so this raises a Replace carrying old
            // "a" and new "b".
            collection.Replace(new[] { "b" });
            collection.Replace(new[] { "c", "d" });

            Assert.Equal(new[] { "c", "d" }, collection);
            Assert.Equal(3, raised.Count);
            Assert.Equal(NotifyCollectionChangedAction.Add, raised[0].Action);
            Assert.Equal("a", Assert.Single(raised[0].NewItems));
            Assert.Equal(NotifyCollectionChangedAction.Replace, raised[1].Action);
            Assert.Equal(new[] { "b" }, raised[1].NewItems);
            Assert.Equal(new[] { "a" }, raised[1].OldItems);
            // A different length is a Reset: a Replace keeps the count.
            Assert.Equal(NotifyCollectionChangedAction.Reset, raised[2].Action);
        }

        [Fact]
        public void ClearRaisesResetOnlyWhenThereWereItemsAndReplaceWithNullClears() {
            var collection = new ReplaceableSpecializedObservableCollection<string>();
            var raised = Record(collection);

            // There is nothing to clear, so no event is raised.
            collection.Clear();
            Assert.Empty(raised);

            collection.Add("a");
            // Replace(null) on one item raises a Reset, which is raised[1] after the Add at
            // raised[0].
            collection.Replace(null);

            Assert.Empty(collection);
            Assert.Equal(NotifyCollectionChangedAction.Reset, raised[1].Action);
            Assert.Equal(2, raised.Count);
        }

        /// <summary>
        /// The handler is never removed, so the list keeps growing for as long as the collection
        /// raises events.
        /// </summary>
        internal static List<NotifyCollectionChangedEventArgs> Record(INotifyCollectionChanged collection) {
            var raised = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (s, e) => raised.Add(e);
            return raised;
        }
    }
}
