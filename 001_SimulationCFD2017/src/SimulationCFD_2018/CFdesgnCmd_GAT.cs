/*
 * Declares a second Revit external command with the same dispose pattern as CFdesgnCmd: Dispose()
 * calls the virtual Dispose(true), which runs the empty ReleaseResources, and then suppresses
 * finalization.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace SimulationCFD_2018
{
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Automatic)]
	public class CFdesgnCmd_GAT : IExternalCommand , IDisposable
	{
		private void ReleaseResources()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Suppressing finalization here keeps any finalizer a subclass might add from running
			// after disposal has already happened.
			GC.SuppressFinalize(this);
		}

		public CFdesgnCmd_GAT()
		{
		}

		public virtual Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			using (CFdesgnCmd command = new CFdesgnCmd())
			{
				return command.Execute(commandData, ref message, elements);
			}
		}
	}
}
