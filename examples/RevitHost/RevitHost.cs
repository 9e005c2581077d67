/*
 * Does Revit's part for an add-in, since Revit can't be had: reads the .addin manifest named by the
 * first argument, creates the classes it names, calls OnStartup, builds a small document (imperial,
 * or metric when the second argument is "metric"), runs each command on it and prints the PSID file
 * written, then disposes the commands and calls OnShutdown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            object[] addIns = XDocument.Load(args[0]).Root.Elements("AddIn")
                .Select(addIn => Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Element("Assembly")))
                    .CreateInstance((string)addIn.Element("FullClassName"), false))
                .ToArray();
            UIControlledApplication controlledApplication = new UIControlledApplication();
            IExternalApplication application = addIns.OfType<IExternalApplication>().Single();
            Console.WriteLine("OnStartup: " + application.OnStartup(controlledApplication));

            Document document = BuildDocument("RevitHost", args.Length > 1 && args[1] == "metric" ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL);
            ExternalCommandData commandData = new ExternalCommandData
            {
                Application = new UIApplication { Application = new Application(), ActiveUIDocument = new UIDocument(document) }
            };
            foreach (IExternalCommand command in addIns.OfType<IExternalCommand>())
            {
                string message = null;
                Result result = command.Execute(commandData, ref message, new ElementSet());
                Console.WriteLine(command.GetType().FullName + ": " + result + " " + message);
                if (result == Result.Succeeded)
                {
                    Console.WriteLine(File.ReadAllText(Path.Combine(Path.GetTempPath(), document.Title + ".psid")));
                }
                ((IDisposable)command).Dispose();
            }
            Console.WriteLine("OnShutdown: " + application.OnShutdown(controlledApplication));
        }

        // A wall of a basic wall type and a family instance moved 2 feet along X and 1 along Y, each one box.
        public static Document BuildDocument(string title, DisplayUnit units)
        {
            Document document = new Document { Title = title, DisplayUnitSystem = units, ActiveView = new View { ViewType = ViewType.ThreeD } };
            WallType wallType = document.Add(new WallType { Name = "Generic - 8\"", Kind = WallKind.Basic });
            document.Add(new Wall
            {
                Name = "Generic - 8\"", Category = new Category { Name = "Walls" }, WallType = wallType, Location = new Location(),
                Geometry = new GeometryElement(Solid.CreateBox(new XYZ(0, 0, 0), new XYZ(10, 0.5, 8))),
            });
            FamilySymbol symbol = document.Add(new FamilySymbol { Name = "1525 x 762mm", Family = new Family { Name = "Desk" } });
            document.Add(new FamilyInstance
            {
                Name = "1525 x 762mm", Category = new Category { Name = "Furniture" }, Symbol = symbol, Location = new Location(),
                Geometry = new GeometryElement(new GeometryInstance(
                    new GeometryElement(Solid.CreateBox(new XYZ(0, 0, 0), new XYZ(5, 2.5, 2.5))),
                    Transform.CreateTranslation(new XYZ(2, 1, 0)))),
            });
            return document;
        }
    }
}
