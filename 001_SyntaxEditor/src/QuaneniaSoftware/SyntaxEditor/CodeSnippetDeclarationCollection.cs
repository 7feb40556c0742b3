using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a collection of CodeSnippetDeclaration instances.
	/// </summary>
	public class CodeSnippetDeclarationCollection : System.Collections.ReadOnlyCollectionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetDeclarationCollection class.
		/// </summary>
		public CodeSnippetDeclarationCollection() : base()
		{
		}

		public int Add(CodeSnippetDeclaration item){return base.InnerList.Add(item);}
		public void AddRange(CodeSnippetDeclaration[] items){foreach(CodeSnippetDeclaration item in items) Add(item);}
		public void Clear(){base.InnerList.Clear();}
		public bool Contains(CodeSnippetDeclaration item){return base.InnerList.Contains(item);}
		public bool Contains(string id){return IndexOf(id) != -1;}
		public void CopyTo(Array array, int startIndex){for(int i = 0; i < base.Count; i++) array.SetValue(this[i], startIndex + i);}
		public int IndexOf(CodeSnippetDeclaration item){return base.InnerList.IndexOf(item);}
		public int IndexOf(string id){int i=0;while(i < base.InnerList.Count){if(this[i].ID == id){return i;}i++;}return -1;}
		public void Insert(int index, CodeSnippetDeclaration item){base.InnerList.Insert(index, item);}
		public void Remove(CodeSnippetDeclaration item){base.InnerList.Remove(item);}
		public void RemoveAt(int index){base.InnerList.RemoveAt(index);}
		
		public CodeSnippetDeclaration this[int index]{get{return (CodeSnippetDeclaration)base.InnerList[index];}}
		public CodeSnippetDeclaration this[string id]{get{int i=IndexOf(id);if(i != -1)return this[i];return null;}}

	}

}
