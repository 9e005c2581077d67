/*
 * Applies the same dispose pattern to the second command. Dispose() passes true into the virtual
 * overload, which calls ReleaseResources and then suppresses finalization so cleanup is not
 * repeated.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace SimulationCFD_2017
{
    [TransactionAttribute(TransactionMode.Automatic)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public partial class CFdesgnCmd_GAT : Autodesk.Revit.UI.IExternalCommand, IDisposable
    {
        public CFdesgnCmd_GAT()
        {
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (CFdesgnCmd command = new CFdesgnCmd())
            {
                return command.Execute(commandData, ref message, elements);
            }
        }

        private void ReleaseResources()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            // A false argument skips ReleaseResources entirely, so derived overrides should check
            // this flag the same way.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // This comes after cleanup, so if ReleaseResources throws, finalization stays
            // registered.
            GC.SuppressFinalize(this);
        }
    }
}
