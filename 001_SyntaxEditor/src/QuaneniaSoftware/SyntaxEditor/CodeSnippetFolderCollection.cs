using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a collection of CodeSnippetFolder instances.
	/// </summary>
	public class CodeSnippetFolderCollection : System.Collections.ReadOnlyCollectionBase
	{
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetFolderCollection class.
		/// </summary>
		public CodeSnippetFolderCollection() : base()
		{
		}

		public int Add(CodeSnippetFolder item){return base.InnerList.Add(item);}
		public void AddRange(CodeSnippetFolder[] items){foreach(CodeSnippetFolder item in items) Add(item);}
		public void Clear(){base.InnerList.Clear();}
		public bool Contains(CodeSnippetFolder item){return base.InnerList.Contains(item);}
		public void CopyTo(Array array, int startIndex){for(int i = 0; i < base.Count; i++) array.SetValue(this[i], startIndex + i);}
		public int IndexOf(CodeSnippetFolder item){return base.InnerList.IndexOf(item);}
		public void Insert(int index, CodeSnippetFolder item){base.InnerList.Insert(index, item);}
		public void Remove(CodeSnippetFolder item){base.InnerList.Remove(item);}
		public void RemoveAt(int index){base.InnerList.RemoveAt(index);}
		
		public CodeSnippetFolder this[int index]{get{return (CodeSnippetFolder)base.InnerList[index];}}
		
		public CodeSnippetFolder[] ToArray(){return (CodeSnippetFolder[])base.InnerList.ToArray(typeof(CodeSnippetFolder));}


	}

}
