/*
 * Carries one notice for display: a category, an optional title and content, an arbitrary state
 * object, and the local time it was created. Properties are set only in constructors. Every
 * constructor stamps CreationTime with DateTime.Now, and those without a category leave it at Tip,
 * the enum's zero value.
 */
namespace Wcct.Infrastructure {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    public class Indication {
        public Indication() {
            CreationTime = DateTime.Now;
        }

        public Indication(IndicationCategory category) {
            Category = category;
            CreationTime = DateTime.Now;
        }

        public Indication(IndicationCategory category, string content) {
            Category = category;
            Content = content;
            CreationTime = DateTime.Now;
        }

        public Indication(string title, string content) {
            Title = title;
            Content = content;
            CreationTime = DateTime.Now;
        }

        public Indication(IndicationCategory category, string title, string content)
            : this(category, title, content, null) {
        }

        public Indication(IndicationCategory category, string title, string content, object state) {
            Category = category;
            Title = title;
            Content = content;
            State = state;
            CreationTime = DateTime.Now;
        }

        public IndicationCategory Category { get; private set; }

        public string Title { get; private set; }

        public string Content { get; private set; }

        public object State { get; private set; }

        public DateTime CreationTime { get; private set; }

        /// <summary>
        /// Joins whichever parts are non-empty. Title "Wi-Fi" with content "Connected" gives "Wi-Fi
        /// - Connected", and a title alone gives the title. With both empty it returns Content,
        /// which may be null.
        /// </summary>
        public override string ToString() {
            if (string.IsNullOrEmpty(Title)) {
                return Content;
            }

            if (string.IsNullOrEmpty(Content)) {
                return Title;
            }

            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Title, Content);
        }
    }
}
