namespace QuaneniaSoftware.Drawing.Design {
    // Imports
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Edits a <see cref="BackgroundFill"/> in the background fill dialog, where its type can be changed as well.
    /// </summary>
    public class BackgroundFillEditor : UITypeEditor {

        /// <summary>
        /// Edits a value type using the editor style provided by <see cref="BackgroundFillEditor.GetEditStyle"/>.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> through which editing services may be obtained.</param>
        /// <param name="value">The associated value to be edited with this editor editor.</param>
        /// <returns>The new value to be set for the property.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {

            // Is there a service provider and context?
            if ((provider != null) && (context != null) && (context.Instance != null)) {

                // Get the editor service
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                // Without an editor service there is no way to show the dialog, so the value is
                // returned unchanged.
                if (editorService != null) {

                    // Show the dialog, which updates the property as the fill is edited
                    BackgroundFillDialog dialog = new BackgroundFillDialog(context, provider.GetService(typeof(IComponentChangeService)) as IComponentChangeService, value as BackgroundFill);
                    // The DialogResult is not used. The value to return, including after a cancel,
                    // is left to GetResultFill.
                    editorService.ShowDialog(dialog);
                    value = dialog.GetResultFill();
                    // The dialog is disposed only after the result has been read from it.
                    dialog.Dispose();
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="BackgroundFillEditor.EditValue"/> method.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the style of editor used by the <see cref="BackgroundFillEditor.EditValue"/> method.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // This mirrors the condition in EditValue. Without an instance the base style (None)
            // applies, so no button appears where editing would do nothing.
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }
    }
}
