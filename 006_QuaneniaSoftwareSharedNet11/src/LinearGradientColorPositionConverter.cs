/*
 * Describes a LinearGradientColorPosition to design-time code serialization as a call to its
 * (Color, Single) constructor, so generated code recreates the stop from its color and position.
 * Other conversions use the ExpandableNullableObjectConverter base.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

internal class LinearGradientColorPositionConverter : ExpandableNullableObjectConverter
{
    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
    {
        // Reporting InstanceDescriptor support is what lets the serializer ask ConvertTo below for
        // one.
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context,destinationType);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            if (value is QuaneniaSoftware.Drawing.LinearGradientColorPosition)
            {
                QuaneniaSoftware.Drawing.LinearGradientColorPosition position = (QuaneniaSoftware.Drawing.LinearGradientColorPosition)value;
                // The parameter order here, Color then Single, fixes the order of the argument
                // array below: Color first, then Position.
                System.Reflection.ConstructorInfo constructor = typeof(QuaneniaSoftware.Drawing.LinearGradientColorPosition).GetConstructor(new System.Type[] {typeof(System.Drawing.Color),
                typeof(System.Single)});
                // Because isComplete is true, the generated code is just this constructor call,
                // with no property assignments after it.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,new System.Object[] {position.Color,
                position.Position},true);
            }
        }

        // Any value that is not a LinearGradientColorPosition, and any other target type, goes to
        // the base converter.
        return base.ConvertTo(context,culture,value,destinationType);
    }
}
