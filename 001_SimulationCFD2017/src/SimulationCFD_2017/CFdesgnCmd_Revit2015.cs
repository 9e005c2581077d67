/*
 * Gives the command the standard dispose pattern. The public Dispose sends cleanup down the
 * managed path and then stops finalization, while the protected virtual overload lets a derived
 * class extend the cleanup.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Autodesk.Revit.DB.IFC;

namespace SimulationCFD_2017
{
    [TransactionAttribute(TransactionMode.Automatic)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public partial class CFdesgnCmd : Autodesk.Revit.UI.IExternalCommand, IDisposable
    {
        public CFdesgnCmd()
        {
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
