/*
 * Stores, reads and validates licenses under the current user's Software\DralaLin\Apps key, one
 * value per product, named by the licensed type's GUID. It also records a first-use date per type
 * under the local machine's Software\SRG key. CheckLicense is the entry point: it accepts a valid
 * stored license or, if there is none, any type first seen within 30 days. Register decrypts a
 * supplied code, binds it to a name and stores it. Problems found during a call are collected as
 * text and exposed through Messages; the list is cleared at the start of CheckLicense and
 * Register.
 */
using System;
using Microsoft.Win32;
using System.Reflection;
using System.Collections.Specialized;

namespace DralaLin.Licensing
{
	public class BSLicenseRegistrar
	{
		/// <summary>
		/// CheckLicense
		/// </summary>
		/// <param name="type">type</param>
		/// <returns>bool</returns>
		public bool CheckLicense(Type type)
		{
			if ((msgs != null))
				msgs.Clear();
      
			// CheckDate runs first, so the first-use date is recorded even when a license exists.
			DateTime date = this.CheckDate(type);
			string reason = "30 day temporary license has expired";

			BSLicense license = this.ReadLicense(type);

			if (license != null)
			{
				if (this.ValidateLicense(type, license))
					return true;
				else
					reason = "License is invalid";
			}
			
			// Trial fallback: with no license or an invalid one, the type still passes if its
			// first-use date is at most 30 days old.
			if (this.LessThan30(date))
				return true;

            this.Message(reason);
			return false;
		}

		/// <summary>
		/// ReadLicense
		/// </summary>
		/// <param name="type">type</param>
		/// <returns>BSLicense</returns>
		public BSLicense ReadLicense(Type type)
		{
			RegistryKey regKey = 
				Registry.CurrentUser.OpenSubKey(@"Software\DralaLin\Apps");

			if (regKey == null || regKey.GetValue(type.GUID.ToString()) == null)
				return null;
            
			string code = regKey.GetValue(type.GUID.ToString()).ToString();
			BSLicense license = BSLicenseEncryption.Decrypt(code);
            
			return license;
		}

		/// <summary>
		/// ValidateLicense
		/// </summary>
		/// <param name="type">type</param>
		/// <param name="bsl">bsl</param>
		/// <returns>bool</returns>
		private bool ValidateLicense(Type type, BSLicense bsl)
		{
			// Every check runs even after one fails, so Messages lists every reason. The result is
			// stored back as IsValid and the license is rewritten to the registry either way, so
			// an expired flag persists into later reads.
			bool success = true;

			if (!bsl.Product.ToLower().Equals(type.GUID.ToString().ToLower()))
			{
				this.Message("License is for wrong product.");
				success = false;
			}

			if (!bsl.IsValid)
			{
				this.Message("License is invalid.");
				success = false;
			}

			if (!bsl.RunTime && !bsl.DesignTime)
			{
				this.Message("License is not for runtime or design time.");
				success = false;
			}
			
			if (!bsl.ValidateCode())
			{
				this.Message("Key does not match code.");
				success = false;
			}

			if (bsl.HasExpired ||
				(bsl.IsTemporary && !this.LessThan30(bsl.Date)))
			{
				this.Message("License has expired.");
				bsl.HasExpired = true;
				success = false;
			}

			if (!success)
			{
				bsl.IsValid = false;
				this.WriteToRegistry(bsl, true);
			}
			else
			{
				bsl.IsValid = true;
				this.WriteToRegistry(bsl, true);
			}

			return success;
		}

		/// <summary>
		/// Register
		/// </summary>
		/// <param name="key">key</param>
		/// <param name="code">code</param>
		/// <param name="type">type</param>
		/// <returns>result</returns>
		public bool Register(string key, string code, Type type)
		{
			return this.Register(key, null, code, type);
		}

		/// <summary>
		/// Register
		/// </summary>
		/// <param name="key">key</param>
		/// <param name="code">code</param>
		/// <param name="type">type</param>
		/// <returns>result</returns>
		public bool Register(string key, string company, string code, Type type)
		{
			if ((msgs != null))
				msgs.Clear();
      
			// An empty key or code throws; every later failure is caught below and reported
			// through Messages with a false result.
			if (key == null || code == null || key.Equals(String.Empty) || code.Equals(string.Empty))
			{
				throw new Exception("No name or code supplied.");
			}

			bool success = true;

			try
			{
				BSLicense license = 
					BSLicenseEncryption.Decrypt(code);
			
				if (license == null || !license.IsValid)
					throw new Exception("The license provided is invalid.");  
               
				license.Key = key;

				if (company != null)
					license.Company = company;

				if (!license.Product.ToLower().Equals(type.GUID.ToString().ToLower()))
					throw new Exception("The license provided is not for the product you are trying to register.");

				if (!license.ValidateCode())
					throw new Exception("License was not issued to the name supplied.");
	
				// The stored Version comes from the licensed type's assembly and replaces the
				// version carried in the code.
				license.Version = Assembly.GetAssembly(type).GetName().Version.ToString();
				success = this.WriteToRegistry(license, true);
			}
			catch(Exception ex)
			{
				this.Message(ex.Message);
				success = false;
			}
			
			return success;
		}

		/// <summary>
		/// LessThan30
		/// </summary>
		/// <param name="date">date</param>
		/// <returns>bool</returns>
		private bool LessThan30(DateTime date)
		{
			// Counts whole days only, so 30 days and 23 hours counts as 30 and still passes.
			return ((DateTime.Now - date).Days <= 30);
		}

		/// <summary>
		/// WriteToRegistry
		/// </summary>
		/// <param name="bsl">bsl</param>
		/// <returns></returns>
		private bool WriteToRegistry(BSLicense bsl, bool allowOverwrite)
		{
			string license = BSLicenseEncryption.Encrypt(bsl);
			RegistryKey regKey = this.CheckKey();

			// When allowOverwrite is false, an existing value whose name matches the product,
			// ignoring case, blocks the write.
			if (!allowOverwrite)
			{
				string[] names = regKey.GetValueNames();

				foreach(string name in names)
				{
					if (name.ToLower().Equals(bsl.Product.ToLower()))
					{
						this.Message("License already exists.");
						regKey.Close();
						return false;
					}
				}
			}

			regKey.SetValue(bsl.Product, license);
			regKey.Close();
			Registry.CurrentUser.Flush();
			return true;
		}

		/// <summary>
		/// CheckKey
		/// </summary>
		/// <returns></returns>
		private RegistryKey CheckKey()
		{
			RegistryKey regKey = 
				Registry.CurrentUser.OpenSubKey(@"Software\DralaLin\Apps", true);

			if (regKey == null)
				regKey = 
					Registry.CurrentUser.CreateSubKey(@"Software\DralaLin\Apps");

			return regKey;
		}

		/// <summary>
		/// CheckDate
		/// </summary>
		/// <returns></returns>
		internal DateTime CheckDate(Type type)
		{
			RegistryKey dateKey = 
				Registry.LocalMachine.OpenSubKey(@"Software\SRG", true);

			// On the first call for a type, the current time is stored in encoded form and
			// returned, which starts its trial; later calls return the stored time.
			if (dateKey == null || dateKey.GetValue(type.GUID.ToString()) == null)
			{
				DateTime date = DateTime.Now;
				dateKey = Registry.LocalMachine.CreateSubKey(@"Software\SRG");
				dateKey.SetValue(type.GUID.ToString(), WLE.EncryptString(date.ToString()));
				return date;
			}
         
			string dte = dateKey.GetValue(type.GUID.ToString()).ToString();
			return DateTime.Parse(WLE.DecryptString(dte));
		}

		private StringCollection msgs;
		private void Message(string msg)
		{
			if ((msgs == null))
				msgs = new StringCollection();
         
			msgs.Add(msg);
		}
      
		/// <summary>
		/// Returns a copy of the collected messages, or an empty array if none were ever added.
		/// </summary>
		public string[] Messages
		{
			get
			{
				if ((msgs == null))
					return new string[]{};
         
				string[] messages = new string[msgs.Count];
				msgs.CopyTo(messages, 0);
				return messages;
			}
		}
	}
}
