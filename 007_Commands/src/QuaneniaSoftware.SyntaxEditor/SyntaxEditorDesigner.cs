namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using QuaneniaSoftware.WinUICore.Design;

    /// <summary>Provides the designer for the editor control.</summary>
    internal class SyntaxEditorDesigner : QuaneniaControlDesignerBase
    {
        /// <summary>Called when the about verb is invoked.</summary>
        private void OnAboutVerb(object sender, EventArgs e) => this.Editor.ShowAboutForm();

        /// <summary>Called when the renderer verb is invoked.</summary>
        private void OnRendererVerb(object sender, EventArgs e)
        {
            TypeDescriptor.GetProperties(this.Editor)["Renderer"].SetValue(this.Editor, Activator.CreateInstance(typeof(VisualStudio2005SyntaxEditorRenderer)));
        }

        /// <summary>Adds the designer verbs.</summary>
        protected override void BuildVerbs()
        {
            this.Verbs.Add(new DesignerVerb("Use Visual Studio 2005 Renderer", new EventHandler(this.OnRendererVerb)));
            this.Verbs.Add(new DesignerVerb("About", new EventHandler(this.OnAboutVerb)));
        }

        /// <summary>Gets the editor being designed.</summary>
        public SyntaxEditor Editor
        {
            get { return base.Component as SyntaxEditor; }
        }
    }
}
