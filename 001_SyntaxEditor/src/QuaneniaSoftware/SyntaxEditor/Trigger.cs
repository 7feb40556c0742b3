namespace QuaneniaSoftware.SyntaxEditor {
	using System;

	/// <summary>
	/// Represents a base class for all triggers.
	/// </summary>
	public abstract class Trigger : QuaneniaSoftware.ComponentModel.LogicalTreeNodeBase, QuaneniaSoftware.ComponentModel.IKeyedLogicalTreeNode {
		private bool					allowInReadOnlyMode;		// An indicator of whether the tigger is allowed in read only mode
		private string					key;						// The key of the trigger

		/// <summary>
		/// Initializes a new instance of the Trigger class.
		/// </summary>
		/// <param name="key">The key of the trigger.</param>
		/// <param name="allowInReadOnlyMode">Whether the trigger can occur in a read-only document.</param>
		protected Trigger(string key, bool allowInReadOnlyMode) : base() {
			this.key = key;
			this.allowInReadOnlyMode = allowInReadOnlyMode;
		}

		/// <summary>
		/// Gets a value indicating whether this Trigger can occur in a read-only document.
		/// </summary>
		/// <value>
		/// A value indicating whether this Trigger can occur in a read-only editor.
		/// </value>
		public bool AllowInReadOnlyMode {
			get {return this.allowInReadOnlyMode;}
		}

		/// <summary>
		/// Gets the key of the trigger.
		/// </summary>
		public string Key {
			get {
				return this.key;
			}
		}
	}

	/// <summary>
	/// Represents a character to be replaced by an auto-replace action when a user types.
	/// </summary>
	public class AutoReplaceTrigger : Trigger {
		private CharClass				characters;					// The characters for this trigger
		private	LexicalStateCollection	validLexicalStates;			// The lexical states for which this trigger is valid
		private IgnoreList				xmlLoadInfo;
		private bool					globalLookup				= true;

		/// <summary>
		/// Initializes a new instance of the AutoReplaceTrigger class.
		/// </summary>
		/// <param name="key">The key of the auto-replace character.</param>
		/// <param name="characters">The characters being checked when typed by the user.</param>
		public AutoReplaceTrigger(string key, CharClass characters) : base(key, false) {
			this.characters = characters;
			this.validLexicalStates = new LexicalStateCollection(this);
		}
		
		/// <summary>
		/// Gets the <see cref="IgnoreList"/> object used whilst loading.
		/// </summary>
		internal IgnoreList XmlLoadInfo {
			get {return this.xmlLoadInfo;}
			set {this.xmlLoadInfo = value;}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the trigger will look in other lexers for a replacement.
		/// </summary>
		/// <value>A value indicating whether the trigger will look in other lexers for a replacement.</value>
		public bool AllowGlobalLookup {
			get {return this.globalLookup;}
			set {this.globalLookup = value;}
		}

		/// <summary>
		/// Gets the array of characters that may be replaced in the given context.
		/// </summary>
		/// <value>The array of characters that may be replaced in the given context.</value>
		public CharClass Characters {
			get {return this.characters;}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString() {
			return "" + string.Format("", this.Key, this.characters) + "";
		}
		
		/// <summary>
		/// Gets the collection of <see cref="LexicalState"/> objects valid for this trigger.
		/// </summary>
		/// <value>A <see cref="LexicalStateCollection"/> instance.</value>
		public LexicalStateCollection ValidLexicalStates {
			get {return this.validLexicalStates;}
		}
	}
	
	/// <summary>
	/// Represents an action resulting from a key press.
	/// </summary>
	public class KeyPressTrigger : Trigger {
		private char					activeChar;					// The character this trigger is active for
		private	LexicalStateCollection	validLexicalStates;			// The lexical states for which this trigger is valid
		private ExcludeList				xmlLoadInfo;

		/// <summary>
		/// Initializes a new instance of the KeyPressTrigger class.
		/// </summary>
		/// <param name="key">The key of the key press trigger.</param>
		/// <param name="allowInReadOnlyMode">Whether the trigger can occur in a read-only document.</param>
		/// <param name="character">The character this trigger is active for.</param>
		public KeyPressTrigger(string key, bool allowInReadOnlyMode, char character) : base(key, allowInReadOnlyMode) {
			this.activeChar = character;
			this.validLexicalStates = new LexicalStateCollection(this);
		}
		
		/// <summary>
		/// Gets the <see cref="ExcludeList"/> object used whilst loading.
		/// </summary>
		internal ExcludeList XmlLoadInfo {
			get {return this.xmlLoadInfo;}
			set {this.xmlLoadInfo = value;}
		}

		/// <summary>
		/// Gets the character this trigger is active for.
		/// </summary>
		public char Character {
			get {return this.activeChar;}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString() {
			return "" + string.Format("", this.Key, this.activeChar) + "";
		}
		
		/// <summary>
		/// Gets the collection of <see cref="LexicalState"/> objects valid for this trigger.
		/// </summary>
		/// <value>A <see cref="LexicalStateCollection"/> instance.</value>
		public LexicalStateCollection ValidLexicalStates {
			get {return this.validLexicalStates;}
		}
	}
	
	/// <summary>
	/// Represents a collection of trigger objects.
	/// </summary>
	/// <remarks>This collection is <i>not</i> thread-safe.</remarks>
	public class TriggerCollection : QuaneniaSoftware.ComponentModel.KeyedLogicalTreeNodeCollection {

		/// <summary>
		/// Initializes a new instance of the TriggerCollection class.
		/// </summary>
		public TriggerCollection() : this(null) {
		}
		
		/// <summary>
		/// Initializes a new instance of the TriggerCollection class.
		/// </summary>
		/// <param name="owner">The <see cref="ILogicalTreeNode"/> that contains this collection.</param>
		public TriggerCollection(QuaneniaSoftware.ComponentModel.ILogicalTreeNode owner) : base(owner) {
		}
		
		/// <summary>
		/// Adds a trigger to the collection.
		/// </summary>
		/// <param name="item">The trigger to add to the collection.</param>
		/// <returns>The index of the added trigger.</returns>
		public int Add(Trigger item) {
			return base.AddCore(item);
		}

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		public void Clear() {
			base.ClearCore();
		}

		/// <summary>
		/// Removes the specified trigger from the collection.
		/// </summary>
		/// <param name="item">The trigger to remove to the collection.</param>
		public void Remove(Trigger item) {
			base.RemoveCore(item);
		}

		/// <summary>
		/// Gets the <see cref="Trigger"/> with the specified index.
		/// </summary>
		public Trigger this[int index] {
			get {return (Trigger)base.InnerList[index];}
		}

		/// <summary>
		/// Gets the <see cref="Trigger"/> with the specified key.
		/// </summary>
		public Trigger this[string key] {
			get {
				int index = this.IndexOf(key);
				return (index != -1) ? (Trigger)base.InnerList[index] : null;
			}
		}
	}
	
	/// <summary>
	/// Represents a trigger event.
	/// </summary>
	public class TriggerEventArgs : EventArgs {
		private Trigger					trigger;					// The trigger

		/// <summary>
		/// Initializes a new instance of the TriggerEventArgs class.
		/// </summary>
		/// <param name="trigger">The trigger.</param>
		public TriggerEventArgs(Trigger trigger) {
			this.trigger = trigger;
		}

		public override string ToString() {
			return "" + string.Format("", this.trigger) + "";
		}

		/// <summary>
		/// Gets the trigger.
		/// </summary>
		public Trigger Trigger {
			get {return this.trigger;}
		}
	}
}
