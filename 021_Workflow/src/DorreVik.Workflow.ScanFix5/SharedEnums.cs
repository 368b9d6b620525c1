/*
 * Defines license tiers with spaced numeric values, and evaluation modes, for the activities.
 */
using System.Workflow.ComponentModel;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	public enum LicenseChoice
	{
	    Default = 0,
		LiteEdition = 20,
		BitonalEdition = 30,
		SpectrumEdition = 40
	}

	public enum EvaluationChoice
	{
		TrialDialog,
		Watermark = 2
	}
}
