/*
 * Writes a string to a text file, first creating the target directory if it does not exist and
 * then replacing any file already there.
 */
using System.IO;

namespace DralaLin.IO
{
	public class TextFileWriter
	{
		string filepath;
		string content;

		
		public TextFileWriter(string filepath)
		{
			this.filepath = filepath;
		}

		/// <summary>
		/// The file name comes first and the directory second; Path.Combine joins them.
		/// </summary>
		public TextFileWriter(string filename, string filepath)
		{
			this.filepath = System.IO.Path.Combine(filepath, filename);
		}

		public TextFileWriter(string filename, string filepath,
			string content) : this(filename, filepath)
		{
			this.content = content;
		}

		public string FilePath
		{
			get 
			{
				return filepath;
			}

			set 
			{
				filepath = value;
			}
		}

		public string Content
		{
			get 
			{
				return content;
			}

			set 
			{
				content = value;
			}
		}

		public void WriteFile(string txt)
		{
			content = txt;
			WriteFile();
		}

		public void WriteFile()
		{
			DirectoryInfo dir = new
				DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(filepath)));

			if(!dir.Exists)
			{
				dir.Create();
			}

			// The append flag is false, so an existing file is overwritten.
			StreamWriter sw = new StreamWriter(
				Path.Combine(dir.FullName, Path.GetFileName(filepath)), false);
					
			sw.Write(content);
			sw.Close();
		}

		/// <summary>
		/// Builds a writer for this one call and writes the file at once.
		/// </summary>
		public static void WriteFile(string filename, string filepath,
			string content)
		{
			TextFileWriter tfw = new TextFileWriter(filename, filepath,
				content);

			tfw.WriteFile();
		}
	}
}
