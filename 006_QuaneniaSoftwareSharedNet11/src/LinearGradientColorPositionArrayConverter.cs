/*
 * Gives a LinearGradientColorPosition array a short summary string, such as for a property grid
 * cell, instead of listing its elements. Other conversions go to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware;
using QuaneniaSoftware.Drawing;

internal class LinearGradientColorPositionArrayConverter : System.ComponentModel.ExpandableObjectConverter
{
    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destType)
    {
        if (destType == typeof(string))
            return true;

        return base.CanConvertTo(context,destType);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
    {
        if (destType == typeof(string))
        {
            QuaneniaSoftware.Drawing.LinearGradientColorPosition[] positions = (QuaneniaSoftware.Drawing.LinearGradientColorPosition[])value;
            // Null and empty arrays both produce "(none)", so the text does not tell them apart.
            if (positions == null)
                return "(none)";

            if (positions.Length == 0)
                return "(none)";

            // Only the count is shown: three positions give "(3 gradient color position(s))".
            return "(" + positions.Length + " gradient color position(s))";
        }

        return base.ConvertTo(context,culture,value,destType);
    }
}
