/*
 * Describes a SolidColorBackgroundFill to design-time code serialization as a call to its
 * single-Color constructor, so generated code recreates the fill from its Color. Other values and
 * target types go to the ExpandableNullableObjectConverter base.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Design;

internal class SolidColorBackgroundFillConverter : ExpandableNullableObjectConverter
{
    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
    {
        // Reporting InstanceDescriptor support lets the serializer request one from ConvertTo
        // below.
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context,destinationType);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            if (value is QuaneniaSoftware.Drawing.SolidColorBackgroundFill)
            {
                QuaneniaSoftware.Drawing.SolidColorBackgroundFill fill = (QuaneniaSoftware.Drawing.SolidColorBackgroundFill)value;
                // Only the one-Color constructor is looked up, so Color is the only value written
                // into generated code.
                System.Reflection.ConstructorInfo constructor = typeof(QuaneniaSoftware.Drawing.SolidColorBackgroundFill).GetConstructor(new System.Type[] {typeof(System.Drawing.Color)});
                // Because the descriptor is complete, no property assignments follow the
                // constructor call.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,
                new System.Object[] {fill.Color},true);
            }
        }

        // Anything other than a SolidColorBackgroundFill sent to InstanceDescriptor is left to the
        // base converter.
        return base.ConvertTo(context,culture,value,destinationType);
    }
}
