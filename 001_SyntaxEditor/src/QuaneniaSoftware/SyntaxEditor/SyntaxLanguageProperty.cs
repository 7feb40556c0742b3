using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a property defined within a <see cref="SyntaxLanguage"/>.
	/// </summary>
	public class SyntaxLanguageProperty : QuaneniaSoftware.ComponentModel.LogicalTreeNodeBase, QuaneniaSoftware.ComponentModel.IKeyedLogicalTreeNode
	{

		private string key;
		private string value;

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageProperty"/> class.
		/// </summary>
		/// <param name="key">A unique identifier for the property.</param>
		/// <param name="value">The default value for the property.</param>
		public SyntaxLanguageProperty(string key, string value)
		{
			this.key = key;
			this.value = value;
		}

		/// <summary>
		/// Gets a value that uniquely identifies the node.
		/// </summary>
		/// <value>A unique identifier for the node.</value>
		public string Key
		{
			get { return this.key; }
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			return @"{" + string.Format(@"Key = {0} Value = {1}", this.key, value) + @"}";
		}
	
		/// <summary>
		/// Gets or sets the default value for the property.
		/// </summary>
		/// <value>The default value for the property.</value>
		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}		
		
	}
}
