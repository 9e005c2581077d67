/*
 * Reports success to Revit when the application shuts down, without saving or releasing anything
 * first.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace SimulationCFD_2017
{
    [JournalingAttribute(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    [TransactionAttribute(Autodesk.Revit.Attributes.TransactionMode.Automatic)]
    public partial class CfdApplication : Autodesk.Revit.UI.IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Returning Succeeded unconditionally means any cleanup added later must run before
            // this return.
            return Result.Succeeded;
        }
    }
}
