using System;
using QuaneniaSoftware.ComponentModel;

#pragma warning disable 1591

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="SyntaxLanguage"/> objects where the item keys must be unique.
	/// </summary>
	public class SyntaxLanguageCollection : KeyedLogicalTreeNodeCollection
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageCollection"/> class.
		/// </summary>
		public SyntaxLanguageCollection()
			: this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageCollection"/> class.
		/// </summary>
		/// <param name="owner">The logical owner.</param>
		public SyntaxLanguageCollection(ILogicalTreeNode owner)
			: base(owner)
		{

		}
		
		/// <summary>
		/// Adds a new <see cref="SyntaxLanguage"/> to the collection.
		/// </summary>
		/// <param name="language">The <see cref="SyntaxLanguage"/> to add.</param>
		/// <returns>The index of the language.</returns>
		internal int AddLanguage(SyntaxLanguage language)
		{
			return base.AddCore(language);
		}
		
		/// <summary>
		/// Clears all items in the collection.
		/// </summary>
		internal void ClearLanguages()
		{
			base.ClearCore();
		}

		/// <summary>
		/// Gets a value indicating whether to allow multiple items to have the same key.
		/// </summary>
		/// <value><c>true</c> if multiple items can share the same key; otherwise, <c>false</c>.</value>
		public override bool AllowDuplicateKeys
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that owns the collection.
		/// </summary>
		/// <value>A <see cref="SyntaxLanguage"/> that owns the collection.</value>
		public SyntaxLanguage Language
		{
			get { return base.OwnerCore as SyntaxLanguage; }
		}
		
		/// <summary>
		/// Gets the syntax language at the specified index.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguage"/> at the specified index.</value>
		public SyntaxLanguage this[int index] 
		{
			get { return (SyntaxLanguage)InnerList[index]; } 
		}
		
		/// <summary>
		/// Gets the syntax language with the specified key.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguage"/> with the specified key.</value>
		public SyntaxLanguage this[string key] 
		{
			get 
			{ 
				int index = IndexOf(key);
				if (index != -1) 
					return this[index]; 
				return null;
			} 
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			string result = string.Empty;
			foreach (SyntaxLanguage language in this)
			{
				if (result.Length > 0)
					result += Environment.NewLine;
				result += language.Key;
			}
			return "{" + result + "}";
		}

	}
		
}
