using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

internal class ColumnGuideCollectionConverter : TypeConverter {
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
		if (destinationType == typeof(string)) return true;
		return base.CanConvertTo(context, destinationType);
	}
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
		if (destinationType == typeof(string)) {
			if (value is ColumnGuideCollection) {
				ColumnGuideCollection collection = (ColumnGuideCollection)value;
				if (collection.Count == 0) return Module.DecodeString("6f&\"e9<n", 12);
				if (collection.Count == 1) {
					return Module.DecodeString("\f-}>a\u0016Ԩ", 12);
				}
				return Module.DecodeString("!'w-`8.c=", 12) + collection.Count + Module.DecodeString("6o&-k0!", 12);
			}
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
