namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Collections.Specialized;
	using QuaneniaSoftware.Win32;

	/// <summary>
	/// Represents a list of completion entries in IntelliPrompt.
	/// </summary>
	public class IntelliPromptMemberList : QuaneniaSoftware.ComponentModel.DisposableObject, ICollection, IMouseHookCallback, IMemberListListener {

		private IntelliPrompt intelliPrompt = null;
		private EditorView editorView;
		private CharClass allowedCharactersPreText;
		private bool hideOnParentFormDeactivate = true;
		private bool matchBasedOnItemPreText = true;
		private MouseHook mouseHook;
		private int priorToColumn;
		private int descriptionTipHeight = 10;
		private int typedWordLength = 0;
		private MemberListPopup form;
		private object tag = null;



		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberList class that takes a reference to the IntelliPrompt as a parameter.
		/// </summary>
		/// <param name="iPrompt">Specifies a reference to the main IntelliPrompt instance.</param>
		internal IntelliPromptMemberList(IntelliPrompt iPrompt) {
			// Set the reference
			this.intelliPrompt = iPrompt;
			
			// Set the initial options
			this.allowedCharactersPreText = CharClass.Word;

			// Create internal form
			this.form = new MemberListPopup(iPrompt, new MemberListAdapter(this));
			this.form.Hiding += new EventHandler(form_Hiding);
		}


		#region OnKeyTyping

		/// <summary>
		/// Handles KeyTyping events.
		/// </summary>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains event data.</param>
		void IMemberListListener.OnKeyTyping(KeyTypingEventArgs e) {
			// Check if pop-up is visible
			if (this.Visible) {
				// How handle keys
				switch (e.KeyData) {
					case Keys.Up: {
						if (this.form.GetMemberList().IsSelectingFromCode()) {
							// Reselect the current item
							this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex;
							this.form.GetMemberList().Invalidate();
							this.form.RestartDelay();
						}
						
						// Decrement the selected index
						else if (this.form.GetMemberList().SelectedIndex > 0) {
							this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex - 1;
						}

						// Cancel the event
						e.Cancel = true;
						break;
					}

					case Keys.Down: {
						if (this.form.GetMemberList().IsSelectingFromCode()) {
							// Reselect the current item
							this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex;
							this.form.GetMemberList().Invalidate();
							this.form.RestartDelay();
						}
						
						// Increment the selected index
						else if (this.form.GetMemberList().SelectedIndex < this.form.GetMemberList().Items.Count - 1) {
							this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex + 1;
						}

						// Cancel the event
						e.Cancel = true;
						break;
					}

					// Handle page down
					case Keys.Next:
						if (this.form.GetMemberList().SelectedIndex >= this.form.GetMemberList().Items.Count - this.descriptionTipHeight - 1) {
							if (this.form.GetMemberList().SelectedIndex < this.form.GetMemberList().Items.Count - 1)
								this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().Items.Count - 1;
						}
						else this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex + this.descriptionTipHeight;
						// Cancel the event
						e.Cancel = true;
						break;

					// Handle page up
					case Keys.Prior:
						if (this.form.GetMemberList().SelectedIndex < this.descriptionTipHeight) {
							if (this.form.GetMemberList().SelectedIndex > 0)
								this.form.GetMemberList().SelectedIndex = 0;
						}
						else this.form.GetMemberList().SelectedIndex = this.form.GetMemberList().SelectedIndex - this.descriptionTipHeight;
						// Cancel the event
						e.Cancel = true;
						break;

					// Handle enter key
					case Keys.Return:
						if (this.form.GetMemberList().IsSelectingFromCode()) {
							Abort();
						}
						else {
							Complete();

							// Cancel the event
							e.Cancel = true;
						}
						break;

					// Handle escape key
					case Keys.Escape:
						Abort();

						// Cancel the event
						e.Cancel = true;
						break;

					// Handle tab key
					case Keys.Tab:
						if (!e.Cancel) {
							Complete();

							// Cancel the event
							e.Cancel = true;
						}
						break;
				}
			}

			// Check for normal characters
			if (e.KeyChar == '\0') return;
			if (this.allowedCharactersPreText.Contains(e.KeyChar)) return;

			// Close the member list
			if (this.form.GetMemberList().IsSelectingFromCode()) this.Abort();
			else this.Complete();
		}


		#endregion

		#region Mouse Callback

			#region OnMouseHookEvent

			/// <summary>
			/// Called when a mouse hook event is generated.
			/// </summary>
			/// <param name="e">A <see cref="MouseHookEventArgs"/> that contains event data.</param>
			void IMouseHookCallback.OnMouseHookEvent(MouseHookEventArgs e) {
				
				switch (e.Message) {
					case 0x00A1:	// WM_NCLBUTTONDOWN
					case 0x00A4:	// WM_NCRBUTTONDOWN
					case 0x00A7:	// WM_NCMBUTTONDOWN
					case 0x0201:	// WM_LBUTTONDOWN
					case 0x0204:	// WM_RBUTTONDOWN
					case 0x0207:	// WM_MBUTTONDOWN
						break;

					default:
						return;
				}

				// Make sure the member list is visible
				if (!this.Visible) return;

				// Ignore clicks within the editor
				if (this.intelliPrompt.SyntaxEditor.RectangleToScreen(this.intelliPrompt.SyntaxEditor.ClientRectangle).Contains(e.Position)) return;

				// Ignore clicks within the member list
				if (this.form == null) return;
				if (this.form.Bounds.Contains(e.Position)) return;

				// Hide the member list
				this.Abort();
			}

			#endregion

		#endregion

		#region Editor Callbacks

		/// <summary>
		/// Called when the selected view of the editor changes.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
		void IMemberListListener.OnSelectedViewChanged(EventArgs e) {
		}

		/// <summary>
		/// Called when the selection of the editor changes.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains event data.</param>
		void IMemberListListener.OnSelectionChanged(SelectionEventArgs e) {
		}

		/// <summary>
		/// Called when a mouse button is pressed in the editor.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains event data.</param>
		/// <returns>Whether the event was handled.</returns>
		bool IMemberListListener.OnMouseDown(MouseEventArgs e) {
			return false;
		}

		/// <summary>
		/// Called when the mouse wheel is turned in the editor.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains event data.</param>
		/// <returns>Whether the event was handled.</returns>
		bool IMemberListListener.OnMouseWheel(MouseEventArgs e) {
			// Scroll the list
			if (e.Delta > 0) this.form.GetMemberList().ScrollUp();
			else this.form.GetMemberList().ScrollDown();
			return true;
		}

		/// <summary>
		/// Called when the editor loses the focus.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
		void IMemberListListener.OnLostFocus(EventArgs e) {
			if (this.Visible) this.Abort();
		}

		/// <summary>
		/// Called before the document is modified.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		void IMemberListListener.OnBeforeDocumentModified(DocumentModificationEventArgs e) {
			// Abort if the modification is outside of the typed word
			if ((e.Modification.StartOffset < this.priorToColumn) ||
				(e.Modification.StartOffset + e.Modification.DeletedText.Length > this.priorToColumn + this.typedWordLength)) {
				this.Abort();
				return;
			}

			// Update the typed word length
			this.typedWordLength += e.Modification.LengthDelta;
		}

		/// <summary>
		/// Called when the mouse hovers over a token.
		/// </summary>
		/// <param name="e">A <see cref="TokenMouseEventArgs"/> that contains event data.</param>
		/// <returns>Whether the event was handled.</returns>
		bool IMemberListListener.OnTokenMouseHover(TokenMouseEventArgs e) {
			return false;
		}

		/// <summary>
		/// Called when the parent form is deactivated.
		/// </summary>
		void IMemberListListener.OnParentFormDeactivate() {
			if (this.Visible) this.Abort();
		}

		/// <summary>
		/// Gets whether to hide the pop-up when the parent form loses activation.
		/// </summary>
		bool IMemberListListener.HideOnParentFormDeactivate {
			get {
				return this.hideOnParentFormDeactivate;
			}
		}

		#endregion

		#region Popup events

			#region form_Hiding
			private void form_Hiding(object sender, EventArgs e) {
				// Release the mouse hook
				if (this.mouseHook != null) {
					this.mouseHook.Dispose();
					this.mouseHook = null;
				}
                                
				// Remove as a key handler
				this.intelliPrompt.SyntaxEditor.DetachListener(this);
			}
			#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Gets a reference to the IntelliPrompt that owns this instance.
		/// </summary>
		internal IntelliPrompt IntelliPrompt {
			get {
				return this.intelliPrompt;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Inserts the text of the selected item into the document.
		/// </summary>
		internal void InsertSelectedItemText() {
			int editorPrior;
			IntelliPromptMemberListItem item;

			// Get item
			item = this.SelectedItem;

			// Get the clean strings
			string tempPreText;
			tempPreText = item.AutoCompletePreText.Replace(Convert.ToString('§'), string.Empty);

			// Replace the preText
			editorPrior = tempPreText.Length;
			if (item.AutoCompletePostText != null) {
				tempPreText += item.AutoCompletePostText.Replace(Convert.ToString('§'), string.Empty);
			}

			// Replace the typed text
			this.intelliPrompt.SyntaxEditor.Document.UndoableInsert(DocumentModificationType.AutoComplete, this.priorToColumn, this.typedWordLength, tempPreText);
			
			if (item.AutoCompletePostText != null) {
				// Compute the new caret location
				editorView.Selection.StartOffset = this.priorToColumn + editorPrior;
			}
		}

		/// <summary>
		/// Returns a strongly typed member list item collection containing the reflected namespaces and types.
		/// </summary>
		/// <param name="assemblies">All the assemblies to reflect on.</param>
		/// <param name="flags">The IntelliPromptNamespaceAndTypeFlags to apply for each of the assemblies.</param>
		/// <param name="namespaceNames">The namespaces to filter on, ignores any types that do not match the given namespaces. Null for no filtering.</param>
		/// <param name="mustInheritFrom">The Type that all listed types must inherit from. Null if not needed.</param>
		/// <param name="ignoreCase">Whether to ignore differences in case.</param>
		/// <returns>A strongly typed item collection containing the reflected namespaces and types.</returns>
		public static IntelliPromptMemberListItem[] GetItemReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, Type mustInheritFrom, bool ignoreCase) {
			// Setup local variables
			StringCollection visibleNamespaces = new StringCollection();
			StringCollection visibleTypeNames = new StringCollection();
			StringCollection includedNamespaces = new StringCollection();
			IntelliPromptMemberListItem[] returnedItems;
			ArrayList memberListItems = new ArrayList();

			// First check for any errors
			if (assemblies.Length != flags.Length) throw new System.ApplicationException("The number of assemblies differs from the number of flag sets.");

			// Make sure there is a namespace to filter on
			if (namespaceNames == null) namespaceNames = new StringCollection();
			if (namespaceNames.Count == 0) namespaceNames.Add(string.Empty);

			// Loop through each assembly
			for (int j = 0; j < assemblies.Length; j ++) {
				// Set local variables
				Assembly assembly = assemblies[j];
				IntelliPromptNamespaceAndTypeFlags assemblyFlags = flags[j];
				bool cleanAttributeNames = ((assemblyFlags & IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames) == IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames);
				bool showNonPublic = ((assemblyFlags & IntelliPromptNamespaceAndTypeFlags.NonPublic) == IntelliPromptNamespaceAndTypeFlags.NonPublic);
				bool showPublic = ((assemblyFlags & IntelliPromptNamespaceAndTypeFlags.Public) == IntelliPromptNamespaceAndTypeFlags.Public);

				// Build all of the types array for this assembly
				Type[] types = assembly.GetTypes();

				// Loop over all of the types
				foreach (Type type in types) {
					// Skip types without a namespace
					if ((type.Namespace == null) || (type.Namespace.Length == 0)) continue;

					// Handle namespaces
					if ((assemblyFlags & IntelliPromptNamespaceAndTypeFlags.Namespaces) == IntelliPromptNamespaceAndTypeFlags.Namespaces) {
						if ((type.IsNotPublic && showNonPublic) || (type.IsPublic && showPublic)) {
							// Look if this namespace has already been accounted for
							if (!visibleNamespaces.Contains(type.Namespace)) visibleNamespaces.Add(type.Namespace);
						}
					}

					// Check for types
					if ((assemblyFlags & IntelliPromptNamespaceAndTypeFlags.Types) != IntelliPromptNamespaceAndTypeFlags.Types) continue;

					// Make sure required inheritance is given
					if ((mustInheritFrom != null) && (!type.IsSubclassOf(mustInheritFrom))) continue;

					// Search through the namespaces
					foreach (string namespaceName in namespaceNames) {
						// Check for a matching namespace
						if (string.Compare(type.Namespace, namespaceName, ignoreCase) != 0) continue;

						// Determine the image
						int imageIndex = -1;
						if (type.IsEnum) {
							// Enumeration
							if (type.IsNotPublic && showNonPublic) imageIndex = 36;
							else if (type.IsPublic && showPublic) imageIndex = 38;
						}
						else if (type.IsInterface) {
							if (type.IsNotPublic && showNonPublic) imageIndex = 32;
							else if (type.IsPublic && showPublic) imageIndex = 34;
						}
						else if (type.IsValueType) {
							if (type.IsNotPublic && showNonPublic) imageIndex = 28;
							else if (type.IsPublic && showPublic) imageIndex = 30;
						}
						else if (type.IsSubclassOf(typeof(System.Delegate))) {
							if (type.IsNotPublic && showNonPublic) imageIndex = 40;
							else if (type.IsPublic && showPublic) imageIndex = 42;
						}
						else {
							if (type.IsNotPublic && showNonPublic) imageIndex = 24;
							else if (type.IsPublic && showPublic) imageIndex = 26;
						}

						if (imageIndex != -1) {
							if (cleanAttributeNames && type.IsSubclassOf(typeof(System.Attribute)) && (type.Name.Length > 9) && type.Name.EndsWith("Attribute")) {
								// Add with removed name
								memberListItems.Add(new IntelliPromptMemberListItem(type.Name.Substring(0, type.Name.Length - 9), imageIndex, type));
							}
							else {
								// Add with default name
								memberListItems.Add(new IntelliPromptMemberListItem(type.Name, imageIndex, type));
							}
						}
						break;
					}
				}
			}

			// Build up the included namespaces
			foreach (string visibleNamespace in visibleNamespaces) {
				string tempName = visibleNamespace;
				foreach (string temp in namespaceNames) {
					// Check for a subnamespace
					if (temp.Length > 0) {
						if (temp.Length >= tempName.Length) continue;
						if (string.Compare(tempName.Substring(0, temp.Length + 1), temp + ".", ignoreCase) != 0) continue;

						// Strip the leading stuff
						tempName = tempName.Substring(temp.Length + 1);
					}

					// Find the first available period
					int columnDot = tempName.IndexOf(".");
					if (columnDot != -1) {
						// Strip the rest
						tempName = tempName.Substring(0, columnDot);
					}

					// Check for existing
					if (!includedNamespaces.Contains(tempName)) {
						// Add to collection
						includedNamespaces.Add(tempName);
						if (temp.Length > 0) visibleTypeNames.Add(temp + "." + tempName);
						else visibleTypeNames.Add(tempName);
					}
					break;
				}
			}

			// Add the namespaces
			for (int i = 0; i < includedNamespaces.Count; i ++) {
				memberListItems.Add(new IntelliPromptMemberListItem(includedNamespaces[i], 22, visibleTypeNames[i]));
			}

			// Build the return array
			returnedItems = new IntelliPromptMemberListItem[memberListItems.Count];
			if (memberListItems.Count > 0) memberListItems.CopyTo(0, returnedItems, 0, memberListItems.Count);

			// Return the array
			return returnedItems;
		}

		/// <summary>
		/// Returns a strongly typed member list item collection containing the reflected members within a type.
		/// </summary>
		/// <param name="type">The Type to reflect on.</param>
		/// <param name="flags">The IntelliPromptTypeMemberFlags to filter with.</param>
		/// <returns>A strongly typed item collection containing the reflected members.</returns>
		public static IntelliPromptMemberListItem[] GetItemReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags) {
			// Declare variables
			StringCollection memberNames = new StringCollection();
			ArrayList memberListItems = new ArrayList();
			bool isEnum = type.IsEnum;
			bool showPublic = ((flags & IntelliPromptTypeMemberFlags.Public) == IntelliPromptTypeMemberFlags.Public);
			bool showFamily = ((flags & IntelliPromptTypeMemberFlags.Family) == IntelliPromptTypeMemberFlags.Family);
			bool showAssembly = ((flags & IntelliPromptTypeMemberFlags.Assembly) == IntelliPromptTypeMemberFlags.Assembly);
			bool showPrivate = ((flags & IntelliPromptTypeMemberFlags.Private) == IntelliPromptTypeMemberFlags.Private);

			// Determine all BindingFlags
			BindingFlags bindingFlags = BindingFlags.FlattenHierarchy;
			if (showPublic) bindingFlags |= BindingFlags.Public;
			if (showFamily || showAssembly || showPrivate) bindingFlags |= BindingFlags.NonPublic;
			if ((flags & IntelliPromptTypeMemberFlags.Instance) == IntelliPromptTypeMemberFlags.Instance) bindingFlags |= BindingFlags.Instance;
			if ((flags & IntelliPromptTypeMemberFlags.Static) == IntelliPromptTypeMemberFlags.Static) bindingFlags |= BindingFlags.Static;
			bool nonPublic = ((bindingFlags & BindingFlags.NonPublic) == BindingFlags.NonPublic);

			// Loop over each member in the type
			foreach (MemberInfo memberInfo in type.GetMembers(bindingFlags)) {
				int imageIndex = -1;
				string memberName = memberInfo.Name;

				// Don't show incompatible member names (those with an underscore)
				if (memberName.IndexOf('_') != -1) continue;

				// Determine the type of member
				switch (memberInfo.MemberType) {
					case System.Reflection.MemberTypes.Event: {
						// Skip display if necessary
						if (isEnum) continue;
						if ((flags & IntelliPromptTypeMemberFlags.Events) != IntelliPromptTypeMemberFlags.Events) continue;

						EventInfo ei = (EventInfo)memberInfo;
						MethodBase mb = ei.GetAddMethod(nonPublic);
						if (mb.IsFamily && showFamily) imageIndex = 6;
						else if ((mb.IsFamilyOrAssembly || mb.IsFamilyAndAssembly || mb.IsAssembly) && showAssembly) imageIndex = 5;
						else if (mb.IsPrivate && showPrivate) imageIndex = 4;
						else if (mb.IsPublic && showPublic) imageIndex = 7;
						break;
					}

					case System.Reflection.MemberTypes.Field: {
						FieldInfo fi = (FieldInfo)memberInfo;

						// Check for constants
						if (fi.IsLiteral || fi.IsInitOnly) {
							if ((flags & IntelliPromptTypeMemberFlags.Constants) != IntelliPromptTypeMemberFlags.Constants) continue;

							if (fi.IsFamily && showFamily) imageIndex = 2;
							else if ((fi.IsFamilyOrAssembly || fi.IsFamilyAndAssembly || fi.IsAssembly) && showAssembly) imageIndex = 1;
							else if (fi.IsPrivate && showPrivate) imageIndex = 0;
							else if (fi.IsPublic && showPublic) {
								if (isEnum) imageIndex = 49;
								else imageIndex = 3;
							}
						}
						else {
							if ((flags & IntelliPromptTypeMemberFlags.Fields) != IntelliPromptTypeMemberFlags.Fields) continue;

							if (fi.IsFamily && showFamily) imageIndex = 10;
							else if ((fi.IsFamilyOrAssembly || fi.IsFamilyAndAssembly || fi.IsAssembly) && showAssembly) imageIndex = 9;
							else if (fi.IsPrivate && showPrivate) imageIndex = 8;
							else if (fi.IsPublic && showPublic) imageIndex = 11;
						}
						break;
					}

					case System.Reflection.MemberTypes.Method: {
						// Skip display if necessary
						if (isEnum) continue;
						if ((flags & IntelliPromptTypeMemberFlags.Methods) != IntelliPromptTypeMemberFlags.Methods) continue;

						// Get the method info
						MethodBase mb = (MethodBase)memberInfo;
						if (mb.IsFamily && showFamily) imageIndex = 14;
						else if ((mb.IsFamilyOrAssembly || mb.IsFamilyAndAssembly || mb.IsAssembly) && showAssembly) imageIndex = 13;
						else if (mb.IsPrivate && showPrivate) imageIndex = 12;
						else if (mb.IsPublic && showPublic) imageIndex = 15;
						break;
					}

					case System.Reflection.MemberTypes.NestedType: {
						// Skip display if necessary
						if (isEnum) continue;
						if ((flags & IntelliPromptTypeMemberFlags.NestedTypes) != IntelliPromptTypeMemberFlags.NestedTypes) continue;

						// Determine the first image of the kind of type
						Type nestedType = (Type)memberInfo;
						int baseIndex;
						if (nestedType.IsEnum) baseIndex = 35;
						else if (nestedType.IsInterface) baseIndex = 31;
						else if (nestedType.IsValueType) baseIndex = 27;
						else if (nestedType.IsSubclassOf(typeof(System.Delegate))) baseIndex = 39;
						else baseIndex = 23;

						if (nestedType.IsNestedFamily && showFamily) imageIndex = baseIndex + 2;
						else if ((nestedType.IsNestedFamORAssem || nestedType.IsNestedFamANDAssem || nestedType.IsNestedAssembly) && showAssembly) imageIndex = baseIndex + 1;
						else if (nestedType.IsNestedPrivate && showPrivate) imageIndex = baseIndex;
						else if (nestedType.IsNestedPublic && showPublic) imageIndex = baseIndex + 3;
						break;
					}

					case System.Reflection.MemberTypes.Property: {
						// Skip display if necessary
						if (isEnum) continue;
						if ((flags & IntelliPromptTypeMemberFlags.Properties) != IntelliPromptTypeMemberFlags.Properties) continue;

						PropertyInfo pi = (PropertyInfo) memberInfo;
						MethodBase mb = pi.GetGetMethod(nonPublic);
						if (mb == null) mb = pi.GetSetMethod(nonPublic);
						if (mb.IsFamily && showFamily) imageIndex = 18;
						else if ((mb.IsFamilyOrAssembly || mb.IsFamilyAndAssembly || mb.IsAssembly) && showAssembly) imageIndex = 17;
						else if (mb.IsPrivate && showPrivate) imageIndex = 16;
						else if (mb.IsPublic && showPublic) imageIndex = 19;
						break;
					}

					default:
						continue;
				}

				// If not excluded, add the item
				if (imageIndex == -1) continue;
				if (memberNames.Contains(memberName)) continue;

				memberNames.Add(memberName);
				memberListItems.Add(new IntelliPromptMemberListItem(memberName, imageIndex, memberInfo));
			}

			// Build the return array
			IntelliPromptMemberListItem[] returnedItems = new IntelliPromptMemberListItem[memberListItems.Count];
			if (memberListItems.Count > 0) memberListItems.CopyTo(0, returnedItems, 0, memberListItems.Count);

			// Return the array
			return returnedItems;
		}

		/// <summary>
		/// Performs the work of setting the specified items to be aborted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public void Abort() {
			// Make sure there is a member list
			if (this.form == null) return;
			if (!this.form.Visible) return;
            
			// Abort the member list
			this.form.DialogResult = DialogResult.Abort;
			this.form.HidePopup();
		}
		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		/// <param name="item">The System.Object to be added to the end of the collection.</param>
		public void Add(IntelliPromptMemberListItem item) {
			// Add the item
			this.form.GetMemberList().Items.Add(item);
		}
		/// <summary>
		/// Copies the elements of an array to the end of the collection.
		/// </summary>
		/// <param name="items">The array whose elements should be added to the end of the MemberList.</param>
		public void AddRange(IntelliPromptMemberListItem[] items) {
			if (items.Length > 0) this.form.GetMemberList().Items.AddRange(items);
		}
		/// <summary>
		/// Copies the elements of an array reflection the namespaces and types specified to the end of the collection.
		/// </summary>
		/// <param name="assemblies">All the assemblies to reflect on.</param>
		/// <param name="flags">The IntelliPromptNamespaceAndTypeFlags to apply for each of the assemblies.</param>
		/// <param name="namespaceNames">The namespaces to filter on, ignores any types that do not match the given namespaces. Null for no filtering.</param>
		/// <param name="mustInheritFrom">The Type that all listed types must inherit from. Null if not needed.</param>
		/// <param name="ignoreCase">Whether to ignore differences in case.</param>
		public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, Type mustInheritFrom, bool ignoreCase) {
			// Get item array based on the given parameters
			IntelliPromptMemberListItem[] items = IntelliPromptMemberList.GetItemReflectionForAssemblyNamespacesAndTypes(assemblies, flags, namespaceNames, mustInheritFrom, ignoreCase);

			// Add the items
			this.AddRange(items);
		}
		/// <summary>
		/// Copies the elements of an array reflection the type members specified to the end of the collection.
		/// </summary>
		/// <param name="type">The Type to reflect on.</param>
		/// <param name="flags">The IntelliPromptTypeMemberFlags to filter with.</param>
		public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags) {
			// Get item array based on the given parameters
			IntelliPromptMemberListItem[] items = IntelliPromptMemberList.GetItemReflectionForTypeMembers(type, flags);

			// Add the items
			this.AddRange(items);
		}
		/// <summary>
		/// Gets or sets which characters are allowed in the prior to the caret when the member list window is visible.
		/// </summary>
		/// <value>One of the <see cref="CharClass"/> enumeration values.</value>
		public CharClass AllowedCharacters {
			get {
				return this.allowedCharactersPreText;
			}
			set {
				// Check for null reference
				if (value == null) throw new ArgumentNullException();

				// Set the value
				this.allowedCharactersPreText = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether to match items using case sensitive comparisons.
		/// </summary>
		/// <value>
		/// <b>true</b> to match items using case sensitive comparisons; otherwise, <b>false</b>.
		/// </value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to match items using case sensitive comparisons.")]
		public bool CaseSensitiveMatch {
			get {
				// Make sure form hasbeen created
				if (this.form == null) return true;

				// Return the setting
				return this.form.GetMemberList().IsCaseSensitive();
			}
			set {
				// Make sure list control has been created
				if (this.form != null) {
					// Set the value
					this.form.GetMemberList().SetCaseSensitive(value);
				}
			}
		}
		/// <summary>
		/// Removes all objects from the array.
		/// </summary>
		public void Clear() {
			// Clear the items
			this.form.GetMemberList().Items.Clear();
		}
		/// <summary>
		/// Completes the list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void Complete() {
			// Determine what to do based on selection
			if (this.form.GetMemberList().SelectedIndex == -1) {
				// Abort
				this.Abort();
			}
			else {
				// Anti-reentrancy, sometimes Complete is called twice in certain situations
				if (this.form == null) return;
				if (!this.form.Visible) return;

				// Close the member list
				this.form.DialogResult = DialogResult.OK;
				this.form.HidePopup();
			}
		}
		/// <summary>
		/// Completes the word at the specified offset when a single item matches; otherwise shows the member list.
		/// </summary>
		/// <param name="offset">The offset of the typed word.</param>
		/// <param name="length">The length of the typed word.</param>
		/// <returns><b>true</b> if the word was completed; otherwise, <b>false</b>.</returns>
		public bool CompleteWord(int offset, int length) {
			// Setup local variables
			string preText;

			// Check for existing items
			if (this.form.GetMemberList().Items.Count == 0) throw new ApplicationException("The member list does not contain any member items.");
			
			// Check for already completing
			if (this.Visible) return false;

			// Initially set default values
			this.editorView = this.intelliPrompt.SyntaxEditor.SelectedView;
			this.priorToColumn = offset;
			this.typedWordLength = length;

			// Check for certain values
			if (offset < 0) throw new System.ApplicationException("The column must be greater than or equal to zero.");
			if (length < 0) throw new System.ApplicationException("The length must be greater than or equal to zero.");

			// Check for zero length
			if (length > 0) {
				// Get the preText
				preText = editorView.SyntaxEditor.Document.GetSubstring(offset, length);
			}
			else preText = String.Empty;

			// Try to select the appropriate entry
			this.form.GetMemberList().SelectByPrefix(this.matchBasedOnItemPreText, this.descriptionTipHeight, preText);

			// Check for match
			if ((this.form.GetMemberList().SelectedIndex != -1) && (!this.form.GetMemberList().IsSelectingFromCode())) {
				// Determine whether the next item also matches the typed text
				bool ambiguous = false;
				int nextIndex = this.form.GetMemberList().SelectedIndex + 1;
				if (nextIndex < this.form.GetMemberList().Items.Count) {
					string nextText = this.form.GetMemberList().GetItemText(this.form.GetMemberList().Items[nextIndex]);
					if (preText.Length <= nextText.Length)
						ambiguous = (string.Compare(preText, nextText.Substring(0, preText.Length), true) == 0);
				}

				if (!ambiguous) {
					this.InsertSelectedItemText();
					return true;
				}
			}

			// Show the member list
			this.Show(offset, length);
			return false;
		}
		/// <summary>
		/// Determines whether an element is in the ArrayList.
		/// </summary>
		/// <param name="value">The item to search for.</param>
		/// <returns><b>true</b> if the item is found; otherwise, <b>false</b>.</returns>
		public virtual bool Contains(IntelliPromptMemberListItem value) {
			return (!(this.IndexOf(value) == -1));
		}
		/// <summary>
		/// Copies the entire array to a compatible one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from MemberList.</param>
		/// <param name="startIndex">The zero-based index in array at which copying begins.</param>
		public virtual void CopyTo(Array array, int startIndex) {
			// Perform the copy
			for (int i = 0; i < Count; i ++) array.SetValue(this.form.GetMemberList().Items[i], startIndex + i);
		}
		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <value>The number of items in the collection.</value>
		public virtual int Count {
			get {
				return this.form.GetMemberList().Items.Count;
			}
		}
		/// <summary>
		/// Gets or sets the font of the descriptions tip.
		/// </summary>
		/// <value>The font of the descriptions tip.</value>
		public Font DescriptionTipFont {
			get {
				return this.form.GetDescriptionFont();
			}
			set {
				this.form.SetDescriptionFont(value);
			}
		}

		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the object and optionally releases the managed resources. 
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Release the mouse hook
				if (this.mouseHook != null) {
					this.mouseHook.Dispose();
					this.mouseHook = null;
				}
				this.editorView = null;

				// Release the child items
				if (this.form != null) {
					this.form.Hiding -= new EventHandler(form_Hiding);
					this.form.Dispose();
					this.form = null;
				}
			}

			// Call the base method implementation
			base.Dispose (disposing);
		}

		#endregion

		/// <summary>
		/// Gets or sets the font of the member list.
		/// </summary>
		/// <value>The font of the member list.</value>
		public Font Font {
			get {
				return this.form.GetMemberList().Font;
			}
			set {
				this.form.GetMemberList().Font = value;
			}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through a collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire collection.</returns>
		public virtual IEnumerator GetEnumerator() {
			return this.form.GetMemberList().Items.GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire ArrayList.
		/// </summary>
		/// <param name="value">The System.Object to locate in the ArrayList. The value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of value within the entire ArrayList, if found; otherwise, -1.</returns>
		public virtual int IndexOf(IntelliPromptMemberListItem value) {
			// Find the index
			return this.form.GetMemberList().Items.IndexOf(value);
		}
		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="item">The item to remove from the collection.</param>
		public void Remove(IntelliPromptMemberListItem item) {
			// Remove the item
			this.form.GetMemberList().Items.Remove(item);

		}
		/// <summary>
		/// Removes the object at the specified index of the ArrayList.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public void RemoveAt(int index) {
			// Remove the item
			this.form.GetMemberList().Items.RemoveAt(index);
		}
		/// <summary>
		/// Gets the selected item.
		/// </summary>
		/// <value>The selected item.</value>
		public IntelliPromptMemberListItem SelectedItem {
			get {
				return (IntelliPromptMemberListItem)this.form.GetMemberList().SelectedItem;
			}
			set {
				this.form.GetMemberList().SelectedItem = value;
			}
		}
		/// <summary>
		/// Shows the member list at the end of the current selection.
		/// </summary>
		public void Show() {
			this.Show(this.intelliPrompt.SyntaxEditor.SelectedView.Selection.EndOffset, 0);
		}
		/// <summary>
		/// Performs the work of setting the specified items to be visible.
		/// </summary>
		/// <param name="offset">The offset to begin the list at.</param>
		/// <param name="length">The length of the previous value.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public void Show(int offset, int length) {
			Rectangle rectCaret;
			Size size;
			Point locPopup;
			string preText;

			// Make sure there are any items
			if (this.Count == 0) throw new ApplicationException("The member list does not contain any member items.");

			// Make sure not already visible
			if (this.Visible) return;

			// Determine if the control had focus
			bool focused = this.intelliPrompt.SyntaxEditor.Focused;

			// Save current settings
			this.editorView = this.intelliPrompt.SyntaxEditor.SelectedView;
			this.priorToColumn = offset;
			this.typedWordLength = length;
			
			// Check for certain values
			if (offset < 0) throw new System.ApplicationException("The column must be greater than or equal to zero.");
			if (length < 0) throw new System.ApplicationException("The length must be greater than or equal to zero.");

			// Get the caret bounds
			rectCaret = editorView.GetCharacterBounds(offset);

			// Get the width
			int width = this.form.GetMemberList().MeasureMaxItemWidth() + 8 + SystemInformation.VerticalScrollBarWidth;
			int tempHeight;

			// Get the height
			if (this.form.GetMemberList().Items.Count > this.descriptionTipHeight) tempHeight = this.form.GetMemberList().ItemHeight * this.descriptionTipHeight;
			else tempHeight = this.form.GetMemberList().ItemHeight * this.form.GetMemberList().Items.Count;

			// Store the arrived at size and bump window by 8 pixels for borders
			size = new Size(width, tempHeight + 8);

			// Check for any description
			if (this.intelliPrompt.InfoTip.Visible) {
				// Place it above the word
				locPopup = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(rectCaret.Left - 6, rectCaret.Top - size.Height));

				// Check for bounds
				if (locPopup.Y < Screen.FromPoint(locPopup).WorkingArea.Top) {
					// Place it underneath the info tip
					locPopup = new Point(locPopup.X, this.intelliPrompt.InfoTip.Bounds.Bottom + 1);
				}
			}
			else { 
				// Place it below the word
				locPopup = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(rectCaret.Left - 6, rectCaret.Bottom));
			}

			// Get the member image list
			if (this.ImageList != null) {
				// Account for the size of the image
				locPopup.X -= this.ImageList.ImageSize.Width + 3;
			}

			// Get the screen the popup is during to initially display on
			Screen screenMain = Screen.FromPoint(locPopup);

			// Check for right cut-off
			if (locPopup.X + size.Width >= screenMain.WorkingArea.Right) {
				// Try placing to the left
				locPopup.X = screenMain.WorkingArea.Right - size.Width - 1;
			}

			// Check for left cut-off
			if (locPopup.X < screenMain.WorkingArea.Left) {
				// Place at left
				locPopup.X = screenMain.WorkingArea.Left;
			}

			// Check for bottom cut-off
			if (locPopup.Y + size.Height >= screenMain.WorkingArea.Bottom) {
				// Try placing above the caret
				locPopup.Y = locPopup.Y - rectCaret.Height - size.Height - 1;
			}
					
			// Check for top cut-off
			if (locPopup.Y < screenMain.WorkingArea.Top) {
				// Place at top
				locPopup.Y = screenMain.WorkingArea.Top;
			}

			// Set the pop-up bounds
			this.form.Bounds = new Rectangle(locPopup, size);

			// Check for a zero length
			if (length > 0) {
				preText = editorView.SyntaxEditor.Document.GetSubstring(offset, length);
			}
			else preText = String.Empty;

			// Select the entry matching the typed text
			this.form.GetMemberList().SelectByPrefix(this.matchBasedOnItemPreText, this.descriptionTipHeight, preText);

			// Reset the result
			this.form.DialogResult = DialogResult.None;

			// Show the pop-up
			this.form.ShowPopup(this.intelliPrompt.SyntaxEditor, false);
			if (this.form.Size != size) this.form.Size = size;

			// Check for focus
			if (focused) {
				this.intelliPrompt.SyntaxEditor.Focus();
			}

			// Set the mouse hook
			if (this.mouseHook == null) this.mouseHook = new MouseHook(this);

			// Add as a key handler
			this.intelliPrompt.SyntaxEditor.RegisterTextChangeHandler(this);
		}
		/// <summary>
		/// Gets or sets whether the items are sorted.
		/// </summary>
		/// <value><b>true</b> if the items are sorted; otherwise, <b>false</b>.</value>
		public bool Sorted {
			get {
				return this.form.GetMemberList().Sorted;
			}
			set {
				this.form.GetMemberList().Sorted = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// <b>true</b> if access to the ArrayList is synchronized (thread-safe); otherwise, <b>false</b>.
		/// </value>
		public virtual bool IsSynchronized {
			get {
				return false;
			}
		}
		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		/// <value>
		/// An object that can be used to synchronize access to the ArrayList.
		/// </value>
		public virtual object SyncRoot {
			get {
				return null;
			}
		}
		/// <summary>
		/// Gets the list of image associated with the items in the completion list.
		/// </summary>
		/// <value>
		/// The list of image associated with the items in the completion list.
		/// </value>
		public ImageList ImageList {
			get {
				return this.form.GetMemberList().GetImages();
			}
			set {
				this.form.GetMemberList().SetImages(value);
			}
		}
		/// <summary>
		/// Gets or sets whether to hide pop-up on parent form losing activation.
		/// </summary>
		/// <value><b>true</b> to hide pop-up on parent form losing activation; otherwise, <b>false</b>.</value>
		public bool HideOnParentFormDeactivate {
			get {
				return hideOnParentFormDeactivate;
			}
			set {
				hideOnParentFormDeactivate = value;
			}
		}


		/// <summary>
		/// Gets or sets whether the member list item selection is based on the item pre-text or whether it is based on whether the item itself begins with the typed letters.
		/// </summary>
		/// <value>
		/// <b>true</b> if the member list item selection is based on the item pre-text; otherwise, <b>false</b> if the selection is based on an item's text.  The default is <b>true</b>.
		/// </value>
		public bool MatchBasedOnItemPreText {
			get {
				return this.matchBasedOnItemPreText;
			}
			set {
				this.matchBasedOnItemPreText = value;
			}
		}
		/// <summary>
		/// Gets or sets a user defined tag.
		/// </summary>
		/// <value>A user defined tag.</value>
		public object Tag {
			get {
				return this.tag;;
			}
			set {
				this.tag = value;
			}
		}
		/// <summary>
		/// Gets or sets the item at the specified index.
		/// </summary>
		public IntelliPromptMemberListItem this[int index] {
			get {
				return (IntelliPromptMemberListItem)this.form.GetMemberList().Items[index];
			}
			set {
				this.form.GetMemberList().Items[index] = value;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the member list is visible.
		/// </summary>
		/// <value>
		/// <b>true</b> if the member list is visible; otherwise, <b>false</b>.
		/// </value>
		public bool Visible {
			get {
				if (this.form != null) return this.form.Visible;
				return false;
			}
		}
		
		#endregion
	}
}
