using System;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Represents basic outlining data for an <see cref="OutliningNode"/>.
    /// </summary>
    public class OutliningNodeParseData : IOutliningNodeParseData
    {
        private bool isLanguageTransition;
        private string key;
        private bool indicatorVisible = true;

		/// <summary>
        /// Initializes a new instance of the <see cref="OutliningNodeParseData"/> class.
		/// </summary>
		/// <param name="key">The key to associate with the node.</param>
		/// <param name="isLanguageTransition"><b>true</b> if the outlining is part of a language transition; otherwise, <b>false</b>.</param>
        public OutliningNodeParseData(string key, bool isLanguageTransition) {
            this.key = key;
            this.isLanguageTransition = isLanguageTransition;
        }

        /// <summary>
        /// Determines whether a specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> being compared with the current object.</param>
        /// <returns><b>true</b> the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is OutliningNodeParseData)) return false;

			var left = this;
			var right = (OutliningNodeParseData)obj;
			return left.Key == right.Key;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode() => (this.key != null ? this.key.GetHashCode() : 0);

        /// <summary>
        /// Gets or sets whether an indicator is shown for the outlining node.
        /// </summary>
        public bool IndicatorVisible
        {
            get => this.indicatorVisible;
            set => this.indicatorVisible = value;
        }

        /// <summary>
        /// Gets whether the node is part of a language transition.
        /// </summary>
        public bool IsLanguageTransition => this.isLanguageTransition;

        /// <summary>
        /// Gets the key associated with this node.
        /// </summary>
        public string Key => this.key;

        /// <summary>
        /// Gets a string representation of this instance.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents this instance.</returns>
        public override string ToString() => this.Key;
    }
}
