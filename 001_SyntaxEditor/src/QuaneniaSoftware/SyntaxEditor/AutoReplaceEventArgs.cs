using System;

namespace QuaneniaSoftware.SyntaxEditor {
	
	/// <summary>
	/// Contains event data for auto-replace events.
	/// </summary>
	public class AutoReplaceEventArgs : EventArgs {

		private AutoReplaceEntry	autoReplaceEntry;
		private int					length;
		private int					offset;

		
		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEventArgs"/> class.
		/// </summary>
		/// <param name="autoReplaceEntry">The <see cref="AutoReplaceEntry"/> that activated the event.</param>
		/// <param name="offset">The offset to begin the replacement text.</param>
		/// <param name="length">The length to replace with the auto-replace entry's replace value.</param>
		public AutoReplaceEventArgs(AutoReplaceEntry autoReplaceEntry, int offset, int length) : base() {
			this.autoReplaceEntry = autoReplaceEntry;
			this.offset           = offset;
			this.length           = length;
		}
		
		/// <summary>
		/// Gets the <see cref="AutoReplaceEntry"/> that activated the event.
		/// </summary>
		/// <value>The <see cref="AutoReplaceEntry"/> that activated the event.</value>
		public AutoReplaceEntry AutoReplaceEntry {
			get { return this.autoReplaceEntry; }
		}
		
		/// <summary>
		/// Gets the length to replace with the auto-replace entry's replace value.
		/// </summary>
		/// <value>The length to replace with the auto-replace entry's replace value.</value>
		/// <returns>An <see cref="Int32"/> representing the length to replace with the auto-replace entry's replace value.</returns>
		public int Length {
			get { return this.length; }
		}
		
		/// <summary>
		/// Gets the offset to begin the replacement text.
		/// </summary>
		/// <value>The offset to begin the replacement text.</value>
		/// <returns>An <see cref="Int32"/> representing the offset to begin the replacement text.</returns>
		public int Offset {
			get { return this.offset; }
		}
		
		/// <summary>
		/// Returns a string that represents the current event.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current event.</returns>
		public override string ToString() {
			return Strings.Format(QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.ExtendedLanguageID, Strings.CreateClassInstance(this.GetType())
				, this.autoReplaceEntry
			);
		}

	}

}
