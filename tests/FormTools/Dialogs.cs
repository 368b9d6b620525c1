using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.FormTools
{
	/// <summary>Does what a user does in the programs' windows: clicks menu items, answers the modal dialogs that a
	/// click opens (each answer waits for its dialog to show, as the click does not return before it closes). Mono's
	/// file, folder and message dialogs are its own forms, reached here through their private fields.</summary>
	internal static class Dialogs
	{
		/// <summary>
		/// Set by a timer tick on the UI thread and read by Click once the menu click returns;
		/// Click clears it before each click.
		/// </summary>
		private static Exception _failure;
		public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "tests", "FormTools");

		/// <summary>Runs the answer on the form with this title once it shows.</summary>
		public static void Answer(string title, Action<Form> answer)
		{
			Answer(f => f.Text == title, answer);
		}

		private static void Answer(Func<Form, bool> match, Action<Form> answer)
		{
			// A WinForms timer ticks through the message loop, which keeps running while a modal
			// dialog is open, so the answer must be set up before the click that blocks.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// A form is in OpenForms before it shows, so the tick waits until the form is
				// Visible.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => match(f) && f.Visible);
				if (form != null)
				{
					// The timer is disposed before answering so that a later tick cannot answer
					// the same form twice.
					timer.Dispose();
					try
					{
						answer(form);
					}
					catch (Exception e)
					{
						_failure = e;
						// Cancelling every modal form lets the blocked PerformClick return, and
						// Click then throws with this failure.
						CloseDialogs();
					}
				}
			};
			timer.Start();
		}

		/// <summary>Types the file name into the open-file dialog with this title and clicks Open.</summary>
		public static void PickFile(string title, string path)
		{
			Answer(title, form =>
			{
				object dialog = Field(form, "owner");
				((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
				((Button)Field(dialog, "openSaveButton")).PerformClick();
			});
		}

		/// <summary>Selects the folder in the next folder dialog and clicks OK.</summary>
		public static void PickFolder(string path)
		{
			// Most forms have no "owner" field, so here it is optional; null is never a
			// FolderBrowserDialog.
			Answer(f => Field(f, "owner", false) is FolderBrowserDialog, form =>
			{
				object dialog = Field(form, "owner");
				// The path is written straight into the dialog's field, bypassing its folder tree.
				dialog.GetType().GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, path);
				((Button)Field(dialog, "okButton")).PerformClick();
			});
		}

		/// <summary>Reads the text of the next message box and clicks its first button.</summary>
		public static void ReadMessage(Action<string> read)
		{
			Answer(f => f.GetType().Name == "MessageBoxForm", form =>
			{
				read((string)Field(form, "msgbox_text"));
				((Button[])Field(form, "buttons"))[0].PerformClick();
			});
		}

		/// <summary>Clicks the menu item found by its texts from the menu bar down (without the '&amp;'); a dialog
		/// that no answer closes within 20 seconds, or whose answer fails, is cancelled and the click fails.</summary>
		public static void Click(Form form, params string[] texts)
		{
			Menu menu = form.Menu;
			foreach (string text in texts)
				menu = menu.MenuItems.Cast<MenuItem>().First(item => item.Text.Replace("&", "") == text);
			_failure = null;
			Timer watchdog = new Timer();
			// 20000 ms, that is 20 seconds.
			watchdog.Interval = 20000;
			watchdog.Tick += delegate
			{
				_failure = new TimeoutException("A dialog was left open");
				CloseDialogs();
			};
			watchdog.Start();
			// PerformClick returns only after any dialog the click opens has closed.
			try
			{
				((MenuItem)menu).PerformClick();
			}
			finally
			{
				// The watchdog is disposed even when the click throws, so it cannot fire during a
				// later click.
				watchdog.Dispose();
			}
			if (_failure != null)
				throw new Exception("Clicking " + string.Join(" > ", texts) + " failed", _failure);
		}

		private static void CloseDialogs()
		{
			// ToArray is taken first because setting DialogResult closes forms, which changes
			// OpenForms while it would be enumerated.
			foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				open.DialogResult = DialogResult.Cancel;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants. If nothing has that name, [0] throws; if the control is of
			// another type, the cast throws.
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static IEnumerable<Control> Descendants(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
		}

		/// <summary>The texts of a list view, a row a line, its columns separated by '|'.</summary>
		public static string[] Rows(ListView list)
		{
			return list.Items.Cast<ListViewItem>()
				.Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))).ToArray();
		}

		private static object Field(object owner, string name, bool required = true)
		{
			// GetField with NonPublic does not return private fields declared on base classes, so
			// each base type is searched in turn.
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
					return field.GetValue(owner);
			}
			if (!required)
				return null;
			throw new MissingFieldException(owner.GetType().FullName, name);
		}
	}

	/// <summary>Keeps the settings the programs write in a folder of the test (XDG_CONFIG_HOME, under Mono the
	/// root of Application.UserAppDataPath).</summary>
	public abstract class SettingsFolder : IDisposable
	{
		protected readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		/// <summary>
		/// Read when the field is initialised, before the constructor changes the variable. Dispose
		/// puts it back, and a null value removes the variable.
		/// </summary>
		private readonly string _old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		protected SettingsFolder()
		{
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Dir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _old);
			// Deletes the folder together with everything the programs wrote into it.
			Directory.Delete(Dir, true);
		}
	}
}
