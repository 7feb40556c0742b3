using System;
using System.ComponentModel;
using System.Globalization;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Shows a <see cref="SyntaxLanguage"/> in a property grid by its key, with its properties expandable.
	/// </summary>
	public class SyntaxLanguageTypeConverter : ExpandableObjectConverter {

		/// <summary>
		/// Converts a language to its key.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if ((destinationType == typeof(string)) && (value is SyntaxLanguage)) return ((SyntaxLanguage)value).Key;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
