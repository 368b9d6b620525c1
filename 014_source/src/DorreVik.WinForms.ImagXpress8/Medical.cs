namespace DorreVik.WinForms.ImagXpress8
{
	using System;

	/// <summary>
	/// Medical display settings of an ImageXView: the rescale of the stored values and the window (center and width)
	/// shown when the view's GrayMode is Medical.
	/// </summary>
	public class Medical
	{
		private MedicalData _data;

		/// <summary>
		/// Creates the settings: no rescale, the full 8-bit window.
		/// </summary>
		public Medical()
		{
			// Slope 1 with the default intercept of 0 leaves stored values unchanged. Center 128
			// with width 256 spans 128 - 128 = 0 up to 128 + 128 = 256, the full 8-bit range.
			_data.photometricInterpretation = MedicalPhotometricInterpretation.Monochrome2;
			_data.rescaleSlope = 1.0;
			_data.windowCenter = 128.0;
			_data.windowWidth = 256.0;
		}

		/// <summary>
		/// Whether the lowest value is shown white (Monochrome1) or black (Monochrome2).
		/// </summary>
		public MedicalPhotometricInterpretation PhotometricInterpretation
		{
			get { return _data.photometricInterpretation; }
			set { _data.photometricInterpretation = value; }
		}

		/// <summary>
		/// Added to a stored value times RescaleSlope.
		/// </summary>
		public Double RescaleIntercept
		{
			// The shown value is stored * RescaleSlope + RescaleIntercept, for example 100 * 2 +
			// (-1024) = -824.
			get { return _data.rescaleIntercept; }
			set { _data.rescaleIntercept = value; }
		}

		/// <summary>
		/// Multiplies a stored value.
		/// </summary>
		public Double RescaleSlope
		{
			get { return _data.rescaleSlope; }
			set { _data.rescaleSlope = value; }
		}

		/// <summary>
		/// The value shown as middle gray.
		/// </summary>
		public Double WindowCenter
		{
			get { return _data.windowCenter; }
			set { _data.windowCenter = value; }
		}

		/// <summary>
		/// The range of values shown from black to white.
		/// </summary>
		public Double WindowWidth
		{
			get { return _data.windowWidth; }
			set { _data.windowWidth = value; }
		}

		// hands the settings to the view
		internal void Flush(IntPtr viewPointer)
		{
			// The setters only change _data, so the view sees new settings only after Flush.
			WorkerImports.PS_SetMedical(viewPointer, ref _data);
		}
	}
}
