using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Win32;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a list of members to be shown when the <see cref="IntelliPrompt">IntelliPrompt system</see> is active.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public class IntelliPromptMemberList : DisposableObject, ICollection, IMouseHookCallback, ISyntaxEditorListener {

		/// <summary>
		/// Left, right and middle button-down messages, both client and non-client. Any of them
		/// outside the editor and the popup aborts the list.
		/// </summary>
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_NCMBUTTONDOWN = 0x00A7;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;

		/// <summary>
		/// Characters that keep the list open besides letters and digits; the default holds only
		/// '_'.
		/// </summary>
		private CharClass allowedCharacters;
		private bool completeOnSingleClickEnabled;
		private object context;
		private EditorView view;
		private string text;
		private IntelliPrompt intelliPrompt;
		/// <summary>
		/// Offset and length give the document range that the list completes. The length follows
		/// edits made inside that range.
		/// </summary>
		private int length;
		private MouseHook mouseHook;
		private int offset;
		private MemberListPopup popup;
		private object tag;
		private bool hideOnParentFormDeactivate = true;
		private bool matchBasedOnItemPreText = true;
		/// <summary>
		/// Number of visible rows. It is also the PageUp and PageDown step and the height limit in
		/// Show.
		/// </summary>
		private int pageSize = 10;

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberList"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The owner <see cref="IntelliPrompt"/>.</param>
		internal IntelliPromptMemberList(IntelliPrompt intelliPrompt) {
			this.intelliPrompt = intelliPrompt;
			ResetAllowedCharacters();
		}

		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e) { return false; }

		/// <summary>
		/// Navigation keys are handled first; the typed character is then checked as well, so one
		/// key can both act here and end the list.
		/// </summary>
		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e) {
			if (!Visible)
				return;

			switch (e.KeyData) {
				case Keys.Tab:
					// Tab completes only when no earlier listener cancelled the key.
					if (!e.Cancel) {
						Complete();
						e.Cancel = true;
					}
					break;
				case Keys.Enter:
					// With a virtual selection, Enter aborts the list and is not cancelled, so the
					// editor still handles it.
					if (popup.MemberListBox.IsSelectionVirtual)
						Abort();
					else {
						Complete();
						e.Cancel = true;
					}
					break;
				case Keys.Escape:
					Abort();
					e.Cancel = true;
					break;
				case Keys.PageUp:
					// Moves a page up, stopping at the top: index 14 becomes 4 with a page size of
					// 10, while index 7 becomes 0.
					if (popup.MemberListBox.SelectedIndex < pageSize) {
						if (popup.MemberListBox.SelectedIndex > 0)
							popup.MemberListBox.SelectedIndex = 0;
					}
					else
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex - pageSize;
					e.Cancel = true;
					break;
				case Keys.PageDown:
					// Moves a page down, stopping at the last item: with 30 items and a page size
					// of 10, the limit is 19, so index 19 goes to 29 and index 5 to 15.
					if (popup.MemberListBox.SelectedIndex >= popup.MemberListBox.Items.Count - pageSize - 1) {
						if (popup.MemberListBox.SelectedIndex < popup.MemberListBox.Items.Count - 1)
							popup.MemberListBox.SelectedIndex = popup.MemberListBox.Items.Count - 1;
					}
					else
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex + pageSize;
					e.Cancel = true;
					break;
				case Keys.Up:
					if (popup.MemberListBox.IsSelectionVirtual) {
						// The first Up or Down on a virtual selection only makes that index a real
						// selection; it does not move.
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex;
						popup.MemberListBox.Invalidate();
						popup.ResetEditorState();
					}
					else if (popup.MemberListBox.SelectedIndex > 0)
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex - 1;
					e.Cancel = true;
					break;
				case Keys.Down:
					if (popup.MemberListBox.IsSelectionVirtual) {
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex;
						popup.MemberListBox.Invalidate();
						popup.ResetEditorState();
					}
					else if (popup.MemberListBox.SelectedIndex < popup.MemberListBox.Items.Count - 1)
						popup.MemberListBox.SelectedIndex = popup.MemberListBox.SelectedIndex + 1;
					e.Cancel = true;
					break;
			}

			// Letters, digits and allowed characters continue the word
			if (e.KeyChar == '\0')
				return;
			if (char.IsLetterOrDigit(e.KeyChar) || allowedCharacters.Contains(e.KeyChar))
				return;

			// Any other character ends the list
			if (popup.MemberListBox.IsSelectionVirtual)
				Abort();
			else
				Complete();
		}

		void IMouseHookCallback.OnMouseHookEvent(MouseHookEventArgs e) {
			switch (e.Message) {
				case WM_NCLBUTTONDOWN:
				case WM_NCRBUTTONDOWN:
				case WM_NCMBUTTONDOWN:
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
					// Clicks inside the editor are left to the editor; only clicks outside both
					// the editor and the popup abort the list.
					if (this.Visible && !this.intelliPrompt.SyntaxEditor.RectangleToScreen(this.intelliPrompt.SyntaxEditor.ClientRectangle).Contains(e.Position)) {
						if (this.popup != null) {
							if (!this.popup.Bounds.Contains(e.Position))
								Abort();
						}
					}
					break;
			}
		}

		void ISyntaxEditorListener.OnSelectedViewChanged(EventArgs e) {}

		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e) { return false; }

		/// <summary>
		/// A positive delta scrolls up. True is returned even when no popup exists.
		/// </summary>
		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e) {
			if (popup != null)
				if (e.Delta > 0)
					popup.MemberListBox.ScrollUp();
				else
					popup.MemberListBox.ScrollDown();

			return true;
		}

		void ISyntaxEditorListener.HandleLostFocus(EventArgs e) { if (Visible) Abort(); }

		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e) {}

		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e) {
			// Edits inside the range keep the list open and resize the range; any edit that starts
			// before it or deletes past its end aborts. With offset 20 and length 3, inserting one
			// character at 23 gives length 4, while an edit at 19 aborts.
			if ((e.Modification.StartOffset < offset) ||
				(e.Modification.StartOffset + e.Modification.DeletedText.Length > offset + length))
				Abort();
			else
				length += e.Modification.LengthDelta;
		}

		void ISyntaxEditorListener.Deactivate() { if (Visible) Abort(); }

		bool ISyntaxEditorListener.IsFormDeactivationMonitored() {
			return hideOnParentFormDeactivate;
		}

		bool ISyntaxEditorListener.IsActive() { return Visible; }

		/// <summary>
		/// Handles the Hiding event of the popup.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void popup_Hiding(object sender, EventArgs e) {
			// Undoes what Show installs: the mouse hook and the form activation tracking.
			if (mouseHook != null) {
				mouseHook.Dispose();
				mouseHook = null;
			}

			intelliPrompt.SyntaxEditor.UntrackFormActivation(this);
		}

		/// <summary>
		/// Setup the popup instance
		/// </summary>
		private void SetupPopup() {
			// The popup is created lazily, only once. The drop shadow setting is read only at this
			// point.
			if (popup == null) {
				popup = new MemberListPopup(this.intelliPrompt, new MemberListAdapter(this));
				popup.SetDropShadow(intelliPrompt.DropShadowEnabled);
				popup.Hiding += new EventHandler(popup_Hiding);
			}
		}

		internal IntelliPrompt IntelliPrompt {
			get {
				return this.intelliPrompt;
			}
		}

		/// <summary>
		/// Completes the contents of the list using the currently selected item.
		/// </summary>
		internal void ApplySelectedItem() {
			IntelliPromptMemberListItem selItem = this.SelectedItem;
			if (selItem == null) return;
			// Backslashes are removed from both texts. x is the cleaned pre-text length, so the
			// caret can be placed between pre-text and post-text: "Foo(" and ")" insert "Foo()"
			// with the caret at offset + 4.
			string s = selItem.AutoCompletePreText.Replace("\\", String.Empty);
			int x = s.Length;

			if (selItem.AutoCompletePostText != null) {
				s = s + selItem.AutoCompletePostText.Replace("\\", String.Empty);
			}

			// Replaces the tracked range, which holds the text typed so far.
			this.intelliPrompt.SyntaxEditor.Document.ModifyText(DocumentModificationType.AutoComplete, offset, length, s, DocumentModificationOptions.None, new System.WeakReference(intelliPrompt.SyntaxEditor.SelectedView));

			if (selItem.AutoCompletePostText != null) {
				// Without post-text, the caret stays wherever the text change leaves it.
				this.view.Selection.StartOffset = offset + x;
			}
		}

		/// <summary>
		/// Sets the member list form drop shadow
		/// </summary>
		internal void SetDropShadow(bool dse) {
			if (popup != null)
				popup.SetDropShadow(dse);
		}

		/// <summary>
		/// Gets or sets whether the member list will be completed when the end user single-clicks an item in the list.
		/// </summary>
		[CategoryAttribute("Behavior"), DefaultValue(false), DescriptionAttribute("Whether the member list will be completed when the end user single-clicks an item in the list.")]
		public bool CompleteOnSingleClickEnabled {
			get { return this.completeOnSingleClickEnabled; }
			set { this.completeOnSingleClickEnabled = value; }
		}

		/// <summary>
		/// Returns an array of <see cref="IntelliPromptMemberListItem"/> objects retrieved using reflection on one or more <see cref="Assembly"/> objects based on the configured flag options.
		/// This is a static member for use where a member list is not immediately available.
		/// </summary>
		/// <returns>An array of <see cref="IntelliPromptMemberListItem"/> objects.</returns>
		public static IntelliPromptMemberListItem[] GetItemReflectionForAssemblyNamespacesAndTypes(System.Reflection.Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, System.Collections.Specialized.StringCollection namespaceNames, System.Type mustInheritFrom, bool ignoreCase) {
			// Namespace item texts, their full names, and all namespaces found
			StringCollection namespaceTexts = new StringCollection();
			StringCollection namespaceFullNames = new StringCollection();
			StringCollection foundNamespaces = new StringCollection();
			ArrayList result = new ArrayList();

			// Validate
			if (assemblies.Length != flags.Length) throw new System.ApplicationException("The assemblies and flags arrays must have the same length.");

			// A null collection is replaced. A caller's empty collection gets the empty string
			// added to it.
			if (namespaceNames == null)
				namespaceNames = new System.Collections.Specialized.StringCollection();

			// If no namespaces, add empty string
			if (namespaceNames.Count == 0) namespaceNames.Add(string.Empty);

			// Walk assemblies, and build a list of all pertinent types
			for (int aindex = 0; aindex < assemblies.Length; aindex++) {
				// Get assembly and associated flags
				System.Reflection.Assembly curAssembly = assemblies[aindex];
				IntelliPromptNamespaceAndTypeFlags curFlags = flags[aindex];

				bool useCleanedAttributeNames = (curFlags & IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames) == IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames;

				// Reflect on Assembly and get types array
				System.Type[] allTypes = curAssembly.GetTypes();

				// Walk each type within the given assembly
				foreach (System.Type curType in allTypes) {
					// Make sure we don't have a global type
					if ((curType.Namespace == null) || (curType.Namespace.Length == 0)) continue;

					// Track the namespaces of eligible types
					if ((curFlags & IntelliPromptNamespaceAndTypeFlags.Namespaces) == IntelliPromptNamespaceAndTypeFlags.Namespaces) {
						// A type adds its namespace only when its own visibility is enabled by the
						// flags.
						if (curType.IsNotPublic && ((curFlags & IntelliPromptNamespaceAndTypeFlags.NonPublic) == IntelliPromptNamespaceAndTypeFlags.NonPublic)) {
							if (!foundNamespaces.Contains(curType.Namespace))
								foundNamespaces.Add(curType.Namespace);
						}
						else if (curType.IsPublic && ((curFlags & IntelliPromptNamespaceAndTypeFlags.Public) == IntelliPromptNamespaceAndTypeFlags.Public)) {
							if (!foundNamespaces.Contains(curType.Namespace))
								foundNamespaces.Add(curType.Namespace);
						}
					}

					// Check if we should add types
					if ((curFlags & IntelliPromptNamespaceAndTypeFlags.Types) != IntelliPromptNamespaceAndTypeFlags.Types) continue;

					// Skip types that don't inherit the required base class
					if ((mustInheritFrom != null) && !curType.IsSubclassOf(mustInheritFrom)) continue;

					// Walk all user-defined namespaces
					foreach (string ns in namespaceNames) {
						// Only an exact namespace match counts; types of child namespaces are not
						// added. The break below adds a type once, even if its namespace is named
						// twice.
						if (string.Compare(curType.Namespace, ns, ignoreCase) != 0) continue;

						// Get the base image index for the kind of type
						int baseIndex;
						// Order matters: enums are value types too, so IsEnum must be tested
						// before IsValueType.
						if (curType.IsEnum)
							baseIndex = 35;
						else if (curType.IsInterface)
							baseIndex = 31;
						else if (curType.IsValueType)
							baseIndex = 27;
						else if (curType.IsSubclassOf(typeof(Delegate)))
							baseIndex = 39;
						else
							baseIndex = 23;

						// Non-public types get base + 1 and public types base + 3, so a public
						// interface gets 31 + 3 = 34. Nested types are neither IsPublic nor
						// IsNotPublic, so they add no item.
						int imageIndex = -1;
						if (curType.IsNotPublic && ((curFlags & IntelliPromptNamespaceAndTypeFlags.NonPublic) == IntelliPromptNamespaceAndTypeFlags.NonPublic))
							imageIndex = baseIndex + 1;
						else if (curType.IsPublic && ((curFlags & IntelliPromptNamespaceAndTypeFlags.Public) == IntelliPromptNamespaceAndTypeFlags.Public))
							imageIndex = baseIndex + 3;

						if (imageIndex != -1) {
							string itemText = curType.Name;
							// "Attribute" is 9 characters, so "ObsoleteAttribute" becomes
							// "Obsolete". The length test keeps a type named exactly "Attribute"
							// unchanged.
							if (useCleanedAttributeNames && curType.IsSubclassOf(typeof(Attribute)) && (itemText.Length > 9) && itemText.EndsWith("Attribute")) {
								itemText = itemText.Substring(0, itemText.Length - 9);
							}

							// Add the item
							result.Add(new IntelliPromptMemberListItem(itemText, imageIndex, curType));
						}
						break;
					}
				}
			}

			// Build the namespace entries
			foreach (string foundNamespace in foundNamespaces) {
				string itemText = foundNamespace;
				// The first namespace name that is a proper dotted prefix decides the shown
				// segment. With "System", the namespace "System.Collections.Generic" gives
				// "Collections" and the full name "System.Collections". "System" itself is
				// skipped, and the length test keeps Substring in range.
				foreach (string ns in namespaceNames) {
					// The namespace must lie within the namespace name
					if ((ns.Length > 0) &&
						((ns.Length >= itemText.Length) || (string.Compare(itemText.Substring(0, ns.Length + 1), ns + ".", ignoreCase) != 0)))
						continue;

					// Get the next part of the namespace
					if (ns.Length > 0)
						itemText = itemText.Substring(ns.Length + 1);
					int dotIndex = itemText.IndexOf(".");
					if (dotIndex != -1)
						itemText = itemText.Substring(0, dotIndex);

					// If we don't already have the member, add it
					if (!namespaceTexts.Contains(itemText)) {
						namespaceTexts.Add(itemText);
						if (ns.Length > 0)
							namespaceFullNames.Add(ns + "." + itemText);
						else
							namespaceFullNames.Add(itemText);
					}
					break;
				}
			}

			// Namespace entries come after all type items and carry their full name.
			for (int index = 0; index < namespaceTexts.Count; index++)
				result.Add(new IntelliPromptMemberListItem(namespaceTexts[index], 22, namespaceFullNames[index]));

			// Return array
			return result.ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];
		}

		/// <summary>
		/// Returns an array of <see cref="IntelliPromptMemberListItem"/> objects retrieved using reflection on a <see cref="Type"/> object based on the configured flag options.
		/// This is a static member for use where a member list is not immediately available.
		/// </summary>
		/// <returns>An array of <see cref="IntelliPromptMemberListItem"/> objects.</returns>
		public static IntelliPromptMemberListItem[] GetItemReflectionForTypeMembers(System.Type type, IntelliPromptTypeMemberFlags flags) {
			// Get a list of all items
			System.Collections.Specialized.StringCollection addedMembers = new System.Collections.Specialized.StringCollection();
			ArrayList result = new ArrayList();

			// Check for base enum type
			bool isEnumType = type.IsEnum;

			// Setup reflection flags
			BindingFlags reflectFlags = BindingFlags.FlattenHierarchy;
			if ((flags & IntelliPromptTypeMemberFlags.Public) == IntelliPromptTypeMemberFlags.Public)
				reflectFlags |= BindingFlags.Public;
			// Any of Family, Assembly or Private turns on NonPublic; the show flags below then
			// pick which access levels appear.
			if (((flags & IntelliPromptTypeMemberFlags.Family) == IntelliPromptTypeMemberFlags.Family) ||
				((flags & IntelliPromptTypeMemberFlags.Assembly) == IntelliPromptTypeMemberFlags.Assembly) ||
				((flags & IntelliPromptTypeMemberFlags.Private) == IntelliPromptTypeMemberFlags.Private))
				reflectFlags |= BindingFlags.NonPublic;
			if ((flags & IntelliPromptTypeMemberFlags.Instance) == IntelliPromptTypeMemberFlags.Instance)
				reflectFlags |= BindingFlags.Instance;
			if ((flags & IntelliPromptTypeMemberFlags.Static) == IntelliPromptTypeMemberFlags.Static)
				reflectFlags |= BindingFlags.Static;
			// Passed to the accessor lookups so that non-public accessors are returned too.
			bool nonPublic = (reflectFlags & BindingFlags.NonPublic) == BindingFlags.NonPublic;

			bool showFamily = (flags & IntelliPromptTypeMemberFlags.Family) == IntelliPromptTypeMemberFlags.Family;
			bool showAssembly = (flags & IntelliPromptTypeMemberFlags.Assembly) == IntelliPromptTypeMemberFlags.Assembly;
			bool showPrivate = (flags & IntelliPromptTypeMemberFlags.Private) == IntelliPromptTypeMemberFlags.Private;
			bool showPublic = (flags & IntelliPromptTypeMemberFlags.Public) == IntelliPromptTypeMemberFlags.Public;

			// Get the member collection to walk
			MemberInfo[] members = type.GetMembers(reflectFlags);

			// Walk each item
			foreach (MemberInfo cur in members) {
				int imageIndex = -1;

				// Get the current member name
				string text = cur.Name;

				// Ignore any member with a dash in it
				if (text.IndexOf("-") != -1) continue;

				// Member kinds not handled here, such as constructors, keep imageIndex -1 and are
				// skipped.
				switch (cur.MemberType.ToString().ToLower()) {
					case "event": {
						if (isEnumType || ((flags & IntelliPromptTypeMemberFlags.Events) != IntelliPromptTypeMemberFlags.Events))
							continue;

						if (text.StartsWith("add_"))
							text = text.Substring(4);
						else if (text.StartsWith("remove_"))
							text = text.Substring(7);

						// An event's access level is taken from its add accessor.
						MethodBase addMethod = ((EventInfo)cur).GetAddMethod(nonPublic);
						// The first matching access level wins. The assembly group also covers
						// protected internal and private protected members.
						if (addMethod.IsFamily && showFamily)
							imageIndex = 6;
						else if ((addMethod.IsFamilyOrAssembly || addMethod.IsFamilyAndAssembly || addMethod.IsAssembly) && showAssembly)
							imageIndex = 5;
						else if (addMethod.IsPrivate && showPrivate)
							imageIndex = 4;
						else if (addMethod.IsPublic && showPublic)
							imageIndex = 7;
						break;
					}
					case "field": {
						System.Reflection.FieldInfo fi = (FieldInfo)cur;
						// Const and readonly fields both count as constants; public enum values
						// get their own image.
						if (fi.IsLiteral || fi.IsInitOnly) {
							if ((flags & IntelliPromptTypeMemberFlags.Constants) != IntelliPromptTypeMemberFlags.Constants)
								continue;

							if (fi.IsFamily && showFamily)
								imageIndex = 2;
							else if ((fi.IsFamilyOrAssembly || fi.IsFamilyAndAssembly || fi.IsAssembly) && showAssembly)
								imageIndex = 1;
							else if (fi.IsPrivate && showPrivate)
								imageIndex = 0;
							else if (fi.IsPublic && showPublic)
								imageIndex = (isEnumType ? 50 : 3);
						}
						else {
							if ((flags & IntelliPromptTypeMemberFlags.Fields) != IntelliPromptTypeMemberFlags.Fields)
								continue;

							if (fi.IsFamily && showFamily)
								imageIndex = 10;
							else if ((fi.IsFamilyOrAssembly || fi.IsFamilyAndAssembly || fi.IsAssembly) && showAssembly)
								imageIndex = 9;
							else if (fi.IsPrivate && showPrivate)
								imageIndex = 8;
							else if (fi.IsPublic && showPublic)
								imageIndex = 11;
						}
						break;
					}
					case "property": {
						if (isEnumType || ((flags & IntelliPromptTypeMemberFlags.Properties) != IntelliPromptTypeMemberFlags.Properties))
							continue;

						if (text.StartsWith("get_") || text.StartsWith("set_"))
							text = text.Substring(4);

						// Use the get method, or else the set method
						System.Reflection.PropertyInfo pi = (PropertyInfo)cur;
						// The get accessor decides the access level; set-only properties use the
						// setter.
						MethodBase getMethod = pi.GetGetMethod(nonPublic);
						if (getMethod == null)
							getMethod = pi.GetSetMethod(nonPublic);

						if (getMethod.IsFamily && showFamily)
							imageIndex = 18;
						else if ((getMethod.IsFamilyOrAssembly || getMethod.IsFamilyAndAssembly || getMethod.IsAssembly) && showAssembly)
							imageIndex = 17;
						else if (getMethod.IsPrivate && showPrivate)
							imageIndex = 16;
						else if (getMethod.IsPublic && showPublic)
							imageIndex = 19;
						break;
					}
					case "method": {
						if (isEnumType)
							continue;

						// Skip accessor methods
						if (text.StartsWith("add_") ||
							text.StartsWith("remove_") ||
							text.StartsWith("get_") ||
							text.StartsWith("set_"))
							continue;

						if ((flags & IntelliPromptTypeMemberFlags.Methods) != IntelliPromptTypeMemberFlags.Methods)
							continue;

						System.Reflection.MethodBase mbi = (MethodBase)cur;
						if (mbi.IsFamily && showFamily)
							imageIndex = 14;
						else if ((mbi.IsFamilyOrAssembly || mbi.IsFamilyAndAssembly || mbi.IsAssembly) && showAssembly)
							imageIndex = 13;
						else if (mbi.IsPrivate && showPrivate)
							imageIndex = 12;
						else if (mbi.IsPublic && showPublic)
							imageIndex = 15;
						break;
					}
					case "nestedtype": {
						if (isEnumType || ((flags & IntelliPromptTypeMemberFlags.NestedTypes) != IntelliPromptTypeMemberFlags.NestedTypes))
							continue;

						// Get the base image index for the kind of type
						Type nestedType = (Type)cur;
						int baseIndex;
						if (nestedType.IsEnum)
							baseIndex = 35;
						else if (nestedType.IsInterface)
							baseIndex = 31;
						else if (nestedType.IsValueType)
							baseIndex = 27;
						else if (nestedType.IsSubclassOf(typeof(Delegate)))
							baseIndex = 39;
						else
							baseIndex = 23;

						// Offsets here run from private + 0 up to public + 3, so a public nested
						// enum gets 35 + 3 = 38.
						if (nestedType.IsNestedFamily && showFamily)
							imageIndex = baseIndex + 2;
						else if ((nestedType.IsNestedFamORAssem || nestedType.IsNestedFamANDAssem || nestedType.IsNestedAssembly) && showAssembly)
							imageIndex = baseIndex + 1;
						else if (nestedType.IsNestedPrivate && showPrivate)
							imageIndex = baseIndex;
						else if (nestedType.IsNestedPublic && showPublic)
							imageIndex = baseIndex + 3;
						break;
					}
				}

				// We don't want to process this member
				if (imageIndex == -1) continue;

				// If we don't already have the member, add it
				if (!addedMembers.Contains(text)) {
					addedMembers.Add(text);
					result.Add(new IntelliPromptMemberListItem(text, imageIndex, cur));
				}
			}

			// Return array
			return result.ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];
		}

		/// <summary>
		/// Aborts the member list.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Abort() {
			// Does nothing when the popup was never created or is hidden.
			if (popup == null || popup.Visible == false) return;

			// Marks the close as cancelled; Complete sets OK before making the same HidePopup
			// call.
			popup.DialogResult = DialogResult.Cancel;
			popup.HidePopup();
		}

		/// <summary>
		/// Aborts the member list if the caret has left the text that it completes; otherwise selects the item that
		/// matches that text.
		/// </summary>
		internal void FollowCaret() {
			int caretOffset = view.Selection.EndOffset;
			// Both ends of the range count: with offset 20 and length 3, the caret may be anywhere
			// from 20 to 23, and 24 aborts.
			if ((caretOffset < offset) || (caretOffset > offset + length)) {
				Abort();
				return;
			}
			text = view.SyntaxEditor.Document.GetSubstring(offset, length);
			popup.MemberListBox.SelectMatchingItem(this.matchBasedOnItemPreText, this.pageSize, text);
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">The object to add to the collection.</param>
		public void Add(IntelliPromptMemberListItem item) {
			// Adding items creates the popup; Show and CompleteWord need items to be present.
			SetupPopup();
			popup.MemberListBox.Items.Add(item);
		}

		/// <summary>
		/// Copies the elements of an array to the end of the collection.
		/// </summary>
		/// <param name="items">An array of <see cref="IntelliPromptMemberListItem"/> objects containing the items to add to the collection.</param>
		public void AddRange(IntelliPromptMemberListItem[] items) {
			SetupPopup();
			// The popup is created even when the array is null or empty.
			if (items != null && items.Length > 0)
				popup.MemberListBox.Items.AddRange(items);
		}

		/// <summary>
		/// Adds <see cref="IntelliPromptMemberListItem"/> objects to the collection based on the specified assembly and reflection flags.
		/// </summary>
		/// <param name="assemblies">An array of <see cref="Assembly"/> objects to be reflected.</param>
		/// <param name="flags">An array of flags corresponding to how reflection is applied to the <see cref="Assembly"/> objects.</param>
		/// <param name="namespaceNames">A collection of namespace names to reflect on.</param>
		/// <param name="mustInheritFrom">The type that must be inherited from when searching for types; null to disregard inheritance.</param>
		/// <param name="ignoreCase">Whether to ignore case when comparing namespace names.</param>
		public void AddReflectionForAssemblyNamespacesAndTypes(System.Reflection.Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, System.Collections.Specialized.StringCollection namespaceNames, System.Type mustInheritFrom, bool ignoreCase) {
			AddRange(GetItemReflectionForAssemblyNamespacesAndTypes(assemblies, flags, namespaceNames, mustInheritFrom, ignoreCase));
		}

		/// <summary>
		/// Adds <see cref="IntelliPromptMemberListItem"/> objects to the collection based on the specified type and reflection flags.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> to reflect.</param>
		/// <param name="flags">A set of flags.</param>
		public void AddReflectionForTypeMembers(System.Type type, IntelliPromptTypeMemberFlags flags) {
			AddRange(GetItemReflectionForTypeMembers(type, flags));
		}

		/// <summary>
		/// Gets or sets the <see cref="CharClass"/> containing characters allowed in the member list.
		/// </summary>
		/// <value>A <see cref="CharClass"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public CharClass AllowedCharacters {
			get { return this.allowedCharacters; }
			set {
				// Null is rejected because key handling calls Contains on it without a check.
				if (value == null) throw new System.ArgumentNullException();
				this.allowedCharacters = value;
			}
		}

		/// <summary>
		/// Resets the <see cref="AllowedCharacters"/> to their default value.
		/// </summary>
		public virtual void ResetAllowedCharacters() {
			this.allowedCharacters = new CharClass('_');
		}

		/// <summary>
		/// Gets or sets whether to match items using case sensitive comparisons.
		/// </summary>
		/// <value>true to match by using case-sensitive comparisons; otherwise, false.</value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to match items using case sensitive comparisons.")]
		public bool CaseSensitiveMatch {
			get {
				// Getters return defaults without creating the popup; setters create it.
				if (popup != null)
					return popup.MemberListBox.CaseSensitiveMatch;
				return true;
			}
			set {
				SetupPopup();
				popup.MemberListBox.CaseSensitiveMatch = value;
			}
		}

		/// <summary>
		/// Clears the item list.
		/// </summary>
		public void Clear() {
			if (popup != null) popup.MemberListBox.Items.Clear();
		}

		/// <summary>
		/// Completes the member list by inserting the value of the currently selected item.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Complete() {
			if (popup == null || popup.Visible == false) return;

			// Abort when nothing is selected
			if (popup.MemberListBox.SelectedIndex == -1) {
				Abort();
				return;
			}

			popup.DialogResult = DialogResult.OK;
			popup.HidePopup();
		}

		/// <summary>
		/// Completes the word in the specified range with the matching item if it is the only match; otherwise displays the member list.
		/// </summary>
		/// <param name="offset">The offset of the word.</param>
		/// <param name="length">The length of the word.</param>
		/// <returns>true if the word was completed; otherwise, false.</returns>
		public bool CompleteWord(int offset, int length) {
			// Check for nothing available
			if (popup == null)
				return false;
			// With no popup this returns false, but a popup with no items throws. A shown list is
			// left as it is.
			if (popup.MemberListBox.Items.Count <= 0) throw new ApplicationException("No items available for IntelliPromptMemberList.");
			if (this.Visible)
				return false;

			// Start logic
			string prevText;
			view = intelliPrompt.SyntaxEditor.SelectedView;
			this.offset = offset;
			this.length = length;
			if (offset < 0) throw new System.ApplicationException("Integral constraint not matched.");
			if (length < 0) throw new ApplicationException("Integral constraint not matched.");

			// Retrieve the full text starting at the offset
			if (length > 0)
				prevText = view.SyntaxEditor.Document.GetSubstring(offset, length);
			else
				prevText = string.Empty;

			this.text = prevText;
			popup.MemberListBox.SelectMatchingItem(this.matchBasedOnItemPreText, this.pageSize, prevText);

			// If we have a selected item, check for single item completion
			if ((popup.MemberListBox.SelectedIndex != -1) && !popup.MemberListBox.IsSelectionVirtual) {
				// Determine whether the next item matches too
				bool nextMatches = false;
				if (popup.MemberListBox.SelectedIndex + 1 < popup.MemberListBox.Items.Count) {
					// If the next item starts with the prevText...the prevText is ambiguous
					string nextItemText = popup.MemberListBox.GetItemText(popup.MemberListBox.Items[popup.MemberListBox.SelectedIndex + 1]);
					// Text longer than the next item cannot be its prefix; this also keeps
					// Substring in range.
					if (prevText.Length > nextItemText.Length)
						nextMatches = false;
					else
						nextMatches = (string.Compare(prevText, nextItemText.Substring(0, prevText.Length), true) == 0);
				}

				// Check for single item completion
				if (!nextMatches) {
					ApplySelectedItem();
					return true;
				}
			}

			// Show the popup
			Show(offset, length);
			return false;
		}

		/// <summary>
		/// Determines whether the member list contains a specific item.
		/// </summary>
		/// <param name="value">The item to locate in the member list.</param>
		/// <returns>true if the item is found in the list; otherwise, false.</returns>
		public virtual bool Contains(IntelliPromptMemberListItem value) {
			return IndexOf(value) != -1;
		}

		/// <summary>
		/// Gets or sets a context object that can be tracked to determine the uniqueness of a member list.
		/// </summary>
		/// <value>An <see cref="object"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public object Context {
			get { return this.context; }
			set { this.context = value; }
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional <see cref="Array"/>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from collection. The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="startIndex">The zero-based index in array at which copying begins.</param>
		public virtual void CopyTo(Array array, int startIndex) {
			SetupPopup();
			for (int i = startIndex; i < this.Count; i++)
				array.SetValue(popup.MemberListBox.Items[i], i);
		}

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		/// <value>An <see cref="Int32"/> representing the number of items.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual int Count {
			get {
				if (popup != null) return popup.MemberListBox.Items.Count;
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets the font used to draw the description tip window.
		/// </summary>
		/// <value>A <see cref="Font"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Font DescriptionTipFont {
			get {
				SetupPopup();
				return popup.GetDescriptionFont();
			}
			set {
				SetupPopup();
				popup.SetDescriptionFont(value);
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the DisposableObject and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Get rid of unmanaged elements
				if (mouseHook != null) {
					mouseHook.Dispose();
					mouseHook = null;
				}

				view = null;

				// Get rid of managed elements
				if (popup != null) {
					// The handler is removed before Dispose, so popup_Hiding no longer runs for
					// this popup.
					popup.Hiding -= new EventHandler(popup_Hiding);
					popup.Dispose();
					popup = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the font of the member list.
		/// </summary>
		/// <value>A <see cref="Font"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Font Font {
			get {
				SetupPopup();
				return popup.MemberListBox.Font;
			}
			set {
				SetupPopup();
				popup.MemberListBox.Font = value;
			}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the items in the member list.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/>.</returns>
		public virtual IEnumerator GetEnumerator() {
			SetupPopup();
			return popup.MemberListBox.Items.GetEnumerator();
		}

		/// <summary>
		/// Gets or sets whether to hide the member list when the parent form is deactivated.
		/// </summary>
		/// <value>true to hide the member list when the parent form is deactivated; otherwise, false.</value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to hide the member list when the parent form is deactivated.")]
		public bool HideOnParentFormDeactivate {
			get { return hideOnParentFormDeactivate; }
			set { hideOnParentFormDeactivate = value; }
		}

		/// <summary>
		/// Gets or sets the ImageList from which to draw the image.
		/// </summary>
		/// <value>An <see cref="ImageList"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public System.Windows.Forms.ImageList ImageList {
			get {
				if (popup != null)
					return popup.MemberListBox.ImageList;
				return null;
			}
			set {
				SetupPopup();
				popup.MemberListBox.ImageList = value;
			}
		}

		/// <summary>
		/// Determines the index of a specific item in the collection.
		/// </summary>
		/// <param name="value">The item to locate in the collection.</param>
		/// <returns>The index of the item if found in the collection; otherwise, -1.</returns>
		public virtual int IndexOf(IntelliPromptMemberListItem value) {
			if (popup != null)
				return popup.MemberListBox.Items.IndexOf(value);
			return -1;
		}

		/// <summary>
		/// Gets whether the currently selected index is virtual and does not exist in the list.
		/// </summary>
		/// <value>true if the selection is virtual; otherwise, false.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public bool IsSelectionVirtual {
			get {
				if (popup != null)
					return popup.MemberListBox.IsSelectionVirtual;
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized.
		/// </summary>
		/// <value><c>true</c> if access to the collection is synchronized; otherwise, <c>false</c>.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual bool IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether to match typed text to an item's AutoCompletePreText.
		/// </summary>
		/// <value>true to match typed text to an item's AutoCompletePreText; otherwise, false.</value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to match typed text to an item's AutoCompletePreText.")]
		public bool MatchBasedOnItemPreText {
			get { return matchBasedOnItemPreText; }
			set { matchBasedOnItemPreText = value; }
		}

		/// <summary>
		/// Removes an item from the member list.
		/// </summary>
		/// <param name="item">The item to remove from the member list.</param>
		public void Remove(IntelliPromptMemberListItem item) {
			if (popup != null)
				popup.MemberListBox.Items.Remove(item);
		}

		/// <summary>
		/// Removes the item at the given zero-based index.
		/// </summary>
		public void RemoveAt(int index) {
			if (popup != null)
				popup.MemberListBox.Items.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the item in the member list that is currently selected.
		/// </summary>
		/// <value>An <see cref="IntelliPromptMemberListItem"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public IntelliPromptMemberListItem SelectedItem {
			get {
				if (popup != null)
					return popup.MemberListBox.SelectedItem as IntelliPromptMemberListItem;
				return null;
			}
			set {
				SetupPopup();
				popup.MemberListBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Displays the popup at the end of the caret.
		/// </summary>
		public void Show() {
			// Opens at the caret with an empty range, so matching starts with the characters typed
			// next.
			Show(this.intelliPrompt.SyntaxEditor.SelectedView.Selection.EndOffset, 0);
		}

		/// <summary>
		/// Displays the popup at the beginning of the specified text position.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Show(int offset, int length) {
			// Validate the popup
			SetupPopup();

			// Check for no items
			if (popup.MemberListBox.Items.Count <= 0) throw new ApplicationException("No items available for IntelliPromptMemberList.");
			// A shown list keeps its current range.
			if (this.Visible) return;

			// Read before the popup is shown and used afterwards to give focus back.
			bool wasFocused = intelliPrompt.SyntaxEditor.Focused;

			// Grab current info
			view = this.intelliPrompt.SyntaxEditor.SelectedView;
			this.offset = offset;
			this.length = length;

			// Check for valid offset and length
			if (offset < 0) throw new ApplicationException("Integral constraint not matched.");
			if (length < 0) throw new ApplicationException("Integral constraint not matched.");
			Rectangle charBounds = this.view.GetCharacterBounds(offset);

			// Set initially calculated width
			int width = popup.MemberListBox.IdealWidth + 8 + SystemInformation.VerticalScrollBarWidth;

			// Calculate the height (accounting for the border)
			int height;
			// Height is limited to pageSize rows: item height 16 with 25 items gives 160, and 168
			// with the border.
			if (popup.MemberListBox.Items.Count > this.pageSize)
				height = (popup.MemberListBox.ItemHeight * this.pageSize);
			else
				height = (popup.MemberListBox.ItemHeight * popup.MemberListBox.Items.Count);
			Size size = new Size(width, height + 8);

			// Get the screen position based on the char bounds, accounting for the parameter info tip
			Point screenPosition;
			// Placed above the character so the parameter info tip stays visible. If that lies
			// above the working area, the list goes just below the tip.
			if (this.intelliPrompt.ParameterInfo.Visible) {
				screenPosition = intelliPrompt.SyntaxEditor.PointToScreen(new Point(charBounds.Left - 6, charBounds.Top - size.Height));

				// Check to see if the screen position is above the screen
				if (screenPosition.Y < Screen.FromPoint(screenPosition).WorkingArea.Top)
					screenPosition = new Point(screenPosition.X, intelliPrompt.ParameterInfo.Bounds.Bottom + 1);
			}
			else
				screenPosition = intelliPrompt.SyntaxEditor.PointToScreen(new Point(charBounds.Left - 6, charBounds.Bottom));

			// Align the item text with the character
			if (ImageList != null)
				screenPosition.X = screenPosition.X - (ImageList.ImageSize.Width + 3);

			// Check to ensure the location is onscreen
			Screen s = Screen.FromPoint(screenPosition);
			// The right edge is clamped before the left, so a list wider than the screen starts at
			// the left edge.
			if (screenPosition.X + size.Width >= s.WorkingArea.Right)
				screenPosition.X = s.WorkingArea.Right - size.Width - 1;
			if (screenPosition.X < s.WorkingArea.Left)
				screenPosition.X = s.WorkingArea.Left;
			// If the list would reach the bottom, it flips above the character: bottom 900,
			// character height 16 and list height 168 give 900 - 16 - 168 - 1 = 715.
			if (screenPosition.Y + size.Height >= s.WorkingArea.Bottom)
				screenPosition.Y = screenPosition.Y - charBounds.Height - size.Height - 1;
			if (screenPosition.Y < s.WorkingArea.Top)
				screenPosition.Y = s.WorkingArea.Top;

			popup.Bounds = new Rectangle(screenPosition, size);

			text = string.Empty;

			// Check for appending
			if (length > 0)
				text = this.view.SyntaxEditor.Document.GetSubstring(offset, length);

			popup.MemberListBox.SelectMatchingItem(this.matchBasedOnItemPreText, this.pageSize, text);
			// Cleared so a result left from the previous close is not read again.
			popup.DialogResult = DialogResult.None;

			// Show the popup
			popup.ShowPopup(intelliPrompt.SyntaxEditor, false);

			// Set the size
			if (popup.Size != size)
				popup.Size = size;

			// Restore focus to the editor if it had focus
			if (wasFocused) intelliPrompt.SyntaxEditor.Focus();

			// Hook mouse events
			if (mouseHook == null)
				mouseHook = new MouseHook(this);

			// Install the key filter
			intelliPrompt.SyntaxEditor.TrackFormActivation(this);
		}

		/// <summary>
		/// Gets or sets whether to auto-sort the contents of the list.
		/// </summary>
		/// <value>true to auto-sort the contents of the list; otherwise, false.</value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to auto-sort the contents of the list.")]
		public bool Sorted {
			get {
				if (popup != null)
					return popup.MemberListBox.Sorted;
				return true;
			}
			set {
				SetupPopup();
				popup.MemberListBox.Sorted = value;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		/// <value>An <see cref="Object"/>.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual object SyncRoot {
			get { return null; }
		}

		/// <summary>
		/// Gets or sets an object associated with the member list.
		/// </summary>
		/// <value>An <see cref="object"/>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets an item at the specified index.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero<br/>-or-<br/><paramref name="index"/> is equal to or greater than <see cref="ICollection.Count"/>.
		/// </exception>
		public IntelliPromptMemberListItem this[int index] {
			get {
				// Without a popup the getter returns null, while the setter creates the popup.
				if (popup != null)
					return popup.MemberListBox.Items[index] as IntelliPromptMemberListItem;
				return null;
			}
			set {
				SetupPopup();
				popup.MemberListBox.Items[index] = value;
			}
		}

		/// <summary>
		/// Gets whether or not the member list is currently visible.
		/// </summary>
		/// <value>true if the member list is visible; otherwise, false.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public bool Visible {
			get {
				if (popup == null) return false;
				return popup.Visible;
			}
		}
	}
}
