/*
 * Lets a property grid edit a string in a drop-down multiline text box that accepts Return and Tab
 * and scrolls both ways. GetEditStyle asks for the drop-down only when there is a target instance,
 * and EditValue then shows the box and returns the edited text.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

internal class MultilineStringEditor : UITypeEditor {
   public override object EditValue(
      ITypeDescriptorContext context,
      IServiceProvider provider,
      object value) {
      
      // Without a context instance, a service provider or the editor service, the value comes back
      // unchanged.
      if (context != null && context.Instance != null && provider != null) {
         IWindowsFormsEditorService service = provider.GetService(
            typeof(IWindowsFormsEditorService))
            as IWindowsFormsEditorService;
         if (service != null) {
            TextBox textBox = new TextBox();
            textBox.AcceptsReturn = true;
            textBox.AcceptsTab = true;
            textBox.BorderStyle = BorderStyle.None;
            textBox.Multiline = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Size = new Size(400, 300);
            textBox.Text = (value != null) ? value.ToString() : string.Empty;
            // DropDownControl returns once the drop-down closes, and the value then becomes the
            // box's text, which is a string whatever the original type was.
            service.DropDownControl(textBox);
            value = textBox.Text;
         }
      }

      return value;
   }
   
   public override UITypeEditorEditStyle GetEditStyle(
      ITypeDescriptorContext context) {
      if (context != null && context.Instance != null) {
         return UITypeEditorEditStyle.DropDown;
      }

      return base.GetEditStyle(context);
   }

   public MultilineStringEditor() {
   }
}
