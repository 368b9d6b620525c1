/*
 * Describes a SimpleBorder to design-time code serialization as a call to its (SimpleBorderStyle,
 * Color) constructor, so generated code rebuilds the border from Style and Color. Other values and
 * target types use the ExpandableNullableObjectConverter base.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

internal class SimpleBorderConverter : ExpandableNullableObjectConverter
{
    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
    {
        // Reporting InstanceDescriptor support is what routes the serializer to ConvertTo below.
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context,destinationType);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            if (value is QuaneniaSoftware.Drawing.SimpleBorder)
            {
                QuaneniaSoftware.Drawing.SimpleBorder border = (QuaneniaSoftware.Drawing.SimpleBorder)value;
                // The constructor takes Style first and Color second, and the argument array below
                // keeps that order.
                System.Reflection.ConstructorInfo constructor = typeof(QuaneniaSoftware.Drawing.SimpleBorder).GetConstructor(new System.Type[] {typeof(QuaneniaSoftware.Drawing.SimpleBorderStyle),
                typeof(System.Drawing.Color)});
                // Because isComplete is true, the generated code holds only this constructor call,
                // with no later property assignments for the border.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,new System.Object[] {border.Style,
                border.Color},true);
            }
        }

        // Values that are not a SimpleBorder, and any other target type, go to the base converter.
        return base.ConvertTo(context,culture,value,destinationType);
    }
}
