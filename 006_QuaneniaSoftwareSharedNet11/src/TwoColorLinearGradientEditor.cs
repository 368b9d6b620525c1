/*
 * Paints a preview swatch for a TwoColorLinearGradientStyle value by drawing a temporary gradient
 * in that style. Its colors default to red and blue. They are replaced by the StartColor and
 * EndColor values of the object being edited when it has public instance properties with those
 * names.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

internal class TwoColorLinearGradientEditor : System.Drawing.Design.UITypeEditor
{
    public override System.Boolean GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
    {
        // Returning true makes the host call PaintValue to draw the swatch.
        return true;
    }

    public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
    {
        QuaneniaSoftware.Drawing.TwoColorLinearGradient gradient = new QuaneniaSoftware.Drawing.TwoColorLinearGradient();
        gradient.StartColor = System.Drawing.Color.Red;
        gradient.EndColor = System.Drawing.Color.Blue;
        // e.Value is the style being previewed, and it is cast directly to the enum.
        gradient.Style = (QuaneniaSoftware.Drawing.TwoColorLinearGradientStyle)e.Value;
        // Reading the properties by reflection lets any owning type with those property names
        // supply its own colors for the preview.
        System.Reflection.PropertyInfo[] properties = e.Context.Instance.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        for (System.Int32 index = 0; index < properties.Length; index++)
        {
            System.Reflection.PropertyInfo property = properties[index];
            switch (property.Name)
            {
                case "StartColor":
                    gradient.StartColor = (System.Drawing.Color)property.GetValue(e.Context.Instance, new System.Object[0]);
                    break;
                case "EndColor":
                    gradient.EndColor = (System.Drawing.Color)property.GetValue(e.Context.Instance, new System.Object[0]);
                    break;
            }
        }

        // Draws the gradient into the bounds the host gives for the swatch.
        gradient.Draw(e.Graphics, e.Bounds);
    }
}
