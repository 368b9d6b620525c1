using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

internal class EditorViewButtonCommandCollectionConverter : TypeConverter {
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
		if (destinationType == typeof(string)) return true;
		return base.CanConvertTo(context, destinationType);
	}
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
		if (destinationType == typeof(string)) {
			if (value is EditorViewButtonCommandCollection) {
				EditorViewButtonCommandCollection collection = (EditorViewButtonCommandCollection)value;
				if (collection.Count == 0) return Module.DecodeString(".6l00Z9", 6);
				if (collection.Count == 1) {
					return Module.DecodeString(",,x-J\u0015ې}ۚ", 6);
				}
				return Module.DecodeString("Wn7&e<3", 6) + collection.Count + Module.DecodeString(".>3-a\u0010Ն", 6);
			}
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
