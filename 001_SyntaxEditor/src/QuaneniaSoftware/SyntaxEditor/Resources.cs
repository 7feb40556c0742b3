using System;
using System.Globalization;
using System.Resources;

/// <summary>
/// Provides the strings of the language definition loader and of the rest of the SyntaxEditor (Resources.restext).
/// </summary>
internal static class Resources {
	private static readonly ResourceManager manager = new ResourceManager("SyntaxEditor.Resources", typeof(Resources).Assembly);

	/// <summary>
	/// Returns the string stored under the specified key, or <c>null</c> when there is none.
	/// </summary>
	internal static string GetString(string key) {
		return manager.GetString(key, CultureInfo.InvariantCulture);
	}
}

namespace QuaneniaSoftware.SyntaxEditor {

	internal static class SR {
		internal static string GetString(string key) { return Resources.GetString(key); }
		internal static string GetRootString(string key) { return Resources.GetString(key); }
	}

	internal static class ResourceStrings {
		internal static string IndicatorAlreadyAdded { get { return Resources.GetString("IndicatorAlreadyAdded"); } }
		internal static string IndicatorNotAdded { get { return Resources.GetString("IndicatorNotAdded"); } }
	}

	/// <summary>
	/// Builds the format strings of the <c>ToString</c> methods.
	/// </summary>
	internal static class Strings {
		internal static string Format(IFormatProvider provider, string format, params object[] args) { return string.Format(provider, format, args); }
		internal static string CreateClassInstance(Type type) { return type.Name + ": {0}"; }
		internal static string CreateProperty(Type type, string propertyName) { return type.Name + ": " + propertyName + "={0}, {1}"; }
	}
}

namespace QuaneniaSoftware.Properties {

	internal static class LanguageResources {
		internal static string CursorNameInvalid_Error { get { return Resources.GetString("CursorNameInvalid_Error"); } }
		internal static string AddStylesInvalidKey_Error { get { return Resources.GetString("AddStylesInvalidKey_Error"); } }
	}
}
