namespace QuaneniaSoftware.WinUICore.Design {
    // Imports
    using System;
    using System.ComponentModel.Design;
    using System.Windows.Forms.Design;

	/// <summary>
	/// Provides the base class for the designers of Quanenia Software controls.
	/// </summary>
	public abstract class QuaneniaControlDesignerBase : ControlDesigner {

		// Private instance members
		private DesignerVerbCollection verbs = null;

        #region BuildVerbs()
		/// <summary>
		/// Adds the designer verbs to <see cref="Verbs"/>; called the first time the verbs are requested.
		/// </summary>
        protected virtual void BuildVerbs() {
        }
        #endregion

        #region Verbs
		/// <summary>
		/// Gets the designer verbs of the control.
		/// </summary>
        public override DesignerVerbCollection Verbs {
            get {
                // Built once, on first request; verbs is assigned before BuildVerbs so that an
                // override can read Verbs without recursing.
                if (verbs == null) {
                    verbs = new DesignerVerbCollection();
                    BuildVerbs();
                }
                return verbs;
            }
        }
        #endregion
    }
}
