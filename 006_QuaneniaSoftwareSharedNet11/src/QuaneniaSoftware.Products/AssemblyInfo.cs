using System;
using System.Drawing;
using System.Reflection;

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Represents the base class for the information about a product assembly: its licensing, its files and the texts of its assembly attributes.
	/// </summary>
	public abstract class AssemblyInfo {

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyInfo"/> class.
		/// </summary>
		protected AssemblyInfo() {
		}

		#region Abstract Properties
		/// <summary>
		/// Gets the licensed component types of the assembly.
		/// </summary>
		public abstract Type[] Components { get; }

		/// <summary>
		/// Gets a value indicating what license this assembly uses.
		/// </summary>
		public abstract AssemblyLicenseType LicenseType { get; }

		/// <summary>
		/// Gets a value indicating to what platform this assembly belongs.
		/// </summary>
		public abstract AssemblyPlatform Platform { get; }

		/// <summary>
		/// Gets the product code of the assembly.
		/// </summary>
		public abstract string ProductCode { get; }

		/// <summary>
		/// Gets the files that can be redistributed.
		/// </summary>
		public abstract string[] RedistributableFiles { get; }
		#endregion

		#region Assembly Attributes
		/// <summary>
		/// Gets the product assembly.
		/// </summary>
		public Assembly Assembly {
			get {
				return this.GetType().Assembly;
			}
		}

		/// <summary>
		/// Gets the copyright of the assembly.
		/// </summary>
		public string Copyright {
			get {
				AssemblyCopyrightAttribute attribute = Attribute.GetCustomAttribute(this.Assembly, typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute;
				return (attribute != null ? attribute.Copyright : string.Empty);
			}
		}

		/// <summary>
		/// Gets the description of the assembly.
		/// </summary>
		public string Description {
			get {
				AssemblyDescriptionAttribute attribute = Attribute.GetCustomAttribute(this.Assembly, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
				return (attribute != null ? attribute.Description : string.Empty);
			}
		}

		/// <summary>
		/// Gets the product name of the assembly.
		/// </summary>
		public string Product {
			get {
				AssemblyProductAttribute attribute = Attribute.GetCustomAttribute(this.Assembly, typeof(AssemblyProductAttribute)) as AssemblyProductAttribute;
				return (attribute != null ? attribute.Product : string.Empty);
			}
		}

		/// <summary>
		/// Gets the title of the assembly.
		/// </summary>
		public string Title {
			get {
				AssemblyTitleAttribute attribute = Attribute.GetCustomAttribute(this.Assembly, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
				return (attribute != null ? attribute.Title : string.Empty);
			}
		}

		/// <summary>
		/// Gets the version of the assembly, such as <c>4.0.0.0</c>.
		/// </summary>
		public string Version {
			get {
				return this.Assembly.GetName().Version.ToString();
			}
		}
		#endregion

		#region LicenseFormProductLogo
		/// <summary>
		/// Gets the logo that the license form shows for the product.
		/// </summary>
		/// <value>An <see cref="Image"/>, or a null reference when the product has none.</value>
		public virtual Image LicenseFormProductLogo {
			get {
				return null;
			}
		}
		#endregion

		#region ShowLicenseForm
		/// <summary>
		/// Shows the about and license form of the product for the specified license.
		/// </summary>
		/// <param name="license">The <see cref="QuaneniaLicense"/> whose status is shown.</param>
		public void ShowLicenseForm(QuaneniaLicense license) {
			LicenseForm form = new LicenseForm(license);
			form.ShowDialog();
			form.Dispose();
		}
		#endregion

	}

}
