using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	
	/// <summary>
	/// Represents a syntax error in a regular expression pattern.
	/// </summary>
	public class InvalidRegexPatternException : QuaneniaSoftware.ComponentModel.ExceptionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRegexPatternException"/> class.
		/// </summary>
		public InvalidRegexPatternException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRegexPatternException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public InvalidRegexPatternException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRegexPatternException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The exception inner to this exception.</param>
		public InvalidRegexPatternException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
