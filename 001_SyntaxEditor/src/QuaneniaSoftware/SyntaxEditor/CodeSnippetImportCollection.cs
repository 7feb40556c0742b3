using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a collection of CodeSnippetImport instances.
	/// </summary>
	public class CodeSnippetImportCollection : System.Collections.ReadOnlyCollectionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetImportCollection class.
		/// </summary>
		public CodeSnippetImportCollection() : base()
		{
		}

		public int Add(CodeSnippetImport item){return base.InnerList.Add(item);}
		public void AddRange(CodeSnippetImport[] items){foreach(CodeSnippetImport item in items) Add(item);}
		public void Clear(){base.InnerList.Clear();}
		public bool Contains(CodeSnippetImport item){return base.InnerList.Contains(item);}
		public void CopyTo(Array array, int startIndex){for(int i = 0; i < base.Count; i++) array.SetValue(this[i], startIndex + i);}
		public int IndexOf(CodeSnippetImport item){return base.InnerList.IndexOf(item);}
		public void Insert(int index, CodeSnippetImport item){base.InnerList.Insert(index, item);}
		public void Remove(CodeSnippetImport item){base.InnerList.Remove(item);}
		public void RemoveAt(int index){base.InnerList.RemoveAt(index);}
		
		public CodeSnippetImport this[int index]{get{return (CodeSnippetImport)base.InnerList[index];}}

	}

}
