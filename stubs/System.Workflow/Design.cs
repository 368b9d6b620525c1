// Stand-in for Windows Workflow Foundation 3, System.Workflow.ComponentModel.Design: the designer of an activity with
// its verbs, and its theme. No workflow designer view is hosted here; a designer is reached through IDesigner.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Workflow.ComponentModel.Design
{
	/// <summary>
	/// The design-time part of an activity: its verbs and the view that shows it.
	/// </summary>
	public class ActivityDesigner : IDesigner
	{
		private Activity activity;
		private readonly ActivityDesignerVerbCollection verbs = new ActivityDesignerVerbCollection();

		/// <summary>The activity designed.</summary>
		public Activity Activity
		{
			get { return activity; }
		}

		/// <summary>
		/// Prepares the designer for <paramref name="activity" />.
		/// </summary>
		protected virtual void Initialize(Activity activity)
		{
			this.activity = activity;
		}

		/// <summary>The commands the designer offers.</summary>
		protected ActivityDesignerVerbCollection Verbs
		{
			get { return verbs; }
		}

		/// <summary>The window that shows the workflow; none outside a designer host.</summary>
		protected IWin32Window ParentView
		{
			get { return null; }
		}

		IComponent IDesigner.Component
		{
			get { return activity; }
		}

		DesignerVerbCollection IDesigner.Verbs
		{
			get { return verbs; }
		}

		void IDesigner.DoDefaultAction()
		{
		}

		void IDesigner.Initialize(IComponent component)
		{
			Initialize((Activity)component);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// The group a designer verb is shown in.
	/// </summary>
	public enum DesignerVerbGroup
	{
		Misc
	}

	/// <summary>
	/// A command of an activity designer.
	/// </summary>
	public sealed class ActivityDesignerVerb : DesignerVerb
	{
		public ActivityDesignerVerb(ActivityDesigner designer, DesignerVerbGroup verbGroup, string text, EventHandler invokeHandler)
			: base(text, invokeHandler)
		{
		}
	}

	/// <summary>
	/// The verbs of an activity designer.
	/// </summary>
	public sealed class ActivityDesignerVerbCollection : DesignerVerbCollection
	{
	}

	/// <summary>
	/// The theme of a workflow designer, which activity designer themes belong to.
	/// </summary>
	public class WorkflowTheme
	{
	}

	/// <summary>
	/// Names the theme of an activity designer.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ActivityDesignerThemeAttribute : Attribute
	{
		private readonly Type designerThemeType;

		public ActivityDesignerThemeAttribute(Type designerThemeType)
		{
			this.designerThemeType = designerThemeType;
		}

		public Type DesignerThemeType
		{
			get { return designerThemeType; }
		}
	}

	/// <summary>
	/// Colours and border of an activity in the designer.
	/// </summary>
	public class ActivityDesignerTheme
	{
		private readonly Pen borderPen = new Pen(Color.Black);
		private Color foreColor = Color.Black;
		private Color backColorStart = Color.White;
		private Color backColorEnd = Color.Empty;
		private LinearGradientMode backgroundStyle = LinearGradientMode.Horizontal;

		public ActivityDesignerTheme(WorkflowTheme theme)
		{
		}

		/// <summary>
		/// Prepares the theme before its values are set.
		/// </summary>
		public virtual void Initialize()
		{
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		public Color BorderColor
		{
			get { return borderPen.Color; }
			set { borderPen.Color = value; }
		}

		public DashStyle BorderStyle
		{
			get { return borderPen.DashStyle; }
			set { borderPen.DashStyle = value; }
		}

		/// <summary>The pen the border is drawn with (colour, width and style).</summary>
		public Pen BorderPen
		{
			get { return borderPen; }
		}

		public LinearGradientMode BackgroundStyle
		{
			get { return backgroundStyle; }
			set { backgroundStyle = value; }
		}

		public Color BackColorStart
		{
			get { return backColorStart; }
			set { backColorStart = value; }
		}

		public Color BackColorEnd
		{
			get { return backColorEnd; }
			set { backColorEnd = value; }
		}
	}
}
