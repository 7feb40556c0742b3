/*
 * Splits an absolute web address into protocol, host, port, directory, file, extension, query
 * string and fragment, and ToString puts them back together. LoadUrl cuts the text from the left
 * in a fixed order: protocol, host and port, directory up to the last slash before ? or #, fragment after #,
 * query after ?, then file and extension at the first dot. The Domain and Directory setters strip
 * one leading and one trailing slash, because ToString adds its own separators.
 */
namespace DralaLin.Net
{
	using System;
	using System.Text;

	public class Url
	{
		private string protocol = "";
		private string domain = "";
		private string directory = "";
		private string file = "";
		private string extension = "";
		private QueryString querystring = new QueryString();
		private string locator = "";
		private int port = 0;

		public Url()
		{
		}

		public Url(string url)
		{
			LoadUrl(url);
		}

		public string Protocol
		{
			get 
			{ 
				return protocol;
			}

			set 
			{
				protocol = value;
			}
		}

		public string Domain
		{
			get 
			{ 
				return domain;
			}

			set 
			{
				domain = value == null ? value : CleanEnds(value);
			}
		}

		public string Directory
		{
			get 
			{ 
				return directory;
			}

			set 
			{
				directory = value == null ? value : CleanEnds(value);
			}
		}

		public string File
		{
			get 
			{ 
				return file;
			}

			set 
			{
				file = value;
			}
		}

		public string Extension
		{
			get 
			{ 
				return extension;
			}

			set 
			{
				extension = value;
			}
		}

		public QueryString QueryString
		{
			get 
			{ 
				return querystring;
			}

			set 
			{
				querystring = value;
			}
		}

		public string Locator
		{
			get 
			{ 
				return locator;
			}

			set 
			{
				locator = value;
			}
		}

		public int Port
		{
			get 
			{ 
				return port;
			}

			set 
			{
				port = value;
			}
		}

		public static implicit operator string(Url qs)
		{
			return qs.ToString();
		}

		public static Url Parse(string url)
		{
			return new Url(url);
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			if(protocol == null || domain == null)
			{
				return null;
			}

			sb.Append(protocol);
			sb.Append("://");
			sb.Append(domain);

			if(port > 0)
			{
				sb.Append(":");
				sb.Append(port.ToString());
			}

			sb.Append("/");

			if(directory != null && directory.Length > 0)
			{
				sb.Append(directory);
				sb.Append("/");
			}

			// The file name is written, followed by the extension when one is present.
			if(file != null && file.Length > 0)
			{
				sb.Append(file);
				if(extension != null && extension.Length > 0)
				{
					sb.Append(".");
					sb.Append(extension);
				}
			}

			if(querystring != null)
			{
				sb.Append((string)querystring);
			}

			if(locator != null && locator.Length > 0)
			{
				sb.Append("#");
				sb.Append(locator);
			}

			return sb.ToString();
		}

		private void LoadUrl(string url)
		{
			int ndx = url.IndexOf("://");

			// At least three characters must come before ://; a missing :// gives -1 and is
			// rejected as well.
			if(ndx < 3)
			{
				throw new ArgumentException("Invalid url protocol.");
			}

			protocol = url.Substring(0, ndx);

			url = url.Substring(ndx+3);

			int queryStart = url.IndexOfAny(new char[] {'?', '#'});

			if((queryStart < 0 ? url : url.Substring(0, queryStart)).IndexOf("//") > -1)
			{
				throw new ArgumentException("Invalid url.");
			}

			ndx = url.IndexOf("/");

			// With no slash after the host, the host ends at the first ? or #, or at the end.
			if(ndx < 0)
			{
				ndx = queryStart < 0 ? url.Length : queryStart;
				url = url.Insert(ndx, "/");
			}

			domain = url.Substring(0, ndx);
			url = url.Substring(ndx+1);

			string[] var = domain.Split(':');

			// For host:8080/a/b/page.aspx?x=1#top this sets port 8080 and domain host. The rest,
			// a/b/page.aspx?x=1#top, then gives directory a/b, locator top, query ?x=1, file page
			// and extension aspx.
			if(var.Length == 2)
			{
				port = Int32.Parse(var[1]);
				domain = var[0];
			}

			int end = url.IndexOfAny(new char[] {'?', '#'});
			ndx = end < 0 ? url.LastIndexOf("/") : url.LastIndexOf("/", end);

			if(ndx > -1)
			{
				directory = url.Substring(0, ndx);
				url = url.Substring(ndx+1);
			}

			ndx = url.IndexOf("#");

			if(ndx > -1)
			{
				locator = url.Substring(ndx+1);
				url = url.Substring(0, ndx);
			}

			ndx = url.IndexOf("?");

			if(ndx > -1)
			{
				querystring = QueryString.Parse(url.Substring(ndx));
				url = url.Substring(0, ndx);
			}

			// The split is at the first dot, so a.b.c gives file a and extension b.c; a name with
			// no dot becomes the file with an empty extension.
			ndx = url.IndexOf(".");

			if(ndx < 0)
			{
				file = url;
				return;
			}

			file = url.Substring(0, ndx);
			extension = url.Substring(ndx+1);
		}

		private string CleanEnds(string val)
		{
			if(val.StartsWith("/"))
			{
				val = val.Substring(1);
			}

			if(val.EndsWith("/"))
			{
				val = val.Substring(0, val.Length-1);
			}

			return val;
		}
	}
}
