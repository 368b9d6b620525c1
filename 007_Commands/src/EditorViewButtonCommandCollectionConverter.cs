/*
 * Turns an EditorViewButtonCommandCollection into a short summary string based on its item count;
 * other values and target types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

internal class EditorViewButtonCommandCollectionConverter : TypeConverter {
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
		// String is always reported as a possible target.
		if (destinationType == typeof(string)) return true;
		return base.CanConvertTo(context, destinationType);
	}
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
		if (destinationType == typeof(string)) {
			if (value is EditorViewButtonCommandCollection) {
				EditorViewButtonCommandCollection collection = (EditorViewButtonCommandCollection)value;
				// Zero gives "(None)", one gives the singular form, and any larger count gives the
				// plural, so 5 gives "(5 Buttons)".
				if (collection.Count == 0) return "(None)";
				if (collection.Count == 1) {
					return "(1 Button)";
				}
				return "(" + collection.Count + " Buttons)";
			}
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
