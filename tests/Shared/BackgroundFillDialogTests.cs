/*
 * Opens the UITypeEditor registered for BackgroundFill the way a property grid would and drives
 * its modal dialog. GridRow plays both the grid row's context and the editor service, EditInDialog
 * changes Color in the dialog's own property grid and presses a button through FormDriver, and the
 * test checks the returned value and the property after OK and after Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Drawing.Design;
using Xunit;

namespace Tests.Shared
{
	public class BackgroundFillDialogTests
	{
		public class Sample
		{
			public BackgroundFill Fill { get; set; }
		}

		/// <summary>What a property grid hands to the editor of its Fill row: the context of the row and the dialog service.</summary>
		private class GridRow : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private readonly Sample sample;
			public GridRow(Sample sample) { this.sample = sample; }
			public IContainer Container => null;
			public object Instance => sample;
			public PropertyDescriptor PropertyDescriptor => TypeDescriptor.GetProperties(sample)["Fill"];
			public bool OnComponentChanging() => true;
			public void OnComponentChanged() { }
			/// <summary>
			/// The editor asks the context for the dialog service, and the row hands back itself,
			/// so its ShowDialog is what opens the form.
			/// </summary>
			public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }
			/// <summary>
			/// Shows the dialog modally, which is what lets FormDriver's timers find it and act on
			/// it.
			/// </summary>
			public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
		}

		private static object EditInDialog(Sample sample, Color newColor, string button)
		{
			GridRow row = new GridRow(sample);
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetEditor(typeof(BackgroundFill), typeof(UITypeEditor));
			object result = null;
			// EditValue blocks in the modal dialog until FormDriver's action has set the color and
			// clicked the button.
			FormDriver.Drive(() => result = editor.EditValue(row, row, sample.Fill), "BackgroundFillDialog", dialog =>
			{
				PropertyGrid grid = FormDriver.Find<PropertyGrid>(dialog, "pgrdProperties");
				// Color is set through a property descriptor on whatever object the dialog's grid
				// is editing, as typing in the grid would.
				TypeDescriptor.GetProperties(grid.SelectedObject)["Color"].SetValue(grid.SelectedObject, newColor);
				FormDriver.Find<Button>(dialog, button).PerformClick();
			});
			return result;
		}

		[Fact]
		public void OkKeepsTheEditedFillAndCancelRestoresTheFillAsItWas()
		{
			Sample sample = new Sample { Fill = new SolidColorBackgroundFill(Color.Red) };

			// Equality is by value, so a new fill of the same color stands for the expected
			// result.
			Assert.Equal(new SolidColorBackgroundFill(Color.Blue), EditInDialog(sample, Color.Blue, "btnOK"));
			Assert.Equal(new SolidColorBackgroundFill(Color.Blue), sample.Fill);

			// Green is set and then cancelled, so both the returned value and the property stay
			// Blue from the previous edit.
			Assert.Equal(new SolidColorBackgroundFill(Color.Blue), EditInDialog(sample, Color.Green, "btnCancel"));
			Assert.Equal(new SolidColorBackgroundFill(Color.Blue), sample.Fill);
		}
	}
}
