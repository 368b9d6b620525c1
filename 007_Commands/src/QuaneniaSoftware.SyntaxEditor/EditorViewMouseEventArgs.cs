using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Contains event data for events that are raised with respect to <c>EditorView</c>
	/// mouse activity.
	/// </summary>
	public class EditorViewMouseEventArgs : MouseEventArgs {
		private bool						cancel;
		private SyntaxEditorHitTestResult	hitTestResult;
		
		private IToken						mouseOverToken;
		private bool						resetClickCount;
		private string						toolTipText;

		// Only constructed internally
		internal EditorViewMouseEventArgs(SyntaxEditorHitTestResult hitTestResult, MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) {
			this.hitTestResult = hitTestResult;
		}

		// Only constructed internally
		internal EditorViewMouseEventArgs(SyntaxEditorHitTestResult hitTestResult, MouseButtons buttons, int clicks, int x, int y, int delta, IToken mouseOverToken) : this(hitTestResult, buttons, clicks, x, y, delta) {
			this.mouseOverToken = mouseOverToken;
		}
		
		/// <summary>
		/// Gets or sets <c>Boolean</c> indicating whether to cancel the mouse action.
		/// </summary>
		/// <value><b>true</b> if the action should be cancelled; otherwiase, <b>false</b>.</value>
		
		public bool Cancel { 
			get { return cancel; }
			set { cancel = value; }
		}
        
		/// <summary>
		/// Gets the <c>SyntaxEditorHitTestResult</c> for the hit.
		/// </summary>
		/// <value>A <c>SyntaxEditorHitTestResult</c> containing details about the hit.</value>

		public SyntaxEditorHitTestResult HitTestResult { 
			get { return hitTestResult; }
		}
		
		/// <summary>
		/// Gets the <c>Token</c> under the mouse at the start of a mouse move.
		/// </summary>
		/// <value>The <c>Token</c> under the mouse.</value>
		
		public IToken OldMouseOverToken {
			get { return mouseOverToken; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether to reset the <see cref="MouseEventArgs.Clicks"/> member.
		/// </summary>
		/// <value>True if the <see cref="MouseEventArgs.Clicks"/> member should be reset; otherwise, false.</value>
		
		public bool ResetClickCount {
			get { return resetClickCount; }
			set { resetClickCount = value; }
		}

		/// <summary>
		/// Gets or sets the tool tip text for the mouse current mouse over item.
		/// </summary>
		/// <value>The tool tip text to show.</value>

		public string ToolTipText {
			get { return toolTipText; }
			set { toolTipText = value; }
		}

		/// <summary>
		/// Returns the string value of the event arguments.
		/// </summary>
		/// <returns>The string value of the event arguments.</returns>

		public override string ToString() {
			return "HitTestResult.Target=" + hitTestResult.Target + "; " +
				"X=" + this.X + "; " +
				"Y=" + this.Y;
		}
	}
}
