using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides data for syntax language events.
	/// </summary>
	public class SyntaxLanguageEventArgs : EventArgs
	{

		private SyntaxLanguage language;

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageEventArgs"/> class.
		/// </summary>
		/// <param name="language">The <see cref="SyntaxLanguage"/> for which the event was raised.</param>
		public SyntaxLanguageEventArgs(SyntaxLanguage language) 
		{
			this.language = language;
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> for which the event was raised.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguage"/> for which the event was raised.</value>
		public SyntaxLanguage Language
		{
			get { return this.language; }
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			return @"{" + string.Format(@"Language = {0}", language) + @"}";
		}

	}
}
