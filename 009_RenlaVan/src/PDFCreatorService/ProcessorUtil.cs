/*
 * Reads the processor ID through WMI: GetCPUId returns the ProcessorId of the first
 * Win32_Processor instance, or an empty string if none exists.
 */
namespace PDFCreatorService
{
using System.Management;

	public class ProcessorUtil
	{
		#region Constructor
		public ProcessorUtil()
		{
		}
		#endregion	

		#region GetCPUId
		public string GetCPUId()
		{
			string cpuInfo = string.Empty;
			string temp = string.Empty;
			ManagementClass managClass = new ManagementClass("Win32_Processor");
			ManagementObjectCollection managCollec = managClass.GetInstances();
			foreach (ManagementObject managObj in managCollec)
			{
				// A first ID that converts to empty lets a later processor's ID be taken.
				if (cpuInfo == string.Empty)
				{
					// Get only the first CPU's ID
					cpuInfo = System.Convert.ToString(managObj.Properties["ProcessorId"].Value);
				}
			}
			return cpuInfo;
		}
		#endregion GetCPUId

	}
}
