using System;

namespace QuaneniaSoftware.SyntaxEditor {
	
	/// <summary>
	/// Represents an outlining node parse data object.
	/// </summary>
	public class OutliningNodeParseData: IOutliningNodeParseData {
		
		private bool			isIndicatorVisible = true;
		private bool			isLanguageTransition;
		private string			key;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OutliningNodeParseData"/> class.
		/// </summary>
		/// <param name="key">The parse data key.</param>
		/// <param name="isLanguageTransition">A value indicating whether this node represents a transition between different languages.</param>
		public OutliningNodeParseData(string key, bool isLanguageTransition) {
			this.key = key;
			this.isLanguageTransition = isLanguageTransition;
		}
		
        ///<summary>
        /// Determines whether the specified <see cref="OutliningNodeParseData"/> is equal to this instance.
        ///</summary>
        public override bool Equals(object obj) {

            if (obj == null) return false;
            if (! (obj is OutliningNodeParseData)) return false;

            OutliningNodeParseData other = (OutliningNodeParseData) obj;

            return (this.Key == other.Key);
        }

        ///<summary>
        /// Returns the hashcode for the current instance.
        ///</summary>
        public override int GetHashCode() => (this.Key == null) ? 0 : this.Key.GetHashCode();
        
		/// <summary>
		/// Gets or sets a value indicating whether a node indicator (usually a "..." for document folding) is visible for this node.
		/// </summary>
		/// <value><b>true</b> if a node indicator is visible for this node; otherwise, <b>false</b>.</value>
		public bool IndicatorVisible {
			get => isIndicatorVisible;
            set => isIndicatorVisible = value;
        }

		/// <summary>
		/// Gets a value indicating whether this node represents a transition between different languages.
		/// </summary>
		/// <value><b>true</b> if this node represents a transition between different languages; otherwise, <b>false</b>.</value>
		public bool IsLanguageTransition => isLanguageTransition;

        ///<summary>
        /// Gets the node's key.
        ///</summary>
        public string Key => key;

        ///<summary>
        /// Returns a <see cref="String"/> that represents this object.
        ///</summary>
        public override string ToString() => Key;
    }
}
