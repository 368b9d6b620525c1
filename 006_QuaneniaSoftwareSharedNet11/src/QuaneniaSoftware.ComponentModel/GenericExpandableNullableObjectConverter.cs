using System;
using System.ComponentModel;
using System.Globalization;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides an expandable converter for properties whose value can be <see langword="null"/> and whose declared type is a base
	/// class or interface; the value is shown by the name of its actual type.
	/// </summary>
	public class GenericExpandableNullableObjectConverter : ExpandableNullableObjectConverter {

		/// <summary>
		/// Converts the value to the specified type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// A non-null value shows the short name of its runtime type, without the namespace,
			// instead of the declared type. A null value falls through and shows "(none)".
			if ((value != null) && (destinationType == typeof(string)))
				return value.GetType().Name;
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

}
