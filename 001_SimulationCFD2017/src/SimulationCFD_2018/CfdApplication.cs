/*
 * Declares the add-in's Revit application entry point, whose OnShutdown reports success to Revit
 * when the host closes and does no cleanup work of its own.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace SimulationCFD_2018
{
	[Journaling(JournalingMode.NoCommandData)]
	[Transaction(TransactionMode.Automatic)]
	public class CfdApplication : IExternalApplication
	{
		public virtual Result OnStartup(UIControlledApplication application)
		{
			return Result.Succeeded;
		}

		public virtual Result OnShutdown(UIControlledApplication application)
		{
			return Result.Succeeded;
		}

		public CfdApplication()
		{
		}
	}
}
