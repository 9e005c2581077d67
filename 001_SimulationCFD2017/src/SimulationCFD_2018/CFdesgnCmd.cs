/*
 * Declares a Revit external command that follows the standard dispose pattern: the public Dispose
 * calls the virtual Dispose(true), which runs ReleaseResources, and then suppresses finalization.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace SimulationCFD_2018
{
	[Transaction(TransactionMode.Automatic)]
	[Regeneration(RegenerationOption.Manual)]
	public class CFdesgnCmd : IExternalCommand , IDisposable
	{
		public CFdesgnCmd()
		{
		}

		public virtual Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			UIApplication uiApp = commandData.Application;
			string psidFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(),
				uiApp.ActiveUIDocument.Document.Title + ".psid");
			if (-1 == RevitLauncher.RevitLauncher.writePsidFile(psidFile, uiApp))
			{
				message = "The PSID file " + psidFile + " could not be written";
				return Result.Failed;
			}
			TaskDialog.Show("PSID file", psidFile);
			return Result.Succeeded;
		}

		private void ReleaseResources()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the managed path (disposing true) reaches ReleaseResources, and a call with
			// false has no effect.
			if (disposing)
			{
				this.ReleaseResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
