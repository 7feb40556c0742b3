using QuaneniaSoftware.ComponentModel;
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides a character and word based API for navigating text that uses a specific encoding.
	/// </summary>
	public partial class TextStream : DisposableObject
	{
		/// <summary>
		/// Gets the <see cref="P:QuaneniaSoftware.SyntaxEditor.TextStream.CurrentToken" />.
		/// </summary>
		/// <value>The <see cref="P:QuaneniaSoftware.SyntaxEditor.TextStream.CurrentToken" />.</value>
		public Token CurrentToken
		{
			get
			{
				this.UpdateCurrentToken();
				return this.currentToken;
			}
		}

		/// <summary>
		/// Gets the <see cref="P:QuaneniaSoftware.SyntaxEditor.TextStream.Document" /> in which the stream resides.
		/// </summary>
		/// <value>The <see cref="P:QuaneniaSoftware.SyntaxEditor.TextStream.Document" /> in which the stream resides.</value>
		public Document Document
		{
			get
			{
				return this.document;
			}
		}

		/// <summary>
		/// Gets whether the pointer is past that of the end of the document.
		/// </summary>
		/// <value>Whether the pointer is past that of the end of the document.</value>
		public bool IsPastEnd
		{
			get
			{
				return this.currentOffset >= this.document.Length;
			}
		}

		/// <summary>
		/// Gets the length of the stream.
		/// </summary>
		/// <value>The length of the stream.</value>
		public int Length
		{
			get
			{
				return this.document.Length;
			}
		}


		/// <summary>
		/// Gets or sets the position of the pointer.
		/// </summary>
		/// <value>The position of the pointer.</value>
		public int Position
		{
			get
			{
				return this.currentOffset;
			}
			set
			{
				this.currentOffset = value;
			}
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.TextStream" /> instance over the given document at its start.
		/// </summary>
		/// <param name="document">The document over which to base the stream.</param>
		internal TextStream(Document document)
			: this(document, 0)
		{
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.TextStream" /> instance over the given document.
		/// </summary>
		/// <param name="document">The document over which to base the stream.</param>
		/// <param name="currentOffset">The current offset position.</param>
		internal TextStream(Document document, int currentOffset)
		{
			this.document = document;
			this.currentOffset = currentOffset;
		}

		/// <summary>
		/// Moves forward to the beginning of the next token.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was moved to the next token; otherwise, <see langword="false" />.
		/// </returns>
		internal bool MoveToNextToken()
		{
			if (this.tokenIndex + 1 >= this.document.Tokens.Count)
			{
				while (this.Position < this.Length)
				{
					this.Position = this.Length;
				}
			}
			else
			{
				this.Position = this.document.Tokens[this.tokenIndex = this.tokenIndex + 1].StartOffset;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves backward to the beginning of the previous token.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was moved to the previous token; otherwise, <see langword="false" />.
		/// </returns>
		internal bool MoveToPreviousToken()
		{
			if (this.tokenIndex <= 0)
			{
				while (this.Position > 0)
				{
					this.Position = 0;
				}
			}
			else
			{
				this.Position = this.document.Tokens[this.tokenIndex = this.tokenIndex - 1].StartOffset;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates all tokens for sequential corectness.
		/// </summary>
		internal void VerifyTokenContiguity(bool includeComments)
		{
			this.Position = 0;
			Token token = this.CurrentToken;
			while (this.MoveToNextToken())
			{
				if (token.EndOffset != this.CurrentToken.StartOffset - 1)
				{
					string text = string.Format(Module.DecryptString("12_521-43673", 9), token.EndOffset, this.CurrentToken.StartOffset);
					throw new ApplicationException(text);
				}
				token = this.CurrentToken;
			}
		}

		/// <summary>
		/// Returns a string from the underlying encoded text.
		/// </summary>
		/// <param name="start">The starting offset of the text to return.</param>
		/// <param name="length">The number of characters to return.</param>
		/// <returns>A string from the underlying encoded text.</returns>
		internal string GetText(int start, int length)
		{
			return this.document.GetSubstring(start, length);
		}

		/// <summary>
		/// Updates the current token so that it contains the pointer.
		/// </summary>
		private void UpdateCurrentToken()
		{
			if (this.tokenIndex < this.document.Tokens.Count)
			{
				this.currentToken = this.document.Tokens[this.tokenIndex];
				if (this.currentToken.Contains(this.currentOffset))
				{
					return;
				}
				if (this.tokenIndex + 1 < this.document.Tokens.Count)
				{
					this.currentToken = this.document.Tokens[this.tokenIndex + 1];
					if (this.currentToken.Contains(this.currentOffset))
					{
						this.tokenIndex++;
						return;
					}
				}
			}
			this.tokenIndex = this.document.Tokens.IndexOf(this.currentOffset);
			this.currentToken = this.document.Tokens[this.tokenIndex];
		}

		/// <summary>
		/// The current token;
		/// </summary>
		private Token currentToken;

		/// <summary>
		/// The current token index;
		/// </summary>
		private int tokenIndex;

		/// <summary>
		/// The Document over which the stream was based.
		/// </summary>
		private Document document;

		/// <summary>
		/// The pointer position within the document.
		/// </summary>
		private int currentOffset;
	}
}
