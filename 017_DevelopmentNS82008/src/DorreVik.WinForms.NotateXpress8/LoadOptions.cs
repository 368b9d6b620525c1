using System;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Summary description for LoadOptions.
	/// </summary>
	public class LoadOptions
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public LoadOptions()
		{
		}
		#endregion

		#region Local Variables
		/// <summary>
		/// Defaults when a caller sets nothing: Imaging for Windows annotations, Wang layers not
		/// preserved, all layers read, Unicode mode on.
		/// </summary>
		private AnnotationType lclAnnotationType = AnnotationType.ImagingForWindows;
		private bool lclPreserveWangLayers = false;
		private bool lclAllLayers = true;
		private bool lclUnicodeMode = true;
		#endregion

		#region Public properties
		/// <summary>
		/// Set/Get the Annotation Type used for this load
		/// </summary>
		public AnnotationType AnnType
		{
			// These properties only store values; nothing is validated or checked against the
			// other options here.
			get
			{
				return lclAnnotationType;
			}
			set
			{
				lclAnnotationType = value;
			}
		}

		/// <summary>
		/// Set/Get whether to preserve the Wang Layers.
		/// </summary>
		public bool PreserveWangLayers
		{
			get
			{
				return lclPreserveWangLayers;
			}
			set
			{
				lclPreserveWangLayers = value;
			}
		}

		/// <summary>
		/// Set/Get whether to read all layers.
		/// </summary>
		public bool AllLayers
		{
			get
			{
				return lclAllLayers;
			}
			set
			{
				lclAllLayers = value;
			}
		}

		/// <summary>
		/// Set/Get whether to load the file as unicode.
		/// </summary>
		public bool UnicodeMode
		{
			get
			{
				return lclUnicodeMode;
			}
			set
			{
				lclUnicodeMode = value;
			}
		}
		#endregion
	}
}
