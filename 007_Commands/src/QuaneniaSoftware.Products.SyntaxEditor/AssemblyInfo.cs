using System;

namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Provides information about the SyntaxEditor assembly.
	/// </summary>
	public sealed class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo {

		private static AssemblyInfo instance;
		private Resources resources;

		/// <summary>
		/// Initializes a new instance of the <c>AssemblyInfo</c> class.
		/// </summary>
		private AssemblyInfo() {}

		/// <summary>
		/// Gets the global instance of the <c>AssemblyInfo</c> class.
		/// </summary>
		public static AssemblyInfo Instance {
			get {
				if (instance == null)
					instance = new AssemblyInfo();
				return instance;
			}
		}

		/// <summary>
		/// Gets the components of the assembly.
		/// </summary>
		public override Type[] Components {
			get { return new Type[] { typeof(QuaneniaSoftware.SyntaxEditor.SyntaxEditor) }; }
		}

		/// <summary>
		/// Gets the license type of the assembly.
		/// </summary>
		public override AssemblyLicenseType LicenseType {
			get { return AssemblyLicenseType.Full; }
		}

		/// <summary>
		/// Gets the platform of the assembly.
		/// </summary>
		public override AssemblyPlatform Platform {
			get { return AssemblyPlatform.WindowsForms; }
		}

		/// <summary>
		/// Gets the product code of the assembly.
		/// </summary>
		public override string ProductCode {
			get { return "SyntaxEditorNet11"; }
		}

		/// <summary>
		/// Gets the files that an application using the assembly redistributes.
		/// </summary>
		public override string[] RedistributableFiles {
			get { return new string[] { "QuaneniaSoftware.SyntaxEditor.Net11.dll", "QuaneniaSoftware.Shared.Net11.dll" }; }
		}

		/// <summary>
		/// Gets the resources (strings, icons and cursors) of the assembly.
		/// </summary>
		public Resources Resources {
			get {
				if (resources == null)
					resources = new Resources();
				return resources;
			}
		}

	}

}
