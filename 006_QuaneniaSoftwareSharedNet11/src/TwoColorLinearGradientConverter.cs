/*
 * Describes a TwoColorLinearGradient to design-time code serialization as a constructor call,
 * choosing between two constructors. When ShouldSerializeFocus or ShouldSerializeScale returns
 * true, it uses the seven-argument constructor that carries Focus and Scale. Otherwise it uses the
 * five-argument constructor with only the colors, angle, style and rotation type. Other values and
 * target types go to the ExpandableNullableObjectConverter base.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

internal class TwoColorLinearGradientConverter : ExpandableNullableObjectConverter
{
    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
    {
        // Reporting InstanceDescriptor support makes the serializer call ConvertTo below.
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context,destinationType);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            if (value is QuaneniaSoftware.Drawing.TwoColorLinearGradient)
            {
                QuaneniaSoftware.Drawing.TwoColorLinearGradient gradient = (QuaneniaSoftware.Drawing.TwoColorLinearGradient)value;
                System.Reflection.ConstructorInfo constructor;
                // The seven-parameter order is StartColor, EndColor, Angle, Style, Focus, Scale,
                // RotationType, and both seven-item argument arrays below follow it.
                constructor = typeof(QuaneniaSoftware.Drawing.TwoColorLinearGradient).GetConstructor(new System.Type[] {typeof(System.Drawing.Color),
                typeof(System.Drawing.Color),
                typeof(System.Single),
                typeof(QuaneniaSoftware.Drawing.TwoColorLinearGradientStyle),
                typeof(System.Single),
                typeof(System.Single),
                typeof(QuaneniaSoftware.Drawing.BackgroundFillRotationType)});
                // If either check is true, the full constructor is chosen, so Focus and Scale are
                // always written together even when only one of them reports that it should be
                // serialized.
                if (gradient.ShouldSerializeFocus() == true)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,new System.Object[] {gradient.StartColor,
                    gradient.EndColor,
                    gradient.Angle,
                    gradient.Style,
                    gradient.Focus,
                    gradient.Scale,
                    gradient.RotationType},true);
                }

                if (gradient.ShouldSerializeScale() == true)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,new System.Object[] {gradient.StartColor,
                    gradient.EndColor,
                    gradient.Angle,
                    gradient.Style,
                    gradient.Focus,
                    gradient.Scale,
                    gradient.RotationType},true);
                }

                // This point is reached only when neither Focus nor Scale needs serializing. The
                // lookup is redone for the five-parameter overload, which leaves Focus and Scale
                // out of the generated code.
                constructor = typeof(QuaneniaSoftware.Drawing.TwoColorLinearGradient).GetConstructor(new System.Type[] {typeof(System.Drawing.Color),
                typeof(System.Drawing.Color),
                typeof(System.Single),
                typeof(QuaneniaSoftware.Drawing.TwoColorLinearGradientStyle),
                typeof(QuaneniaSoftware.Drawing.BackgroundFillRotationType)});
                // The five arguments follow that overload's order: StartColor, EndColor, Angle,
                // Style, RotationType.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,new System.Object[] {gradient.StartColor,
                gradient.EndColor,
                gradient.Angle,
                gradient.Style,
                gradient.RotationType},true);
            }
        }

        // Values that are not a TwoColorLinearGradient, and any other target type, go to the base
        // converter.
        return base.ConvertTo(context,culture,value,destinationType);
    }
}
