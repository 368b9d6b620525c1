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
						int num = listBox.Items.Add(component);
						if (component == value)
						{
							listBox.SelectedIndex = num;
						}
					}
				}
				string str = "<Source File...>";
				listBox.Items.Add(str);
				listBox.Width = 200;
				listBox.Height = Math.Min(15, Math.Max(1, listBox.Items.Count)) * listBox.ItemHeight;
				listBox.SelectedIndexChanged += new EventHandler(this.OnEditSvcCloseDropDown);
				this.edSvc.DropDownControl(listBox);
				listBox.SelectedIndexChanged -= new EventHandler(this.OnEditSvcCloseDropDown);
				if (listBox.SelectedItem != null)
				{
					if (listBox.SelectedItem as string == str)
					{
						IDesignerHost service = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
						if (service != null)
						{
							FilePickerForm filePickerForm = new FilePickerForm();
							if (this.edSvc.ShowDialog(filePickerForm) == DialogResult.OK)
							{
								Stream stream = File.OpenRead(filePickerForm.GetSelectedPath());
								try
								{
									value = DynamicSyntaxLanguage.LoadLanguage(service, stream, 0, null);
								}
								finally
								{
									stream.Close();
								}
							}
							((Component)filePickerForm).Dispose();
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
