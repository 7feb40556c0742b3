/*
 * Converts between a BSLicense and its code string. Encrypt writes each property as a name and
 * value, separated by one separator character, then passes the result through WLEString.Parse and
 * WLE.Encrypt. Decrypt reads the WLE.Decrypt result by field name and copies only the fields that
 * are present, so absent fields keep their BSLicense defaults. Decrypt never throws: on any
 * failure it logs the error and returns a license marked invalid.
 */
using System;
using System.Reflection;
using System.IO;

namespace DralaLin.Licensing
{
	public class BSLicenseEncryption
	{
		static BSLicenseEncryption()
		{
		}

		public static BSLicense Decrypt(string code)
		{
			BSLicense bsl = new BSLicense();

			try
			{
				WLEString wle = WLE.Decrypt(code);

				if (wle["Product"] != null)      
					bsl.Product = wle["Product"];
				if (wle["Version"] != null)
					bsl.Version = wle["Version"];
				if (wle["Date"] != null)
				{
					try
					{
						bsl.Date = DateTime.Parse(wle["Date"]);
					}
					catch
					{
						bsl.Date = DateTime.Now;
					}
				}

				if (wle["DesignTime"] != null)
					bsl.DesignTime = Boolean.Parse(wle["DesignTime"]);
				if (wle["RunTime"] != null)
					bsl.RunTime = Boolean.Parse(wle["RunTime"]);
				if (wle["Key"] != null)
					bsl.Key = wle["Key"];
				if (wle["Code"] != null)
					bsl.Code = wle["Code"];
				if (wle["IsTemporary"] != null)
					bsl.IsTemporary = Boolean.Parse(wle["IsTemporary"]);
				if (wle["Commercial"] != null)
					bsl.Commercial = Boolean.Parse(wle["Commercial"]);
				if (wle["Seats"] != null)
					bsl.Seats = Int16.Parse(wle["Seats"]);
				if (wle["IsValid"] != null)
					bsl.IsValid = Boolean.Parse(wle["IsValid"]);
				if (wle["HasExpired"] != null)
					bsl.HasExpired = Boolean.Parse(wle["HasExpired"]);
				if (wle["Company"] != null)
					bsl.Company = wle["Company"];

				// A temporary license older than 30 whole days is marked invalid and expired here;
				// for example, a date 31 days ago gives Days 31, which is greater than 30.
				if (bsl.IsTemporary)
				{
					if ((DateTime.Now - bsl.Date).Days > 30)
					{
						bsl.IsValid = false;
						bsl.HasExpired = true;
					}
				}
			}
			catch (Exception e)
			{
				// Appends to LicenseError.log in the directory of the executing assembly, whose
				// path comes from its CodeBase URI. The entry holds the raw code and the message
				// and stack trace of every nested exception. Failures while logging are swallowed,
				// so the invalid license is still returned.
				try 
				{
					String path = Assembly.GetExecutingAssembly().CodeBase.Replace
						("file:///", "").Replace("/", "\\");

					String log = Path.Combine(Path.GetDirectoryName(path), @"LicenseError.log");

					Exception logex = e;

					using (StreamWriter sw = new StreamWriter(log, true))
					{
						sw.WriteLine("LICENSE READ ERROR");
						sw.WriteLine("[" + code + "]");
						sw.WriteLine("");

						while (logex != null)
						{
							sw.WriteLine(logex.Message);
							sw.WriteLine("");
							sw.WriteLine(logex.StackTrace);
							sw.WriteLine("");
							sw.WriteLine("");
							logex = logex.InnerException;
						}
									
						sw.Flush();
						sw.Close();
					}
				}     
				catch 
				{
				}
				bsl.IsValid = false;
			}

			return bsl;
		}

		public static string Encrypt(BSLicense bsl)
		{
			char chseparator = (char) 0xFF;
			string separator = chseparator.ToString();

			// Date is written with DateTime.ToString and read back with DateTime.Parse, so both
			// sides depend on the current culture's date format.
			string str = 
				"Product" + separator + bsl.Product + separator + 
				"Version" + separator + bsl.Version + separator + 
				"Date" + separator + bsl.Date.ToString() + separator + 
				"DesignTime" + separator + bsl.DesignTime.ToString() + separator + 
				"RunTime" + separator + bsl.RunTime.ToString() + separator + 
				"Key" + separator + bsl.Key + separator + 
				"Code" + separator + bsl.Code + separator + 
				"IsTemporary" + separator + bsl.IsTemporary.ToString() + separator + 
				"Commercial" + separator + bsl.Commercial.ToString() + separator + 
				"Seats" + separator + bsl.Seats + separator +  
				"IsValid" + separator + bsl.IsValid.ToString() + separator + 
				"HasExpired" + separator + bsl.HasExpired.ToString() + separator + 
				"Company" + separator + bsl.Company;

			WLEString wle = WLEString.Parse(str);
			return WLE.Encrypt(wle);
		}
	}
}
