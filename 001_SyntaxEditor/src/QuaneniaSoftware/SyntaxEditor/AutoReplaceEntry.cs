using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an auto replace fild find and replace text value pair.
	/// </summary>
	public class AutoReplaceEntry : DisposableObject {

		private string		findText;
		private string		replaceText;


		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEntry"/> class.
		/// </summary>
		/// <param name="findText">The text to find.</param>
		/// <param name="replaceText">The text to replace with when found.</param>
		public AutoReplaceEntry(string findText, string replaceText) {
			this.findText    = findText;
			this.replaceText = replaceText;
		}


		/// <summary>
		/// Gets the text to find.
		/// </summary>
		/// <value>The text to find.</value>
		/// <returns>The <see cref="String"/> containing the text to find.</returns>
		public string FindText {
			get { return findText; }
		}

		/// <summary>
		/// Gets the text to replace with when found.
		/// </summary>
		/// <value>The text to replace with when found.</value>
		/// <returns>The <see cref="String"/> containing the text to replace with when found.</returns>
		public string ReplaceText {
			get { return replaceText; }
		}


		/// <summary>
		/// Returns a <see cref="String"/> that represents the current auto replace entry.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current auto replace entry.</returns>
		public override string ToString() {
			return Strings.Format(QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.ExtendedLanguageID, Strings.CreateProperty(this.GetType(), "FindText"), findText, replaceText);
		}

	}

}
