using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents an exception caused by an invalid language definition (e.g. when the parser initializes expressions).
	/// </summary>
	public class InvalidLanguageDefinitionException: ExceptionBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidLanguageDefinitionException"/> class.
		/// </summary>
		public InvalidLanguageDefinitionException(): base() {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidLanguageDefinitionException"/> class with the specified exception message. 
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidLanguageDefinitionException(string message): base(message) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidLanguageDefinitionException"/> class with the specified message and inner exception.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">An exception that is the cause of the current exception. If the innerException parameter is not a null reference (<b>Nothing</b> in Visual Basic), the current exception is raised in a catch block that handles the inner exception.</param>
		public InvalidLanguageDefinitionException(string message, Exception innerException): base(message, innerException) {}
	}
}
