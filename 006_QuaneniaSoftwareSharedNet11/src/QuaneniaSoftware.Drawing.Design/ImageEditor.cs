namespace QuaneniaSoftware.Drawing.Design {
    // Imports
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Edits an image using a dialog box to locate the image file.
    /// </summary>
    public class ImageEditor : UITypeEditor {

        /// <summary>
        /// Edits a value type using the editor style provided by <see cref="ImageEditor.GetEditStyle"/>.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> through which editing services may be obtained.</param>
        /// <param name="value">The associated value to be edited with this editor editor.</param>
        /// <returns>The new value to be set for the property.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {

            // Define variable(s).
            OpenFileDialog dialog;

            // Show the dialog
            dialog = new OpenFileDialog();
            dialog.Title = StringTable.GetString("ImageEditor.LoadImage.Title");
            dialog.Filter = StringTable.GetString("ImageEditor.LoadImage.Filter");
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() == DialogResult.OK) {

                // Attempt to load the image
                try {
                    value = Image.FromFile(dialog.FileName);
                }
                catch {
                    MessageBox.Show(StringTable.GetString("ImageEditor.LoadImage.Error"), StringTable.GetString("ImageEditor.LoadImage.Caption"));
                }

            }
            return value;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="M:EditValue"/> method.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the style of editor used by the <see cref="ImageEditor.EditValue"/> method.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        
        /// <summary>
        /// Determines whether the specified context supports painting a representation of a property's value.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <returns><b>true</b> if the specified context supports painting a representation of a property's value; otherwise, <b>false</b>.</returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
            return true;
        }
        
        /// <summary>
        /// Paints a representative value of a <see cref="T:Image"/> object to a drawing surface.
        /// </summary>
        /// <param name="pe">A <see cref="PaintValueEventArgs"/> containing a <see cref="Graphics"/> instance used to paint the image.</param>
        public override void PaintValue(PaintValueEventArgs pe) {

            // Is this an image specified
            Image image = pe.Value as Image;
            if (image == null) {

                // Define variable(s).
                Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal, SystemColors.ControlDark, SystemColors.Control);

                // Fill the bounds
                pe.Graphics.FillRectangle(brush, pe.Bounds);
                
                // Clean up
                brush.Dispose();

            }
            else {

                // Draw the image
                pe.Graphics.DrawImage(image, pe.Bounds);

            }
        }
    }
}
