/*
 * Holds a scan instance handle and forwards unlock keys and the evaluation mode to the worker
 * library.
 */
using System;

namespace DorreVik.WinForms.IsisXpress3
{
	public class Licensing
	{
		#region methods
		public void UnlockWeb(string webUnlockKey)
		{
			WorkerImports.WrkrUnlockWeb(ISISid, webUnlockKey);
		}

		public void UnlockRuntime(System.Int32 code1, System.Int32 code2,System.Int32 code3, System.Int32 code4)
		{
			WorkerImports.WrkrIntegratorKey(ISISid, code1, code2, code3, code4);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The getter maps worker value 0 to TrialDialog and 1 to Timeout; any other value falls
		/// back to TrialDialog.
		/// </summary>
		public EvaluationChoice EvaluationMode
		{
			get
			{
				EvaluationChoice lclEvaluationMode = EvaluationChoice.TrialDialog;
				System.Int32 plEsEvalMode;

				plEsEvalMode = WorkerImports.WrkrGetEvalMode(ISISid);

				switch (plEsEvalMode)
				{
					case 0:
						lclEvaluationMode = EvaluationChoice.TrialDialog;
						break;
					case 1:
						lclEvaluationMode = EvaluationChoice.Timeout;
						break;
				}
				return lclEvaluationMode;
			}
			set
			{
				WorkerImports.WrkrSetEvalMode(ISISid, value);
			}
		}

		#endregion
        
		#region Constructor
		public Licensing(IntPtr instanceId)
		{
			this.ISISid = instanceId;
		}
		#endregion
		private IntPtr ISISid ;
	}
}
