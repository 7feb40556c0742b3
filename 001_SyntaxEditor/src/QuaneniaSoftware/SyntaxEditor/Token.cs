using QuaneniaSoftware.ComponentModel;
using System;
using System.Drawing.Design;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a language element in a <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" />.
	/// </summary>
	public class Token
	{
		/// <summary>
		/// The id of the end-of-document virtual token.
		/// </summary>
		public const int EndOfDocumentTokenID = -1;

		/// <summary>
		/// Gets the state which declared the token.
		/// </summary>
		/// <value>The state which declared the token.</value>
		internal LexicalState DeclaringLexicalState
		{
			get
			{
				return this.definition.a();
			}
		}

		/// <summary>
		/// Determines whether the given token has the same lexical pattern or lexical pattern group as this token.
		/// </summary>
		internal bool HasSameDefinitionAs(Token token)
		{
			return this.definition.Equals(token.definition);
		}

		/// <summary>
		/// Gets the pattern information that are associated with the token.
		/// </summary>
		/// <value>The pattern information that are associated with the token.</value>
		internal LexicalParseFlags LexicalParseFlags
		{
			get
			{
				return this.definition.b();
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalScope" /> with which the token is associated.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalScope" /> with which the token is associated.</value>
		internal LexicalScope LexicalScope
		{
			get
			{
				return this.definition.h();
			}
		}

		/// <summary>
		/// Adjusts the start offset of a token.
		/// </summary>
		/// <param name="delta">The amount by which to adjust the start offset.</param>
		internal void ShiftStart(int delta)
		{
			this.startOffset += delta;
		}

		/// <summary>
		/// Clones the token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <returns>The cloned token.</returns>
		internal Token CloneAt(int startOffset, int length)
		{
			Token token = new Token(startOffset, length);
			token.modified = this.modified;
			token.SetDefinition(this.definition);
			return token;
		}

		/// <summary>
		/// Sets the pattern information that are associated with the token.
		/// </summary>
		/// <param name="flag">The flag to set or clear.</param>
		/// <param name="value">Whether to set the flag.</param>
		internal void SetParseFlag(LexicalParseFlags flag, bool value)
		{
			if (value)
			{
				this.definition.a(this.definition.b() | flag);
				return;
			}
			this.definition.a(this.definition.b() & ~flag);
		}

		/// <summary>
		/// Associates the token with a new language element.
		/// </summary>
		/// <param name="definition">The new language element to use.</param>
		/// <returns>
		/// <c>false</c> if the given language element is already associated with the token; otherwise, <c>true</c>.
		/// </returns>
		internal bool SetDefinition(IParseData definition)
		{
			if (definition == null)
			{
				return true;
			}
			if (definition.Equals(this.definition))
			{
				return false;
			}
			this.definition = definition;
			this.customHighlightingStyle = null;
			return true;
		}

		/// <summary>
		/// Updates the start offset and length of the token.
		/// </summary>
		/// <param name="startOffset">The start offset.</param>
		/// <param name="length">The length.</param>
		internal void Move(int startOffset, int length)
		{
			this.startOffset = startOffset;
			this.length = length;
		}

		/// <summary>
		/// Returns whether the token contains the character at the given offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether the token contains the character at the given offset.</returns>
		public bool Contains(int offset)
		{
			return offset >= this.startOffset && offset <= this.EndOffset;
		}

		/// <summary>
		/// Gets or sets the type of the content divider.
		/// </summary>
		/// <value>The type of the content divider.</value>
		public TokenContentDividerType ContentDividerType
		{
			get
			{
				if ((this.definition.b() & LexicalParseFlags.ContentDividerMask) != LexicalParseFlags.None)
				{
					if ((this.definition.b() & LexicalParseFlags.ContentDividerAfter) == LexicalParseFlags.ContentDividerAfter)
					{
						return TokenContentDividerType.After;
					}
					if ((this.definition.b() & LexicalParseFlags.ContentDividerBefore) == LexicalParseFlags.ContentDividerBefore)
					{
						return TokenContentDividerType.Before;
					}
					if ((this.definition.b() & LexicalParseFlags.ContentDividerNone) == LexicalParseFlags.ContentDividerNone)
					{
						return TokenContentDividerType.None;
					}
				}
				return TokenContentDividerType.LexicalPatternGroup;
			}
			set
			{
				this.SetParseFlag(LexicalParseFlags.ContentDividerBefore, value == TokenContentDividerType.Before);
				this.SetParseFlag(LexicalParseFlags.ContentDividerAfter, value == TokenContentDividerType.After);
				this.SetParseFlag(LexicalParseFlags.ContentDividerNone, value == TokenContentDividerType.None);
			}
		}

		/// <summary>
		/// Gets the content divider type that should be used by the token.
		/// </summary>
		/// <value>The content divider type that should be used by the token.</value>
		public TokenContentDividerType ContentDividerTypeResolved
		{
			get
			{
				TokenContentDividerType result = this.ContentDividerType;
				if (result == TokenContentDividerType.LexicalPatternGroup)
				{
					if (this.definition.d())
					{
						return TokenContentDividerType.After;
					}
					return TokenContentDividerType.None;
				}
				return result;
			}
		}

		/// <summary>
		/// Gets or sets the custom <see cref="T:QuaneniaSoftware.SyntaxEditor.HighlightingStyle" /> that will override the style from the underlying <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPattern" /> or <see cref="T:QuaneniaSoftware.SyntaxEditor.SemanticParseData" />.
		/// </summary>
		/// <value>The custom <see cref="T:QuaneniaSoftware.SyntaxEditor.HighlightingStyle" /> that will override the style from the underlying <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPattern" /> or <see cref="T:QuaneniaSoftware.SyntaxEditor.SemanticParseData" />.</value>
		public HighlightingStyle CustomHighlightingStyle
		{
			get
			{
				return this.customHighlightingStyle;
			}
			set
			{
				this.customHighlightingStyle = value;
			}
		}

		/// <summary>
		/// Gets the cached end offset of the token.
		/// </summary>
		/// <value>The cached end offset of the token.</value>
		public int EndOffset
		{
			get
			{
				return this.startOffset + this.length - 1;
			}
		}

		/// <summary>
		/// Returns whether this element has a certain language element flag set.
		/// </summary>
		/// <param name="flag">The flag to test.</param>
		/// <returns>Whether this element has a certain flag set.</returns>
		public bool HasFlag(LexicalParseFlags flag)
		{
			return this.definition.b(flag);
		}

		/// <summary>
		/// Gets the highlighting style for the language element
		/// </summary>
		/// <value>The highlighting style for the language element.</value>
		public HighlightingStyle HighlightingStyle
		{
			get
			{
				if (this.customHighlightingStyle == null)
				{
					return this.definition.c();
				}
				return this.customHighlightingStyle;
			}
		}

		/// <summary>
		/// Gets the id of the token.
		/// </summary>
		/// <value>The id of the token.</value>
		public int ID
		{
			get
			{
				return this.definition.l();
			}
		}

		/// <summary>
		/// Gets whether the element is the <c>EndOfDocumentElement</c> instance.
		/// </summary>
		/// <value>Whether the element is the <c>EndOfDocumentElement</c> instance.</value>
		public bool IsEndOfDocument
		{
			get
			{
				return this.definition is EndOfDocumentDefinition;
			}
		}

		/// <summary>
		/// Gets whether the element consists only of whitespace.
		/// </summary>
		/// <value>Whether the element consists only of whitespace.</value>
		public bool IsWhitespace
		{
			get
			{
				return this.definition.e();
			}
		}

		/// <summary>
		/// Gets the keyword for the element.
		/// </summary>
		/// <value>The keyword for the element.</value>
		public virtual string Key
		{
			get
			{
				return this.definition.m();
			}
		}

		/// <summary>
		/// Gets the language of the token.
		/// </summary>
		/// <value>The language of the token.</value>
		public SyntaxLanguage Language
		{
			get
			{
				return this.definition.j();
			}
		}

		/// <summary>
		/// Gets the cached length of the token.
		/// </summary>
		/// <value>The cached length of the token.</value>
		public int Length
		{
			get
			{
				return this.length;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPattern" /> that the token represents.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPattern" /> that the token represents.</value>
		public LexicalPattern LexicalPattern
		{
			get
			{
				return this.definition.f();
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup" /> that the token represents.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup" /> that the token represents.</value>
		public LexicalPatternGroup LexicalPatternGroup
		{
			get
			{
				return this.definition.g();
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalState" /> with which the token is associated.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.LexicalState" /> with which the token is associated.</value>
		public LexicalState LexicalState
		{
			get
			{
				return this.definition.i();
			}
		}

		/// <summary>
		/// Gets or sets whether the token is marked as modified; such that it will need to be reparsed.
		/// </summary>
		/// <value>Whether the token is marked as modified; such that it will need to be reparsed.</value>
		public bool Modified
		{
			get
			{
				return this.modified;
			}
			set
			{
				this.modified = value;
			}
		}

		/// <summary>
		/// Gets zero-based depth of token nesting.
		/// </summary>
		/// <value>Zero-based depth of token nesting.</value>
		public int NestingDepth
		{
			get
			{
				int depth = 0;
				for (Token parentToken = this.ParentToken; parentToken != null; parentToken = parentToken.ParentToken)
				{
					depth++;
				}
				return depth;
			}
		}

		/// <summary>
		/// Gets the token that has scanned the token as part of its content scanning.
		/// </summary>
		/// <value>The token that has scanned the token as part of its content scanning.</value>
		public Token ParentToken
		{
			get
			{
				return this.definition.k();
			}
		}

		/// <summary>
		/// Gets or sets the semantic parse data associated with this <see cref="T:QuaneniaSoftware.SyntaxEditor.Token" />.
		/// </summary>
		/// <value>The semantic parse data associated with this <see cref="T:QuaneniaSoftware.SyntaxEditor.Token" />.</value>
		public object SemanticParseData
		{
			get
			{
				return this.semanticParseData;
			}
			set
			{
				this.semanticParseData = value;
			}
		}

		/// <summary>
		/// Gets the cached start offset of the token.
		/// </summary>
		/// <value>The cached start offset of the token.</value>
		public int StartOffset
		{
			get
			{
				return this.startOffset;
			}
		}
		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.Token" /> instance.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		internal Token(int startOffset, int length)
			: this(startOffset, length, null)
		{
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.Token" /> instance.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="definition">The language element with which the token is associated.</param>
		internal Token(int startOffset, int length, IParseData definition)
		{
			this.startOffset = startOffset;
			this.length = length;
			this.definition = definition;
		}

		/// <summary>
		/// The internal modified flag.
		/// </summary>
		private bool modified;

		/// <summary>
		/// The start offset of the token.
		/// </summary>
		private int startOffset;

		/// <summary>
		/// The internal parse data with which this token is associated.
		/// </summary>
		private IParseData definition;

		/// <summary>
		/// Contains additional semantic data about the token.
		/// </summary>
		private object semanticParseData;

		/// <summary>
		/// Custom highlighting style that overrides the style of the associated parse data.
		/// </summary>
		private HighlightingStyle customHighlightingStyle;

		/// <summary>
		/// The length of the token.
		/// </summary>
		private int length;
	}
}
