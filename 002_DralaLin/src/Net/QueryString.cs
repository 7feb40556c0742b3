/*
 * Parses a query string into an ordered list of name and value fields and writes them back out as
 * ?name=value pairs joined by &. A field can be read by its position or by the first name that
 * matches exactly, with case counted. No escaping or unescaping is done in either direction.
 */
namespace DralaLin.Net
{
	using System;
	using System.Text;

	public class QueryString
	{
		private QueryStringFields fields;

		public QueryString()
		{
			fields = new QueryStringFields();
		}

		public QueryString(string querystring)
		{
			fields = new QueryStringFields();

			// One leading ? is dropped, so ?a=1 and a=1 parse the same.
			if(querystring.StartsWith("?"))
			{
				querystring = querystring.Substring
					(1, querystring.Length-1);
			}

			LoadFields(querystring);
		}

		public QueryStringField this[int ndx]
		{
			get 
			{ 
				return fields[ndx];
			}

			set 
			{
				fields[ndx] = value;
			}
		}

		public QueryStringField this[string index]
		{
			get 
			{ 
				return GetFromName(index);
			}

			set 
			{ 
				fields[fields.IndexOf(GetFromName(index))] = value;
			}
		}		

		public QueryStringFields Fields
		{
			get 
			{ 
				return fields;
			}

			set 
			{
				fields = value;
			}
		}

		public static implicit operator string(QueryString qs)
		{
			return qs.ToString();
		}

		public static QueryString Parse(string querystring)
		{
			return new QueryString(querystring);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			if(fields.Count > 0)
			{
				sb.Append("?");
			}

			bool first = true;

			foreach(QueryStringField qsf in Fields)
			{
				if(!first)
				{
					sb.Append("&");
				}

				sb.Append(qsf.Name);
				sb.Append("=");
				sb.Append(qsf.Value);

				first = false;
			}

			return sb.ToString();
		}

		private void LoadFields(string fieldlist)
		{
			// An empty input still splits into one empty part, which gives one field with an empty
			// name.
			string[] var = fieldlist.Split('&');

			foreach(string s in var)
			{
				string[] fieldvar = s.Split('=');

				// A part with more than one =, such as a=1=2, is rejected; a part with no =
				// becomes a field that has only a name.
				if(fieldvar.Length < 1 || fieldvar.Length > 2)
				{
					throw new ArgumentException("Invalid query string.");
				}

				QueryStringField qsf = 
					new QueryStringField(fieldvar[0]);

				if(fieldvar.Length == 2)
				{
					qsf.Value = fieldvar[1];
				}

				fields.Add(qsf);
			}
		}

		private QueryStringField GetFromName(string name)
		{
			foreach(QueryStringField qsf in fields)
			{
				if(qsf.Name.Equals(name))
				{
					return qsf;
				}
			}

			return null;
		}
	}
}
