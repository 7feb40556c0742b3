namespace QuaneniaSoftware.SyntaxEditor {

	using System;
	using System.Collections;

	/// <summary>
	/// Represents a collection of parsed tokens in a document.
	/// </summary>
	public class TokenCollection : System.Collections.ReadOnlyCollectionBase, ITokenRelexer {
		
		private Document				document;					// A reference to the document that owns the token collection
		private int						cachedIndex					= 0;	// The index at which the next lexical change is checked.  This is a performance optimization.
		private ArrayList				deletedTokens				= new ArrayList();	// The list of old deleted tokens that were removed during a reparse
		
		internal TokenCollection(Document document) {
			this.document = document;
			this.ResetTokens();
		}
		
		void ITokenRelexer.CompleteWork() {
		}
		
		void ITokenRelexer.SetCachedIndex(int startOffset) {
			this.cachedIndex = this.IndexOf(startOffset);
		}
		
		/// <summary>
		/// Modifies the <see cref="TokenCollection"/> to represent the lexical changes made during a fast lexical change.
		/// </summary>
		/// <param name="offset">The offset at which the lexical change occurred.</param>
		/// <param name="length">The number of characters affected starting at the specified offset.</param>
		/// <param name="parseData">The parse data used to obtain the lexical changes.</param>
		/// <param name="currentToken">The token that was replaced</param>
		/// <returns><b>false</b> if the parse data could not be applied to a token that was replaced as a whole; otherwise, <b>true</b>.</returns>
		bool ITokenRelexer.FastLexicalReplace(int offset, int length, IParseData parseData, out Token currentToken) {
			bool result = true;
			int currentIndex = this.cachedIndex;
			currentToken = this[currentIndex];

			// Find the token containing the offset.  Seek.
			if (!currentToken.Contains(offset)) {
				currentIndex = this.IndexOf(offset);
				currentToken = this[currentIndex];
			}

			// Increment cachedIndex so that the next check starts with the token after this one
			this.cachedIndex = currentIndex + 1;

			// The token starts before the replaced area
			if (offset != currentToken.StartOffset) {
				length += offset - currentToken.StartOffset;		// Add the beginning length of the token to be included in the replacement
				offset = currentToken.StartOffset;					// Set the offset to include the beginning of the token
			}

			// Find an existing token that contains the end position of the replaced area
			int endIndex = currentIndex;
			if (!currentToken.Contains(offset + length - 1))	// Optimization
				endIndex = this.IndexOf(offset + length - 1);

			// The replaced area covers exactly the current token
			if (length == currentToken.Length) {
				if (currentToken.SetDefinition(parseData))
					currentToken.Modified = true;
				else {
					currentToken.Modified = false;
					result = false;
				}
				return result;
			}

			// The lexical changes affected only some of the existing token
			else if (length < currentToken.Length) {
				// Remove an unaffected part from the end of the existing token and add it to a new token
				currentToken.Modified = true;
				this.SplitIntoTwoTokens(currentIndex, length);
				currentToken.SetDefinition(parseData);
				return result;
			}

			// The lexical changes affected the current token and subsequent tokens
			currentToken.Move(offset, length);
			currentToken.Modified = true;
			currentToken.SetDefinition(parseData);

			// Delete all tokens that lie completely in the area
			while (currentIndex + 1 < endIndex) {
				this.deletedTokens.Add(this[currentIndex + 1]);
				base.InnerList.RemoveAt(currentIndex + 1);
				endIndex--;
			}

			// Delete the last token if it ends with the area, otherwise move its start past the area
			Token endToken = this[currentIndex + 1];
			if (endToken.EndOffset == offset + length - 1) {
				this.deletedTokens.Add(endToken);
				base.InnerList.RemoveAt(currentIndex + 1);
			}
			else {
				endToken.Move(offset + length, endToken.EndOffset - (offset + length) + 1);
				endToken.Modified = true;
			}

			return result;
		}
		
		/// <summary>
		/// Counts the tokens that use each lexical pattern and lexical state.
		/// </summary>
		internal void CountLexicalUsage() {

			// Get lexical state histogram
			Hashtable lexicalStates = new Hashtable();
			for (int i = 0; i < base.Count; i++) {
				Token token = this[i];

				// Check for a lexical pattern
				if (token.LexicalPattern != null) {
					int count = (lexicalStates.ContainsKey(token.LexicalPattern) ? (int)lexicalStates[token.LexicalPattern] : 0);
					lexicalStates[token.LexicalPattern] = count + 1;
				}

				// Check for a lexical state
				else if (token.LexicalState != null) {
					int count = (lexicalStates.ContainsKey(token.LexicalState) ? (int)lexicalStates[token.LexicalState] : 0);
					lexicalStates[token.LexicalState] = count + 1;
				}
			}
		}

		/// <summary>
		/// Shifts the tokens affected by a modification.
		/// </summary>
		/// <param name="tokenIndex">The index of the first token to shift.</param>
		/// <param name="lengthDelta">The number of characters by which to shift the tokens.</param>
		private void UpdateTokenLengths(int tokenIndex, int lengthDelta) {
			if (lengthDelta == 0) return;

			// Update subsequent tokens
			for (int i = tokenIndex; i < base.Count; i++)
				this[i].ShiftStart(lengthDelta);
		}
		
		/// <summary>
		/// Clears the contents of the token collection and moves the old tokens to the deleted tokens.
		/// </summary>
		internal void ResetTokens() {
			this.deletedTokens.Clear();
			this.deletedTokens.AddRange(base.InnerList);

			// Clear the inner list
			base.InnerList.Clear();

			Token token;
			if (this.document.Length > 0) {
				token = new Token(0, this.document.Length);
				base.InnerList.Add(token);
			}
			token = new Token(this.document.Length, 1);
			token.SetDefinition(new EndOfDocumentDefinition(LexicalParseFlags.None, document.Language.DefaultLexicalState, null));
			token.Modified = true;
			base.InnerList.Add(token);
		}
		
		/// <summary>
		/// Walks through the tokens that have a length, optionally checking whether each is the end of the document.
		/// </summary>
		/// <param name="checkEndOfDocument">A value indicating whether to check each token for the end of the document.</param>
		internal void VerifyTokens(bool checkEndOfDocument) {
			int previousEndOffset = -1;
			foreach (Token area in this) {
				if (area.Length <= 0) break;
				if (checkEndOfDocument) {
					try {
						bool test = area.IsEndOfDocument;
					}
					catch (Exception) {
					}
				}
				previousEndOffset = area.EndOffset;
			}
		}

		/// <summary>
		/// Finds the token containing the specified offset, starting at the specified index.
		/// </summary>
		/// <param name="searchIndex">The index at which to begin the search.</param>
		/// <param name="offset">The offset to search for.</param>
		/// <returns>The index of the token containing the offset, otherwise -1 if the offset was not found.</returns>
		internal int FindTokenIndex(int searchIndex, int offset) {
			if (this[searchIndex].Contains(offset))
				return searchIndex;

			// Search forward
			if (offset >= this[searchIndex].StartOffset) {
				while ((searchIndex + 1 < base.InnerList.Count)) {
					if (this[++searchIndex].Contains(offset))
						return searchIndex;
				}
			}

			// Search backward
			else {
				while ((searchIndex > 0)) {
					if (this[--searchIndex].Contains(offset))
						return searchIndex;
				}
			}

			return -1;
		}
		
		/// <summary>
		/// Inserts a token into the inner list.
		/// </summary>
		private void Insert(int index, Token token) {
			base.InnerList.Insert(index, token);
		}
		
		/// <summary>
		/// Performs token related operations as the result of a document modification.
		/// </summary>
		/// <param name="documentModification">The document modification to process.</param>
		internal void ApplyModification(DocumentModification documentModification) {
			deletedTokens.Clear();
			int startTokenIndex = IndexOf(documentModification.StartOffset);
			bool shiftNextToken = false;	// Indicates whether the token after the inserted area must be moved by the inserted length
			bool uniform = (this[startTokenIndex].StartOffset == documentModification.StartOffset);	// The modification starts at the start of a token
			bool endUniform = true;			// The deleted area ends at the end of a token
			if (documentModification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				this.ResetTokens();
				return;
			}

			// Provide support for deletion operations
			if (documentModification.HasFlag(DocumentModificationFlags.Delete)) {
				int endTokenIndex = this.IndexOf(documentModification.DeletionEndOffset - 1);
				endUniform = (this[endTokenIndex].EndOffset == documentModification.DeletionEndOffset - 1);
				
				// The deleted area is all in one area
				if (startTokenIndex == endTokenIndex) {
					// The deleted area is exactly one area
					if (uniform && endUniform) {
						deletedTokens.Add(this[startTokenIndex]);
						base.InnerList.RemoveAt(startTokenIndex);
					}

					// The deleted area starts and stops inmidst of one area and text is inserted
					else if (!uniform && !endUniform && documentModification.HasFlag(DocumentModificationFlags.Insert)) {
						shiftNextToken = true;
						Token token = this[startTokenIndex];
						token.Modified = true;
						token.Move(token.StartOffset, token.Length - documentModification.DeletedText.Length);
						this.SplitIntoTwoTokens(startTokenIndex, documentModification.StartOffset - token.StartOffset);
					}

					// Shorten the area by the deleted length
					else {
						if (uniform)
							shiftNextToken = true;
						Token area = this[startTokenIndex];
						area.Move(area.StartOffset, area.Length - documentModification.DeletedText.Length);
						area.Modified = true;
					}
				}

				// The deleted area extends accross areas
				else {
					int startIndex = startTokenIndex;
					int endIndex = endTokenIndex;

					// The deleted area begins in the middle of the area, adjust the end of the area appropriately
					if (!uniform) {
						Token area = this[startTokenIndex];
						area.Move(area.StartOffset, documentModification.StartOffset - area.StartOffset);
						area.Modified = true;
						startIndex++;
					}

					// The deleted area ends in the middle of an area, adjust the beginning of the area appropriately
					if (!endUniform) {
						Token lastToken = this[endTokenIndex];
						lastToken.Move(documentModification.DeletionEndOffset, lastToken.Length - (documentModification.DeletionEndOffset - lastToken.StartOffset));
						lastToken.Modified = true;
						endIndex--;
					}

					if (startIndex <= endIndex) {
						// Save deleted areas
						for (int i = startIndex; i <= endIndex; i++)
							deletedTokens.Add(this[i]);

						// Remove deleted areas
						base.InnerList.RemoveRange(startIndex, (endIndex - startIndex) + 1);
					}
				}
			}

			// An insertion inside an area splits the area in two
			else if (!uniform && documentModification.HasFlag(DocumentModificationFlags.Insert)) {
				Token token = this[startTokenIndex];
				token.Modified = true;
				this.SplitIntoTwoTokens(startTokenIndex, documentModification.StartOffset - token.StartOffset);
			}

			// Insert the new area
			int index = startTokenIndex + (uniform ? 0 : 1);
			if (documentModification.HasFlag(DocumentModificationFlags.Insert)) {
				Token area = new Token(documentModification.StartOffset, documentModification.InsertedText.Length);
				area.Modified = true;
				base.InnerList.Insert(index, area);
				index++;
			}

			// Move the area that follows the inserted text
			if (shiftNextToken && (index < base.InnerList.Count))
				this[index++].ShiftStart(documentModification.InsertedText.Length);
			
			// Update any other general changes
			UpdateTokenLengths(index, documentModification.LengthDelta);
		}

		/// <summary>
		/// Splits the token at the given index in two at the given position within the token.
		/// </summary>
		/// <param name="index">The index of the token to split.</param>
		/// <param name="offset">The position within the token at which to split the token.</param>
		/// <remarks>The second token will have the remaining length</remarks>
		private void SplitIntoTwoTokens(int index, int offset) {
			Token token = this[index];
			Token result = token.CloneAt(token.StartOffset + offset, token.Length - offset);
			base.InnerList.Insert(index + 1, result);
			token.Move(token.StartOffset, offset);
		}
		
		/// <summary>
		/// Gets a list of token objects that have been deleted.
		/// </summary>
		/// <value>A list of token objects that have been deleted.</value>
		public IList DeletedTokens {
			get {return this.deletedTokens;}
		}

		/// <summary>
		/// Gets the document that owns this token collection
		/// </summary>
		public Document Document {
			get {
				return this.document;
			}
		}
		
		/// <summary>
		/// Returns the Token at the specified offset.
		/// </summary>
		/// <param name="offset">The offset from the beginning of the document.</param>
		/// <returns>A Token value.</returns>
		public Token GetTokenAtOffset(int offset) {
			return this[IndexOf(offset)];
		}
		
		/// <summary>
		/// Returns the index of the token at a particular offset in the document.
		/// </summary>
		/// <param name="offset">The offset from the beginning of the document.</param>
		/// <returns>The index in the collection for the specified offset.</returns>
		public int IndexOf(int offset) {
			int start = 0;
			int end = base.Count - 1;

			// Handle the case of the collection containing one token
			if (start == end)
				return start;

			// Return the first token for offsets at the start of the document or an empty collection
			if ((offset <= 0) || (end == -1))
				return 0;

			// Handle the case of the offset being in the last token
			if (offset >= this[end].StartOffset)
				return end;

			// Use binary search to find the area
			int tokenCenter;
			while (start < end) {
				tokenCenter = (end + start) / 2;
				if (offset < this[tokenCenter].StartOffset)
					end = tokenCenter - 1;
				else if (offset == this[tokenCenter].StartOffset)
					return tokenCenter;
				else
					start = tokenCenter + 1;
			}
			return (this[start].StartOffset > offset) ? start - 1 : start;
		}
		
		/// <summary>
		/// Gets the <see cref="Token"/> at the specified index number.
		/// </summary>
		public Token this[int index] {
			get {
				return (Token)base.InnerList[index];
			}
		}
	}
    
	/// <summary>
	/// Represents a stream for reading the tokens of a document in order.
	/// </summary>
	public class TokenStream : QuaneniaSoftware.ComponentModel.DisposableObject {
		private int						position;					// The index of the token that will be read next
		private TokenCollection			tokens;						// The tokens being read

		internal TokenStream(TokenCollection tokens) : this(tokens, 0) {
		}

		internal TokenStream(TokenCollection tokens, int position) {
			this.tokens = tokens;
			this.position = position;
		}
	
		public TokenStream Clone() {
			return this.tokens.Document.GetTokenStream(this.position);
		}

		/// <summary>
		/// Gets the <see cref="Document"/> that owns this <see cref="TokenStream"/>.
		/// </summary>
		public Document Document {
			get {
				return this.tokens.Document;
			}
		}

		/// <summary>
		/// Indicates a position that represents the last loaded token.
		/// </summary>
		public bool IsPastEnd {
			get {
				return (this.position >= this.tokens.Count - 1);
			}
		}
		/// <summary>
		/// Gets the number of tokens in the <see cref="TokenStream"/>.
		/// </summary>
		public int Length {
			get {
				return this.tokens.Count;
			}
		}

		/// <summary>
		/// Peeks the token at the current position.
		/// </summary>
		/// <returns>The next token.</returns>
		public Token Peek() {
			return this.tokens[this.position];
		}
		
		/// <summary>
		/// Peeks the token before the current position.
		/// </summary>
		/// <returns>The reverse token.</returns>
		public Token PeekReverse() {
			return this.tokens[this.position - 1];
		}
		
		/// <summary>
		/// Gets or sets the position at which the stream will read next.
		/// </summary>
		public int Position {
			get {
				return this.position;
			}
			set {
				this.position = value;
			}
		}

		/// <summary>
		/// Reads a token without going past the end of the document.
		/// </summary>
		/// <returns>The next token.</returns>
		public Token Read() {
			Token result = this.tokens[this.position];
			Seek(1);
			return result;
		}
		
		/// <summary>
		/// Reads the reverse token and seeks backward without going past the beginning of the document.
		/// </summary>
		/// <returns>The reverse token.</returns>
		public Token ReadReverse() {
			Seek(-1);
			return this.tokens[this.position];
		}
		
		/// <summary>
		/// Seek a number of tokens.
		/// </summary>
		/// <param name="offset">The number of tokens to move.  Postitive values move forward and negative values move backward.</param>
		public void Seek(int offset) {
			if (offset > 0)
				this.position = Math.Min(this.position + offset, this.tokens.Count - 1);
			else
				this.position = Math.Max(this.position + offset, 0);
		}
		
		/// <summary>
		/// Finds the token with the specified key.
		/// </summary>
		/// <param name="key">The token key.</param>
		/// <param name="forward">If set to <c>true</c>, search forward.</param>
		/// <returns><c>true</c> if found.</returns>
		public bool Find(string key, bool forward) {
			// Search backward
			if (!forward) {
				while (this.position > 0) {
					if (ReadReverse().Key == key)
						return true;
				}
			}
			
			// Search forward
			else {
				while (!IsPastEnd) {
					Read();
					if (IsPastEnd)
						continue;
					if (Peek().Key == key)
						return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Finds the next non-whitespace token.
		/// </summary>
		/// <param name="forward">A value indicating whether to search forward or backward.</param>
		/// <returns><c>true</c> if found.</returns>
		public bool FindNonWhitespace(bool forward) {
			// Search backward
			if (!forward) {
				while (this.position > 0) {
					if (ReadReverse().IsWhitespace == false)
						return true;
				}
			}
			
			// Search forward
			else {
				while (!IsPastEnd) {
					Read();
					if (IsPastEnd)
						continue;
					if (Peek().IsWhitespace == false)
						return true;
				}
			}
			
			return false;
		}
	}
}
