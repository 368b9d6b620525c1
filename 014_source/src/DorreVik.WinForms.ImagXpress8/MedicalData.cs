/*
 * Medical display settings: the photometric interpretation, with rescale intercept and slope and
 * window center and width stored as doubles.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System;

	internal struct MedicalData
	{
		internal MedicalPhotometricInterpretation photometricInterpretation;
		internal Double rescaleIntercept;
		internal Double rescaleSlope;
		internal Double windowCenter;
		internal Double windowWidth;
	}
}
