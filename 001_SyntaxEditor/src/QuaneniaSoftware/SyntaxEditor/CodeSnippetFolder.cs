using System;
using System.IO;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a folder in the explorer pane for code snippets.
	/// </summary>
	public class CodeSnippetFolder
	{
		string _description;
		CodeSnippetFolderCollection _folders = new CodeSnippetFolderCollection();
		CodeSnippetCollection _codeSnippets = new CodeSnippetCollection();
		int _imageIndex = 0;
		string _name;
		string _path;
		string _searchPattern;
		object _tag;

		/// <summary>
		/// Initializes a new instance of CodeSnippetFolder.
		/// </summary>
		/// <param name="name">The name of the folder.</param>
		/// <param name="path">The path of the folder.</param>
		/// <param name="searchPattern">The code snippet search pattern.</param>
		public CodeSnippetFolder(string name, string path, string searchPattern)
		{
			_name = name;
			_path = path;
			_searchPattern = searchPattern;
			this.Refresh();
		}
		
		/// <summary>
		/// Gets a collection of child folders.
		/// </summary>
		public CodeSnippetFolderCollection ChildFolders{get{return _folders;}}
		
		/// <summary>
		/// Gets a collection of code snippets.
		/// </summary>
		public CodeSnippetCollection CodeSnippets{get{return _codeSnippets;}}
		
		/// <summary>
		/// Gets or sets the description of the folder.
		/// </summary>
		public string Description{get{return _description;}set{_description = value;}}
		
		/// <summary>
		/// Searches for a code snippet with the given shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut of the code snippet to find.</param>
		/// <param name="caseSensitive">Specifies whether the search should be done in a case-sensitive manner.</param>
		/// <returns>A CodeSnippet for the given shortcut; otherwise <see langword="null" /> if the no code snippet has a matching shortcut.</returns>
		public CodeSnippet FindCodeSnippetWithShortcut(string shortcut, bool caseSensitive)
		{
			if(caseSensitive) {
				foreach(CodeSnippet codeSnippet in _codeSnippets)
					if(codeSnippet.Shortcut == shortcut)
						return codeSnippet;
			}
			else {
				foreach(CodeSnippet codeSnippet in _codeSnippets)
					if(String.Compare(codeSnippet.Shortcut, shortcut, !caseSensitive) == 0)
						return codeSnippet;
			}

			foreach(CodeSnippetFolder folder in _folders) {
				CodeSnippet result = folder.FindCodeSnippetWithShortcut(shortcut, caseSensitive);
				if(result != null)
					return result;
			}
			return null;
		}
		
		/// <summary>
		/// Retrieves a value indicating whether the folder contains code snippet(s) of the given type(s).
		/// </summary>
		/// <param name="type">A combined bit flag of the CodeSnippetTypes to filter.</param>
		/// <param name="recurse">Specifies whether the child folders should be searched recursively.</param>
		/// <returns>A value indicating whether code snippet(s) of the given types(s) exist.</returns>
		public bool HasCodeSnippetsOfType(CodeSnippetTypes type, bool recurse)
		{
			foreach(CodeSnippet codeSnippet in _codeSnippets)
				if((codeSnippet.SnippetTypes & type) != 0)
					return true;

			if(recurse) {
				foreach(CodeSnippetFolder folder in _folders)
					if(folder.HasCodeSnippetsOfType(type, recurse))
						return true;
			}
			return false;
		}

		/// <summary>
		/// Gets or sets the index of the image for the CodeSnippetFolder.
		/// </summary>
		public int ImageIndex{get{return _imageIndex;}set{_imageIndex = value;}}

		/// <summary>
		/// Gets or sets the name of the folder.
		/// </summary>
		public string Name{get{return _name;}set{_name = value;}}
		
		/// <summary>
		/// Merges the contents of the given folder into this folder.
		/// </summary>
		/// <param name="folder">The folder.</param>
		/// <param name="insertDuplicates">Specifies whether to insert duplicates code snippets.</param>
		public void Merge(CodeSnippetFolder folder, bool insertDuplicates)
		{
			foreach(CodeSnippetFolder childFolder in folder.ChildFolders) {
				bool childFound = false;
				for(int i = 0; i < _folders.Count; i++) {
					CodeSnippetFolder folderCompare = _folders[i];
					if(childFolder.Name.ToLower() == folderCompare.Name.ToLower()) {
						childFound = true;
						folderCompare.Merge(childFolder, insertDuplicates);
						break;
					}
				}
				if(!childFound)
					_folders.Add(childFolder);
			}
			foreach(CodeSnippet codeSnippet in folder.CodeSnippets) {
				bool codeSnippetFound = false;
				if(!insertDuplicates) {
					for(int i = 0; i < _codeSnippets.Count; i++) {
						CodeSnippet codeSnippetCompare = _codeSnippets[i];
						if(codeSnippet.Title.ToLower() == codeSnippetCompare.Title.ToLower()) {
							codeSnippetFound = true;
							break;
						}
					}
				}
				if(!codeSnippetFound)
					_codeSnippets.Add(codeSnippet);
			}
		}
		
		/// <summary>
		/// Gets or sets the path of the folder.
		/// </summary>
		public string Path{get{return _path;}set{_path = value;}}
		
		/// <summary>
		/// Refreshes the contents of the folder.
		/// </summary>
		public void Refresh()
		{
			_folders.Clear();
			_codeSnippets.Clear();
			if(_path == null)
				return;
			
			if(!Directory.Exists(_path))
				return;

			string[] files = Directory.GetFiles(_path, _searchPattern);
			foreach(string file in files) {
				try {
					_codeSnippets.AddRange(CodeSnippet.LoadFromXml(file));
				}
				catch {
					// Ignore invalid code snippet files
				}
			}

			string[] folders = Directory.GetDirectories(_path);
			foreach (string folder in folders){
				CodeSnippetFolder childFolder = new CodeSnippetFolder(System.IO.Path.GetFileNameWithoutExtension(folder), folder, _searchPattern);
				_folders.Add(childFolder);
			}
		}
		
		/// <summary>
		/// Gets or sets the search pattern for code snippets.
		/// </summary>
		public string SearchPattern{get{return _searchPattern;}set{_searchPattern = value;}}
		
		/// <summary>
		/// Gets or sets an arbitrary object value that can be used to store custom information about the CodeSnippetFolder.
		/// </summary>
		public object Tag{get{return _tag;}set{_tag = value;}}

	}
	
}
