// Part of the plain stand-in for the CAD host: the text file format of its documents (.ipt part, .iam assembly).
//
// One record a line; the first word names the record kind, the others are its values, separated by blanks. A value with
// blanks, quotes or backslashes is written in double quotes ("Zwei Wörter", \" \\ and \n inside). Lines starting with #
// are comments. Numbers use a decimal point; lengths are centimetres, angles radians; booleans are 1 or 0. Matrices are
// 16 numbers, row by row (p' = M·p, translation in the 4th column). Records of a kind without a reader are kept and
// written back unchanged.
//
//   type part|assembly                       first record; without it the extension decides (.iam assembly)
//   displayname <text>                       display name set by the add-in
//   property <set> <name> <value>            property; set 1..4 or a set name (set 4 holds OBREREN_PART)
//   appearance <name> <r> <g> <b> <opacity> <display name>   an appearance (colour 0..255) of a part
//   activeappearance <name>                  the part's appearance (faces without an override show it)
// Part geometry (faces and edges go to the current body: solid body 1 until a body/worksurface record):
//   body <n>                                 continue in solid body n
//   worksurface                              continue in a new work surface (its own body)
//   face <shell> plane <px py pz> <nx ny nz> [facets <n> <9n numbers>]      point on the plane, outward normal
//   face <shell> cylinder <bx by bz> <ax ay az> <r> [facets ...]            base point, axis, radius
//   face <shell> cone <bx by bz> <ax ay az> <r> <half angle> [facets ...]
//   face <shell> other [facets ...]
//        shell: number of the face's shell within the body (1..). Facets: triangles x1 y1 z1 x2 y2 z2 x3 y3 z3,
//        counter-clockwise seen from outside. Faces are numbered 1.. in the order bodies, shells, faces.
//   edge line <x0 y0 z0> <x1 y1 z1>
//   edge circle <cx cy cz> <nx ny nz> <r>
//   edge arc <cx cy cz> <nx ny nz> <r> <sweep> <sx sy sz>                  sweep about the normal from start s
//   box <x0 y0 z0> <x1 y1 z1> [shell]        primitive: 6 plane faces (2 facets each) and 12 line edges
//   cylinder <bx by bz> <ax ay az> <r> <length> [shell]   primitive: cylinder face (16 segments), two plane caps,
//                                            two circle edges. Primitives expand on load; saving writes the faces.
//   faceappearance <face#> <appearance name> appearance override of a face
// Work features beyond the origin ones (every document has planes YZ, XZ, XY, axes X, Y, Z and the origin point):
//   workplane <name> <px py pz> <nx ny nz> <visible>
//   workpoint <name> <x y z> <visible>
//   workaxis <name> <x y z> <dx dy dz> <visible>
//   ucs <name> <16 numbers> <visible>        user coordinate system of a part
//   attribute <owner> <set> [<name> <value>] attribute (string) of face:<n> or ucs:<n>; without name just the set
// Assemblies:
//   occurrence <file> <16 numbers> <visible> <suppressed> <name>   file relative to the assembly's folder
//   subvisible <path> <visible>              visibility of an occurrence of a sub-assembly as seen in this one;
//                                            path = occurrence names from the top, joined by / (Baugruppe:1/Welle:1)
// The features part adds the records feature, ifeature and derived (described in FeaturesFile.cs) in the partial
// method Extend.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace InventorHost
{
    public static partial class ModelFile
    {
        public delegate void RecordReader(LoadContext c, string[] t);
        public delegate void RecordWriter(SaveContext c);

        // reading dispatches on the record kind; adding a kind is one entry here and one writer below
        public static readonly Dictionary<string, RecordReader> Readers = new Dictionary<string, RecordReader>
        {
            ["type"] = (c, t) => { },   // read before the others
            ["displayname"] = (c, t) => c.Doc.DisplayNameOverride = t[1],
            ["property"] = ReadProperty,
            ["appearance"] = (c, t) => c.Part.AssetList.AddAsset(t[1], t[6], new HostColor((byte)c.Int(t[2]), (byte)c.Int(t[3]), (byte)c.Int(t[4]), c.Num(t[5]))),
            ["activeappearance"] = (c, t) => c.Part.ActiveAppearance = c.Part.AssetList[t[1]],
            ["body"] = (c, t) => c.Body = c.Part.Def.Body(c.Int(t[1])),
            ["worksurface"] = (c, t) => c.Body = c.Part.Def.AddWorkSurface(),
            ["face"] = ReadFace,
            ["edge"] = ReadEdge,
            ["box"] = (c, t) => Box(c.CurrentBody, c.Nums(t, 1, 3), c.Nums(t, 4, 3), t.Length > 7 ? c.Int(t[7]) : 1),
            ["cylinder"] = (c, t) => Cylinder(c.CurrentBody, c.Nums(t, 1, 3), c.Nums(t, 4, 3), c.Num(t[7]), c.Num(t[8]), t.Length > 9 ? c.Int(t[9]) : 1),
            ["faceappearance"] = (c, t) => c.Deferred.Add(() => c.Face(t[1]).AppearanceOverride = (HostAsset)c.Part.AssetList[t[2]]),
            ["workplane"] = (c, t) => PlanesOf(c.Doc).Add(t[1], new HostPlane(c.Point(t, 2), c.Num(t[5]), c.Num(t[6]), c.Num(t[7])), c.Bool(t[8])),
            ["workpoint"] = (c, t) => PointsOf(c.Doc).Add(t[1], c.Point(t, 2), c.Bool(t[5])),
            ["workaxis"] = (c, t) => AxesOf(c.Doc).Add(t[1], new HostLine(c.Point(t, 2), c.Num(t[5]), c.Num(t[6]), c.Num(t[7])), c.Bool(t[8])),
            ["ucs"] = (c, t) => c.Part.Def.Ucs.Add(t[1], new HostMatrix(c.Nums(t, 2, 16)), c.Bool(t[18])),
            ["attribute"] = (c, t) => c.Deferred.Add(() => ReadAttribute(c, t)),
            ["occurrence"] = ReadOccurrence,
            ["subvisible"] = (c, t) => c.Deferred.Add(() => c.Occurrence(t[1]).VisibleNoTouch = c.Bool(t[2])),
        };

        public static readonly List<RecordWriter> Writers = new List<RecordWriter>
        {
            WriteHeader, WriteProperties, WriteAppearances, WriteGeometry, WriteFaceData, WriteWorkFeatures,
            WriteCoordinateSystems, WriteOccurrences, WriteExtra,
        };

        // other parts add their record kinds here (a partial method: Features.cs may implement it)
        static partial void Extend(Dictionary<string, RecordReader> readers, List<RecordWriter> writers);
        static ModelFile() { Extend(Readers, Writers); }

        public class LoadContext
        {
            public HostDocumentBase Doc;
            public HostDocuments Documents;
            public string Folder;                       // of the file, for relative occurrence files
            public HostSurfaceBody Body;                // where faces and edges go
            public List<Action> Deferred = new List<Action>();   // run after all records (they refer to later ones)
            public HostPartDocument Part { get { return (HostPartDocument)Doc; } }
            public HostAssemblyDocument Assembly { get { return (HostAssemblyDocument)Doc; } }
            public HostSurfaceBody CurrentBody { get { return Body ?? (Body = Part.Def.Body(1)); } }
            public double Num(string s) { return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }
            public int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
            public bool Bool(string s) { return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
            public double[] Nums(string[] t, int start, int count) { return Enumerable.Range(start, count).Select(i => Num(t[i])).ToArray(); }
            public HostPoint Point(string[] t, int start) { return new HostPoint(Num(t[start]), Num(t[start + 1]), Num(t[start + 2])); }
            public HostFace Face(string number) { return Part.Def.AllFaces().ElementAt(Int(number) - 1); }
            // by the path of occurrence names from the top
            public HostComponentOccurrence Occurrence(string path)
            {
                var names = path.Split('/');
                var occ = Assembly.Def.Occ.Items.First(o => o.Name == names[0]);
                foreach (var n in names.Skip(1)) occ = occ.SubList().First(o => o.Name == n);
                return occ;
            }
        }

        public class SaveContext
        {
            public HostDocumentBase Doc;
            public string Folder;                        // of the file being written
            public TextWriter Writer;
            public HostPartDocument Part { get { return Doc as HostPartDocument; } }
            public HostAssemblyDocument Assembly { get { return Doc as HostAssemblyDocument; } }
            // one record: strings are quoted when needed, numbers written with a decimal point, booleans 1/0
            public void Record(params object[] values)
            {
                Writer.WriteLine(string.Join(" ", Flatten(values).Select(Token)));
            }
            static IEnumerable<object> Flatten(IEnumerable<object> values)
            {
                foreach (var v in values)
                    if (v is double[] a) foreach (var d in a) yield return d;
                    else if (v is IEnumerable<object> e && !(v is string)) foreach (var x in Flatten(e)) yield return x;
                    else yield return v;
            }
        }

        // ---------------------------------------------------------------- load and save

        public static HostDocumentBase Load(string fsPath, HostDocuments documents)
        {
            var records = File.ReadAllLines(fsPath).Select(Tokenize).Where(t => t.Length > 0).ToList();
            var first = records.FirstOrDefault();
            bool assembly = first != null && first[0] == "type" ? first[1] == "assembly" : Path.GetExtension(fsPath).ToLowerInvariant() == ".iam";
            HostDocumentBase doc = assembly ? (HostDocumentBase)new HostAssemblyDocument() : new HostPartDocument();
            doc.Owner = documents;
            var c = new LoadContext { Doc = doc, Documents = documents, Folder = Path.GetDirectoryName(fsPath) };
            int line = 0;
            foreach (var t in records)
            {
                line++;
                try
                {
                    if (Readers.TryGetValue(t[0], out var read)) read(c, t);
                    else doc.ExtraRecords.Add(t);
                }
                catch (Exception e) when (!(e is FileNotFoundException))
                {
                    throw new FormatException(fsPath + ", Datensatz " + line + " (" + string.Join(" ", t) + "): " + e.Message, e);
                }
            }
            foreach (var d in c.Deferred) d();
            doc.Dirty = false;
            return doc;
        }

        public static void Save(HostDocumentBase doc, string fsPath)
        {
            using (var w = new StreamWriter(fsPath, false, new UTF8Encoding(false)))
            {
                w.WriteLine("# Modell des Host-Platzhalters (Textformat, beschrieben in stubs/InventorHost/ModelFile.cs)");
                var c = new SaveContext { Doc = doc, Folder = Path.GetDirectoryName(fsPath), Writer = w };
                foreach (var write in Writers) write(c);
            }
        }

        // ---------------------------------------------------------------- readers

        static void ReadProperty(LoadContext c, string[] t)
        {
            var sets = c.Doc.PropertySetList.Items;
            HostPropertySet set = int.TryParse(t[1], out int n) ? sets[n - 1] : sets.FirstOrDefault(s => s.Name == t[1]);
            if (set == null) sets.Add(set = new HostPropertySet(t[1]));
            set.Set(t[2], t[3]);
        }

        static void ReadFace(LoadContext c, string[] t)
        {
            int shell = c.Int(t[1]);
            int i = 3;
            HostFace f;
            switch (t[2])
            {
                case "plane": f = new HostFace(FaceKind.Plane, new HostPlane(c.Point(t, 3), c.Num(t[6]), c.Num(t[7]), c.Num(t[8]))); i = 9; break;
                case "cylinder": f = new HostFace(FaceKind.Cylinder, new HostCylinder(c.Point(t, 3), c.Num(t[6]), c.Num(t[7]), c.Num(t[8]), c.Num(t[9]))); i = 10; break;
                case "cone": f = new HostFace(FaceKind.Cone, new HostCone(c.Point(t, 3), c.Num(t[6]), c.Num(t[7]), c.Num(t[8]), c.Num(t[9]), c.Num(t[10]))); i = 11; break;
                case "other": f = new HostFace(FaceKind.Other, null); break;
                default: throw new FormatException("Unbekannte Flächenart " + t[2]);
            }
            if (i < t.Length && t[i] == "facets")
            {
                int n = c.Int(t[i + 1]);
                for (int k = 0; k < n; k++) f.Facets.Add(c.Nums(t, i + 2 + 9 * k, 9));
            }
            c.CurrentBody.AddFace(f, shell);
        }

        static void ReadEdge(LoadContext c, string[] t)
        {
            HostEdge e;
            switch (t[1])
            {
                case "line": e = HostEdge.Line(c.Point(t, 2), c.Point(t, 5)); break;
                case "circle": e = HostEdge.Circle(c.Point(t, 2), c.Num(t[5]), c.Num(t[6]), c.Num(t[7]), c.Num(t[8])); break;
                case "arc": e = HostEdge.Arc(c.Point(t, 2), c.Num(t[5]), c.Num(t[6]), c.Num(t[7]), c.Num(t[8]), c.Num(t[9]), c.Point(t, 10)); break;
                default: throw new FormatException("Unbekannte Kantenart " + t[1]);
            }
            c.CurrentBody.AddEdge(e);
        }

        static void ReadAttribute(LoadContext c, string[] t)
        {
            string[] owner = t[1].Split(':');
            HostAttributeSets sets = owner[0] == "face" ? (HostAttributeSets)c.Face(owner[1]).AttributeSets
                : owner[0] == "ucs" ? c.Part.Def.Ucs.Items[c.Int(owner[1]) - 1].Attributes
                : throw new FormatException("Unbekannter Besitzer " + t[1]);
            var set = sets.Items.FirstOrDefault(s => s.Name == t[2]) ?? (HostAttributeSet)sets.Add(t[2], false);
            if (t.Length > 4) set.Add(t[3], Inventor.ValueTypeEnum.kStringType, t[4]);
        }

        static void ReadOccurrence(LoadContext c, string[] t)
        {
            string file = Path.GetFullPath(Path.Combine(c.Folder, t[1].Replace('\\', '/')));
            var doc = c.Documents.Load(file);
            var occ = c.Assembly.Def.Occ.AddOccurrence(doc, new HostMatrix(c.Nums(t, 2, 16)), t[20]);
            occ.VisibleNoTouch = c.Bool(t[18]);
            occ.SuppressedFlag = c.Bool(t[19]);
        }

        static HostWorkPlanes PlanesOf(HostDocumentBase d) { return d is HostPartDocument p ? p.Def.Planes : ((HostAssemblyDocument)d).Def.Planes; }
        static HostWorkPoints PointsOf(HostDocumentBase d) { return d is HostPartDocument p ? p.Def.Points : ((HostAssemblyDocument)d).Def.Points; }
        static HostWorkAxes AxesOf(HostDocumentBase d) { return d is HostPartDocument p ? p.Def.Axes : ((HostAssemblyDocument)d).Def.Axes; }

        // ---------------------------------------------------------------- primitives

        // 6 plane faces with outward normals, 2 facets each, and the 12 edges of the box between two corners
        public static void Box(HostSurfaceBody body, double[] a, double[] b, int shell)
        {
            double[] lo = { Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Min(a[2], b[2]) };
            double[] hi = { Math.Max(a[0], b[0]), Math.Max(a[1], b[1]), Math.Max(a[2], b[2]) };
            for (int axis = 0; axis < 3; axis++)
                for (int side = 0; side < 2; side++)
                {
                    int u = (axis + 1) % 3, v = (axis + 2) % 3;   // u × v = axis
                    var q = new List<double[]>();
                    foreach (var uv in new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 1, 1 }, new[] { 0, 1 } })
                    {
                        var p = new double[3];
                        p[axis] = side == 0 ? lo[axis] : hi[axis];
                        p[u] = uv[0] == 0 ? lo[u] : hi[u];
                        p[v] = uv[1] == 0 ? lo[v] : hi[v];
                        q.Add(p);
                    }
                    if (side == 0) q.Reverse();                   // normal -axis
                    var n = new double[3]; n[axis] = side == 0 ? -1 : 1;
                    var f = new HostFace(FaceKind.Plane, new HostPlane(new HostPoint(q[0][0], q[0][1], q[0][2]), n[0], n[1], n[2]));
                    f.Facets.Add(q[0].Concat(q[1]).Concat(q[2]).ToArray());
                    f.Facets.Add(q[0].Concat(q[2]).Concat(q[3]).ToArray());
                    body.AddFace(f, shell);
                }
            for (int axis = 0; axis < 3; axis++)
                for (int i = 0; i < 4; i++)
                {
                    int u = (axis + 1) % 3, v = (axis + 2) % 3;
                    var p0 = new double[3]; var p1 = new double[3];
                    p0[axis] = lo[axis]; p1[axis] = hi[axis];
                    p0[u] = p1[u] = (i & 1) == 0 ? lo[u] : hi[u];
                    p0[v] = p1[v] = (i & 2) == 0 ? lo[v] : hi[v];
                    body.AddEdge(HostEdge.Line(new HostPoint(p0[0], p0[1], p0[2]), new HostPoint(p1[0], p1[1], p1[2])));
                }
        }

        // a cylinder face of 16 segments (32 facets) from base along the axis, two plane caps and two circle edges
        public static void Cylinder(HostSurfaceBody body, double[] basePoint, double[] axis, double r, double length, int shell)
        {
            const int segments = 16;
            var a = new HostUnitVector(axis[0], axis[1], axis[2]);
            var u = ModelMath.Perpendicular(a);
            double[] v = { a.Y * u[2] - a.Z * u[1], a.Z * u[0] - a.X * u[2], a.X * u[1] - a.Y * u[0] };   // u × v = a
            double[] top = { basePoint[0] + length * a.X, basePoint[1] + length * a.Y, basePoint[2] + length * a.Z };
            Func<double[], int, double[]> at = (c, k) =>
            {
                double t = 2 * Math.PI * (k % segments) / segments, cs = Math.Cos(t), sn = Math.Sin(t);
                return new[] { c[0] + r * (cs * u[0] + sn * v[0]), c[1] + r * (cs * u[1] + sn * v[1]), c[2] + r * (cs * u[2] + sn * v[2]) };
            };
            var side = new HostFace(FaceKind.Cylinder, new HostCylinder(new HostPoint(basePoint[0], basePoint[1], basePoint[2]), a.X, a.Y, a.Z, r));
            var bottom = new HostFace(FaceKind.Plane, new HostPlane(new HostPoint(basePoint[0], basePoint[1], basePoint[2]), -a.X, -a.Y, -a.Z));
            var cap = new HostFace(FaceKind.Plane, new HostPlane(new HostPoint(top[0], top[1], top[2]), a.X, a.Y, a.Z));
            for (int k = 0; k < segments; k++)
            {
                double[] b0 = at(basePoint, k), b1 = at(basePoint, k + 1), t0 = at(top, k), t1 = at(top, k + 1);
                side.Facets.Add(b0.Concat(b1).Concat(t1).ToArray());
                side.Facets.Add(b0.Concat(t1).Concat(t0).ToArray());
                bottom.Facets.Add(basePoint.Concat(b1).Concat(b0).ToArray());
                cap.Facets.Add(top.Concat(t0).Concat(t1).ToArray());
            }
            body.AddFace(side, shell);
            body.AddFace(bottom, shell);
            body.AddFace(cap, shell);
            body.AddEdge(HostEdge.Circle(new HostPoint(basePoint[0], basePoint[1], basePoint[2]), a.X, a.Y, a.Z, r));
            body.AddEdge(HostEdge.Circle(new HostPoint(top[0], top[1], top[2]), a.X, a.Y, a.Z, r));
        }

        // ---------------------------------------------------------------- writers

        static void WriteHeader(SaveContext c)
        {
            c.Record("type", c.Doc.IsAssembly ? "assembly" : "part");
            if (c.Doc.DisplayNameOverride != null) c.Record("displayname", c.Doc.DisplayNameOverride);
        }

        static void WriteProperties(SaveContext c)
        {
            var sets = c.Doc.PropertySetList.Items;
            for (int i = 0; i < sets.Count; i++)
                foreach (var p in sets[i].Items)
                    c.Record("property", i < 4 ? (object)(i + 1) : sets[i].Name, p.Name, Convert.ToString(p.Value, CultureInfo.InvariantCulture));
        }

        static void WriteAppearances(SaveContext c)
        {
            if (c.Part == null) return;
            var assets = c.Part.AssetList;
            foreach (var f in c.Part.Def.AllFaces()) f.AppearanceOverride = assets.Import(f.AppearanceOverride);
            var active = (HostAsset)c.Part.ActiveAppearance;
            foreach (var a in assets.Items)
                c.Record("appearance", a.Name, (int)a.Color.Red, (int)a.Color.Green, (int)a.Color.Blue, a.Color.Opacity, a.DisplayName);
            c.Record("activeappearance", active.Name);
        }

        static void WriteGeometry(SaveContext c)
        {
            if (c.Part == null) return;
            var def = c.Part.Def;
            for (int i = 0; i < def.Bodies.Count; i++) { c.Record("body", i + 1); WriteBody(c, def.Bodies[i]); }
            foreach (var s in def.Surfaces) { c.Record("worksurface"); WriteBody(c, s.Body); }
        }

        static void WriteBody(SaveContext c, HostSurfaceBody body)
        {
            for (int s = 0; s < body.Shells.Count; s++)
                foreach (var f in body.Shells[s].FaceList)
                {
                    var r = new List<object> { "face", s + 1 };
                    switch (f.Geometry)
                    {
                        case HostPlane p: r.AddRange(new object[] { "plane", P(p.RootPoint), U(p.Normal) }); break;
                        case HostCylinder y: r.AddRange(new object[] { "cylinder", P(y.BasePoint), U(y.AxisVector), y.Radius }); break;
                        case HostCone k: r.AddRange(new object[] { "cone", P(k.BasePoint), U(k.AxisVector), k.Radius, k.HalfAngle }); break;
                        default: r.Add("other"); break;
                    }
                    if (f.Facets.Count > 0) { r.Add("facets"); r.Add(f.Facets.Count); foreach (var t in f.Facets) r.Add(t); }
                    c.Record(r.ToArray());
                }
            foreach (var e in body.EdgeList)
                switch (e.Geometry)
                {
                    case HostLineSegment l: c.Record("edge", "line", P(l.StartPoint), P(l.EndPoint)); break;
                    case HostCircle k: c.Record("edge", "circle", P(k.Center), U(k.Normal), k.Radius); break;
                    case HostArc3d a: c.Record("edge", "arc", P(a.Center), U(a.Normal), a.Radius, a.SweepAngle, P(e.StartVertex.Point)); break;
                }
        }

        static void WriteFaceData(SaveContext c)
        {
            if (c.Part == null) return;
            int n = 0;
            foreach (var f in c.Part.Def.AllFaces())
            {
                n++;
                if (f.AppearanceOverride != null) c.Record("faceappearance", n, f.AppearanceOverride.Name);
                if (f.AttributeSetsIfAny != null) WriteAttributes(c, "face:" + n, f.AttributeSetsIfAny);
            }
        }

        static void WriteAttributes(SaveContext c, string owner, HostAttributeSets sets)
        {
            foreach (var s in sets.Items)
            {
                if (s.Items.Count == 0) c.Record("attribute", owner, s.Name);
                foreach (var a in s.Items) c.Record("attribute", owner, s.Name, a.Name, Convert.ToString(a.Value, CultureInfo.InvariantCulture));
            }
        }

        static void WriteWorkFeatures(SaveContext c)
        {
            foreach (var w in PlanesOf(c.Doc).Items.Where(x => !x.IsOrigin))
            {
                var p = (HostPlane)w.Plane;
                c.Record("workplane", w.Name, P(p.RootPoint), U(p.Normal), w.Visible);
            }
            foreach (var w in PointsOf(c.Doc).Items.Where(x => !x.IsOrigin)) c.Record("workpoint", w.Name, P(w.Point), w.Visible);
            foreach (var w in AxesOf(c.Doc).Items.Where(x => !x.IsOrigin))
            {
                var l = (HostLine)w.Line;
                c.Record("workaxis", w.Name, P(l.RootPoint), Span(l), w.Visible);
            }
        }
        // the direction vector a work axis was made with (its length kept), from the line's evaluator
        static double[] Span(HostLine l)
        {
            var d = l.Direction;
            var b = l.Evaluator.RangeBox;
            double len = b.MinPoint.DistanceTo(b.MaxPoint);
            if (len == 0) len = 1;
            return new[] { d.X * len, d.Y * len, d.Z * len };
        }

        static void WriteCoordinateSystems(SaveContext c)
        {
            if (c.Part == null) return;
            var items = c.Part.Def.Ucs.Items;
            for (int i = 0; i < items.Count; i++)
            {
                var m = items[i].Matrix;
                c.Record("ucs", items[i].Name, Enumerable.Range(0, 16).Select(k => (object)m.Cell[k / 4, k % 4]), items[i].Visible);
            }
            for (int i = 0; i < items.Count; i++) WriteAttributes(c, "ucs:" + (i + 1), items[i].Attributes);
        }

        static void WriteOccurrences(SaveContext c)
        {
            if (c.Assembly == null) return;
            foreach (var o in c.Assembly.Def.Occ.Items)
            {
                string file = o.Doc.FilePath == null ? o.Doc.DisplayName : Relative(c.Folder, o.Doc.FilePath);
                c.Record("occurrence", file, Enumerable.Range(0, 16).Select(k => (object)o.Matrix.Cell[k / 4, k % 4]), o.Visible, o.SuppressedFlag, o.Name);
            }
            foreach (var o in c.Assembly.Def.Occ.Items) WriteSubVisibility(c, o);
        }
        static void WriteSubVisibility(SaveContext c, HostComponentOccurrence o)
        {
            foreach (var s in o.SubList())
            {
                if (s.Visible != s.Native.Visible) c.Record("subvisible", s.Path, s.Visible);
                WriteSubVisibility(c, s);
            }
        }

        static void WriteExtra(SaveContext c)
        {
            foreach (var t in c.Doc.ExtraRecords) c.Record(t.Cast<object>().ToArray());
        }

        // ---------------------------------------------------------------- tokens

        public static string[] Tokenize(string line)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                if (tokens.Count == 0 && line[i] == '#') break;   // comment line
                var sb = new StringBuilder();
                if (line[i] == '"')
                {
                    for (i++; i < line.Length && line[i] != '"'; i++)
                    {
                        if (line[i] == '\\' && i + 1 < line.Length) { i++; sb.Append(line[i] == 'n' ? '\n' : line[i]); }
                        else sb.Append(line[i]);
                    }
                    i++;
                }
                else for (; i < line.Length && !char.IsWhiteSpace(line[i]); i++) sb.Append(line[i]);
                tokens.Add(sb.ToString());
            }
            return tokens.ToArray();
        }

        static string Token(object v)
        {
            switch (v)
            {
                case double d: return Math.Abs(d) < 1e-12 ? "0" : d.ToString("G15", CultureInfo.InvariantCulture);
                case bool b: return b ? "1" : "0";
                case int n: return n.ToString(CultureInfo.InvariantCulture);
                case null: return "\"\"";
                default:
                    string s = Convert.ToString(v, CultureInfo.InvariantCulture);
                    if (s.Length > 0 && !s.Any(ch => char.IsWhiteSpace(ch) || ch == '"' || ch == '\\') && s[0] != '#') return s;
                    return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
            }
        }

        static double[] P(Inventor.Point p) { return new[] { p.X, p.Y, p.Z }; }
        static double[] U(Inventor.UnitVector u) { return new[] { u.X, u.Y, u.Z }; }

        // target relative to folder, with '/' (both file system paths)
        public static string Relative(string folder, string target)
        {
            var f = folder.TrimEnd('/').Split('/');
            var t = target.Split('/');
            int i = 0;
            while (i < f.Length && i < t.Length - 1 && HostPaths.Same(f[i], t[i])) i++;
            return string.Join("/", Enumerable.Repeat("..", f.Length - i).Concat(t.Skip(i)));
        }
    }
}
