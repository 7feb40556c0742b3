using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore.Input;

#pragma warning disable 1591

/// <summary>
/// Loads <see cref="SyntaxLanguage" /> instances from an XML language definition and saves them back to one.
/// </summary>
internal class CommandTypeResolver
{
	private const string versionSignature = "3.0";

	private const string LanguageDefinitionNamespace = "http://schemas.example/SyntaxEditor/" + versionSignature + "/LanguageDefinition";

	public CommandTypeResolver()
	{
	}

	/// <summary>
	/// Gets an attribute value from the specified <see cref="XmlTextReader" />, throwing an exception if the attribute is not found or is empty.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="errorContext">The context of the error.</param>
	/// <param name="attributeName">The name of the attribute.</param>
	/// <returns>The attribute value.</returns>
	private string GetRequiredAttribute(SyntaxLanguage language, XmlTextReader reader, string errorContext, string attributeName)
	{
		string value = reader.GetAttribute(attributeName);
		if ((value == null) || (value.Length == 0)) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLanguageAttributeRequired") + attributeName + Resources.GetString("SyntaxLanguageXMLRequiredAttributeSuffix") + errorContext + ".");
		return value;
	}

	/// <summary>
	/// Loads an <see cref="AutoReplaceTrigger" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadAutoReplaceTrigger(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_AutoCompleteMemberProviders.Item"), "key");
		CharClass triggerChars = new CharClass();
		
		AutoReplaceTrigger trigger = new AutoReplaceTrigger(key, triggerChars);
		trigger.XmlLoadInfo = new IgnoreList();

		// Read the Boolean value for GlobalLookup
		bool globalLookup = true;
		string value = reader.GetAttribute("globalLookup");
		if (value != null) 
		{
			try 
			{
				globalLookup = bool.Parse(value);
			}
			catch 
			{
			}
		}
		trigger.AllowGlobalLookup = globalLookup;

		// Add it to the language
		language.Triggers.Add(trigger);

		if (reader.IsEmptyElement) 
			return;

		int curDepth = reader.Depth;
		reader.Read();

		while (!reader.EOF)
		{
			if (reader.Depth <= curDepth) 
				break; // End Element
			if (reader.NodeType == XmlNodeType.Element) 
			{
				string tagName = reader.Name;
				if (tagName == Resources.GetString("Tags_Characters")) 
					LoadCharacters(language, reader, triggerChars);
				else if (tagName == Resources.GetString("Tags_ValidLexicalStates")) 
					LoadValidLexicalStates(language, reader, trigger);
				else
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_AutoCompleteMemberProviders"));
			}
			reader.Read();
		}
	}

	/// <summary>
	/// Loads a single character into a <see cref="CharClass" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="charClass">The <see cref="CharClass" /> to add to.</param>
	private void LoadCharacter(SyntaxLanguage language, XmlTextReader reader, CharClass charClass)
	{
		string value = GetRequiredAttribute(language, reader, Resources.GetString("Items_CharsIn.Tags"), "value");
		charClass.Add(value[0]);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_CharsIn"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a list of characters into a <see cref="CharClass" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="charClass">The <see cref="CharClass" /> to add to.</param>
	private void LoadCharacters(SyntaxLanguage language, XmlTextReader reader, CharClass charClass)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_Character")) 
						LoadCharacter(language, reader, charClass);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Characters"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a valid lexical state key of an <see cref="AutoReplaceTrigger" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="trigger">The trigger instance to load.</param>
	private void LoadValidLexicalState(SyntaxLanguage language, XmlTextReader reader, AutoReplaceTrigger trigger)
	{
		string lexicalStateKey = GetRequiredAttribute(language, reader, Resources.GetString("Items_ValidLexicalState.Trigger"), "key");
		trigger.XmlLoadInfo.Items.Add(lexicalStateKey);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_LexicalStateTransition"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the valid lexical state keys of an <see cref="AutoReplaceTrigger" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="trigger">The trigger instance to load.</param>
	private void LoadValidLexicalStates(SyntaxLanguage language, XmlTextReader reader, AutoReplaceTrigger trigger)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_ValidLexicalState")) 
						LoadValidLexicalState(language, reader, trigger);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_ValidLexicalStates"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a child lexical state key from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="state">The state instance to load.</param>
	private void LoadChildLexicalState(SyntaxLanguage language, XmlTextReader reader, LexicalState state)
	{
		string lexicalStateKey = GetRequiredAttribute(language, reader, Resources.GetString("Items_ChildLexicalState.Item"), "key");
		state.XmlLoadInfo.ChildLexicalStateKeys.Add(lexicalStateKey);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_ChildLexicalState"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the child lexical state keys of a <see cref="LexicalState" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="state">The state instance to load.</param>
	private void LoadChildLexicalStates(SyntaxLanguage language, XmlTextReader reader, LexicalState state)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_ChildLexicalState")) 
						LoadChildLexicalState(language, reader, state);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_ChildLexicalStates"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the example text of a language from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadExample(SyntaxLanguage language, XmlTextReader reader)
	{
		string example = null;

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				switch (reader.NodeType) 
				{
					case XmlNodeType.Text:
						example = reader.ReadString();
						break;
					case XmlNodeType.Element:
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Example"));
						break;
					case XmlNodeType.Attribute:
						break;
					case XmlNodeType.CDATA:
						example = reader.ReadString();
						break;
					default:
						break;
				}
				reader.Read();
			}
		}

		if (example != null)
			language.ExampleText = example.Trim();
	}

	/// <summary>
	/// Loads a single explicit <see cref="LexicalPattern" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="group">The group instance to load.</param>
	private void LoadExplicitPattern(SyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
	{
		string pattern = GetRequiredAttribute(language, reader, Resources.GetString("Items_CharsIn.Tags"), "pattern");

		LexicalPattern expression = new LexicalPattern(pattern);
		group.Add(expression);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_CharInterval"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads an explicit <see cref="LexicalPatternGroup" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <returns>The loaded group.</returns>
	private LexicalPatternGroup LoadExplicitPatternGroup(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_Contains.Collection"), "key");
		string tokenKey = reader.GetAttribute("tokenKey");
		LexicalPatternGroup group = new LexicalPatternGroup(LexicalPatternType.Explicit, key, null, null, tokenKey);
		group.XmlLoadInfo = new PatternGroupLoadInfo();
		group.LookBehindPattern = reader.GetAttribute("lookBehind");

		string value = reader.GetAttribute("lexicalScope");
		if (value != null) 
			group.XmlLoadInfo.LexicalScopeRole = value;

		value = reader.GetAttribute("groupKey");
		if (value != null) 
			group.Key = value;

		// Sort out the token ID
		value = reader.GetAttribute("tokenId");
		if (value != null) 
		{
			try 
			{
				group.TokenID = int.Parse(value.Trim());
			}
			catch (Exception ex) 
			{
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLTokenIdAttributeInvalid"), key, value), ex);
			}
		}
		else if (language.TokenIDType != null) 
		{
			// See if there are any fields that match the token key as-is or without "Color" appended
			FieldInfo[] fieldInfos = language.TokenIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((fieldInfo.Name == key) || ((key.Length > 5) && (key.EndsWith("Color")) && (fieldInfo.Name == key.Substring(0, key.Length - 5))))
				{
					group.TokenID = (int)fieldInfo.GetValue(null);
					break;
				}
			}

			if (group.TokenID == 0) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLDefineTokenIDAttributeRequired"), language.Key, key, language.TokenIDType.FullName));
		}

		value = reader.GetAttribute("style");
		if (value != null) 
			group.XmlLoadInfo.HighlightingStyleKey = value;

		value = reader.GetAttribute("caseSensitive");
		if (value != null) 
		{
			try 
			{
				group.CaseSensitivity = (CaseSensitivity)Enum.Parse(typeof(CaseSensitivity), value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("contentDivider");
		if (value != null) 
		{
			try 
			{
				group.IsContentDivider = bool.Parse(value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("whitespace");
		if (value != null) 
		{
			try 
			{
				group.IsWhitespace = bool.Parse(value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("startBracket");
		if (value != null) 
			group.XmlLoadInfo.StartBracketKey = value;

		value = reader.GetAttribute("endBracket");
		if (value != null) 
			group.XmlLoadInfo.EndBracketKey = value;

		string patternValue = reader.GetAttribute("pattern");

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_ExplicitPattern")) 
						LoadExplicitPattern(language, reader, group);
					else if (tagName == Resources.GetString("Tags_ExplicitPatterns")) 
						LoadExplicitPatterns(language, reader, group);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_ExplicitPatternGroup"));
				}
				reader.Read();
			}
		}

		// Add the pattern from the attribute if no child patterns were given
		if ((patternValue != null) && (group.Count == 0)) 
			group.Add(new LexicalPattern(patternValue));

		return group;
	}

	/// <summary>
	/// Loads whitespace-delimited explicit patterns from the text of the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="group">The group instance to load.</param>
	private void LoadExplicitPatterns(SyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
	{
		string pattern = string.Empty;
		string innerText = reader.ReadString();

		// Process the words
		for (int charIndex = 0; charIndex < innerText.Length; charIndex++) 
		{
			char curChar = innerText[charIndex];

			switch (curChar) 
			{
				case ' ':
				case '\t':
				case '\r':
				case '\n':
					// End of "word"
					if (pattern.Length > 0) 
						group.Add(new LexicalPattern(pattern));
					pattern = string.Empty;
					break;

				default:
					// Continue adding to the "word"
					pattern += curChar;
					break;
			}
		}

		// Check for a "word" at the end
		if (pattern.Length > 0) 
			group.Add(new LexicalPattern(pattern));

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_ExplicitPatterns"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a collection of <see cref="SyntaxLanguage" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="filePath">The full path to the file containing the specified reader.</param>
	/// <returns>A <see cref="SyntaxLanguageCollection" /> instance.</returns>
	private SyntaxLanguageCollection LoadObject(XmlTextReader reader, string filePath)
	{
		SyntaxLanguageCollection collection = new SyntaxLanguageCollection();
		while (!reader.EOF)
		{
			reader.Read();
			if (reader.NodeType != XmlNodeType.Element) 
				continue;

			string tagName = reader.Name;
			if (tagName == Resources.GetString("Tags_SyntaxLanguage")) 
			{
				if (collection.Count > 0) 
					LoadError(null, reader, Resources.GetString("SyntaxLanguageXMLMultipleRootLanguages"));
				collection.AddLanguage(LoadFromReader(reader, filePath));
			}
			else if (tagName == Resources.GetString("Tags_Root")) 
				LoadLanguageList(collection, reader, filePath);
			else
				LoadUnhandledElement(null, reader, Resources.GetString("Parent_Root"));
		}

		if (collection.Count == 0) 
			LoadUnhandledElement(null, reader, Resources.GetString("Parent_Root"));

		// Resolve the references between the loaded languages
		for (int i = collection.Count - 1; i >= 0; i--) 
			collection[i].ResolveXmlReferences(collection);

		return collection;
	}

	/// <summary>
	/// Loads a <see cref="KeyPressTrigger" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadKeyPressTrigger(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_KeyPressTrigger.Trigger"), "key");

		// Read the allowInReadOnlyMode attribute
		bool allowInReadOnlyMode = false;
		string allowInReadOnlyModeStr = reader.GetAttribute("allowInReadOnlyMode");
		if (allowInReadOnlyModeStr != null) 
		{
			try 
			{
				allowInReadOnlyMode = bool.Parse(allowInReadOnlyModeStr);
			}
			catch 
			{
			}
		}
		
		// Get the triggering character
		char charVal = GetRequiredAttribute(language, reader, Resources.GetString("Items_KeyPressTrigger.Trigger"), "char")[0];
		KeyPressTrigger trigger = new KeyPressTrigger(key, allowInReadOnlyMode, charVal);
		trigger.XmlLoadInfo = new ExcludeList();
		
		// Add it to the language
		language.Triggers.Add(trigger);

		if (reader.IsEmptyElement) 
			return;

		int curDepth = reader.Depth;
		reader.Read();

		while (!reader.EOF)
		{
			if (reader.Depth <= curDepth) 
				break; // End Element
			if (reader.NodeType == XmlNodeType.Element) 
			{
				if (reader.Name == Resources.GetString("Tags_ValidLexicalStates")) 
					LoadValidLexicalStates(language, reader, trigger);
				else
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_Trigger"));
			}
			reader.Read();
		}
	}

	/// <summary>
	/// Loads a valid lexical state key of a <see cref="KeyPressTrigger" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="trigger">The trigger instance to load.</param>
	private void LoadValidLexicalState(SyntaxLanguage language, XmlTextReader reader, KeyPressTrigger trigger)
	{
		string lexicalStateKey = GetRequiredAttribute(language, reader, Resources.GetString("Items_ValidLexicalState.Trigger"), "key");
		trigger.XmlLoadInfo.Items.Add(lexicalStateKey);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_LexicalStateTransition"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the valid lexical state keys of a <see cref="KeyPressTrigger" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="trigger">The trigger instance to load.</param>
	private void LoadValidLexicalStates(SyntaxLanguage language, XmlTextReader reader, KeyPressTrigger trigger)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_ValidLexicalState")) 
						LoadValidLexicalState(language, reader, trigger);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_ValidLexicalStates"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a <see cref="LexicalMacro" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadMacro(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_LexicalMacro.Item"), "key");
		string pattern = GetRequiredAttribute(language, reader, Resources.GetString("Items_LexicalMacro.Item"), "pattern");

		LexicalMacro macro = new LexicalMacro(key, pattern);
		language.LexicalMacros.Add(macro);

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_Define"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a collection of macro definitions from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadMacros(SyntaxLanguage language, XmlTextReader reader)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_Define")) 
						LoadMacro(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Macros"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the <see cref="LexicalPatternGroup" /> instances of a <see cref="LexicalState" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="state">The state instance to load.</param>
	private void LoadPatternGroups(SyntaxLanguage language, XmlTextReader reader, LexicalState state)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_ExplicitPatternGroup")) 
					{
						LexicalPatternGroup group = LoadExplicitPatternGroup(language, reader);
						state.LexicalPatternGroups.Add(group);
					}
					else if (tagName == Resources.GetString("Tags_RegexPatternGroup")) 
					{
						LexicalPatternGroup group = LoadRegexPatternGroup(language, reader);
						state.LexicalPatternGroups.Add(group);
					}
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_PatternGroups"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a <see cref="SyntaxLanguageProperty" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language instance.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadProperty(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_Property.Item"), "key");
		string value = GetRequiredAttribute(language, reader, Resources.GetString("Items_Property.Item"), "value");

		// Add the property to the language
		language.Properties.Add(new SyntaxLanguageProperty(key, value));

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_Property"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a collection of <see cref="SyntaxLanguageProperty" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language instance.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadProperties(SyntaxLanguage language, XmlTextReader reader)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_Property")) 
						LoadProperty(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Properties"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a single regular expression <see cref="LexicalPattern" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="group">The group instance to load.</param>
	private void LoadRegexPattern(SyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
	{
		string pattern = GetRequiredAttribute(language, reader, Resources.GetString("Items_RegexPattern.Item"), "pattern");

		LexicalPattern expression = new LexicalPattern(pattern);
		group.Add(expression);

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
					LoadUnhandledElement(language, reader, Resources.GetString("Parent_RegexPattern"));
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a regular expression <see cref="LexicalPatternGroup" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <returns>The loaded group.</returns>
	private LexicalPatternGroup LoadRegexPatternGroup(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_Matches.Item"), "key");
		string tokenKey = reader.GetAttribute("tokenKey");
		LexicalPatternGroup group = new LexicalPatternGroup(LexicalPatternType.Regex, key, null, null, tokenKey);
		group.XmlLoadInfo = new PatternGroupLoadInfo();
		group.LookBehindPattern = reader.GetAttribute("lookBehind");

		string value = reader.GetAttribute("lexicalScope");
		if (value != null) 
			group.XmlLoadInfo.LexicalScopeRole = value;

		value = reader.GetAttribute("groupKey");
		if (value != null) 
			group.Key = value;

		// Sort out the token ID
		value = reader.GetAttribute("tokenId");
		if (value != null) 
		{
			try 
			{
				group.TokenID = int.Parse(value.Trim());
			}
			catch (Exception ex) 
			{
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLTokenIdAttributeInvalid"), key, value), ex);
			}
		}
		else if (language.TokenIDType != null) 
		{
			// See if there are any fields that match the token key as-is or without "Color" appended
			FieldInfo[] fieldInfos = language.TokenIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((fieldInfo.Name == key) || ((key.Length > 5) && (key.EndsWith("Color")) && (fieldInfo.Name == key.Substring(0, key.Length - 5))))
				{
					group.TokenID = (int)fieldInfo.GetValue(null);
					break;
				}
			}

			if (group.TokenID == 0) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLMatchesTokenIDAttributeRequired"), language.Key, key, language.TokenIDType.FullName));
		}

		value = reader.GetAttribute("style");
		if (value != null) 
			group.XmlLoadInfo.HighlightingStyleKey = value;

		value = reader.GetAttribute("caseSensitive");
		if (value != null) 
		{
			if (string.Compare(value, Resources.GetString("FixedValue_AutoCorrect"), true) == 0)
				LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLRegexCaseSensitivityUnsupported"));
			try 
			{
				group.CaseSensitivity = (CaseSensitivity)Enum.Parse(typeof(CaseSensitivity), value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("contentDivider");
		if (value != null) 
		{
			try 
			{
				group.IsContentDivider = bool.Parse(value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("whitespace");
		if (value != null) 
		{
			try 
			{
				group.IsWhitespace = bool.Parse(value);
			}
			catch 
			{
			}
		}

		value = reader.GetAttribute("startBracket");
		if (value != null) 
			group.XmlLoadInfo.StartBracketKey = value;

		value = reader.GetAttribute("endBracket");
		if (value != null) 
			group.XmlLoadInfo.EndBracketKey = value;

		string patternValue = reader.GetAttribute("pattern");

		// Check to see if there are child tags (OPTIONAL)
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_RegexPattern")) 
						LoadRegexPattern(language, reader, group);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_RegExpSegGroup"));
				}
				reader.Read();
			}
		}

		// Add the pattern from the attribute if no child patterns were given
		if ((patternValue != null) && (group.Count == 0)) 
			group.Add(new LexicalPattern(patternValue));

		return group;
	}

	/// <summary>
	/// Loads a <see cref="LexicalScope" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="state">The state that owns the scope.</param>
	private void LoadLexicalScope(SyntaxLanguage language, XmlTextReader reader, LexicalState state)
	{
		LexicalScope scope = new LexicalScope();
		scope.XmlLoadInfo = new LexicalScopeLoadInfo();
		state.LexicalScopes.Add(scope);
		
		string value = reader.GetAttribute("onPush");
		if (value != null) 
		{
			try 
			{
				scope.XmlLoadInfo.OnPush = bool.Parse(value);
			}
			catch 
			{
			}
		}

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_ExplicitPatternGroup")) 
					{
						LexicalPatternGroup group = LoadExplicitPatternGroup(language, reader);
						string role = group.XmlLoadInfo.LexicalScopeRole;
						if (role == Resources.GetString("FixedValue_End")) 
							scope.EndLexicalPatternGroup = group;
						else if (role == Resources.GetString("FixedValue_Start")) 
							scope.StartLexicalPatternGroup = group;
						else
							LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeRoleInvalid"));
					}
					else if (tagName == Resources.GetString("Tags_RegexPatternGroup")) 
					{
						LexicalPatternGroup group = LoadRegexPatternGroup(language, reader);
						string role = group.XmlLoadInfo.LexicalScopeRole;
						if (role == Resources.GetString("FixedValue_End")) 
							scope.EndLexicalPatternGroup = group;
						else if (role == Resources.GetString("FixedValue_Start")) 
							scope.StartLexicalPatternGroup = group;
						else
							LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeRoleInvalid"));
					}
					else if (tagName == Resources.GetString("Tags_Transition")) 
						LoadTransition(language, reader, scope);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Scope"));
				}
				reader.Read();
			}
		}

		if (scope.StartLexicalPatternGroup == null) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeStartAttributeRequired"));
		if (scope.StartLexicalPatternGroup.Count > 1) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeStartMultiplePatterns"));
		if ((scope.EndLexicalPatternGroup != null) && (scope.EndLexicalPatternGroup.Count > 1)) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeEndMultiplePatterns"));
		if ((scope.XmlLoadInfo.TransitionKind != null) && (scope.EndLexicalPatternGroup == null)) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLLexicalScopeEndRequired"));
	}

	/// <summary>
	/// Loads the <see cref="LexicalScope" /> instances of a <see cref="LexicalState" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="state">The state instance to load.</param>
	private void LoadLexicalScopes(SyntaxLanguage language, XmlTextReader reader, LexicalState state)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_LexicalScope")) 
						LoadLexicalScope(language, reader, state);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_LexicalScopes"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a <see cref="LexicalState" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadLexicalState(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_Language.Item"), "key");
		LexicalState state = new LexicalState(key);
		state.XmlLoadInfo = new LexicalStateLoadInfo();
		language.LexicalStates.Add(state);

		string defaultTokenKey = reader.GetAttribute("defaultTokenKey");
		if (defaultTokenKey == null) 
			defaultTokenKey = Resources.GetString("FixedValue_DefaultTokenKey");
		state.DefaultTokenKey = defaultTokenKey;
		
		// Sort out the ID
		string idStr = reader.GetAttribute("id");
		if (idStr != null) 
		{
			try 
			{
				state.ID = int.Parse(idStr.Trim());
			}
			catch (Exception ex) 
			{
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLLanguageIdAttributeInvalid"), key, idStr), ex);
			}
		}
		else if (language.LexicalStateIDType != null) 
		{
			// See if there are any fields that match the key as-is or without "State" appended
			FieldInfo[] fieldInfos = language.LexicalStateIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((fieldInfo.Name == key) || ((key.Length > 5) && (key.EndsWith("State")) && (fieldInfo.Name == key.Substring(0, key.Length - 5))))
				{
					state.ID = (int)fieldInfo.GetValue(null);
					break;
				}
			}

			if (state.ID == 0) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLDefaultTokenIdsRequireLexicalStateType"), language.Key, language.LexicalStateIDType.FullName, key));
		}

		// Sort out the default token ID
		string defaultTokenID = reader.GetAttribute("tokenId");
		if (defaultTokenID != null) 
		{
			try 
			{
				state.DefaultTokenID = int.Parse(defaultTokenID.Trim());
			}
			catch (Exception ex) 
			{
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLTokenIdAttributeInvalid"), key, defaultTokenID), ex);
			}
		}
		else if (language.TokenIDType != null) 
		{
			// See if there are any fields that match the default token key as-is or without "Color" appended
			FieldInfo[] fieldInfos = language.TokenIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((fieldInfo.Name == defaultTokenKey) || ((defaultTokenKey.Length > 5) && (defaultTokenKey.EndsWith("Color")) && (fieldInfo.Name == defaultTokenKey.Substring(0, defaultTokenKey.Length - 5))))
				{
					state.DefaultTokenID = (int)fieldInfo.GetValue(null);
					break;
				}
			}

			if (state.DefaultTokenID == 0) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLTokenIdAttributeRequired"), language.Key, key, defaultTokenKey, language.TokenIDType.FullName));
		}

		string value = reader.GetAttribute("style");
		if (value != null) 
			state.XmlLoadInfo.DefaultHighlightingStyleKey = value;

		// Check for a transition to a child language
		string childLanguageFile = reader.GetAttribute("childLanguageFile");
		string childLanguageKey = reader.GetAttribute("childLanguageKey");
		if ((childLanguageFile != null) || (childLanguageKey != null)) 
		{
			if (childLanguageFile == null) 
				state.XmlLoadInfo.ChildLanguage = Resources.GetString("FixedValue_ChildLanguagePrefix") + childLanguageKey + Resources.GetString("FixedValue_ChildLanguageSuffix");
			else 
			{
				if (language.XmlLoadInfo.FilePath == null) 
					LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguageFileRequiresPath"));
				state.XmlLoadInfo.ChildLanguage = childLanguageFile;
				value = reader.GetAttribute("backColor");
				if ((value != null) && (value.ToLower() != Resources.GetString("FixedValue_Transparent"))) 
					state.XmlLoadInfo.BackColor = UIColor.FromWebColor(value).ToColor();
			}
		}

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();
			
			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_ChildLexicalStates")) 
						LoadChildLexicalStates(language, reader, state);
					else if (tagName == Resources.GetString("Tags_PatternGroups")) 
						LoadPatternGroups(language, reader, state);
					else if (tagName == Resources.GetString("Tags_LexicalScopes")) 
						LoadLexicalScopes(language, reader, state);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Language"));
				}
				reader.Read();
			}
		}

		// A state that transitions to a child language file needs exactly one complete scope and nothing else
		if (childLanguageFile == null) 
			return;
		if (state.LexicalScopes.Count != 1) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguageScopeCountInvalid"));
		if ((state.LexicalScopes[0].StartLexicalPatternGroup == null) || (state.LexicalScopes[0].EndLexicalPatternGroup == null)) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguageScopeIncomplete"));
		if (state.LexicalPatternGroups.Count > 0) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguagePatternGroupsUnsupported"));
		if (state.ChildLexicalStates.Count > 0) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguageChildStatesUnsupported"));
	}

	/// <summary>
	/// Loads a collection of <see cref="LexicalState" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadLexicalStates(SyntaxLanguage language, XmlTextReader reader)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();
			
			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_Language")) 
						LoadLexicalState(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_LexicalStates"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads the transition of a <see cref="LexicalScope" /> from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="scope">The scope instance.</param>
	private void LoadTransition(SyntaxLanguage language, XmlTextReader reader, LexicalScope scope)
	{
		string value = reader.GetAttribute("transitionType");
		if (value != null) 
			scope.XmlLoadInfo.TransitionKind = value;
		scope.XmlLoadInfo.LexicalStateKey = Resources.GetString("FixedValue_Root");

		// Check for a transition to a child language
		string childLanguageFile = reader.GetAttribute("childLanguageFile");
		string childLanguageKey = reader.GetAttribute("childLanguageKey");
		if ((childLanguageFile != null) || (childLanguageKey != null)) 
		{
			if (scope.XmlLoadInfo.TransitionKind == null) 
				scope.XmlLoadInfo.TransitionKind = Resources.GetString("FixedValue_ChildLanguage");
			else if (scope.XmlLoadInfo.TransitionKind != Resources.GetString("FixedValue_ChildLanguage")) 
				LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLTransitionTypeInvalid"));

			if (childLanguageFile == null) 
				scope.XmlLoadInfo.ChildLanguage = Resources.GetString("FixedValue_ChildLanguagePrefix") + childLanguageKey + Resources.GetString("FixedValue_ChildLanguageSuffix");
			else 
			{
				if (language.XmlLoadInfo.FilePath == null) 
					LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLChildLanguageFileRequiresPath"));
				scope.XmlLoadInfo.ChildLanguage = childLanguageFile;
				value = reader.GetAttribute("backColor");
				if ((value != null) && (value.ToLower() != Resources.GetString("FixedValue_Transparent"))) 
					scope.XmlLoadInfo.BackColor = UIColor.FromWebColor(value).ToColor();
			}
		}

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();
			
			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_ExplicitPatternGroup")) 
						scope.XmlLoadInfo.TransitionPatternGroup = LoadExplicitPatternGroup(language, reader);
					else if (tagName == Resources.GetString("Tags_RegexPatternGroup")) 
						scope.XmlLoadInfo.TransitionPatternGroup = LoadRegexPatternGroup(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Transition"));
				}
				reader.Read();
			}
		}

		if (scope.XmlLoadInfo.TransitionKind == null) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLTransitionTypeRequired"));
		if (scope.XmlLoadInfo.TransitionPatternGroup == null) 
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLTransitionPatternGroupRequired"));
	}

	/// <summary>
	/// Loads a <see cref="HighlightingStyle" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadHighlightingStyle(SyntaxLanguage language, XmlTextReader reader)
	{
		string key = GetRequiredAttribute(language, reader, Resources.GetString("Items_HighlightingStyle.Item"), "key");
		string name = reader.GetAttribute("name");
		string foreColorStr = reader.GetAttribute("foreColor");
		if (foreColorStr == null) 
			foreColorStr = Resources.GetString("FixedValue_Default");
		string backColorStr = reader.GetAttribute("backColor");
		if (backColorStr == null) 
			backColorStr = Resources.GetString("FixedValue_Empty");
		string boldStr = reader.GetAttribute("bold");
		if (boldStr == null) 
			boldStr = Resources.GetString("FixedValue_False");
		string italicStr = reader.GetAttribute("italic");
		if (italicStr == null) 
			italicStr = Resources.GetString("FixedValue_False");
		string underlineStr = reader.GetAttribute("underline");
		if (underlineStr == null) 
			underlineStr = Resources.GetString("FixedValue_False");
		
		// Create a new highlighting style
		HighlightingStyle style = new HighlightingStyle(key, name, foreColorStr, backColorStr, boldStr, italicStr, underlineStr);
		style.CursorName = reader.GetAttribute("cursorName");
		string cursorModifierKeysStr = reader.GetAttribute("cursorModifierKeys");
		if (cursorModifierKeysStr != null) 
		{
			try 
			{
				style.CursorModifierKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), cursorModifierKeysStr);
			}
			catch 
			{
			}
		}

		// Add it to the language
		language.HighlightingStyles.Add(style);

		if (reader.IsEmptyElement) 
			return;

		int curDepth = reader.Depth;
		reader.Read();

		while (!reader.EOF)
		{
			if (reader.Depth <= curDepth) 
				break; // End Element
			if (reader.NodeType == XmlNodeType.Element) 
				LoadUnhandledElement(language, reader, Resources.GetString("Parent_HighlightingStyle"));
			reader.Read();
		}
	}

	/// <summary>
	/// Loads a collection of <see cref="HighlightingStyle" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadHighlightingStyles(SyntaxLanguage language, XmlTextReader reader)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_HighlightingStyle")) 
						LoadHighlightingStyle(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_HighlightingStyles"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Loads a <see cref="SyntaxLanguage" /> instance from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="reader">An <see cref="XmlTextReader" /> that references the location to read a <see cref="SyntaxLanguage" /> instance from.</param>
	/// <param name="filePath">The full path to the file containing the specified <see cref="XmlTextReader" />.</param>
	/// <returns>A <see cref="SyntaxLanguage" /> instance.</returns>
	private SyntaxLanguage LoadFromReader(XmlTextReader reader, string filePath)
	{
		string key = GetRequiredAttribute(null, reader, Resources.GetString("Items_Language.Item"), "key");
		string version = GetRequiredAttribute(null, reader, Resources.GetString("Items_Language.Item"), "version");
		if (version != versionSignature) 
			LoadError(null, reader, Resources.GetString("SyntaxLanguageXMLVersionInvalid") + version + Resources.GetString("FixedValue_Period"));

		bool secure = true;
		string value = GetRequiredAttribute(null, reader, Resources.GetString("Items_Language.Item"), "secure");
		try 
		{
			secure = bool.Parse(value);
		}
		catch 
		{
		}

		// Create the language
		SyntaxLanguage language = new SyntaxLanguage(key, secure);
		language.XmlLoadInfo = new SyntaxLanguageLoadInfo();
		if (filePath != null) 
		{
			language.XmlLoadInfo.FileName = Path.GetFileName(filePath);
			filePath = Path.GetDirectoryName(filePath);
			if (!filePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				filePath += Path.DirectorySeparatorChar;
		}
		language.XmlLoadInfo.FilePath = filePath;

		string wordAdditionalCharStr = reader.GetAttribute("wordContainsAdditionalCharacters");
		if (wordAdditionalCharStr != null) 
		{
			language.WordContainsAdditionalCharacters = new CharClass();
			for (int i = 0; i < wordAdditionalCharStr.Length; i++)
				language.WordContainsAdditionalCharacters.Add(wordAdditionalCharStr[i]);
		}
		string wordStandalonesStr = reader.GetAttribute("wordStandaloneCharacters");
		if (wordStandalonesStr != null) 
		{
			language.WordStandaloneCharacters = new CharClass();
			for (int i = 0; i < wordStandalonesStr.Length; i++)
				language.WordStandaloneCharacters.Add(wordStandalonesStr[i]);
		}

		// Get the lexical state ID type
		string lexicalStateEnumType = reader.GetAttribute("lexicalStateIdAssembly");
		if (lexicalStateEnumType != null) 
		{
			language.LexicalStateIDType = ResolveType(lexicalStateEnumType);

			// Display an error if the type could not be found
			if (language.LexicalStateIDType == null) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLEmptyLexicalStateIdEnumNotFound"), lexicalStateEnumType));
		}

		// Get the token ID type
		string tokenEnumType = reader.GetAttribute("tokenIdAssembly");
		if (tokenEnumType != null) 
		{
			language.TokenIDType = ResolveType(tokenEnumType);

			// Display an error if the type could not be found
			if (language.TokenIDType == null) 
				LoadError(language, reader, string.Format(Resources.GetString("SyntaxLanguageXMLEmptyTokenIdEnumNotFound"), tokenEnumType));
		}

		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_Example")) 
						LoadExample(language, reader);
					else if (tagName == Resources.GetString("Tags_Macros")) 
						LoadMacros(language, reader);
					else if (tagName == Resources.GetString("Tags_Properties")) 
						LoadProperties(language, reader);
					else if (tagName == Resources.GetString("Tags_LexicalStates")) 
						LoadLexicalStates(language, reader);
					else if (tagName == Resources.GetString("Tags_HighlightingStyles")) 
						LoadHighlightingStyles(language, reader);
					else if (tagName == Resources.GetString("Tags_Triggers")) 
						LoadTriggers(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Language"));
				}
				reader.Read();
			}
		}

		// Make sure the root state is in the collection
		if (!language.LexicalStates.Contains(Resources.GetString("FixedValue_Root")))
			LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLMissingRootState"));

		// Set up the default state
		language.DefaultLexicalState = language.LexicalStates[Resources.GetString("FixedValue_Root")];

		return language;
	}

	/// <summary>
	/// Loads a list of <see cref="SyntaxLanguage" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="collection">The <see cref="SyntaxLanguageCollection" /> to append loaded languages to.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="filePath">The full path to the file containing the specified reader.</param>
	private void LoadLanguageList(SyntaxLanguageCollection collection, XmlTextReader reader, string filePath)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					if (reader.Name == Resources.GetString("Tags_SyntaxLanguage")) 
						collection.AddLanguage(LoadFromReader(reader, filePath));
					else
						LoadUnhandledElement(null, reader, Resources.GetString("Parent_Languages"));
				}
				reader.Read();
			}
		}

		if (collection.Count == 0) 
			LoadError(null, reader, Resources.GetString("SyntaxLanguageXMLEmpty"));
	}

	/// <summary>
	/// Loads a collection of <see cref="Trigger" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="language">The language that owns the reader.</param>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	private void LoadTriggers(SyntaxLanguage language, XmlTextReader reader)
	{
		if (!reader.IsEmptyElement) 
		{
			int curDepth = reader.Depth;
			reader.Read();

			while (!reader.EOF)
			{
				if (reader.Depth <= curDepth) 
					break; // End Element
				if (reader.NodeType == XmlNodeType.Element) 
				{
					string tagName = reader.Name;
					if (tagName == Resources.GetString("Tags_AutoCompleteMemberProviders")) 
						LoadAutoReplaceTrigger(language, reader);
					else if (tagName == Resources.GetString("Tags_KeyPressTrigger")) 
						LoadKeyPressTrigger(language, reader);
					else
						LoadUnhandledElement(language, reader, Resources.GetString("Parent_Triggers"));
				}
				reader.Read();
			}
		}
	}

	/// <summary>
	/// Returns <see langword="null" /> if the lexical state key already names the field with the specified ID; otherwise the ID as text.
	/// </summary>
	private string GetLexicalStateKeyByID(SyntaxLanguage language, string key, int id)
	{
		if (language.LexicalStateIDType != null) 
		{
			FieldInfo[] fieldInfos = language.LexicalStateIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((int)fieldInfo.GetValue(null) != id) 
					continue;
				if ((fieldInfo.Name == key) || ((key.Length > 5) && (key.EndsWith("State")) && (fieldInfo.Name == key.Substring(0, key.Length - 5))))
					return null;
			}
		}
		return id.ToString();
	}

	/// <summary>
	/// Returns <see langword="null" /> if the token key already names the field with the specified ID; otherwise the ID as text.
	/// </summary>
	private string GetTokenIDKeyByID(SyntaxLanguage language, string key, int id)
	{
		if (language.TokenIDType != null) 
		{
			FieldInfo[] fieldInfos = language.TokenIDType.GetFields();
			for (int i = 0; i < fieldInfos.Length; i++) 
			{
				FieldInfo fieldInfo = fieldInfos[i];
				if (!fieldInfo.IsStatic)
					continue;
				if ((!fieldInfo.FieldType.IsEnum) && ((!fieldInfo.IsLiteral) || (fieldInfo.FieldType != typeof(int))))
					continue;
				if ((int)fieldInfo.GetValue(null) != id) 
					continue;
				if ((fieldInfo.Name == key) || ((key.Length > 5) && (key.EndsWith("Color")) && (fieldInfo.Name == key.Substring(0, key.Length - 5))))
					return null;
			}
		}
		return id.ToString();
	}

	/// <summary>
	/// Resolves a type from a "type, assembly" name, searching the assemblies loaded in the current domain first.
	/// </summary>
	/// <param name="typeName">The assembly-qualified type name.</param>
	/// <returns>The resolved <see cref="Type" />, or <see langword="null" />.</returns>
	internal static Type ResolveType(string typeName)
	{
		int commaIndex = typeName.IndexOf(',');
		if (commaIndex == -1) 
			return null;

		string embedTypeName = typeName.Substring(0, commaIndex).Trim();
		string embedAssemblyName = typeName.Substring(commaIndex + 1).Trim().ToLower();

		if (embedAssemblyName.IndexOf(',') == -1)
			embedAssemblyName += ",";

		Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
		for (int i = 0; i < assemblies.Length; i++) 
		{
			Assembly curAssembly = assemblies[i];
			if (curAssembly.FullName.ToLower().StartsWith(embedAssemblyName)) 
				return curAssembly.GetType(embedTypeName, false, true);
		}
		
		// Then try specifying it absolutely
		return Type.GetType(typeName, false, true);
	}

	/// <summary>
	/// Writes a <see cref="SyntaxLanguage" /> and the child languages it refers to.
	/// </summary>
	/// <param name="language">The language to write.</param>
	/// <param name="writer">The writer to write to.</param>
	/// <param name="savedLanguages">The keys of the languages that were already written.</param>
	private void SaveLanguage(SyntaxLanguage language, XmlTextWriter writer, StringCollection savedLanguages)
	{
		ArrayList childLanguages = new ArrayList();
		if (savedLanguages.Contains(language.Key)) 
			return;
		savedLanguages.Add(language.Key);

		writer.WriteComment(string.Format(Resources.GetString("SyntaxLanguageXMLCommentLanguage"), language.Key));
		writer.WriteStartElement(Resources.GetString("Tags_SyntaxLanguage"));
		writer.WriteAttributeString(Resources.GetString("Attributes_Language_Key"), language.Key);
		writer.WriteAttributeString(Resources.GetString("Attributes_Language_Version"), versionSignature);
		writer.WriteAttributeString(Resources.GetString("Attributes_Language_Secure"), language.Secure.ToString());

		if (language.ShouldSerializeWordContainsAdditionalCharacters()) 
		{
			string wordAdditionalCharStr = string.Empty;
			foreach (CharInterval interval in language.WordContainsAdditionalCharacters) 
			{
				for (int i = interval.Start; i <= interval.End; i++) 
					wordAdditionalCharStr += (char)i;
			}
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_WordContainsAdditionalCharacters"), wordAdditionalCharStr);
		}

		if (language.ShouldSerializeWordStandaloneCharacters()) 
		{
			string wordStandaloneCharStr = string.Empty;
			foreach (CharInterval interval in language.WordStandaloneCharacters) 
			{
				for (int i = interval.Start; i <= interval.End; i++) 
					wordStandaloneCharStr += (char)i;
			}
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_WordStandaloneCharacters"), wordStandaloneCharStr);
		}

		// Write out the lexical state ID enum
		if (language.LexicalStateIDType != null) 
		{
			string assemblyName = language.LexicalStateIDType.Assembly.FullName;
			int commaIndex = assemblyName.IndexOf(',');
			if (commaIndex > 0)
				assemblyName = assemblyName.Substring(0, commaIndex);
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_LexicalStateIDAssembly"), string.Format(Resources.GetString("SyntaxLanguageXMLLexicalStateIDAssembly"), language.LexicalStateIDType.FullName, assemblyName));
		}

		// Write out the token ID enum
		if (language.TokenIDType != null) 
		{
			string assemblyName = language.TokenIDType.Assembly.FullName;
			int commaIndex = assemblyName.IndexOf(',');
			if (commaIndex > 0)
				assemblyName = assemblyName.Substring(0, commaIndex);
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_TokenIDAssembly"), string.Format(Resources.GetString("SyntaxLanguageXMLTokenIDAssembly"), language.TokenIDType.FullName, assemblyName));
		}

		writer.WriteAttributeString(Resources.GetString("Attributes_Language_TokenColorFrom"), Resources.GetString("FixedValue_Empty"));

		// Write out the generic props
		writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentProperties"));
		writer.WriteStartElement(Resources.GetString("Tags_Properties"));
		foreach (SyntaxLanguageProperty prop in language.Properties) 
		{
			writer.WriteStartElement(Resources.GetString("Tags_Property"));
			writer.WriteAttributeString(Resources.GetString("Attributes_Property_Key"), prop.Key);
			writer.WriteAttributeString(Resources.GetString("Attributes_Property_Value"), prop.Value);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();

		// Write out the triggers
		writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentTriggers"));
		writer.WriteStartElement(Resources.GetString("Tags_Triggers"));
		foreach (Trigger trigger in language.Triggers) 
		{
			if (trigger is AutoReplaceTrigger) 
			{
				AutoReplaceTrigger curTrigger = (AutoReplaceTrigger)trigger;
				writer.WriteStartElement(Resources.GetString("Tags_AutoCompleteMemberProviders"));
				writer.WriteAttributeString(Resources.GetString("Attributes_AutoCompleteMemberProviders_Key"), curTrigger.Key);
				if (!curTrigger.AllowGlobalLookup) 
					writer.WriteAttributeString(Resources.GetString("Attributes_AutoCompleteMemberProviders_GlobalLookup"), false.ToString());

				writer.WriteStartElement(Resources.GetString("Tags_Characters"));
				foreach (CharInterval interval in curTrigger.Characters) 
				{
					for (int i = interval.Start; i <= interval.End; i++) 
					{
						writer.WriteStartElement(Resources.GetString("Tags_Character"));
						writer.WriteAttributeString(Resources.GetString("Attributes_Character_Character"), ((char)i).ToString());
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();

				writer.WriteStartElement(Resources.GetString("Tags_ValidLexicalStates"));
				foreach (LexicalState validState in curTrigger.ValidLexicalStates) 
				{
					writer.WriteStartElement(Resources.GetString("Tags_ValidLexicalState"));
					writer.WriteAttributeString(Resources.GetString("Attributes_ValidLexicalState_Key"), validState.Key);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement(); 
			}
			else if (trigger is KeyPressTrigger) 
			{
				KeyPressTrigger curTrigger = (KeyPressTrigger)trigger;
				writer.WriteStartElement(Resources.GetString("Tags_KeyPressTrigger"));
				writer.WriteAttributeString(Resources.GetString("Attributes_KeyPressTrigger_Key"), curTrigger.Key);
				if (curTrigger.AllowInReadOnlyMode) 
					writer.WriteAttributeString(Resources.GetString("Attributes_KeyPressTrigger_AllowInReadOnlyMode"), true.ToString());
				writer.WriteAttributeString(Resources.GetString("Attributes_KeyPressTrigger_Char"), curTrigger.Character.ToString());
				writer.WriteStartElement(Resources.GetString("Tags_ValidLexicalStates"));
				foreach (LexicalState validState in curTrigger.ValidLexicalStates) 
				{
					writer.WriteStartElement(Resources.GetString("Tags_ValidLexicalState"));
					writer.WriteAttributeString(Resources.GetString("Attributes_ValidLexicalState_Key"), validState.Key);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement(); 
			}
		}
		writer.WriteEndElement(); 

		// Write out the highlighting styles
		writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentHighlightingStyles"));
		writer.WriteStartElement(Resources.GetString("Tags_HighlightingStyles"));
		foreach (HighlightingStyle curStyle in language.HighlightingStyles) 
		{
			writer.WriteStartElement(Resources.GetString("Tags_HighlightingStyle"));
			writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_Key"), curStyle.Key);
			writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_Name"), curStyle.Name);
			writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_ForeColor"), string.Format(Resources.GetString("SyntaxLanguageXMLAttributesColorARGB"), curStyle.ForeColor.R, curStyle.ForeColor.G, curStyle.ForeColor.B));
			if (curStyle.BackColor != Color.Empty) 
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_BackColor"), string.Format(Resources.GetString("SyntaxLanguageXMLAttributesColorARGB"), curStyle.BackColor.R, curStyle.BackColor.G, curStyle.BackColor.B));
			if (curStyle.Bold)
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_Bold"), curStyle.Bold.ToString());
			if (curStyle.Italic)
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_Italic"), curStyle.Italic.ToString());
			if (curStyle.Underline)
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_Underline"), curStyle.Underline.ToString());
			if (curStyle.CursorName != null) 
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_CursorName"), curStyle.CursorName);
			if (curStyle.CursorModifierKeys != ModifierKeys.None) 
				writer.WriteAttributeString(Resources.GetString("Attributes_HighlightingStyle_CursorModifierKeys"), curStyle.CursorModifierKeys.ToString());
			writer.WriteEndElement(); 
		}
		writer.WriteEndElement(); 

		// Write out the macros
		writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentLexicalMacros"));
		writer.WriteStartElement(Resources.GetString("Tags_Macros"));
		foreach (LexicalMacro macro in language.LexicalMacros) 
		{
			writer.WriteStartElement(Resources.GetString("Tags_Define"));
			writer.WriteAttributeString(Resources.GetString("Attributes_Define_Key"), macro.Key);
			writer.WriteAttributeString(Resources.GetString("Attributes_Define_Pattern"), macro.Pattern);
			writer.WriteEndElement();
		}
		writer.WriteEndElement(); 

		// Write out the states
		writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentLexicalStates"));
		writer.WriteStartElement(Resources.GetString("Tags_LexicalStates"));
		foreach (LexicalState curState in language.LexicalStates) 
		{
			writer.WriteComment(string.Format(Resources.GetString("SyntaxLanguageXMLCommentLexicalState"), curState.Key));
			writer.WriteStartElement(Resources.GetString("Tags_Language"));
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_Key"), curState.Key);
			if (curState.ID != 0) 
			{
				string stateStr = GetLexicalStateKeyByID(language, curState.Key, curState.ID);
				if (stateStr != null) 
					writer.WriteAttributeString(Resources.GetString("Attributes_Language_Id"), stateStr);
			}
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_DefaultTokenKey"), curState.DefaultTokenKey);
			if (curState.DefaultTokenID != 0) 
			{
				string defaultTokenStr = GetTokenIDKeyByID(language, curState.DefaultTokenKey, curState.DefaultTokenID);
				if (defaultTokenStr != null) 
					writer.WriteAttributeString(Resources.GetString("Attributes_Language_TokenId"), defaultTokenStr);
			}
			writer.WriteAttributeString(Resources.GetString("Attributes_Language_Style"), curState.DefaultHighlightingStyle.Key);

			// Write out the child language transition
			if (curState.LexicalStateTransitionLexicalState != null) 
			{
				writer.WriteAttributeString(Resources.GetString("Attributes_Language_ChildLanguageKey"), curState.LexicalStateTransitionLexicalState.Language.Key);
				if (curState.LexicalStateTransitionLexicalState.Language.BackColor != Color.Empty) 
					writer.WriteAttributeString(Resources.GetString("Attributes_Language_BackColor"), string.Format(Resources.GetString("SyntaxLanguageXMLAttributesColorARGB"), curState.LexicalStateTransitionLexicalState.Language.BackColor.R, curState.LexicalStateTransitionLexicalState.Language.BackColor.G, curState.LexicalStateTransitionLexicalState.Language.BackColor.B));
				childLanguages.Add(curState.LexicalStateTransitionLexicalState.Language);
			}

			// Write out the lexical scopes
			if (curState.LexicalScopes.Count > 0) 
			{
				writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentLexicalStateScope"));
				writer.WriteStartElement(Resources.GetString("Tags_LexicalScopes"));
				foreach (LexicalScope curScope in curState.LexicalScopes) 
				{
					writer.WriteStartElement(Resources.GetString("Tags_LexicalScope"));
					if ((curScope.StartLexicalPatternGroup != null) && (curScope.EndLexicalPatternGroup != null) && (curScope.StartLexicalPatternGroup.EndBracket == curScope.EndLexicalPatternGroup) && (curScope.EndLexicalPatternGroup.StartBracket == curScope.StartLexicalPatternGroup))
						writer.WriteAttributeString(Resources.GetString("Attributes_LexicalScope_OnPush"), Resources.GetString("FixedValue_False"));
					SavePattern(language, writer, curScope.StartLexicalPatternGroup);
					SavePattern(language, writer, curScope.EndLexicalPatternGroup);
					if (curScope.LexicalStateTransition != null) 
					{
						writer.WriteStartElement(Resources.GetString("Tags_Transition"));
						writer.WriteAttributeString(Resources.GetString("Attributes_Transition_ChildLanguageKey"), curScope.LexicalStateTransition.ChildLexicalState.Language.Key);
						if (curScope.LexicalStateTransition.ChildLexicalState.Language.BackColor != Color.Empty) 
							writer.WriteAttributeString(Resources.GetString("Attributes_Transition_BackColor"), string.Format(Resources.GetString("SyntaxLanguageXMLAttributesColorARGB"), curScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.R, curScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.G, curScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.B));
						childLanguages.Add(curScope.LexicalStateTransition.ChildLexicalState.Language);
						SavePattern(language, writer, curScope.LexicalStateTransition.ChildLexicalScope.EndLexicalPatternGroup);
						writer.WriteEndElement(); 
					}
					writer.WriteEndElement(); 
				}
				writer.WriteEndElement(); 
			}

			// Write out the pattern groups
			if (curState.LexicalPatternGroups.Count > 0) 
			{
				writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentPatternGroups"));
				writer.WriteStartElement(Resources.GetString("Tags_PatternGroups"));
				foreach (LexicalPatternGroup curGroup in curState.LexicalPatternGroups) 
					SavePattern(language, writer, curGroup);
				writer.WriteEndElement(); 
			}

			// Write out the child states
			if (curState.ChildLexicalStates.Count > 0) 
			{
				writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentChildLexicalStates"));
				writer.WriteStartElement(Resources.GetString("Tags_ChildLexicalStates"));
				foreach (LexicalState childState in curState.ChildLexicalStates) 
				{
					writer.WriteStartElement(Resources.GetString("Tags_ChildLexicalState"));
					writer.WriteAttributeString(Resources.GetString("Attributes_ChildLexicalState_Key"), childState.Key);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement(); 
		}
		writer.WriteEndElement();

		// Write out the example
		if (language.ExampleText != null) 
		{
			writer.WriteComment(Resources.GetString("SyntaxLanguageXMLCommentExampleMarkup"));
			writer.WriteStartElement(Resources.GetString("Tags_Example"));
			writer.WriteCData(language.ExampleText);
			writer.WriteEndElement();
		}

		writer.WriteEndElement(); 

		// Write out the child languages
		foreach (SyntaxLanguage curLanguage in childLanguages) 
			SaveLanguage(curLanguage, writer, savedLanguages);
	}

	/// <summary>
	/// Writes a <see cref="LexicalPatternGroup" />.
	/// </summary>
	/// <param name="language">The language that owns the group.</param>
	/// <param name="writer">The writer to write to.</param>
	/// <param name="group">The group to write.</param>
	private void SavePattern(SyntaxLanguage language, XmlTextWriter writer, LexicalPatternGroup group)
	{
		if (group == null) 
			return;

		const int initialTabs = 7;

		writer.WriteStartElement(group.PatternType + Resources.GetString("Tags_ItemSuffix"));

		if (group.LexicalScope != null) 
		{
			if (group.LexicalScope.StartLexicalPatternGroup == group) 
				writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_LexicalScope"), Resources.GetString("FixedValue_Start"));
			else
				writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_LexicalScope"), Resources.GetString("FixedValue_End"));
		}

		if (group.Key != null)
			writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_Key"), group.Key);
		writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_TokenKey"), group.TokenKey);
		if (group.TokenID != 0) 
		{
			string tokenStr = GetTokenIDKeyByID(language, group.TokenKey, group.TokenID);
			if (tokenStr != null) 
				writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_TokenId"), tokenStr);
		}

		if ((group.LexicalState == null) || (group.HighlightingStyle != group.LexicalState.DefaultHighlightingStyle))
			writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_Style"), group.HighlightingStyle.Key);

		if (group.Count == 1) 
			writer.WriteAttributeString(Resources.GetString("Attributes_PatternGroup_Pattern"), group[0].Pattern);

		if (group.LookBehindPattern != null) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_LookBehind"), group.LookBehindPattern);
		if (group.LookAheadPattern != null) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_LookAhead"), group.LookAheadPattern);
		if (group.CaseSensitivity != CaseSensitivity.Insensitive) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_CaseSensitive"), group.CaseSensitivity.ToString());
		if (group.IsWhitespace) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_Whitespace"), group.IsWhitespace.ToString());
		if (group.IsContentDivider) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_ContentDivider"), group.IsContentDivider.ToString());
		if (group.StartBracket != null) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_StartBracket"), group.StartBracket.Key);
		if (group.EndBracket != null) 
			writer.WriteAttributeString(Resources.GetString("Attributes_StartsWith_EndBracket"), group.EndBracket.Key);

		// Write out multiple patterns as child elements
		if ((group.Count > 1) && (group.LexicalScope == null)) 
		{
			switch (group.PatternType) 
			{
				case LexicalPatternType.Explicit:
					writer.WriteStartElement(Resources.GetString("Tags_ExplicitPatterns"));
					writer.WriteString(Resources.GetString("FixedValue_NewLine") + new string('\t', initialTabs));
					for (int i = 0; i < group.Count; i++)
					{
						writer.WriteString(group[i].Pattern + Resources.GetString("FixedValue_Space"));
						if ((i % 10 == 9) && (i != group.Count - 1)) 
							writer.WriteString(Resources.GetString("FixedValue_NewLine") + new string('\t', initialTabs));
					}
					writer.WriteString(Resources.GetString("FixedValue_NewLine") + new string('\t', initialTabs - 1));
					writer.WriteEndElement();
					break;
				case LexicalPatternType.Regex:
					for (int i = 0; i < group.Count; i++) 
					{
						writer.WriteStartElement(Resources.GetString("Tags_RegexPattern"));
						writer.WriteAttributeString(Resources.GetString("Attributes_RegexPattern_Pattern"), group[i].Pattern);
						writer.WriteEndElement(); 
					}
					break;
			}
		}

		writer.WriteEndElement(); 
	}

	private void LoadError(SyntaxLanguage language, XmlTextReader reader, string errorText)
	{
		LoadError(language, reader, errorText, null);
	}

	private void LoadError(SyntaxLanguage language, XmlTextReader reader, string errorText, Exception innerException)
	{
		LoadError(language, reader, errorText, innerException, true);	
	}

	private void LoadError(SyntaxLanguage language, XmlTextReader reader, string errorText, Exception innerException, bool displayLine)
	{
		string fileName = Resources.GetString("FixedValue_Empty");
		string key = Resources.GetString("FixedValue_Empty");
		string lineStr;
		if (language != null) 
		{
			key = language.Key;
			if ((language.XmlLoadInfo.FilePath != null) && (language.XmlLoadInfo.FileName != null)) 
				fileName = language.XmlLoadInfo.FilePath + language.XmlLoadInfo.FileName;
			else
				fileName = Resources.GetString("FixedValue_Language") + language.Key;
		}
		if (displayLine) 
			lineStr = Resources.GetString("FixedValue_LineBeginBracket") + reader.LineNumber + Resources.GetString("FixedValue_CharBeginBracket") + reader.LinePosition;
		else
			lineStr = string.Empty;
		throw new InvalidLanguageDefinitionException(Resources.GetString("FixedValue_LanguageBeginBracket") + key + Resources.GetString("FixedValue_EndBracketSpace") + errorText + lineStr + Resources.GetString("FixedValue_FileBeginBracket") + fileName + Resources.GetString("FixedValue_EndBracket"), innerException);
	}

	private void LoadUnhandledElement(SyntaxLanguage language, XmlTextReader reader, string location)
	{
		LoadError(language, reader, Resources.GetString("SyntaxLanguageXMLUnhandled") + location + Resources.GetString("FixedValue_Colon") + reader.Name + Resources.GetString("FixedValue_Period"));
	}

	/// <summary>
	/// Loads a collection of <see cref="SyntaxLanguage" /> instances from the specified <see cref="XmlTextReader" />.
	/// </summary>
	/// <param name="reader">The <see cref="XmlTextReader" /> to read from.</param>
	/// <param name="filePath">The full path to the file containing the specified reader.</param>
	/// <returns>A <see cref="SyntaxLanguageCollection" /> instance.</returns>
	internal SyntaxLanguageCollection LoadLanguages(XmlTextReader reader, string filePath)
	{
		return LoadObject(reader, filePath);
	}

	/// <summary>
	/// Saves a <see cref="SyntaxLanguage" /> instance into the specified writer.
	/// </summary>
	/// <param name="language">The <see cref="SyntaxLanguage" /> instance to write.</param>
	/// <param name="writer">The writer to which the language is written.</param>
	internal void WriteLanguageDefinition(SyntaxLanguage language, XmlTextWriter writer)
	{
		writer.WriteStartDocument();
		writer.WriteStartElement(Resources.GetString("Tags_Root"));
		SaveLanguage(language, writer, new StringCollection());
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}
}
