using System;
using System.ComponentModel;
using System.Globalization;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides a type converter for expandable objects whose value may be a null reference.
	/// </summary>
	public class ExpandableNullableObjectConverter : ExpandableObjectConverter {

		/// <summary>
		/// Converts the given value object to the specified type; a null reference is shown as <c>(none)</c>.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The type to convert the value to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// Only a null converted to string is handled here. Every other case, including null to
			// other types, goes to the base converter.
			if ((value == null) && (destinationType == typeof(string)))
				return "(none)";
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Returns the properties of the given value; a null reference has none.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">The object whose properties are returned.</param>
		/// <param name="attributes">The attributes that filter the properties.</param>
		/// <returns>The properties of the value, or a null reference.</returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			// A null value has no sub-properties, so the grid offers nothing to expand beneath a
			// "(none)" entry.
			if (value == null)
				return null;
			return base.GetProperties(context, value, attributes);
		}

	}

}
