using System;
using System.Text;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the IntelliPrompt features of a <see cref="SyntaxEditor"/>: the member list, quick info, parameter
	/// info, smart tags and code snippets.
	/// </summary>
	public class IntelliPrompt : DisposableObject {

		private SyntaxEditor syntaxEditor;
		private bool dropShadowEnabled = true;
		private IntelliPromptMemberList memberList;
		private IntelliPromptQuickInfo quickInfo;
		private IntelliPromptParameterInfo parameterInfo;
		private IntelliPromptSmartTag smartTag;
		private IntelliPromptCodeSnippets codeSnippets;

		/// <summary>
		/// Initializes a new instance of the <c>IntelliPrompt</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		internal IntelliPrompt(SyntaxEditor syntaxEditor) {
			// The feature getters return these fields without checks; they are assigned only here.
			this.syntaxEditor = syntaxEditor;
			this.memberList = new IntelliPromptMemberList(this);
			this.quickInfo = new IntelliPromptQuickInfo(this);
			this.parameterInfo = new IntelliPromptParameterInfo(this);
			this.smartTag = new IntelliPromptSmartTag(this);
			this.codeSnippets = new IntelliPromptCodeSnippets(this);
		}

		/// <summary>
		/// Gets the code snippets feature.
		/// </summary>
		public IntelliPromptCodeSnippets CodeSnippets {
			get { return codeSnippets; }
		}

		/// <summary>
		/// Releases the IntelliPrompt features.
		/// </summary>
		/// <param name="disposing">Whether managed resources are released.</param>
		protected override void Dispose(bool disposing) {
			// The features are disposed only on explicit disposal, never from the finalizer path.
			if (disposing) {
				memberList.Dispose();
				quickInfo.Dispose();
				parameterInfo.Dispose();
				smartTag.Dispose();
				codeSnippets.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets whether the IntelliPrompt popups show a drop shadow.
		/// </summary>
		public bool DropShadowEnabled {
			// Read when the member list creates its popup; a later change reaches an existing
			// popup only through SetDropShadow.
			get { return dropShadowEnabled; }
			set { dropShadowEnabled = value; }
		}

		/// <summary>
		/// Returns text with the characters that mean markup (<c>&lt;</c>, <c>&gt;</c> and <c>&amp;</c>) escaped, so
		/// that a markup popup shows the text as it is.
		/// </summary>
		/// <param name="text">The text to escape.</param>
		/// <returns>The escaped text.</returns>
		public static string EscapeMarkupText(string text) {
			// Null is returned as null, and an empty string gives an empty string.
			if (text == null)
				return null;
			// The length is only the starting capacity; escaping makes the text longer, so "a<b"
			// becomes "a&lt;b".
			StringBuilder result = new StringBuilder(text.Length);
			foreach (char c in text) {
				switch (c) {
					case '<': result.Append("&lt;"); break;
					case '>': result.Append("&gt;"); break;
					case '&': result.Append("&amp;"); break;
					default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Hides the popups that belong to the previously selected view.
		/// </summary>
		internal void HandleSelectedViewChanged() {
			// Abort already does nothing when the list is hidden, so unlike the other popups it
			// needs no Visible check.
			memberList.Abort();
			if (quickInfo.Visible)
				quickInfo.Hide();
			if (parameterInfo.Visible)
				parameterInfo.Hide();
		}

		/// <summary>
		/// Closes the member list if it is shown and the caret has left the text it completes; otherwise the list
		/// selects the item that matches the text typed so far.
		/// </summary>
		internal void HideMemberList() {
			// FollowCaret uses the view and popup that Show sets up, so it must only run while the
			// list is shown.
			if (memberList.Visible)
				memberList.FollowCaret();
		}

		/// <summary>
		/// Gets the member list feature.
		/// </summary>
		public IntelliPromptMemberList MemberList {
			get { return memberList; }
		}

		/// <summary>
		/// Gets the parameter info feature.
		/// </summary>
		public IntelliPromptParameterInfo ParameterInfo {
			get { return parameterInfo; }
		}

		/// <summary>
		/// Gets the quick info feature.
		/// </summary>
		public IntelliPromptQuickInfo QuickInfo {
			get { return quickInfo; }
		}

		/// <summary>
		/// Gets the smart tag feature.
		/// </summary>
		public IntelliPromptSmartTag SmartTag {
			get { return smartTag; }
		}

		/// <summary>
		/// Gets the owner <see cref="SyntaxEditor"/>.
		/// </summary>
		public SyntaxEditor SyntaxEditor {
			get { return syntaxEditor; }
		}

		/// <summary>
		/// Closes the popups whose position follows the text, after the editor was moved or resized.
		/// </summary>
		internal void UpdatePosition() {
			// Quick info is left open here; only the member list, parameter info and smart tag are
			// closed.
			memberList.Abort();
			if (parameterInfo.Visible)
				parameterInfo.Hide();
			if (smartTag.Visible)
				smartTag.Hide();
		}

	}

}
