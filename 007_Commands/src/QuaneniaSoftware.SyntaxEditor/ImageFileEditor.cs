namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>Provides a type editor that loads an image from a file.</summary>
    internal class ImageFileEditor : UITypeEditor
    {
        /// <summary>Edits the value by letting the user pick an image file.</summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Select Image";
            dialog.Filter = "Image Files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|All Files|*.*";
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    value = Image.FromFile(dialog.FileName);
                }
                catch
                {
                    MessageBox.Show("The selected file could not be loaded as an image.", "Image");
                }
            }
            return value;
        }

        /// <summary>Gets the edit style.</summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        /// <summary>Gets whether painting a value is supported.</summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context) => true;

        /// <summary>Paints a representation of the value.</summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            Image image = e.Value as Image;
            if (image == null)
            {
                Brush brush = new HatchBrush(HatchStyle.LightUpwardDiagonal, SystemColors.ControlDark, SystemColors.Control);
                e.Graphics.FillRectangle(brush, e.Bounds);
                brush.Dispose();
                return;
            }
            e.Graphics.DrawImage(image, e.Bounds);
        }
    }
}
