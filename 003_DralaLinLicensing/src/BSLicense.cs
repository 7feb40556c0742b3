/*
 * Holds one license record in plain settable fields. BSLicenseEncryption fills the record from a
 * code string and turns it back into one, and BSLicenseRegistrar checks it. By default a record
 * has one seat, is valid, is not expired or temporary, and is dated when it is constructed.
 */
using System;
using System.Security.Cryptography;

namespace DralaLin.Licensing
{
	public class BSLicense
	{
		private string product;
		private string version;
		/// <summary>
		/// Defaults to the time of construction; for a temporary license this date starts the
		/// 30-day trial window.
		/// </summary>
		private DateTime date = DateTime.Now;
		private bool designtime;
		private bool runtime;
		private string key;
		private string code;
		private bool commercial;
		private short seats = 1;
		private bool valid = true;
		private bool expired = false;
		private bool temp = false;
		private string company;

		/// <summary>
		/// Returns true only when Key and Code are both non-empty and Code, after
		/// WLE.DecryptString, equals Key ignoring case; this ties the license to the name it was
		/// issued to.
		/// </summary>
		public bool ValidateCode()
		{
			if (this.key == null || this.code == null || 
				this.key.Equals(String.Empty) || this.code.Equals(string.Empty))
				return false;

			return this.key.ToLower().Equals(WLE.DecryptString(this.code).ToLower());
		}

		public string Product 
		{
			get
			{
				return this.product;
			}
			set
			{
				this.product = value;
			}
		}

		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		public DateTime Date
		{
			get
			{
				return this.date;
			}
			set
			{
				this.date = value;
			}
		}

		public bool DesignTime
		{
			get
			{
				return this.designtime;
			}
			set
			{
				this.designtime = value;
			}
		}

		public bool RunTime
		{
			get
			{
				return this.runtime;
			}
			set
			{
				this.runtime = value;
			}
		}

		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}

		public string Code
		{
			get
			{
				return this.code;
			}
			set
			{
				this.code = value;
			}
		}

		public bool Commercial
		{
			get
			{
				return this.commercial;
			}
			set
			{
				this.commercial = value;
			}
		}

		public short Seats
		{
			get
			{
				return this.seats;
			}
			set
			{
				this.seats = value;
			}
		}

		public string Company
		{
			get
			{
				return this.company;
			}
			set
			{
				this.company = value;
			}
		}

		public bool IsTemporary
		{
			get
			{
				return this.temp;
			}
			set
			{
				this.temp = value;
			}
		}

		/// <summary>
		/// IsValid and HasExpired are stored flags, not computed; Decrypt and ValidateLicense set
		/// them.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return this.valid;
			}
			set
			{
				this.valid = value;
			}
		}

		public bool HasExpired
		{
			get
			{
				return this.expired;
			}
			set
			{
				this.expired = value;
			}
		}
	}
}
