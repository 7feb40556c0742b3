using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides a character and word based API for navigating text that uses a specific encoding.
	/// </summary>
	/// <remarks>
	/// Constructor is intentionally internaL.
	/// </remarks>
	public partial class TextStream
	{
		/// <summary>
		/// Advances to the end of the current word.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToCurrentWordEnd()
		{
			bool passedWhitespace = false;
			bool passedNonWhitespace = false;
			bool inWord = false;
			while (this.Position < this.Length)
			{
				char character = this.Read();
				if (character == '\n')
				{
					this.Seek(-1);
					return true;
				}
				if (char.IsWhiteSpace(character))
				{
					if (passedNonWhitespace)
					{
						this.Seek(-1);
						return true;
					}
					passedWhitespace = true;
					continue;
				}
				passedNonWhitespace = true;
				if (passedWhitespace)
				{
					this.Seek(-1);
					return true;
				}
				if (!inWord)
				{
					if (char.IsLetterOrDigit(character) || this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
					{
						inWord = true;
					}
				}
				else if (!char.IsLetterOrDigit(character) && !this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
				{
					this.Seek(-1);
					return true;
				}
				if (this.Document.Language.WordStandaloneCharacters.Contains(character))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Advances to the beginning of the current word.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToCurrentWordStart()
		{
			bool passedWhitespace = false;
			bool passedNonWhitespace = false;
			bool inWord = false;
			while (this.Position > 0)
			{
				char character = this.ReadReverse();
				if (char.IsWhiteSpace(character))
				{
					if (passedNonWhitespace)
					{
						this.Seek(1);
						return true;
					}
					passedWhitespace = true;
					continue;
				}
				passedNonWhitespace = true;
				if (passedWhitespace)
				{
					this.Seek(1);
					return true;
				}
				if (!inWord)
				{
					if (char.IsLetterOrDigit(character) || this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
					{
						inWord = true;
					}
				}
				else if (!char.IsLetterOrDigit(character) && !this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
				{
					this.Seek(1);
					return true;
				}
				if (this.Document.Language.WordStandaloneCharacters.Contains(character))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Advances to the end of the current token.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToNextToken()
		{
			this.UpdateCurrentToken();
			return this.MoveToNextToken();
		}

		/// <summary>
		/// Advances to the end of a specified number of tokens from the current one.
		/// </summary>
		/// <param name="count">The number of tokens to advance.</param>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToNextToken(int count)
		{
			this.UpdateCurrentToken();
			for (int i = 0; i < count; i++)
			{
				if (!this.MoveToNextToken())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Advances to the end of the next token whose key matches the key specified.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToNextToken(string key)
		{
			this.UpdateCurrentToken();
			while (this.MoveToNextToken())
			{
				if (this.CurrentToken.Key == key)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Advances to the beginning of the next word.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToNextWordStart()
		{
			int position = this.Position;
			bool passedWhitespace = false;
			bool inWord = false;
			bool passedStandaloneCharacter = false;
			while (this.Position < this.Length)
			{
				char character = this.Read();
				if (character == '\n' && this.Position - position > 1)
				{
					this.Seek(-1);
					return true;
				}
				if (char.IsWhiteSpace(character))
				{
					passedWhitespace = true;
					continue;
				}
				if (passedWhitespace || passedStandaloneCharacter)
				{
					this.Seek(-1);
					return true;
				}
				if (!inWord)
				{
					if (char.IsLetterOrDigit(character) || this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
					{
						inWord = true;
					}
				}
				else if (!char.IsLetterOrDigit(character) && !this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
				{
					this.Seek(-1);
					return true;
				}
				if (this.Document.Language.WordStandaloneCharacters.Contains(character))
				{
					passedStandaloneCharacter = true;
				}
			}
			return false;
		}

		/// <summary>
		/// Moves backward to the beginning of the previous token.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was moved to the previous token; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToPreviousToken()
		{
			this.UpdateCurrentToken();
			return this.MoveToPreviousToken();
		}

		/// <summary>
		/// Moves backward to the beginning of a specified number of tokens from the current one.
		/// </summary>
		/// <param name="count">The number of tokens to move backward.</param>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToPreviousToken(int count)
		{
			this.UpdateCurrentToken();
			for (int i = 0; i < count; i++)
			{
				if (!this.MoveToPreviousToken())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Moves backward to the beginning of the previous token whose key matches the key specified.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToPreviousToken(string key)
		{
			this.UpdateCurrentToken();
			while (this.MoveToPreviousToken())
			{
				if (this.CurrentToken.Key == key)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Advances backwards to the beginning of the previous word.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the pointer was advanced; otherwise, <see langword="false" />.
		/// </returns>
		public bool GoToPreviousWordStart()
		{
			int position = this.Position;
			bool passedNonWhitespace = false;
			bool inWord = false;
			while (this.Position > 0)
			{
				char character = this.ReadReverse();
				if (character == '\n' && position - this.Position > 1)
				{
					this.Seek(1);
					return true;
				}
				if (char.IsWhiteSpace(character))
				{
					if (passedNonWhitespace)
					{
						this.Seek(1);
						return true;
					}
					continue;
				}
				passedNonWhitespace = true;
				if (!inWord)
				{
					if (char.IsLetterOrDigit(character) || this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
					{
						inWord = true;
					}
				}
				else if (!char.IsLetterOrDigit(character) && !this.Document.Language.WordContainsAdditionalCharacters.Contains(character))
				{
					this.Seek(1);
					return true;
				}
				if (this.Document.Language.WordStandaloneCharacters.Contains(character))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the character at the offset.
		/// </summary>
		/// <returns>The character at the offset.</returns>
		public char Peek()
		{
			return this.document[this.currentOffset];
		}

		/// <summary>
		/// Returns the character at the offset before an offset.
		/// </summary>
		/// <returns>The character at the offset before an offset.</returns>
		public char PeekReverse()
		{
			return this.document[this.currentOffset - 1];
		}

		/// <summary>
		/// Returns the character at the pointer and increments to the next character.
		/// </summary>
		/// <returns>The character at the pointer.</returns>
		public char Read()
		{
			char result = this.document[this.currentOffset];
			this.Seek(1);
			return result;
		}

		/// <summary>
		/// Returns the character before the pointer and then decrements to the previous character.
		/// </summary>
		/// <returns>The character before the pointer.</returns>
		public char ReadReverse()
		{
			this.Seek(-1);
			return this.document[this.currentOffset];
		}

		/// <summary>
		/// Moves the pointer by the given offset, relative to the current pointer position.
		/// </summary>
		/// <param name="offset">The relative amount to seek.</param>
		public void Seek(int offset)
		{
			if (offset > 0)
			{
				this.currentOffset = Math.Min(this.currentOffset + offset, this.document.Length);
				return;
			}
			this.currentOffset = Math.Max(this.currentOffset + offset, -1);
		}
	}
}
