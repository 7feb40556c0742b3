/// <summary>
/// Holds the product's hidden strings: they are not decoded, each call returns its first argument unchanged.
/// </summary>
internal static class Module {
	internal static string DecryptString(string value, int key) {
		return value;
	}
}
