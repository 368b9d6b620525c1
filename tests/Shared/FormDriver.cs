/*
 * Automates modal Windows Forms dialogs for tests. Drive starts two 100 ms timers and then calls
 * showModal; the modal loop pumps messages, so one timer finds the named form, runs the caller's
 * action on it and closes it, while the other records and closes message boxes. Find and ClickLink
 * reach controls and a protected link handler by name and by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Shared
{
	/// <summary>Drives a modal form as a user would: acts on it once it is open, records and closes the message boxes it shows.</summary>
	internal static class FormDriver
	{
		public static List<string> Drive(Action showModal, string formName, Action<Form> act)
		{
			List<string> messages = new List<string>();
			Exception failure = null;
			// Windows Forms timers tick on this thread inside the modal message loop that
			// showModal starts.
			Timer actTimer = new Timer { Interval = 100 };
			Timer boxTimer = new Timer { Interval = 100 };
			actTimer.Tick += delegate
			{
				// OpenForms is copied first because closing a form changes that collection while
				// it is being enumerated.
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if (form.Name == formName && form.Visible)
					{
						// Stopping before act runs makes the action happen once, even if act
						// itself runs a nested modal loop.
						actTimer.Stop();
						try
						{
							act(form);
						}
						catch (Exception e)
						{
							// An exception in the timer callback is kept and thrown after
							// showModal returns, with the form closed so the modal call can end.
							failure = e;
						}
						form.Close();
						return;
					}
				}
			};
			// A second timer, because act may open a message box and block in its modal loop; this
			// timer keeps ticking there and closes it.
			boxTimer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					// Message box forms are recognized by a non-public instance field msgbox_text,
					// whose value is the text recorded.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null && form.Visible)
					{
						messages.Add((string)text.GetValue(form));
						form.Close();
					}
				}
			};
			actTimer.Start();
			boxTimer.Start();
			showModal();
			actTimer.Dispose();
			boxTimer.Dispose();
			if (failure != null)
				throw new InvalidOperationException("acting on " + formName + " failed", failure);
			return messages;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all nested controls and takes the first match; no match throws an index
			// exception.
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static void ClickLink(LinkLabel link)
		{
			// Calls the protected OnLinkClicked with the first link, as a user click would raise
			// LinkClicked.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}
	}
}
