namespace QuaneniaSoftware.WinUICore.Design {
    // Imports
    using System;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;

    /// <summary>
    /// Represents a base class for the designers used for WinUI components.
    /// </summary>
	public abstract class QuaneniaComponentDesignerBase : ComponentDesigner {

		// Private instance members
		private DesignerVerbCollection verbs = null;

        #region ComponentChangeService
        /// <summary>
        /// Gets a reference to the <see cref="IComponentChangeService"/> service.
        /// </summary>
        protected IComponentChangeService ComponentChangeService { get { return GetService(typeof(IComponentChangeService)) as IComponentChangeService; } }
        #endregion

        #region CreateComponent()
        /// <summary>
        /// Creates an instance of the specified component type and adds it to the designed surface.
        /// </summary>
        /// <param name="componentClass">A valid component subclass.</param>
        /// <returns>The new <see cref="IComponent"/>.</returns>
        protected IComponent CreateComponent(Type componentClass) {
            IDesignerHost designer = (IDesignerHost)this.GetService(typeof(IDesignerHost));
            return designer.CreateComponent(componentClass);
        }
        #endregion

		#region DesignerHost
		/// <summary>
		/// Gets a reference to the <see cref="IDesignerHost"/> service.
		/// </summary>
		protected IDesignerHost DesignerHost { get { return GetService(typeof(IDesignerHost)) as IDesignerHost; } }
		#endregion

		#region EnsureSingleInstance()
		/// <summary>
		/// Ensures that only one instance of the specified component type exists in the design.
		/// </summary>
		protected void EnsureSingleInstance() {
			IDesignerHost designer = (IDesignerHost)this.DesignerHost;
			if (designer != null) {
				if (designer.Container != null) {
					foreach (IComponent component in designer.Container.Components) {
						if ((component != base.Component) && (base.Component.GetType() == component.GetType())) 
							throw new NotSupportedException(string.Format(StringTable.GetString("ComponentDesigner.SingleInstanceOnly"), base.Component.GetType()));
					}
				}
			}
		}
		#endregion

        #region InitializeVerbs()
        /// <summary>
        /// Establishes the design verbs used by this designer.
        /// </summary>
        protected virtual void InitializeVerbs() {
        }
        #endregion

        #region IsSelected
        /// <summary>
        /// Gets a value indicating whether the component associated with this designer is currently selected.
        /// </summary>
        protected bool IsSelected { get { return this.SelectionService.GetComponentSelected(base.Component); } }
        #endregion

        #region MenuCommandService
        /// <summary>
        /// Gets a reference to the <see cref="IMenuCommandService"/> service.
        /// </summary>
        protected IMenuCommandService MenuCommandService { get { return GetService(typeof(IMenuCommandService)) as IMenuCommandService; } }
        #endregion

		#region SelectionService
		/// <summary>
		/// Gets a reference to the <see cref="ISelectionService"/> service.
		/// </summary>
		protected ISelectionService SelectionService { get { return GetService(typeof(ISelectionService)) as ISelectionService; } }
		#endregion

		#region SetSelection()
		/// <summary>
		/// Selects the given component.
		/// </summary>
		/// <param name="component">The component to select.</param>
		protected void SetSelection(object component) {
			ISelectionService selectionService = this.SelectionService;
			if (selectionService != null) 
                selectionService.SetSelectedComponents(new object [] {component}, SelectionTypes.Replace);
		}
		#endregion
        
        #region Verbs
        /// <summary>
        /// Gets the designer verbs.
        /// </summary>
        public override DesignerVerbCollection Verbs {
            get {
                if (verbs == null) {
                    verbs = new DesignerVerbCollection();
                    InitializeVerbs();
                }
                return verbs;
            }
        }
        #endregion

        #region VerbsCore
        /// <summary>
        /// Gets or sets the designer verbs collection.
        /// </summary>
        protected DesignerVerbCollection VerbsCore { get { return verbs; } set { verbs = value; } }
        #endregion
    }
}
