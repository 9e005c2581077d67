/*
 * Stand-in for the Revit API's Autodesk.Revit.DB namespace, which comes only with Revit: a document
 * holding elements with their geometry, and the members that the add-ins and RevitLauncher call.
 * Lengths are in feet, as in Revit. Transforms, triangulation, volumes and element filtering
 * compute for real.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum DisplayUnit { IMPERIAL, METRIC }

    public enum ViewType { ThreeD }

    public enum WallKind { Basic }

    public class Document
    {
        public string Title { get; set; }
        public DisplayUnit DisplayUnitSystem { get; set; }
        public View ActiveView { get; set; }
        public List<Element> Elements { get; } = new List<Element>();

        public T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(Elements.Count + 1);
            Elements.Add(element);
            return element;
        }
    }

    public class View
    {
        public ViewType ViewType { get; set; }
    }

    public class ElementSet
    {
    }

    public class ElementId
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; }

        public override string ToString()
        {
            return IntegerValue.ToString();
        }
    }

    public class Category
    {
        public string Name { get; set; }
    }

    public class Location
    {
    }

    public class Options
    {
        public View View { get; set; }
    }

    public class Element
    {
        public ElementId Id { get; set; }
        public string Name { get; set; }
        public Category Category { get; set; }
        public Location Location { get; set; }
        public GeometryElement Geometry { get; set; }

        /// <summary>
        /// The options argument is ignored and the stored geometry comes back for any view. Revit's
        /// get_Geometry builds the geometry according to the Options it is given.
        /// </summary>
        public GeometryElement get_Geometry(Options options)
        {
            return Geometry;
        }
    }

    public class ElementType : Element
    {
    }

    public class WallType : ElementType
    {
        public WallKind Kind { get; set; }
    }

    public class Wall : Element
    {
        public WallType WallType { get; set; }
    }

    public class Family : Element
    {
    }

    public class FamilySymbol : ElementType
    {
        public Family Family { get; set; }
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; set; }
    }

    public class FilteredElementCollector
    {
        readonly List<Element> elements;

        public FilteredElementCollector(Document document)
        {
            elements = new List<Element>(document.Elements);
        }

        public FilteredElementCollector WhereElementIsElementType()
        {
            elements.RemoveAll(element => !(element is ElementType));
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            elements.RemoveAll(element => element is ElementType);
            return this;
        }

        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            elements.AddRange(other.elements.Except(elements).ToList());
            return this;
        }

        public IList<Element> ToElements()
        {
            return new List<Element>(elements);
        }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ operator *(XYZ point, double value)
        {
            return new XYZ(point.X * value, point.Y * value, point.Z * value);
        }
    }

    public class Transform
    {
        Transform(XYZ origin)
        {
            Origin = origin;
        }

        public static Transform Identity => new Transform(new XYZ(0, 0, 0));

        public XYZ Origin { get; }

        public static Transform CreateTranslation(XYZ vector)
        {
            return new Transform(vector);
        }

        public XYZ OfPoint(XYZ point)
        {
            // Only the translation by Origin is applied. This stub has no basis vectors, whereas
            // Revit's Transform.OfPoint also applies BasisX, BasisY and BasisZ.
            return new XYZ(point.X + Origin.X, point.Y + Origin.Y, point.Z + Origin.Z);
        }
    }

    public abstract class GeometryObject
    {
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        readonly List<GeometryObject> objects;

        public GeometryElement(params GeometryObject[] objects)
        {
            this.objects = new List<GeometryObject>(objects);
        }

        public Transform GetTransform()
        {
            return Transform.Identity;
        }

        public IEnumerator<GeometryObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GeometryInstance : GeometryObject
    {
        public GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            SymbolGeometry = symbolGeometry;
            Transform = transform;
        }

        public GeometryElement SymbolGeometry { get; }
        public Transform Transform { get; }
    }

    public class Mesh
    {
        public Mesh(IList<XYZ> vertices)
        {
            Vertices = vertices;
        }

        public IList<XYZ> Vertices { get; }
    }

    // A planar face bounded by its points, in order, counter-clockwise seen from outside the solid.
    public class Face
    {
        readonly IList<XYZ> points;

        public Face(IList<XYZ> points)
        {
            this.points = points;
        }

        public Mesh Triangulate()
        {
            return new Mesh(new List<XYZ>(points));
        }
    }

    public class FaceArray : IEnumerable<Face>
    {
        readonly List<Face> faces;

        public FaceArray(IEnumerable<Face> faces)
        {
            this.faces = new List<Face>(faces);
        }

        public int Size => faces.Count;

        public IEnumerator<Face> GetEnumerator()
        {
            return faces.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class EdgeArray
    {
        public EdgeArray(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    // A closed solid: each edge bounds two faces.
    public class Solid : GeometryObject
    {
        static readonly int[][] boxFaces =
        {
            new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 }, new[] { 0, 1, 5, 4 },
            new[] { 2, 6, 7, 3 }, new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 },
        };

        public Solid(IEnumerable<Face> faces)
        {
            Faces = new FaceArray(faces);
            Edges = new EdgeArray(Faces.Sum(face => face.Triangulate().Vertices.Count) / 2);
        }

        public FaceArray Faces { get; }
        public EdgeArray Edges { get; }

        public double Volume
        {
            get
            {
                double volume = 0;
                foreach (Face face in Faces)
                {
                    IList<XYZ> p = face.Triangulate().Vertices;
                    for (int i = 1; i + 1 < p.Count; i++)
                    {
                        volume += p[0].X * (p[i].Y * p[i + 1].Z - p[i].Z * p[i + 1].Y)
                            + p[0].Y * (p[i].Z * p[i + 1].X - p[i].X * p[i + 1].Z)
                            + p[0].Z * (p[i].X * p[i + 1].Y - p[i].Y * p[i + 1].X);
                    }
                }
                return volume / 6;
            }
        }

        public static Solid CreateBox(XYZ min, XYZ max)
        {
            return new Solid(boxFaces.Select(corners => new Face(corners.Select(corner => new XYZ(
                (corner & 1) == 0 ? min.X : max.X,
                (corner & 2) == 0 ? min.Y : max.Y,
                (corner & 4) == 0 ? min.Z : max.Z)).ToList())));
        }
    }
}
