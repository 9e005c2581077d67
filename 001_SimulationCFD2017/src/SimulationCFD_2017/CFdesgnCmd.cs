/*
 * Gives the command the standard dispose pattern. The public Dispose sends cleanup down the
 * managed path and then stops finalization, while the protected virtual overload lets a derived
 * class extend the cleanup.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace SimulationCFD_2017
{
    [TransactionAttribute(TransactionMode.Automatic)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public partial class CFdesgnCmd : Autodesk.Revit.UI.IExternalCommand, IDisposable
    {
        public CFdesgnCmd()
        {
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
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
            // ReleaseResources runs only when Dispose is called explicitly, never on the false
            // path.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After disposal, the garbage collector no longer calls a finalizer on this object.
            GC.SuppressFinalize(this);
        }
    }
}
