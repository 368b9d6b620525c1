using System;

namespace DorreVik.WinForms.IsisXpress2
{
	/// <summary>
	/// Licensing class houses properties and methods that facilitate
	/// runtime distribution unlocking
	/// </summary>
	public class Licensing
	{
		// isisxpress's individual instance id, this id internally is passed to the 
		// Worker layer.
		private int ISISid = 0;

		/// <summary>
		/// Constructor for licensing class 
		/// </summary>
		/// <param name="instanceId">Internally a number passed back to methods within WorkerDll to instantiate WinFormsUnMan class</param>
		public Licensing(int instanceId)
		{
			ISISid = instanceId;
		}
		
		/// <summary>
		/// UnlockControl static method unlocks the Xpress Control
		/// </summary>
		/// <param name="code1">runtime key 1</param>
		/// <param name="code2">runtime key 2</param>
		/// <param name="code3">runtime key 3</param>
		/// <param name="code4">runtime key 4</param>
		public static void UnlockControl(int code1, int code2, int code3, int code4)
		{
			//load from Embedded Resource
			WorkerImports.LoadWorkerDllFromResource();

			// The worker library is loaded from the embedded resource first, because this static
			// call can run before any Licensing instance exists.
			WorkerImports.WrkrUnlockControl(code1, code2, code3, code4);
		}

		/// <summary>
		/// Method to unlock Xpress Control for the Web Usage
		/// </summary>
		/// <param name="webUnlockKey"> a assigned string for runtime distribution in a web application.</param>
		public void UnlockWeb(String webUnlockKey)
		{
			// Unlike the other members, the web key is passed without the instance id.
			WorkerImports.WrkrSetLicensedURL(webUnlockKey);
		}

		/// <summary>
		/// Unlocks this instance of the Xpress Control with the integrator keys.
		/// </summary>
		/// <param name="code1">runtime key 1</param>
		/// <param name="code2">runtime key 2</param>
		/// <param name="code3">runtime key 3</param>
		/// <param name="code4">runtime key 4</param>
		public void UnlockRuntime(int code1, int code2, int code3, int code4)
		{
			// The integrator keys apply only to the instance whose id this object holds.
			WorkerImports.WrkrIntegratorKey(ISISid, code1, code2, code3, code4);
		}

		/// <summary>
		/// Property that indicates the integration's evaluation behavior
		/// </summary>
		public EvaluationChoice EvaluationMode
		{
			set
			{
				WorkerImports.WrkrSetEvalMode(ISISid, value);
			}
			get
			{
				// Any worker value other than 0 or 1 falls back to TrialDialog.
				EvaluationChoice choice = EvaluationChoice.TrialDialog;

				// The worker result is the mode itself here, not a status code, so it is not
				// passed to the error handler.
				int evaluationResult = WorkerImports.WrkrGetEvalMode(ISISid);
				
				switch(evaluationResult)
				{
					case 0:
						choice = EvaluationChoice.TrialDialog;
						break;
					case 1:
						choice = EvaluationChoice.Timeout;
						break;
				}

				return choice;
			}
		}
	}
}
