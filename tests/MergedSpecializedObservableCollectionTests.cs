/*
 * Checks MergedSpecializedObservableCollection: its own items come first, then each added
 * collection in the order added, and Remove goes to whichever collection holds the item. A change
 * inside a merged collection is raised at the item's place in the combined sequence. Adding or
 * removing a non-empty collection raises one Reset, and collections that are removed or cleared
 * away stop being watched. Events are captured with ObservableCollectionTests.Record.
 */
namespace Wcct.Infrastructure.Tests {
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using Xunit;

    public class MergedSpecializedObservableCollectionTests {
        [Fact]
        public void LocalItemsThenMergedListsAreOneSequence() {
            var merged = new MergedSpecializedObservableCollection<string> { "local" };
            var first = new SpecializedObservableCollection<string> { "a", "b" };
            var second = new ReplaceableSpecializedObservableCollection<string> { "c" };
            merged.AddMergedCollection(first);
            merged.AddMergedCollection(second);

            Assert.Equal(new[] { "local", "a", "b", "c" }, merged);
            Assert.Equal(4, merged.Count);
            Assert.Contains("c", merged);
            Assert.True(merged.Remove("a"));
            Assert.Equal(new[] { "b" }, first);
            Assert.False(merged.Remove("missing"));
        }

        [Fact]
        public void ChangesInAMergedListAreRaisedAtTheCombinedIndex() {
            // The combined layout is l1 to l3 at 0 to 2, a to d at 3 to 6, x and y at 7 to 8, and
            // p at 9.
            var merged = new MergedSpecializedObservableCollection<string> { "l1", "l2", "l3" };
            merged.AddMergedCollection(new SpecializedObservableCollection<string> { "a", "b", "c", "d" });
            var second = new SpecializedObservableCollection<string> { "x", "y" };
            merged.AddMergedCollection(second);
            var third = new ReplaceableSpecializedObservableCollection<string> { "p" };
            merged.AddMergedCollection(third);
            // Recording starts after the merges, so the Resets they raised are not counted.
            var raised = ObservableCollectionTests.Record(merged);

            // z goes to local index 2, plus offset 7, which gives 9; third now begins at 10.
            second.Add("z");
            // Removing x at local index 0 gives 7; y and z now sit at 7 to 8, and third begins at
            // 9.
            second.RemoveAt(0);
            // Moves y from local index 0 to 1, so the old index is 7 and the new one is 8.
            second.Move(0, 1);
            // Replaces z, which is now at local index 0, so combined index 7.
            second[0] = "r";
            // third starts at 3 + 4 + 2 = 9, so q at local index 1 is 10.
            third.Add("q");
            // p is at local index 0 of third, which is combined index 9.
            third.Remove("p");

            Assert.Equal(NotifyCollectionChangedAction.Add, raised[0].Action);
            Assert.Equal(9, raised[0].NewStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Remove, raised[1].Action);
            Assert.Equal(7, raised[1].OldStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Move, raised[2].Action);
            Assert.Equal(8, raised[2].NewStartingIndex);
            Assert.Equal(7, raised[2].OldStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Replace, raised[3].Action);
            Assert.Equal(7, raised[3].NewStartingIndex);
            Assert.Equal(new[] { "r" }, raised[3].NewItems);
            Assert.Equal(10, raised[4].NewStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Remove, raised[5].Action);
            Assert.Equal(9, raised[5].OldStartingIndex);
            Assert.Equal(6, raised.Count);
        }

        [Fact]
        public void AddingOrRemovingAListResetsOnlyWhenItHasItems() {
            var merged = new MergedSpecializedObservableCollection<string>();
            var empty = new SpecializedObservableCollection<string>();
            var full = new SpecializedObservableCollection<string> { "a" };
            var raised = ObservableCollectionTests.Record(merged);

            // Adding or removing the empty list raises nothing. The list with an item raises a
            // Reset when added and again when removed, and removing it a second time returns false
            // with no event.
            merged.AddMergedCollection(empty);
            merged.AddMergedCollection(full);
            Assert.True(merged.RemoveMergedCollection(empty));
            Assert.True(merged.RemoveMergedCollection(full));
            Assert.False(merged.RemoveMergedCollection(full));

            Assert.Equal(new List<NotifyCollectionChangedAction> { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset },
                raised.ConvertAll(e => e.Action));
        }

        [Fact]
        public void RemovedOrClearedListsStopReporting() {
            var merged = new MergedSpecializedObservableCollection<string>();
            var removed = new SpecializedObservableCollection<string>();
            var cleared = new SpecializedObservableCollection<string>();
            merged.AddMergedCollection(removed);
            merged.AddMergedCollection(cleared);
            merged.RemoveMergedCollection(removed);
            merged.Clear();
            // Recording starts only after the removal and the Clear, so only the later adds could
            // show up.
            var raised = ObservableCollectionTests.Record(merged);

            removed.Add("a");
            cleared.Add("b");

            Assert.Empty(raised);
            // Clear also dropped the merged list, so its new item does not appear.
            Assert.Empty(merged);
        }
    }
}
