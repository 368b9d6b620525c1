/*
 * Converts Padding to and from text and to an InstanceDescriptor, and lists its properties so it
 * can expand in a property grid. ConvertTo writes "(empty)", a single number when all sides match,
 * or four comma-separated numbers in Left, Top, Right, Bottom order, and ConvertFrom reads those
 * same three forms back. For code serialization it picks the one-int constructor when all sides
 * are equal and the four-int constructor otherwise. GetProperties fixes the order of the expanded
 * rows, with All first.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

internal class PaddingConverter : QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter
{
    public override System.Boolean CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
    {
        // Accepting strings lets the grid cell be edited as text, which ConvertFrom then parses.
        if (sourceType == typeof(System.String))
            return true;

        return base.CanConvertFrom(context,sourceType);
    }

    public override System.Boolean CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
    {
        if (destinationType == typeof(System.String))
            return true;

        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context,destinationType);
    }

    public override System.Object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, System.Object value)
    {
        if (value is System.String)
        {
            System.String text;
            text = value.ToString();
            try
            {
                // This matches the marker ConvertTo writes for an empty padding and turns it back
                // into a padding built from 0.
                if (text == "(empty)")
                    return new QuaneniaSoftware.Drawing.Padding(0);

                // Four parts map to Left, Top, Right, Bottom in that order, mirroring ConvertTo,
                // and "1, 2, 3, 4" parses because Int32.Parse allows the blank after each comma.
                // Any other part count falls to the single-number parse below, which throws on a
                // comma.
                System.String[] sides = text.Split(',');
                if (sides.Length == 4)
                    return new QuaneniaSoftware.Drawing.Padding(System.Int32.Parse(sides[0]), System.Int32.Parse(sides[1]), System.Int32.Parse(sides[2]), System.Int32.Parse(sides[3]));

                System.Int32 number;
                // A single number sets every side, so "5" gives Padding(5).
                number = System.Int32.Parse(text);
                return new QuaneniaSoftware.Drawing.Padding(number);
            }
            catch
            {}
        }

        // A parse failure is swallowed by the empty catch above, so unparsable text, like any
        // non-string input, ends up in the base converter.
        return base.ConvertFrom(context,culture,value);
    }

    public override System.Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        QuaneniaSoftware.Drawing.Padding padding;
        System.Reflection.ConstructorInfo constructor;
        System.Object[] arguments;
        System.Type[] types;
        if (destinationType == typeof(System.String))
        {
            if (value is QuaneniaSoftware.Drawing.Padding)
            {
                padding = (QuaneniaSoftware.Drawing.Padding)value;
                // "(empty)" is the same marker that ConvertFrom turns back into Padding(0).
                if (padding.IsEmpty)
                    return "(empty)";

                // Equal sides are written as one number, so 4 on every side gives "4", which
                // ConvertFrom reads back through its single-number path.
                if (padding.AllSidesEqual == true)
                    return padding.All.ToString();

                // The values are joined with ", " so that ConvertFrom's split on ',' gets four
                // parts, giving for example "1, 2, 3, 4".
                return padding.Left + ", " + padding.Top + ", " + padding.Right + ", " + padding.Bottom;
            }
        }
        else
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value is QuaneniaSoftware.Drawing.Padding)
                {
                    padding = (QuaneniaSoftware.Drawing.Padding)value;
                    // When all sides are equal, the shorter one-int constructor is used, with Left
                    // standing for every side.
                    if (padding.AllSidesEqual == true)
                    {
                        types = new System.Type[1];
                        types[0] = typeof(System.Int32);
                        constructor = value.GetType().GetConstructor(types);
                        arguments = new System.Object[1];
                        arguments[0] = padding.Left;
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,arguments,true);
                    }

                    types = new System.Type[4];
                    types[0] = typeof(System.Int32);
                    types[1] = typeof(System.Int32);
                    types[2] = typeof(System.Int32);
                    types[3] = typeof(System.Int32);
                    // Looked up on the value's runtime type with four int parameters, which are
                    // filled below in Left, Top, Right, Bottom order, the same order the text form
                    // uses.
                    constructor = value.GetType().GetConstructor(types);
                    arguments = new System.Object[4];
                    arguments[0] = padding.Left;
                    arguments[1] = padding.Top;
                    arguments[2] = padding.Right;
                    arguments[3] = padding.Bottom;
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,arguments,true);
                }
            }
        }

        return base.ConvertTo(context,culture,value,destinationType);
    }

    public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, System.Object value, System.Attribute[] attributes)
    {
        System.ComponentModel.PropertyDescriptorCollection properties;
        properties = System.ComponentModel.TypeDescriptor.GetProperties(typeof(QuaneniaSoftware.Drawing.Padding),attributes);
        // Sort puts the named rows in this order, All first and then the four sides. The list
        // comes from the Padding type itself, not from the passed value.
        return properties.Sort(new System.String[] {"All",
        "Left",
        "Top",
        "Right",
        "Bottom"});
    }

    public override System.Boolean GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
    {
        // Returning true makes the grid call GetProperties above, so the entry can be expanded.
        return true;
    }
}
