using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace Tests
{
    public class RevitTests
    {
        static UIApplication Open(Document document)
        {
            return new UIApplication { Application = new Application(), ActiveUIDocument = new UIDocument(document) };
        }

        /// <summary>
        /// The wall box runs from 0,0,0 to 10,0.5,8 feet, which gives 120,6,96 in inches (×12) and
        /// 3048,152.4,2438.4 in millimetres (×304.8). The desk box 5,2.5,2.5 is shifted by 2,1,0,
        /// so its corners are 2,1,0 and 7,3.5,2.5, that is 24,12,0 and 84,42,30 inches. Face 1 is
        /// the x = min side and face 2 the x = max side.
        /// </summary>
        [Theory]
        [InlineData(DisplayUnit.IMPERIAL, "inch", "0,0,0,120,6,96", "0,0,0,0,6,96", "24,12,0,84,42,30", "84,12,0,84,42,30")]
        [InlineData(DisplayUnit.METRIC, "milimeter", "0,0,0,3048,152.4,2438.4", "0,0,0,0,152.4,2438.4",
            "609.6,304.8,0,2133.6,1066.8,762", "2133.6,304.8,0,2133.6,1066.8,762")]
        public void PsidFileHoldsEachSolidInDisplayUnits(DisplayUnit units, string unitName, string wall, string wallFace1, string instance, string instanceFace2)
        {
            UIApplication uiApp = Open(RevitHost.Program.BuildDocument("PsidTest", units));
            string file = Path.Combine(Path.GetTempPath(), "PsidTest-" + unitName + ".psid");

            Assert.Equal(0, RevitLauncher.RevitLauncher.writePsidFile(file, uiApp));
            Assert.Equal(ViewType.ThreeD, RevitLauncher.RevitLauncher.getCurrentDocumentType(uiApp));

            string psid = File.ReadAllText(file);
            Assert.StartsWith("Revit Launcher UNITS " + unitName + "\r\n", psid);
            // Wall_2_1 and Furniture_4_1 carry the ids that Document.Add hands out in insertion
            // order: wall type 1, wall 2, family symbol 3, desk 4.
            Assert.Contains("CFDesignPart::/Walls:Basic:Generic - 8\"::Wall_2_1\r\n" + wall + "\r\n"
                + "CFDesignFace::Wall_2_1_Face_1\r\n" + wallFace1 + "\r\n", psid);
            Assert.Contains("CFDesignPart::/Furniture:Desk:1525 x 762mm::Furniture_4_1\r\n" + instance + "\r\n", psid);
            Assert.Contains("CFDesignFace::Furniture_4_1_Face_2\r\n" + instanceFace2 + "\r\n", psid);
            // Two boxes give two part records and 6 + 6 = 12 face records. Splitting on the tag
            // yields one more piece than there are occurrences.
            Assert.Equal(2, psid.Split(new[] { "CFDesignPart::" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(12, psid.Split(new[] { "CFDesignFace::" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void PsidFileThatCannotBeWrittenGivesMinusOne()
        {
            UIApplication uiApp = Open(RevitHost.Program.BuildDocument("PsidTest", DisplayUnit.IMPERIAL));

            // The path points into a folder under the temp directory that the test never creates,
            // so the write fails and -1 comes back.
            Assert.Equal(-1, RevitLauncher.RevitLauncher.writePsidFile(Path.Combine(Path.GetTempPath(), "no-such-folder", "PsidTest.psid"), uiApp));
        }

        [Fact]
        public void PsidFileHoldsInstanceSolidsOfAnElementWithNoCategoryOrWithOtherGeometryFirst()
        {
            Document document = RevitHost.Program.BuildDocument("PsidTest", DisplayUnit.IMPERIAL);
            // Index 3 is the desk, after the wall type, the wall and the family symbol.
            FamilyInstance desk = (FamilyInstance)document.Elements[3];
            // The new instance gets id 5. Its geometry puts a solid with no faces before the
            // desk's own GeometryInstance, and its record must still hold the shifted desk box.
            document.Add(new FamilyInstance
            {
                Name = desk.Name, Category = desk.Category, Symbol = desk.Symbol, Location = new Location(),
                Geometry = new GeometryElement(new Solid(new Face[0]), desk.Geometry.Single()),
            });
            // With no category, the desk's record starts "/:" and its name loses the category
            // prefix, becoming _4_1.
            desk.Category = null;
            string file = Path.Combine(Path.GetTempPath(), "PsidTest-instances.psid");

            Assert.Equal(0, RevitLauncher.RevitLauncher.writePsidFile(file, Open(document)));
            string psid = File.ReadAllText(file);
            Assert.Contains("CFDesignPart::/:Desk:1525 x 762mm::_4_1\r\n24,12,0,84,42,30\r\n", psid);
            Assert.Contains("CFDesignPart::/Furniture:Desk:1525 x 762mm::Furniture_5_1\r\n24,12,0,84,42,30\r\n", psid);
        }

        [Theory]
        [InlineData(typeof(SimulationCFD_2017.CFdesgnCmd))]
        [InlineData(typeof(SimulationCFD_2017.CFdesgnCmd_GAT))]
        [InlineData(typeof(SimulationCFD_2018.CFdesgnCmd))]
        [InlineData(typeof(SimulationCFD_2018.CFdesgnCmd_GAT))]
        public void CommandWritesTheActiveDocumentsPsidFile(Type commandType)
        {
            // Each command type gets its own title and file. File.Delete removes any file from an
            // earlier run, so the StartsWith check can only pass on freshly written output; it
            // does not throw if the file is missing.
            string title = "CommandTest-" + commandType.FullName;
            string file = Path.Combine(Path.GetTempPath(), title + ".psid");
            File.Delete(file);
            using (IDisposable command = (IDisposable)Activator.CreateInstance(commandType))
            {
                string message = null;
                ExternalCommandData data = new ExternalCommandData { Application = Open(RevitHost.Program.BuildDocument(title, DisplayUnit.IMPERIAL)) };
                Assert.Equal(Result.Succeeded, ((IExternalCommand)command).Execute(data, ref message, new ElementSet()));
                Assert.StartsWith("Revit Launcher UNITS inch", File.ReadAllText(file));

                // The new title puts the PSID path inside a missing folder under the temp
                // directory. The second Execute must therefore fail and set the message to that
                // full path.
                data.Application.ActiveUIDocument.Document.Title = "no-such-folder/" + title;
                Assert.Equal(Result.Failed, ((IExternalCommand)command).Execute(data, ref message, new ElementSet()));
                Assert.Equal("The PSID file " + Path.Combine(Path.GetTempPath(), "no-such-folder/" + title + ".psid") + " could not be written", message);
            }
        }

        [Theory]
        [InlineData("2017")]
        [InlineData("2018")]
        public void RevitHostRunsBothCommandsOfTheManifest(string year)
        {
            // The .addin manifest is taken from each year's build output and passed to RevitHost
            // as its only argument, so the imperial document is used.
            string addin = Path.Combine(Built.Folder("001_SimulationCFD2017/src/SimulationCFD_" + year), "SimulationCFD_" + year + ".addin");
            string output = Built.Run(Built.Folder("examples/RevitHost"), "RevitHost.exe", addin);

            Assert.StartsWith("OnStartup: Succeeded\n", output);
            Assert.Contains("SimulationCFD_" + year + ".CFdesgnCmd: Succeeded", output);
            Assert.Contains("SimulationCFD_" + year + ".CFdesgnCmd_GAT: Succeeded", output);
            // RevitHost prints the PSID file after each successful command, so the wall part line
            // appears once for CFdesgnCmd and once for CFdesgnCmd_GAT.
            Assert.Equal(2, output.Split(new[] { "CFDesignPart::/Walls:Basic:Generic - 8\"::Wall_2_1" }, StringSplitOptions.None).Length - 1);
            Assert.EndsWith("OnShutdown: Succeeded\n", output);
        }
    }
}
