using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a collection of CodeSnippet instances.
	/// </summary>
	public class CodeSnippetCollection : System.Collections.ReadOnlyCollectionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetCollection class.
		/// </summary>
		public CodeSnippetCollection() : base()
		{
		}

		public int Add(CodeSnippet item){return base.InnerList.Add(item);}
		public void AddRange(CodeSnippet[] items){foreach(CodeSnippet item in items) Add(item);}
		public void Clear(){base.InnerList.Clear();}
		public bool Contains(CodeSnippet item){return base.InnerList.Contains(item);}
		public bool Contains(string shortcut){return IndexOf(shortcut) != -1;}
		public void CopyTo(Array array, int startIndex){for(int i = 0; i < base.Count; i++) array.SetValue(this[i], startIndex + i);}
		public int IndexOf(CodeSnippet item){return base.InnerList.IndexOf(item);}
		public int IndexOf(string shortcut){int i=0;while(i < base.InnerList.Count){if(this[i].Shortcut == shortcut){return i;}i++;}return -1;}
		public void Insert(int index, CodeSnippet item){base.InnerList.Insert(index, item);}
		public void Remove(CodeSnippet item){base.InnerList.Remove(item);}
		public void RemoveAt(int index){base.InnerList.RemoveAt(index);}
		
		public CodeSnippet this[int index]{get{return (CodeSnippet)base.InnerList[index];}}
		public CodeSnippet this[string shortcut]{get{int i=IndexOf(shortcut);if(i != -1)return this[i];return null;}}

	}

}
