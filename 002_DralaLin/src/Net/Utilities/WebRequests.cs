/*
 * Sends a single GET or POST request and returns the whole response body as a string; an error
 * status reaches the caller as the WebException that GetResponse throws.
 */
namespace DralaLin.Net.Utilities
{
	using System;
	using System.Text;
	using System.Net;
	using System.IO;
		
	public class WebRequests
	{
	    static WebRequests()
		{
		}
		
		public static string Get(string url)
		{
			Uri uri = new Uri(url);
			HttpWebRequest req = (HttpWebRequest) WebRequest.Create(uri);
			HttpWebResponse resp = (HttpWebResponse) req.GetResponse();
			
			// The body is decoded as ASCII, so every byte outside that range comes back as ?.
			StreamReader sr =
				new StreamReader(resp.GetResponseStream(), Encoding.ASCII);
			
			string body = sr.ReadToEnd();
			sr.Close();
			
			return body;
		}	
		
		public static string Post(string url, string body)
		{		
			StreamWriter sw;
			StreamReader reader;
			string data = "";
						
			Uri uri = new Uri(url);			
			HttpWebRequest req =
				(HttpWebRequest) WebRequest.Create(uri);
			
			req.Method = "POST";
			// The length is the byte count of body in UTF-8, which a StreamWriter writes before the
			// response is read.
			req.ContentLength = Encoding.UTF8.GetByteCount(body);
			req.ContentType = "application/x-www-form-urlencoded";
			
			sw = new StreamWriter(req.GetRequestStream());
			sw.Write(body);			
			sw.Close();
			
			HttpWebResponse response = (HttpWebResponse)req.GetResponse();
						
			using(reader = new StreamReader(response.GetResponseStream()))
			{				
				data = reader.ReadToEnd();
				reader.Close();
			}
			
			return data;
		}
	}
}
