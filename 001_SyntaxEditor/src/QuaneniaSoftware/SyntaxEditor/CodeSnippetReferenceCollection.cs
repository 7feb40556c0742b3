using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a collection of CodeSnippetReference instances.
	/// </summary>
	public class CodeSnippetReferenceCollection : System.Collections.ReadOnlyCollectionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetReferenceCollection class.
		/// </summary>
		public CodeSnippetReferenceCollection() : base()
		{
		}

		public int Add(CodeSnippetReference item){return base.InnerList.Add(item);}
		public void AddRange(CodeSnippetReference[] items){foreach(CodeSnippetReference item in items) Add(item);}
		public void Clear(){base.InnerList.Clear();}
		public bool Contains(CodeSnippetReference item){return base.InnerList.Contains(item);}
		public void CopyTo(Array array, int startIndex){for(int i = 0; i < base.Count; i++) array.SetValue(this[i], startIndex + i);}
		public int IndexOf(CodeSnippetReference item){return base.InnerList.IndexOf(item);}
		public void Insert(int index, CodeSnippetReference item){base.InnerList.Insert(index, item);}
		public void Remove(CodeSnippetReference item){base.InnerList.Remove(item);}
		public void RemoveAt(int index){base.InnerList.RemoveAt(index);}
		
		public CodeSnippetReference this[int index]{get{return (CodeSnippetReference)base.InnerList[index];}}

	}

}
