/*
 * Checks that Indication keeps the category and state it was given and stamps CreationTime during
 * construction. ToString joins title and content with " - ", or shows the one given when the other
 * is missing.
 */
namespace Wcct.Infrastructure.Tests {
    using System;
    using Xunit;

    public class IndicationTests {
        [Fact]
        public void HoldsWhatItWasGivenAndShowsTitleAndContent() {
            var before = DateTime.Now;
            var state = new object();
            var indication = new Indication(IndicationCategory.Warning, "Signal", "Weak", state);

            Assert.Equal(IndicationCategory.Warning, indication.Category);
            Assert.Same(state, indication.State);
            Assert.InRange(indication.CreationTime, before, DateTime.Now);
            Assert.Equal("Signal - Weak", indication.ToString());
        }

        [Fact]
        public void ToStringFallsBackToTitleOrContent() {
            Assert.Equal("Weak", new Indication(IndicationCategory.Error, "Weak").ToString());
            Assert.Equal("Signal", new Indication("Signal", null).ToString());
        }
    }
}
