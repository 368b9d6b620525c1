namespace QuaneniaSoftware.ComponentModel.Design {
    // Imports
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Represents an editor for a flag enumerated value using a <see cref="CheckedListBox"/>.
    /// </summary>
    public class FlagEnumEditor : UITypeEditor {

        /// <summary>
        /// Edits a value type using the editor style provided by <see cref="FlagEnumEditor.GetEditStyle"/>.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> through which editing services may be obtained.</param>
        /// <param name="valueToEdit">The associated value to be edited with this editor editor.</param>
        /// <returns>The new value to be set for the property.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object valueToEdit) {
            
            // Is there a service provider and context?
            if ((provider != null) && (context != null) && (context.Instance != null)) {

                // Get the editor service
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                // Is an editor service specified?
                if (editorService != null) {

                    // Define variable(s).
                    CheckedListBox checkedListBox;
                    int currentValue;
                    string[] enumValues;

                    // Create the checked list box
                    checkedListBox = new CheckedListBox();
                    checkedListBox.BorderStyle = BorderStyle.None;
                    checkedListBox.CheckOnClick = true;

                    // Populate the checked list box
                    currentValue = (int)Convert.ChangeType(valueToEdit, typeof(int));
                    enumValues = Enum.GetNames(context.PropertyDescriptor.PropertyType);
                    foreach (string enumValue in enumValues) {
                        object fieldValue = Enum.Parse(context.PropertyDescriptor.PropertyType, enumValue);
                        int fieldInt = (int)Convert.ChangeType(fieldValue, typeof(int));
                        bool fieldIsSet = ((currentValue & fieldInt) != 0);
                        checkedListBox.Items.Add(fieldValue, fieldIsSet);
                    }

                    // Show the drop down
                    editorService.DropDownControl(checkedListBox);

                    // Get the new value
                    currentValue = 0;
                    foreach (object itemValue in checkedListBox.CheckedItems)
                        currentValue |= (int)Convert.ChangeType(itemValue, typeof(int));
    
                    // Return the new value
                    return Enum.ToObject(context.PropertyDescriptor.PropertyType, currentValue);
                }
            }

            // Return the original value if it fails
            return valueToEdit;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="FlagEnumEditor.EditValue"/> method.
        /// </summary>
        /// <param name="context">An associated <see cref="ITypeDescriptorContext"/> which can be used to gain additional context information.</param>
        /// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the style of editor used by the <see cref="FlagEnumEditor.EditValue"/> method.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {

            // See if there is an instance available
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.DropDown;
            else
                return base.GetEditStyle (context);
        }
    }
}
