using System;
using System.Collections;

namespace DralaLin.Licensing
{
	/// <summary>
	/// A license record: names and values, one after another, separated by char 0xFF.
	/// </summary>
	public class WLEString
	{
		private static readonly char separator = (char) 0xFF;
		private Hashtable values = new Hashtable();
		private string text;

		public static WLEString Parse(string str)
		{
			string[] parts = str.Split(separator);

			if (parts.Length % 2 != 0)
				throw new FormatException("A license record holds names and values in pairs.");

			WLEString wle = new WLEString();
			wle.text = str;

			for (int i = 0; i < parts.Length; i += 2)
				wle.values[parts[i]] = parts[i + 1];

			return wle;
		}

		public string this[string name]
		{
			get
			{
				return (string) this.values[name];
			}
		}

		public override string ToString()
		{
			return this.text;
		}
	}
}
