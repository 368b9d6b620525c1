/*
 * A design-time editor for a SyntaxLanguage property. It drops down the container's SyntaxLanguage
 * components plus a source-file entry, closes as soon as the selection changes, and returns the
 * chosen component. Picking the source-file entry asks for a file through FilePickerForm and loads
 * a dynamic language from it into the designer host. When nothing is chosen or the dialog is
 * cancelled, the incoming value is returned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

internal class SyntaxLanguageEditor : UITypeEditor
{
	private IWindowsFormsEditorService edSvc;

	private void OnEditSvcCloseDropDown(object sender, EventArgs e)
	{
		this.edSvc.CloseDropDown();
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		if (context != null && context.Instance != null && provider != null)
		{
			this.edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (this.edSvc != null)
			{
				ListBox listBox = new ListBox();
				listBox.BorderStyle = BorderStyle.None;
				listBox.DisplayMember = "Name";
				listBox.SelectionMode = SelectionMode.One;
				foreach (IComponent component in context.Container.Components)
				{
					if (component is SyntaxLanguage)
					{
						int index = listBox.Items.Add(component);
						if (component == value)
						{
							// Preselects the current value, before the change handler is attached,
							// so this does not close the drop-down.
							listBox.SelectedIndex = index;
						}
					}
				}
				string sourceFileItem = "<Source File...>";
				listBox.Items.Add(sourceFileItem);
				listBox.Width = 200;
				// Shows between 1 and 15 rows. For example, three languages plus the entry give 4
				// rows.
				listBox.Height = Math.Min(15, Math.Max(1, listBox.Items.Count)) * listBox.ItemHeight;
				// Any later selection change closes the drop-down and returns control to the code
				// below.
				listBox.SelectedIndexChanged += new EventHandler(this.OnEditSvcCloseDropDown);
				this.edSvc.DropDownControl(listBox);
				listBox.SelectedIndexChanged -= new EventHandler(this.OnEditSvcCloseDropDown);
				if (listBox.SelectedItem != null)
				{
					// Components never convert to string, so only the source-file entry passes
					// this test.
					if (listBox.SelectedItem as string == sourceFileItem)
					{
						IDesignerHost designerHost = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
						if (designerHost != null)
						{
							FilePickerForm filePickerForm = new FilePickerForm();
							if (this.edSvc.ShowDialog(filePickerForm) == DialogResult.OK)
							{
								// The stream is closed in the finally block even when LoadLanguage
								// throws.
								Stream stream = File.OpenRead(filePickerForm.GetSelectedPath());
								try
								{
									value = DynamicSyntaxLanguage.LoadLanguage(designerHost, stream, 0, null);
								}
								finally
								{
									stream.Close();
								}
							}
							filePickerForm.Dispose();
						}
					}
					else 
					{
						value = listBox.SelectedItem;
					}
				}
			}
		}
		return value;
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context != null && context.Instance != null)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		return base.GetEditStyle(context);
	}

	public SyntaxLanguageEditor()
	{
	}
}
