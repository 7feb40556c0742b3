using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Security.Cryptography;
using System.Xml;

#pragma warning disable 1591

namespace QuaneniaSoftware.SyntaxEditor {

	#region SyntaxLanguage

	/// <summary>
    /// Represents a syntax language.
	/// </summary>
	[TypeConverter(typeof(SyntaxLanguageTypeConverter))]
	public class SyntaxLanguage : LogicalTreeNodeBase, IKeyedLogicalTreeNode {

		private AutoReplaceEntryCollection		autoReplace;		
		private Color							backColor = Color.Empty;
		private SyntaxLanguageCollection		childLanguages;
		private LexicalState					defaultLexicalState;
		private CharClass						defaultWordContainsAdditionalCharacters;
		private CharClass						defaultWordStandaloneCharacters;
		private string							exampleText;
		private HighlightingStyleCollection		highlightingStyles;
		private bool							isUpdating = true;
		private string							key;
		private LexicalMacroCollection			lexicalMacros;
		private Type							lexicalStateIDType;
		private LexicalStateCollection			lexicalStates;
		private bool							mustBeSecure = true;
		private SyntaxLanguagePropertyCollection	properties;
		private SemanticParser					semanticParser;
		private object							tag;
		private Type							tokenIDType;
		private TriggerCollection				triggers;
		private CharClass						wordContainsAdditionalCharacters;
		private CharClass						wordStandaloneCharacters;
		private SyntaxLanguageLoadInfo			xmlLoadInfo = null;

		/// <summary>Occurs when the language is changed.</summary>
		internal event SyntaxLanguageEventHandler Changed; 
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguage "/> class.
		/// </summary>
		public SyntaxLanguage(string key, bool secure) {
			this.key = key;
			this.mustBeSecure = secure;
			
			this.autoReplace = new AutoReplaceEntryCollection();
			this.childLanguages = new SyntaxLanguageCollection(this);
			this.highlightingStyles = new HighlightingStyleCollection(this);
			this.lexicalMacros = new LexicalMacroCollection(this);
			this.lexicalStates = new LexicalStateCollection(this, true);
			this.properties = new SyntaxLanguagePropertyCollection(this);
			this.triggers = new TriggerCollection(this);

			// Add a default lexical state
			this.lexicalStates.Add(new LexicalState(null));
			this.defaultLexicalState = this.lexicalStates[0];
			
			this.defaultWordContainsAdditionalCharacters = new CharClass('_');
			this.defaultWordStandaloneCharacters = new CharClass();

			this.defaultWordStandaloneCharacters.Add('.');
			this.defaultWordStandaloneCharacters.Add(',');
			this.defaultWordStandaloneCharacters.Add('(');
			this.defaultWordStandaloneCharacters.Add(')');
			this.defaultWordStandaloneCharacters.Add('<');
			this.defaultWordStandaloneCharacters.Add('>');
			this.defaultWordStandaloneCharacters.Add('[');
			this.defaultWordStandaloneCharacters.Add(']');
			this.defaultWordStandaloneCharacters.Add('{');
			this.defaultWordStandaloneCharacters.Add('}');
			this.defaultWordStandaloneCharacters.Add('?');
			this.defaultWordStandaloneCharacters.Add('!');
			this.defaultWordStandaloneCharacters.Add('\\');
			this.defaultWordStandaloneCharacters.Add('/');
			this.defaultWordStandaloneCharacters.Add(':');
			this.defaultWordStandaloneCharacters.Add(';');
			this.defaultWordStandaloneCharacters.Add('\'');
			this.defaultWordStandaloneCharacters.Add('"');

			ResetWordContainsAdditionalCharacters();
			ResetWordStandaloneCharacters();
			ResetSemanticParser();
		}
		
		/// <summary>
		/// Recursively adds child languages to the specified collection.
		/// </summary>
		/// <param name="collection">The collection to which to add child languages.</param>
		/// <param name="searchLexicalScopes">Determines whether to search child languages recursively as well.</param>
		private void AddChildLanguagesToCollection(SyntaxLanguageCollection collection, bool searchLexicalScopes) {
			foreach (LexicalState lexicalState in this.LexicalStates) {
				// Add the language of the lexical state transition
				if ((lexicalState.LexicalStateTransitionLexicalState != null) && (lexicalState.LexicalStateTransitionLexicalState.Language != this)) {
					if (!collection.Contains(lexicalState.LexicalStateTransitionLexicalState.Language)) {
						collection.AddLanguage(lexicalState.LexicalStateTransitionLexicalState.Language);
						if (searchLexicalScopes) lexicalState.LexicalStateTransitionLexicalState.Language.AddChildLanguagesToCollection(collection, searchLexicalScopes);
					}
				}

				// Search in lexical scope state transitions
				foreach (LexicalScope lexicalScope in lexicalState.LexicalScopes) {
					if ((lexicalScope.LexicalStateTransition != null) && (lexicalScope.LexicalStateTransition.ChildLexicalState.Language != this)) {
						if (!collection.Contains(lexicalScope.LexicalStateTransition.ChildLexicalState.Language)) {
							collection.AddLanguage(lexicalScope.LexicalStateTransition.ChildLexicalState.Language);
							if (searchLexicalScopes) lexicalScope.LexicalStateTransition.ChildLexicalState.Language.AddChildLanguagesToCollection(collection, searchLexicalScopes);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets whether the language is in a non-stop batch updating mode.  Typically, this property is only set by Language Manager components to allow updates of elements in this language to not raise repaint or data repopulation events until the updating is complete; however, developers may occasionally need to set this property directly in specialized circumstances.
		/// </summary>
		private bool IsUpdatingInternal {
			get { return this.isUpdating; }
			set {
				// If the value passed is the same as the current value, there's nothing to do
				if (this.isUpdating == value) return;

				if (!value) {
					foreach (LexicalState lexicalState in this.LexicalStates) {
						foreach (LexicalPatternGroup lexicalPatternGroup in lexicalState.LexicalPatternGroups) lexicalPatternGroup.OnChanged(true, true, true, null);
					}

					// Rebuild the child language references and validate the language
					this.ChildLanguages.ClearLanguages();
					this.AddChildLanguagesToCollection(this.childLanguages, false);
					this.ValidateLanguage();
					this.OnChanged(new SyntaxLanguageEventArgs(this));
				}

				this.isUpdating = value;
			}
		}

		/// <summary>
		/// Returns a SyntaxLanguage instance loaded from the specified stream.
		/// </summary>
		/// <param name="stream">The stream used to load the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		internal static SyntaxLanguage ReadFromStream(Stream stream, int encryptionKey) {
			string xmlPath = null;

			if (stream is FileStream) {
				// Get the file path of the language definition
				FileStream fileStream = (FileStream)stream;
				xmlPath = fileStream.Name;
			}

			MemoryStream decryptedStream = new MemoryStream();
			string xmlString = new StreamReader(stream).ReadToEnd();
			if (encryptionKey != 0) {
				CryptoHelper secureHelper = new CryptoHelper();
				xmlString = secureHelper.DecryptString(xmlString, encryptionKey);
			}
			
			StreamWriter newStreamWriter = new StreamWriter(decryptedStream);
			newStreamWriter.Write(xmlString);
			newStreamWriter.Flush();
			decryptedStream.Position = 0;
			XmlTextReader xmlTextReader = new XmlTextReader(decryptedStream);
			xmlTextReader.XmlResolver = null;

			CommandTypeResolver serializer = new CommandTypeResolver();
			return serializer.LoadLanguages(xmlTextReader, xmlPath)[0];
		}

		/// <summary>
		/// Resets a lexical pattern group's HighlightingStyle, StartBracket and EndBracket properties after being loaded from XML.
		/// </summary>
		/// <param name="lexicalPatternGroup">The lexical pattern group to update.</param>
		/// <remarks>This must be done AFTER the all languages and lexical pattern groups are completely loaded.</remarks>
		private void ResetLexicalPatternGroup(LexicalPatternGroup lexicalPatternGroup) {
			if (lexicalPatternGroup != null) {
				PatternGroupLoadInfo info = lexicalPatternGroup.XmlLoadInfo;
				
				// Ensure that the highlight style (if any) is valid
				if (info.HighlightingStyleKey == null) lexicalPatternGroup.HighlightingStyle = lexicalPatternGroup.LexicalState.DefaultHighlightingStyle;
				else if (this.HighlightingStyles.Contains(info.HighlightingStyleKey)) lexicalPatternGroup.HighlightingStyle = this.HighlightingStyles[info.HighlightingStyleKey];
				else throw new InvalidLanguageDefinitionException(String.Format("The '{0}' HighlightingStyle key does not exist in the '{1}' pattern of the '{2}' language!", info.HighlightingStyleKey, lexicalPatternGroup.TokenKey, this.Key));
				
				// Ensure that the start and end brackets are valid
				if ((info.StartBracketKey != null) && (info.EndBracketKey != null)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' pattern in the '{1}' language cannot have both a StartBracket and an EndBracket defined!", lexicalPatternGroup.TokenKey, this.Key));
				if ((info.StartBracketKey != null) && (lexicalPatternGroup.LexicalState.LexicalPatternGroups.Contains(info.StartBracketKey))) {
					lexicalPatternGroup.StartBracket = lexicalPatternGroup.LexicalState.LexicalPatternGroups[info.StartBracketKey];
				}
				if ((info.EndBracketKey != null) && (lexicalPatternGroup.LexicalState.LexicalPatternGroups.Contains(info.EndBracketKey))) {
					lexicalPatternGroup.EndBracket = lexicalPatternGroup.LexicalState.LexicalPatternGroups[info.EndBracketKey];
				}
				
				// Clear the XmlLoadInfo
				lexicalPatternGroup.XmlLoadInfo = null;
			}
		}

		/// <summary>
		/// Resolves the references of the lexical states, lexical scopes, lexical pattern groups and triggers after being loaded from XML.
		/// </summary>
		/// <param name="languages">The collection of loaded languages in which to look up referenced languages.</param>
		internal void ResolveXmlReferences(SyntaxLanguageCollection languages) {
			foreach (LexicalState state in this.LexicalStates) {
				LexicalStateLoadInfo loadInfo = state.XmlLoadInfo;
				
				if (loadInfo.ChildLanguage != null) {
					// Resolve the language of the state transition, either by key or from a file
					SyntaxLanguage language = null;
					if ((loadInfo.ChildLanguage.StartsWith("[")) && (loadInfo.ChildLanguage.EndsWith("]"))) {
						string languageKey = loadInfo.ChildLanguage.Substring(1, loadInfo.ChildLanguage.Length - 2);
						if (languages.Contains(languageKey)) language = languages[languageKey];
						else throw new InvalidLanguageDefinitionException(String.Format("The '{0}' language key does not exist!", languageKey));
					}
					else {
						string path = Path.Combine(this.xmlLoadInfo.FilePath, loadInfo.ChildLanguage);
						if (File.Exists(path)) {
							XmlTextReader xmlTextReader = new XmlTextReader(path);
							xmlTextReader.XmlResolver = null;
							try {
								CommandTypeResolver serializer = new CommandTypeResolver();
								language = serializer.LoadLanguages(xmlTextReader, path)[0];
							}
							finally {
								xmlTextReader.Close();
							}
							if (!languages.Contains(language.Key)) languages.AddLanguage(language);
							else language = languages[language.Key];
						}
						else throw new InvalidLanguageDefinitionException(String.Format("The language definition file '{0}' does not exist!", path));
					}

					language.BackColor = loadInfo.BackColor;

					// Verify that the state exists and resolve into a reference
					if (!language.LexicalStates.Contains("ROOT")) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state does not exist in the '{1}' language referenced by the '{2}' language!", "ROOT", language.Key, this.Key));
					
					// Assign the state transition
					if ((language != this) && (!this.childLanguages.Contains(language))) this.childLanguages.AddLanguage(language);
					state.LexicalStateTransitionLexicalState = language.LexicalStates["ROOT"];
				}

				// Verify that the default highlighting style exists
				if (!this.HighlightingStyles.Contains(loadInfo.DefaultHighlightingStyleKey)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' HighlightingStyle key specified in the lexical state '{1}' does not exist in the '{2}' language!", loadInfo.DefaultHighlightingStyleKey, state.Key, this.Key));
				state.DefaultHighlightingStyle = this.HighlightingStyles[loadInfo.DefaultHighlightingStyleKey];
				
				foreach (string childStateKey in loadInfo.ChildLexicalStateKeys) {
					// Verify that the state exists and add a reference to the collection
					if (this.LexicalStates.Contains(childStateKey)) state.ChildLexicalStates.Add(this.LexicalStates[childStateKey]);
					else throw new InvalidLanguageDefinitionException(String.Format("The child lexical state key '{0}' specified in the lexical state '{1}' does not exist in the '{2}' language!", childStateKey, state.Key, this.Key));
				}

				foreach (LexicalScope lexicalScope in state.LexicalScopes) {
					LexicalScopeLoadInfo scopeInfo = lexicalScope.XmlLoadInfo;

					if (scopeInfo.LexicalStateKey != null) {
						// Resolve the language of the scope transition, either by key or from a file
						SyntaxLanguage language = this;
						if (scopeInfo.ChildLanguage != null) {
							if ((scopeInfo.ChildLanguage.StartsWith("[")) && (scopeInfo.ChildLanguage.EndsWith("]"))) {
								string languageKey = scopeInfo.ChildLanguage.Substring(1, scopeInfo.ChildLanguage.Length - 2);
								if (languages.Contains(languageKey)) language = languages[languageKey];
								else throw new InvalidLanguageDefinitionException(String.Format("The '{0}' language key does not exist!", languageKey));
							}
							else {
								string path = Path.Combine(this.xmlLoadInfo.FilePath, scopeInfo.ChildLanguage);
								if (File.Exists(path)) {
									XmlTextReader xmlTextReader = new XmlTextReader(path);
									xmlTextReader.XmlResolver = null;
									try {
										CommandTypeResolver serializer = new CommandTypeResolver();
										language = serializer.LoadLanguages(xmlTextReader, path)[0];
									}
									finally {
										xmlTextReader.Close();
									}
									if (!languages.Contains(language.Key)) languages.AddLanguage(language);
									else language = languages[language.Key];
								}
								else throw new InvalidLanguageDefinitionException(String.Format("The language definition file '{0}' does not exist!", path));
							}
						}

						language.BackColor = scopeInfo.BackColor;
						if (!language.LexicalStates.Contains(scopeInfo.LexicalStateKey)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state does not exist in the '{1}' language referenced by the '{2}' language!", scopeInfo.LexicalStateKey, language.Key, this.Key));

						// Assign the scope transition
						if ((language != this) && (!this.childLanguages.Contains(language))) this.childLanguages.AddLanguage(language);
						LexicalState childLexicalState = language.LexicalStates[scopeInfo.LexicalStateKey];
						lexicalScope.LexicalStateTransition = new LexicalScopeLexicalStateTransition(childLexicalState, scopeInfo.TransitionPatternGroup);
						this.ResetLexicalPatternGroup(lexicalScope.LexicalStateTransition.ChildLexicalScope.EndLexicalPatternGroup);
					}

					this.ResetLexicalPatternGroup(lexicalScope.StartLexicalPatternGroup);
					this.ResetLexicalPatternGroup(lexicalScope.EndLexicalPatternGroup);

					if (!scopeInfo.OnPush) {
						// Link the start and end pattern groups as brackets
						if ((lexicalScope.StartLexicalPatternGroup == null) || (lexicalScope.EndLexicalPatternGroup == null)) throw new InvalidLanguageDefinitionException(String.Format("A bracket lexical scope in the lexical state '{0}' of the '{1}' language requires a start and an end pattern!", state.Key, this.Key));
						lexicalScope.StartLexicalPatternGroup.EndBracket = lexicalScope.EndLexicalPatternGroup;
						lexicalScope.EndLexicalPatternGroup.StartBracket = lexicalScope.StartLexicalPatternGroup;
					}

					lexicalScope.XmlLoadInfo = null;
				}

				foreach (LexicalPatternGroup lexicalPatternGroup in state.LexicalPatternGroups) this.ResetLexicalPatternGroup(lexicalPatternGroup);
				
				// Clear the XmlLoadInfo
				state.XmlLoadInfo = null;
			}

			// KeyPressTrigger/AutoReplaceTrigger ValidLexicalStates
			foreach (Trigger trigger in this.Triggers) {
				if (trigger is AutoReplaceTrigger) {
					AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
					foreach (string lexicalStateKey in autoReplaceTrigger.XmlLoadInfo.Items) {
						if (this.LexicalStates.Contains(lexicalStateKey)) autoReplaceTrigger.ValidLexicalStates.Add(this.LexicalStates[lexicalStateKey]);
						else throw new InvalidLanguageDefinitionException(String.Format("The ValidLexicalState key '{0}' in the '{1}' AutoReplaceTrigger instance does not exist in the '{2}' language!", lexicalStateKey, trigger.Key, this.Key));
					}
					autoReplaceTrigger.XmlLoadInfo = null;
				}
				if (trigger is KeyPressTrigger) {
					KeyPressTrigger keyPressTrigger = (KeyPressTrigger)trigger;
					foreach (string lexicalStateKey in keyPressTrigger.XmlLoadInfo.Items) {
						if (this.LexicalStates.Contains(lexicalStateKey)) keyPressTrigger.ValidLexicalStates.Add(this.LexicalStates[lexicalStateKey]);
						else throw new InvalidLanguageDefinitionException(String.Format("The ValidLexicalState key '{0}' in the '{1}' KeyPressTrigger instance does not exist in the '{2}' language!", lexicalStateKey, trigger.Key, this.Key));
					}
					keyPressTrigger.XmlLoadInfo = null;
				}
			}

			this.xmlLoadInfo = null;
			this.IsUpdating = false;
		}

		/// <summary>
		/// Serializes the language to the specified stream.
		/// </summary>
		/// <param name="stream">The Stream in which to write the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		private void Serialize(Stream stream, int encryptionKey) {
			if (encryptionKey < 0) throw new ApplicationException("[Quanenia Software LLC] Error in SyntaxLanguage.Serialize() - not allowed to assign encryption key!");
			if ((this.mustBeSecure) && (encryptionKey == 0)) throw new ApplicationException("[Quanenia Software LLC] Error in SyntaxLanguage.Serialize() - must be secure!");
			
			MemoryStream encryptedStream = new MemoryStream();
			XmlTextWriter xmlWriter = new XmlTextWriter(encryptedStream, null);

			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.Indentation = 1;
			xmlWriter.IndentChar = '\t';

			// Write XML
			CommandTypeResolver serializer = new CommandTypeResolver();
			serializer.WriteLanguageDefinition(this, xmlWriter);
			xmlWriter.Flush();

			encryptedStream.Position = 0;
							
			String xmlString = new StreamReader(encryptedStream).ReadToEnd();
			if (encryptionKey != 0) {
				CryptoHelper secureHelper = new CryptoHelper();
				xmlString = secureHelper.EncryptString(xmlString, encryptionKey);
			}

			StreamWriter newStreamWriter = new StreamWriter(stream);
			newStreamWriter.Write(xmlString);
			newStreamWriter.Flush();
		}

		/// <summary>
		/// Validates the language after it has been built.
		/// </summary>
		private void ValidateLanguage() {
			if (!this.HighlightingStyles.Contains("Default")) throw new InvalidLanguageDefinitionException(String.Format("The default HighlightingStyle does not exist in the '{0}' language!", this.Key));
			if (this.defaultLexicalState == null) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' language does not have a DefaultLexicalState!", this.Key));
			if ((!this.LexicalStates.Contains(this.defaultLexicalState)) || (this.defaultLexicalState.Language != this)) throw new InvalidLanguageDefinitionException(String.Format("The DefaultLexicalState of the '{0}' language does not belong to the language!", this.Key));

			foreach (LexicalState lexicalState in this.LexicalStates) {
				if (lexicalState.Language != this) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state does not belong to the '{1}' language!", lexicalState.Key, this.Key));
				if (lexicalState.DefaultHighlightingStyle == null) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state in the '{1}' language has no DefaultHighlightingStyle!", lexicalState.Key, this.Key));
				if (!this.HighlightingStyles.Contains(lexicalState.DefaultHighlightingStyle)) throw new InvalidLanguageDefinitionException(String.Format("The DefaultHighlightingStyle of the '{0}' lexical state does not exist in the '{1}' language!", lexicalState.Key, this.Key));
				if (lexicalState.DefaultTokenKey == null) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state in the '{1}' language has no DefaultTokenKey!", lexicalState.Key, this.Key));

				// A lexical state with a state transition may not define patterns or child states
				if (lexicalState.LexicalStateTransitionLexicalState != null) {
					if (lexicalState.LexicalPatternGroups.Count > 0) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state in the '{1}' language has a state transition and cannot contain lexical pattern groups!", lexicalState.Key, this.Key));
					if (lexicalState.ChildLexicalStates.Count > 0) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' lexical state in the '{1}' language has a state transition and cannot contain child lexical states!", lexicalState.Key, this.Key));
				}

				foreach (LexicalScope lexicalScope in lexicalState.LexicalScopes) {
					this.ValidateLexicalPatternGroup(lexicalScope.StartLexicalPatternGroup);
					this.ValidateLexicalPatternGroup(lexicalScope.EndLexicalPatternGroup);
					if (lexicalScope.LexicalStateTransition != null) this.ValidateLexicalPatternGroup(lexicalScope.LexicalStateTransition.ChildLexicalScope.EndLexicalPatternGroup);
				}

				foreach (LexicalPatternGroup lexicalPatternGroup in lexicalState.LexicalPatternGroups) this.ValidateLexicalPatternGroup(lexicalPatternGroup);

				foreach (LexicalState childLexicalState in lexicalState.ChildLexicalStates) {
					if ((!this.LexicalStates.Contains(childLexicalState)) || (childLexicalState.Language != this)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' child lexical state does not belong to the '{1}' language!", childLexicalState.Key, this.Key));
				}
			}

			foreach (Trigger trigger in this.Triggers) {
				if (trigger is AutoReplaceTrigger) {
					AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
					foreach (LexicalState validLexicalState in autoReplaceTrigger.ValidLexicalStates) {
						if ((!this.LexicalStates.Contains(validLexicalState)) || (validLexicalState.Language != this)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' ValidLexicalState in the '{1}' trigger does not belong to the '{2}' language!", validLexicalState.Key, trigger.Key, this.Key));
					}
				}
				else if (trigger is KeyPressTrigger) {
					KeyPressTrigger keyPressTrigger = (KeyPressTrigger)trigger;
					foreach (LexicalState validLexicalState in keyPressTrigger.ValidLexicalStates) {
						if ((!this.LexicalStates.Contains(validLexicalState)) || (validLexicalState.Language != this)) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' ValidLexicalState in the '{1}' trigger does not belong to the '{2}' language!", validLexicalState.Key, trigger.Key, this.Key));
					}
				}
			}
		}

		/// <summary>
		/// Validates a lexical pattern group of the language.
		/// </summary>
		/// <param name="lexicalPatternGroup">The lexical pattern group to validate.</param>
		private void ValidateLexicalPatternGroup(LexicalPatternGroup lexicalPatternGroup) {
			if (lexicalPatternGroup == null) return;
			if (lexicalPatternGroup.TokenKey == null) throw new InvalidLanguageDefinitionException(String.Format("A lexical pattern group in the '{0}' language has no TokenKey!", this.Key));
			if (lexicalPatternGroup.HighlightingStyle == null) throw new InvalidLanguageDefinitionException(String.Format("The '{0}' pattern in the '{1}' language has no HighlightingStyle!", lexicalPatternGroup.TokenKey, this.Key));
			if (!this.HighlightingStyles.Contains(lexicalPatternGroup.HighlightingStyle)) throw new InvalidLanguageDefinitionException(String.Format("The HighlightingStyle of the '{0}' pattern does not exist in the '{1}' language!", lexicalPatternGroup.TokenKey, this.Key));
		}
		
		internal SyntaxLanguageLoadInfo XmlLoadInfo {
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}

		#region Public Properties

		/// <summary>
		/// Gets the collection of AutoReplaceEntry instances that contain key/value pairs of auto-replace maps for this language.
		/// </summary>
		public AutoReplaceEntryCollection AutoReplace {
			get { return this.autoReplace; }
		}

		/// <summary>
		/// Gets or sets the background color of the language.
		/// </summary>
		public Color BackColor {
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		/// <summary>
		/// Gets or sets the example text for the language.
		/// </summary>
		public string ExampleText {
			get { return this.exampleText; }
			set { this.exampleText = value; }
		}

		/// <summary>
		/// Gets the collection of languages that are children of this language.
		/// </summary>
		public SyntaxLanguageCollection ChildLanguages {
			get { return this.childLanguages; }
		}

		/// <summary>
		/// Gets or sets the lexical state to use when more state information is requested, but no more exist.  For instance, if you are 2 lexical states deep, and requested "MoveUpLexicalState" 3 times, the 3rd request would move to the "default" lexical state, which is lexical state information for the current language.
		/// </summary>
		/// <remarks>This property must be set!</remarks>
		public LexicalState DefaultLexicalState {
			get { return this.defaultLexicalState; }
			set {
				// The keyless default lexical state added by the constructor gives way to the one set
				if ((this.defaultLexicalState != null) && (this.defaultLexicalState.Key == null) && (value != this.defaultLexicalState)) this.lexicalStates.Remove(this.defaultLexicalState);
				this.defaultLexicalState = value;
			}
		}

		/// <summary>
		/// Gets the collection of highlighting styles that are to be used within this language.
		/// </summary>
		public HighlightingStyleCollection HighlightingStyles {
			get { return this.highlightingStyles; }
		}

		/// <summary>
		/// Gets or sets whether the language is in a non-stop batch updating mode.  Typically, this property is only set by Language Manager components to allow updates of elements in this language to not raise repaint or data repopulation events until the updating is complete; however, developers may occasionally need to set this property directly in specialized circumstances.
		/// </summary>
		public bool IsUpdating {
			get { return this.IsUpdatingInternal; }
			set
			{
				SyntaxLanguageCollection collection = GetLanguageCollection(this);
				foreach (SyntaxLanguage language in collection) language.IsUpdatingInternal = value;
			}
		}

		/// <summary>
		/// Gets the unique key for this language.
		/// </summary>
		public string Key {
			get { return this.key; }
		}

		/// <summary>
		/// Gets the collection of key/value pairs of lexical macros.
		/// </summary>
		public LexicalMacroCollection LexicalMacros {
			get { return this.lexicalMacros; }
		}

		/// <summary>
		/// Gets or sets the System.Type that contains const declarations for the constants used to identify the unique identity for each lexical state.
		/// </summary>
		public Type LexicalStateIDType {
			get { return this.lexicalStateIDType; }
			set { this.lexicalStateIDType = value; }
		}

		/// <summary>
		/// Gets a "tree" of lexical states in this language.
		/// </summary>
		public LexicalStateCollection LexicalStates {
			get { return this.lexicalStates; }
		}

		/// <summary>
		/// Loads a language from the specified file path.
		/// </summary>
		/// <param name="path">The file path of the XML file used to load the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		public static SyntaxLanguage LoadFromXml(string path, int encryptionKey) {
			Stream fileStream = File.OpenRead(path);
			try {
				return ReadFromStream(fileStream, encryptionKey);
			}
			finally {
				fileStream.Close();
			}
		}

		/// <summary>
		/// Loads a language from the specified stream.
		/// </summary>
		/// <param name="stream">The stream used to load the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		public static SyntaxLanguage LoadFromXml(Stream stream, int encryptionKey) {
			return ReadFromStream(stream, encryptionKey);
		}
		
		/// <summary>
		/// Raises the Changed event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnChanged(SyntaxLanguageEventArgs e) {
			if (this.Changed != null) this.Changed(this, e);
		}
		
		/// <summary>
		/// Gets a plain text SyntaxLanguage instance so that an instance does not have to be loaded from disk into an instance of the Language class.
		/// </summary>
		public static SyntaxLanguage PlainText {
			get {
				SyntaxLanguage plainTextLanguage = new SyntaxLanguage("PlainText", false);
				plainTextLanguage.ExampleText = "ANY TEXT YOU WANT";

				// Get the highlighting style
				HighlightingStyle highlightingStyle = plainTextLanguage.HighlightingStyles["Default"];
				highlightingStyle.ForeColor = SystemColors.WindowText;
				
				// Create the lexical state
				LexicalState lexicalState = new LexicalState("PlainText");
				lexicalState.DefaultHighlightingStyle = highlightingStyle;

				lexicalState.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "PlainText", highlightingStyle, @"[ \t]"));
				lexicalState.LexicalPatternGroups[lexicalState.LexicalPatternGroups.Count - 1].IsWhitespace = true;
				lexicalState.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "PlainText", highlightingStyle, @"[\r]"));
				lexicalState.LexicalPatternGroups[lexicalState.LexicalPatternGroups.Count - 1].IsWhitespace = true;
				lexicalState.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "PlainText", highlightingStyle, @"[^\r]"));
				lexicalState.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "PlainText", highlightingStyle, @"(\n)|(\r\n)", null));
				
				// Update the language and specify the lexical state as it's root lexical state
				plainTextLanguage.LexicalStates.Add(lexicalState);
				plainTextLanguage.DefaultLexicalState = lexicalState;
				plainTextLanguage.IsUpdating = false;
				
				return plainTextLanguage;
			}
		}

		/// <summary>
		/// Gets a "tree" of key/unit of lexical state information associated with properties for the current language.
		/// </summary>
		public SyntaxLanguagePropertyCollection Properties {
			get { return this.properties; }
		}
		
		/// <summary>
		/// Saves the language to the specified file path.
		/// </summary>
		/// <param name="path">The file path of the XML file used to save the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		public void SaveToXml(string path, int encryptionKey) {
  			Stream fileStream = File.Create(path);
			try {
				this.Serialize(fileStream, encryptionKey);
			}
			finally {
				fileStream.Close();
			}
		}

		/// <summary>
		/// Saves the language to the specified stream.
		/// </summary>
		/// <param name="stream">The stream used to save the language.</param>
		/// <param name="encryptionKey">The numeric encryption key.</param>
		public void SaveToXml(Stream stream, int encryptionKey) {
			this.Serialize(stream, encryptionKey);
		}

		/// <summary>
		/// Gets a value indicating whether this language must be secure at all times.
		/// </summary>
		public bool Secure {
			get { return this.mustBeSecure; }
		}

		/// <summary>
		/// Gets or sets the SemanticParser instance to use while parsing the language.  The SemanticParser provides support for tokens that indicate specific meaning based on the state of the lexical states and tokens preceding the token in question.
		/// </summary>
		public SemanticParser SemanticParser {
			get { return this.semanticParser; }
			set {
				if (this.semanticParser == value) return;
				if (value == null) {
					ResetSemanticParser();
					return;
				}

				this.semanticParser = value;
			}
		}
		
		/// <summary>
		/// Resets the SemanticParser instance to an instance of the default SemanticDefaultParser class.
		/// </summary>
		public void ResetSemanticParser() {
			this.SemanticParser = new SemanticDefaultParser();
		}

		/// <summary>
		/// Gets or sets the object that contains custom data to associate with the language.
		/// </summary>
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets or sets the System.Type that contains const declarations for the constants used to identify the unique identity for each token.		
		/// </summary>
		public Type TokenIDType {
			get { return this.tokenIDType; }
			set { this.tokenIDType = value; }
		}

		/// <summary>
		/// Gets a collection of triggers this language uses.
		/// </summary>
		public TriggerCollection Triggers {
			get { return this.triggers; }
		}
		
		/// <summary>
		/// Gets or sets the keyboard characters that are allowed as part of a "word" (specifically used to indicate that a character is not delimiting a word).  For instance, symbols and the underscore are generally not considered part of a "word"; however, some specific scenarios can dictacte different behavior.  Use of this property effects features like double-click word selection (by calling GetWordAtLocation()).
		/// </summary>
		/// <remarks>By default, this property is set to standard characters (a-zA-Z0-9) with the underscore, so any "standard" words will match naturally.</remarks>
		/// <exception cref="ArgumentNullException">The value assigned to the WordContainsAdditionalCharacters property is a null reference.</exception>
		public CharClass WordContainsAdditionalCharacters {
			get { return this.wordContainsAdditionalCharacters; }
			set {
				if (value == null) throw new ArgumentNullException();
				this.wordContainsAdditionalCharacters = value;
			}
		}
		
		/// <summary>
		/// Resets the value of the WordContainsAdditionalCharacters property to its default.
		/// </summary>
		public virtual void ResetWordContainsAdditionalCharacters() {
			this.WordContainsAdditionalCharacters = new CharClass(defaultWordContainsAdditionalCharacters);
		}

		/// <summary>
		/// Determines whether the WordContainsAdditionalCharacters property should be persisted.
		/// </summary>
		public virtual bool ShouldSerializeWordContainsAdditionalCharacters() {
			return !this.WordContainsAdditionalCharacters.Equals(defaultWordContainsAdditionalCharacters);
		}
		
		/// <summary>
		/// Gets or sets the keyboard characters that are also considered "standalone" characters in a "word" (specifically used to indicate that a character is delimiting a word on either side of it).  For instance, symbols are considered standalone characters - even if another standalone character is before or after a given standalone character, they are each unique words.
		/// </summary>
		/// <exception cref="ArgumentNullException">The value assigned to the WordStandaloneCharacters property is a null reference.</exception>
		public CharClass WordStandaloneCharacters {
			get { return this.wordStandaloneCharacters; }
			set {
				if (value == null) throw new ArgumentNullException();
				this.wordStandaloneCharacters = value;
			}
		}

		/// <summary>
		/// Resets the value of the WordStandaloneCharacters property to its default.
		/// </summary>
		public virtual void ResetWordStandaloneCharacters() {
			this.WordStandaloneCharacters = new CharClass(defaultWordStandaloneCharacters);
		}

		/// <summary>
		/// Determines whether the WordStandaloneCharacters property should be persisted.
		/// </summary>
		public virtual bool ShouldSerializeWordStandaloneCharacters() {
			return !this.WordStandaloneCharacters.Equals(defaultWordStandaloneCharacters);
		}
		#endregion
		
		/// <summary>
		/// Returns the language collection for a root language (the language that is allowed to make the initial language change in the document) by searching through the root language and recursively through languages contained in all associated lexical state and lexical scope transitions.
		/// </summary>
		/// <param name="rootLanguage">The root language from which to perform the search.</param>
		/// <returns>A SyntaxLanguageCollection instance.</returns>
		public static SyntaxLanguageCollection GetLanguageCollection(SyntaxLanguage rootLanguage) {
			SyntaxLanguageCollection collection = new SyntaxLanguageCollection();
			collection.AddLanguage(rootLanguage);
			rootLanguage.AddChildLanguagesToCollection(collection, true);
			return collection;
		}
	}


	#endregion	
}
