using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Provides information about the SyntaxEditor product and access to its resources.
	/// </summary>
	internal sealed class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo {
		private static readonly AssemblyInfo instance = new AssemblyInfo();
		private readonly AssemblyResources resources = new AssemblyResources();

		private AssemblyInfo() {}

		public static AssemblyInfo Instance {
			get { return instance; }
		}

		/// <summary>
		/// Gets the culture used to format the <c>ToString</c> results of the product's objects.
		/// </summary>
		public static CultureInfo ExtendedLanguageID {
			get { return CultureInfo.InvariantCulture; }
		}

		public override string Product {
			get { return "SyntaxEditor"; }
		}

		public override string Platform {
			get { return "WinForms"; }
		}

		public override string Version {
			get { return typeof(AssemblyInfo).Assembly.GetName().Version.ToString(); }
		}

		public override AssemblyLicenseType LicenseType {
			get { return AssemblyLicenseType.Runtime; }
		}

		public AssemblyResources Resources {
			get { return resources; }
		}
	}

	/// <summary>
	/// Provides the strings, icons and cursors of the product; the icons and cursors are blank placeholders.
	/// </summary>
	internal sealed class AssemblyResources {

		public string GetString(string key) {
			return global::Resources.GetString(key);
		}

		public Icon GetIcon(IconResource icon) {
			return new Icon(GetStream("SyntaxEditor.Blank.ico"));
		}

		public Cursor GetCursor(CursorResource cursor) {
			return new Cursor(GetStream("SyntaxEditor.Blank.cur"));
		}

		private static Stream GetStream(string name) {
			return typeof(AssemblyResources).Assembly.GetManifestResourceStream(name);
		}
	}

	public enum IconResource {
		PrivateConstant, PrivateEvent, PrivateField, PrivateMethod, PrivateProperty, PrivateClass, PrivateStructure, PrivateInterface, PrivateEnumeration, PrivateDelegate,
		InternalConstant, InternalEvent, InternalField, InternalMethod, InternalProperty, InternalClass, InternalStructure, InternalInterface, InternalEnumeration, InternalDelegate,
		ProtectedConstant, ProtectedEvent, ProtectedField, ProtectedMethod, ProtectedProperty, ProtectedClass, ProtectedStructure, ProtectedInterface, ProtectedEnumeration, ProtectedDelegate,
		PublicConstant, PublicEvent, PublicField, PublicMethod, PublicProperty, PublicClass, PublicStructure, PublicInterface, PublicEnumeration, PublicDelegate,
		Operator, Assembly, Namespace, XmlTag, XmlAttribute, XmlComment, XmlProcessingInstruction, XmlCDataSection, Warning, EnumerationItem, Keyword, CodeSnippet, Folder
	}

	public enum CursorResource { IncrementalSearchForward, IncrementalSearchBackward }
}
