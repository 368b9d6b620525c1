namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Summary description for SaveOptions.
	/// </summary>
	public class SaveOptions
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SaveOptions()
		{
		}

		/// <summary>
		/// Defaults are the ImagingForWindows annotation type with all layers saved. SaveLayer
		/// stays null until assigned, and no property checks its value.
		/// </summary>
		private AnnotationType lclAnnotationType = AnnotationType.ImagingForWindows;

		/// <summary>
		/// AnnotationType property
		/// </summary>
		public AnnotationType AnnType
		{
			set
			{
				lclAnnotationType = value;
			}
			get
			{
				return lclAnnotationType;
			}
		}
		private bool lclPreserveWangLayers = false;
		/// <summary>
		/// PreserveWangLayers property
		/// </summary>
		public bool PreserveWangLayers
		{
			set
			{
				lclPreserveWangLayers = value;
			}
			get
			{
				return lclPreserveWangLayers;
			}
		}
		private bool lclAllLayers = true;
		/// <summary>
		/// AllLayers property
		/// </summary>
		public bool AllLayers
		{
			set
			{
				lclAllLayers = value;
			}
			get
			{
				return lclAllLayers;
			}
		}
		private Layer lclLayers = null;

		/// <summary>
		/// SaveLayer property
		/// </summary>
		public Layer SaveLayer
		{
			set
			{
				lclLayers = value;
			}
			get
			{
				return lclLayers;
			}
		}
	}
}
