/*
 * Exports the active Revit document's solid geometry to a text file as axis-aligned bounding
 * boxes. It writes one box per solid and one per triangulated face, with coordinates scaled from
 * Revit's internal feet to inches or millimetres. writePsidFile is the entry point: it stores the
 * application, document, writer and scale factor in static fields. It then passes every element to
 * writePsidForElement and every non-type element to writePsidForNonElement, which pick out solids,
 * build a name and id, and hand each solid with a transform to writePsidForSolid. The helpers read
 * those static fields, so they only work during a writePsidFile call, and any exception they raise
 * makes the export return -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Path = System.IO.Path;

namespace RevitLauncher
{
    public class RevitLauncher
    {
#region CallableMethods

        /// <summary>
        /// Static state shared by all methods. writePsidFile sets these before any helper runs, and
        /// they stay set after it returns, so each call overwrites what the previous one left.
        /// </summary>
        static Autodesk.Revit.ApplicationServices.Application mRevitApp;
        static UIDocument mUIDoc;
        static Document mRevitDoc;
        /// <summary>
        /// Multiplier from Revit's internal feet to output units: 12 for inches, 304.8 for
        /// millimetres. It is only reset for imperial or metric documents, so any other unit system
        /// keeps the value from the previous call (1.0 on the first).
        /// </summary>
        static double mUnitConversion = 1.0;
        static TextWriter mPsidWriter;

        public static Autodesk.Revit.DB.ViewType getCurrentDocumentType(UIApplication inUiApp)
        {
            // Assumes a document is open in the UI; with none, ActiveUIDocument is null and this
            // line throws.
            Autodesk.Revit.DB.Document doc = inUiApp.ActiveUIDocument.Document;

            return doc.ActiveView.ViewType;
        }

        //
        // Writes the PSID file for the active document.
        //
        public static int writePsidFile(string inFileName, UIApplication inUiApp)
        {
            try
            {
                mRevitApp = inUiApp.Application;
                mUIDoc = inUiApp.ActiveUIDocument;
                mRevitDoc = mUIDoc.Document;

                FilteredElementCollector typeCollector = new FilteredElementCollector(mRevitDoc).WhereElementIsElementType();
                FilteredElementCollector nonTypeCollector = new FilteredElementCollector(mRevitDoc).WhereElementIsNotElementType();

                // UnionWith adds the non-type filter's elements into typeCollector, so
                // typeElements below holds every element. Each non-type element is therefore
                // visited by both writePsidForElement and writePsidForNonElement.
                typeCollector.UnionWith(nonTypeCollector);
                ICollection<Element> typeElements = typeCollector.ToElements();
                ICollection<Element> nonTypeElements = nonTypeCollector.ToElements();

                mPsidWriter = new StreamWriter(inFileName);

                DisplayUnit unitType = mRevitDoc.DisplayUnitSystem;

                // WriteLine already ends the header line, so the embedded \r\n leaves a blank line
                // after it.
                if (DisplayUnit.IMPERIAL == unitType)
                {
                    mUnitConversion = 12.0;
                    mPsidWriter.WriteLine("Revit Launcher UNITS inch\r\n");
                }
                if (DisplayUnit.METRIC == unitType)
                {
                    mUnitConversion = 304.8;
                    mPsidWriter.WriteLine("Revit Launcher UNITS milimeter\r\n");
                }

                int y = typeElements.Count;
                if (y != 0)
                {
                    foreach (Element elem in typeElements)
                    {
                        writePsidForElement(elem);
                    }
                }

                y = nonTypeElements.Count;
                if (y != 0)
                {
                    foreach (Element elem in nonTypeElements)
                    {
                        writePsidForNonElement(elem);
                    }
                }
                mPsidWriter.Close();
                return 0;
            }
            catch (Exception)
            {
                // Every exception, including those rethrown by the helpers, lands here. The writer
                // is closed to release the partial file, and -1 signals failure where 0 signals
                // success.
                if (null != mPsidWriter)
                {
                    mPsidWriter.Close();
                }
                return -1;
            }
        }
#endregion

        //
        // Write the PSID record for the input solid
        //
        static void writePsidForSolid(Solid inSolid, string inSolidName,
            string inSolidId, Transform inTransform = null)
        {
            // Record layout: the preamble line, then one line with the solid's overall box, then
            // for each face a CFDesignFace line followed by that face's box line, then a final
            // blank line. Boxes are written as xmin,ymin,zmin,xmax,ymax,zmax.
            try
            {
                if (null == inSolid)
                {
                    return;
                }

                string preAmble = "CFDesignPart::/";
                preAmble += inSolidName + "::" + inSolidId + "\r\n";

                FaceArray faceArray = inSolid.Faces;
                if (faceArray.Size == 0)
                {
                    return;
                }

                // The overall box starts inverted at plus and minus 1,000,000 so the first Min and
                // Max calls replace it.
                double xMin = 1000000.0, yMin, zMin;
                zMin = yMin = xMin;

                double xMax = -1000000.0, yMax, zMax;
                zMax = yMax = xMax;

                mPsidWriter.Write(preAmble);
                int ii = 0;
                // Face lines are buffered because the overall box has to be written before them
                // but is only known once every face has been seen.
                string bodyString = null;

                //
                // For each face
                //
                foreach (Face face in faceArray)
                {
                    // ii counts every face, including faces skipped for having no vertices, so a
                    // skipped face keeps its header line but gets no box line.
                    ++ii;
                    bodyString += "CFDesignFace::" + inSolidId +
                        "_Face_" + ii.ToString() + "\r\n";

                    Mesh mesh = face.Triangulate();
                    IList<XYZ> pts = mesh.Vertices;
                    if (pts.Count == 0)
                        continue;

                    double minX = 0, minY = 0, minZ = 0;
                    double maxX = 0, maxY = 0, maxZ = 0;

                    //
                    // For each point in the face
                    //
                    for (int jj = 0; jj < pts.Count; ++jj)
                    {
                        XYZ point = pts[jj];
                        if (null != inTransform)
                        {
                            // The transform is applied in feet, and the result is converted
                            // afterwards.
                            point = inTransform.OfPoint(point);
                        }
                        // Example: a vertex at (1, 2, 0.5) ft in an imperial document becomes (12,
                        // 24, 6) in.
                        point *= mUnitConversion;

                        // The first vertex seeds the face box so the zero defaults never enter it.
                        if (jj == 0)
                        {
                            minX = maxX = point.X;
                            minY = maxY = point.Y;
                            minZ = maxZ = point.Z;
                        }

                        minX = Math.Min(minX, point.X);
                        minY = Math.Min(minY, point.Y);
                        minZ = Math.Min(minZ, point.Z);

                        maxX = Math.Max(maxX, point.X);
                        maxY = Math.Max(maxY, point.Y);
                        maxZ = Math.Max(maxZ, point.Z);
                    }

                    // On the first face the overall box is seeded from this face's values. If the
                    // first face had no vertices, this branch never runs and the plus and minus
                    // 1,000,000 starting values stay in effect.
                    if (ii == 1)
                    {
                        xMin = xMax = minX;
                        yMin = yMax = minY;
                        zMin = zMax = maxZ;
                    }

                    xMin = Math.Min(minX, xMin);
                    yMin = Math.Min(minY, yMin);
                    zMin = Math.Min(minZ, zMin);

                    xMax = Math.Max(maxX, xMax);
                    yMax = Math.Max(maxY, yMax);
                    zMax = Math.Max(maxZ, zMax);

                    bodyString +=
                        minX.ToString() + "," + minY.ToString() + "," +
                        minZ.ToString() + "," +
                        maxX.ToString() + "," + maxY.ToString() + "," +
                        maxZ.ToString() + "\r\n";
                }

                string body = xMin.ToString() + "," + yMin.ToString() + "," + zMin.ToString() + "," +
                        xMax.ToString() + "," + yMax.ToString() + "," + zMax.ToString() + "\r\n";

                mPsidWriter.Write(body);

                bodyString += "\r\n";

                mPsidWriter.Write(bodyString);
            }
            catch (Exception ee)
            {
                // Rethrows so the failure reaches writePsidFile, which closes the file and returns
                // -1.
                throw ee;
            }
        }

        //
        // Write the PSID record for the input element
        //
        static void writePsidForElement(Element inElement)
        {
            try
            {
                if (null == inElement)
                {
                    return;
                }

                //
                // Get Geometry
                //
                Autodesk.Revit.DB.Options geomOptions = new Autodesk.Revit.DB.Options();
                // Geometry is extracted for the document's active view rather than with default
                // options.
                geomOptions.View = mRevitDoc.ActiveView;

                GeometryElement geomElement = inElement.get_Geometry(geomOptions);

                //
                // No Geometry?
                //
                if (null == geomElement || null == geomElement.GetTransform())
                {
                    return;
                }

                //
                // Just a point cloud?
                //
                if (null == inElement.Location)
                {
                    return;
                }

                //
                // Write all of the solids
                //
                int ii = 0;
                // Only top-level solids with non-zero volume are written here; GeometryInstance
                // objects are handled in writePsidForNonElement. ii numbers the written solids
                // from 1.
                foreach (GeometryObject geoObject in geomElement)
                {
                    Solid solid = geoObject as Solid;

                    if (null == solid || 0 == solid.Volume)
                    {
                        continue;
                    }

                    ++ii;
                    string solidName = null;

                    //
                    // Get the name of the solid.
                    //
                    string[] elementWords = inElement.GetType().ToString().Split(new char[] { '.' });
                    string elementName = elementWords[elementWords.Length - 1];

                    //
                    // Walls
                    //
                    Wall wall = inElement as Wall;
                    if (null != wall)
                    {
                        // Walls are named category:wall kind:element name; every other element is
                        // named by its type name alone.
                        solidName = inElement.Category.Name + ":" +
                            wall.WallType.Kind.ToString() + ":" + inElement.Name;
                    }
                    else
                    {
                        solidName = elementName;
                    }

                    //
                    // Get the unique name for the solid
                    //
                    string solidId = elementName;
                    // Example: the second solid of element id 12345 of type Wall gives
                    // Wall_12345_2.
                    solidId += "_" + inElement.Id.ToString() + "_" + ii;

                    // The geometry element's own transform is applied to every solid's vertices.
                    writePsidForSolid(solid, solidName, solidId, geomElement.GetTransform());
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //
        // Write the PSID record for the input element
        //
        static void writePsidForNonElement(Element inElement)
        {
            try
            {
                if (null == inElement)
                {
                    return;
                }

                //
                // Get Geometry
                //
                Autodesk.Revit.DB.Options geomOptions = new Autodesk.Revit.DB.Options();
                geomOptions.View = mRevitDoc.ActiveView;

                GeometryElement geomElement = inElement.get_Geometry(geomOptions);

                //
                // No Geometry?
                //
                if (null == geomElement)
                {
                    return;
                }

                //
                // Desired result:
                // <Category Name>:<Element Name>:<Instance Name>_<id>
                //
                // So:  Beams:W-Wide-Flange:Beam-W8x24:Beam W8x24_335243

                //
                // For all geometric objects
                //
                foreach (GeometryObject geoObject in geomElement)
                {
                    // Only GeometryInstance objects are used; their SymbolGeometry is mapped into
                    // the model by the instance transform.
                    GeometryInstance geoInstance = geoObject as GeometryInstance;

                    //
                    // No individual solids at the top level!
                    //
                    if (null == geoInstance)
                    {
                        continue;
                    }

                    // The solid counter restarts at each geometry instance.
                    int ii = 0;

                    //
                    // For each solid in the symbol geometry
                    //
                    foreach (GeometryObject geoSolid in
                        geoInstance.SymbolGeometry)
                    {
                        // Solids without faces or edges are skipped; unlike writePsidForElement,
                        // volume is not checked.
                        Solid solid = geoSolid as Solid;

                        //
                        // We only want solids!
                        //
                        if (null == solid || 0 == solid.Faces.Size || 0 == solid.Edges.Size)
                        {
                            continue;
                        }

                        //
                        // Just a point cloud?
                        //
                        if (null == inElement.Location)
                        {
                            // A missing Location ends processing of the whole element, not just
                            // this solid, and the check is only reached once a usable solid has
                            // been found.
                            return;
                        }

                        ++ii;

                        Transform transform = geoInstance.Transform;

                        string solidName = null;
                        string solidId = null;

                        if (null == inElement.Category)
                        {
                            // A missing category only shows a dialog, and processing continues.
                            // The ?. below then leaves the category part empty, and the id starts
                            // with an underscore.
                            TaskDialog.Show("Error", "No Category");
                        }

                        FamilyInstance instance = inElement as FamilyInstance;
                        // Family instances use the family name as the middle part of the name;
                        // other elements use their runtime type name, e.g. Floors:Floor:element
                        // name.
                        if (null == instance)
                        {
                            //
                            // Not a FamilyInstance, so build a name for the element.
                            //
                            string[] elementWords =
                                inElement.GetType().ToString().Split(new char[] { '.' });
                            solidName = inElement.Category?.Name + ":" +
                                elementWords[elementWords.Length - 1] + ":" + inElement.Name;
                        }
                        else
                        {
                            //
                            // Get the name of the solid.
                            //
                            solidName = inElement.Category?.Name + ":" +
                                instance.Symbol.Family.Name + ":" + inElement.Name;
                        }

                        //
                        // Get the unique name for the solid
                        //
                        if (null != inElement.Category)
                        {
                            solidId = inElement.Category.Name;
                        }
                        // Example: category Structural Framing, id 335243 and the first solid give
                        // Structural Framing_335243_1.
                        solidId += "_" + inElement.Id.ToString() + "_" + ii;

                        // Uses the instance transform, not the geometry element's transform.
                        writePsidForSolid(solid, solidName, solidId, transform);
                    }
                }
            }
            catch (Exception ee)
            {
                // Rethrows so writePsidFile closes the file and returns -1.
                throw ee;
            }
        }
    }
}
