// Part of the plain stand-in for the CAD host: part features, sketches and profiles, iFeatures and derived components.
// No CAD kernel and no booleans; the rules are plain and computed from the model (lengths in cm):
// - Extrude: adds one planar face, the profile's region moved by the distance along the sketch normal (against it for
//   kNegativeExtentDirection). The region is the sketched face's own facets, with the openings filled whose profile
//   path AddsMaterial; on a work plane, the outer loops whose path AddsMaterial. No side faces.
// - Thicken: adds for each input face a copy offset by the distance along its outward normal (against it for
//   kNegativeExtentDirection); the input faces stay.
// - Delete face: the faces leave their bodies, and so do the edges none of whose end points lies on a remaining face.
// - iFeature: its sketch lines (from the .ide file, FeaturesFile.cs) lie on the plane input; every closed loop of them
//   that is not a hole becomes one planar face raised by the file's emboss height along the sketch normal, in the shell
//   of the plane-input face. Moving the sketch (origin, axis) moves these faces; suppressing takes them out of the part.
// - Derive: see DeriveMath.Copy.
// Every feature is recorded in its collection, marks the document changed and raises ModelingEvents.OnNewFeature.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace InventorHost
{
    // The features part's objects, one each per part definition (the partial methods of Model.cs).
    public partial class HostPartComponentDefinition
    {
        partial void MakeFeatures(ref HostPartFeatures made) { made = new HostPartFeatures(this); }
        partial void MakeReferenceComponents(ref HostReferenceComponents made) { made = new HostReferenceComponents(this); }
        partial void MakeSketches(ref HostPlanarSketches made) { made = new HostPlanarSketches(this); }
        public HostPartFeatures FeatureList { get { return (HostPartFeatures)Features; } }
        public HostPlanarSketches SketchList { get { return (HostPlanarSketches)Sketches; } }
        public HostReferenceComponents ReferenceList { get { return (HostReferenceComponents)ReferenceComponents; } }
    }

    // ---------------------------------------------------------------- features

    public class HostPartFeatures : Inventor.PartFeatures
    {
        public HostPartComponentDefinition Def;
        public List<HostPartFeature> All = new List<HostPartFeature>();   // extrude, thicken, delete face, combine; in order
        public HostiFeatures iFeatureList;
        public HostPartFeatures() : this(null) { }   // Model.cs's fallback; MakeFeatures always gives the part
        public HostPartFeatures(HostPartComponentDefinition def) { Def = def; iFeatureList = new HostiFeatures(this); }

        public Inventor.iFeatures iFeatures { get { return iFeatureList; } }
        public Inventor.ExtrudeFeatures ExtrudeFeatures { get { return new HostExtrudeFeatures(this); } }
        public Inventor.ThickenFeatures ThickenFeatures { get { return new HostThickenFeatures(this); } }
        public Inventor.DeleteFaceFeatures DeleteFaceFeatures { get { return new HostDeleteFaceFeatures(this); } }
        public Inventor.CombineFeatures CombineFeatures { get { return new HostCombineFeatures(this); } }

        public IEnumerable<HostPartFeature> OfKind(string kind) { return All.Where(f => f.Kind == kind); }

        // records a new feature: named "<stem><n>", the document changed, OnNewFeature raised
        public HostPartFeature Record(HostPartFeature f, string stem)
        {
            f.Name = ModelMath.NextName(stem, All.Select(x => x.Name));
            All.Add(f);
            Def.Doc.Touch();
            Fire(f);
            return f;
        }
        public void Fire(Inventor.PartFeature f)
        {
            if (HostApplication.Current != null) HostApplication.Current.ModelingEvents.Fire((Inventor._Document)Def.Doc, f);
        }

        // the part's faces among the given ones (proxies stand for their native faces)
        public List<HostFace> OwnFaces(object faces)
        {
            var list = new List<HostFace>();
            foreach (var o in HostMeasureTools.Enumerate(faces))
            {
                var f = o as HostFace;
                if (f is HostFaceProxy p) f = p.Native;
                if (f == null || f.Def != Def || f.Shell == null) throw new ArgumentException("Keine Fläche dieses Bauteils: " + o);
                if (!list.Contains(f)) list.Add(f);
            }
            return list;
        }
    }

    // A recorded feature. Kind: "extrude", "thicken", "deleteface", "combine" (only read from a file); null for the
    // feature a face without a recorded one reports.
    public class HostPartFeature : Inventor.PartFeature, Inventor.ExtrudeFeature, Inventor.ThickenFeature, Inventor.DeleteFaceFeature
    {
        public string Kind, Name;
        public double Distance;                            // signed: negative for kNegativeExtentDirection
        public Inventor.PartFeatureOperationEnum Operation;
        public bool Heal;                                  // delete face
        public int Count;                                  // faces made, or deleted
        public List<object> Inputs = new List<object>();   // the profile, or the faces given
        public List<HostFace> Faces = new List<HostFace>(); // faces made (extrude, thicken) or deleted (delete face)
        // the add-in declares no type value for these kinds; 0
        public Inventor.ObjectTypeEnum Type { get; set; }
        public override string ToString() { return Name ?? "Feature"; }
    }

    public class HostExtrudeFeatures : Inventor.ExtrudeFeatures
    {
        public HostPartFeatures Features;
        public HostExtrudeFeatures(HostPartFeatures features) { Features = features; }
        public int Count { get { return Features.OfKind("extrude").Count(); } }

        public Inventor.ExtrudeFeature AddByDistanceExtent(Inventor.Profile Profile, object Distance, Inventor.PartFeatureExtentDirectionEnum ExtentDirection, Inventor.PartFeatureOperationEnum Operation, object TaperAngle = null)
        {
            var profile = (HostProfile)Profile;
            var sketch = profile.Sketch;
            double d = Convert.ToDouble(Distance, CultureInfo.InvariantCulture);
            if (ExtentDirection == Inventor.PartFeatureExtentDirectionEnum.kNegativeExtentDirection) d = -d;
            var region = profile.RegionFacets();
            if (region.Count == 0) throw new ArgumentException("Das Profil umschließt keine Fläche");
            var n = sketch.Normal;
            var move = new HostMatrix();
            move.Cell[0, 3] = d * n.X; move.Cell[1, 3] = d * n.Y; move.Cell[2, 3] = d * n.Z;
            var face = new HostFace(FaceKind.Plane, new HostPlane(move.Apply(sketch.Origin), n.X, n.Y, n.Z));
            foreach (var t in region) face.Facets.Add(ModelMath.TransformTriangle(t, move));
            var f = new HostPartFeature { Kind = "extrude", Distance = d, Operation = Operation, Count = 1 };
            f.Inputs.Add(profile);
            f.Faces.Add(face);
            face.CreatedByFeature = f;
            DeriveMath.AddToShell(Features.Def, face, sketch.EntityShell);
            sketch.Consumed = true;
            return Features.Record(f, "Extrusion");
        }
        public IEnumerator GetEnumerator() { return Features.OfKind("extrude").ToList().GetEnumerator(); }
    }

    public class HostThickenFeatures : Inventor.ThickenFeatures
    {
        public HostPartFeatures Features;
        public HostThickenFeatures(HostPartFeatures features) { Features = features; }
        public int Count { get { return Features.OfKind("thicken").Count(); } }

        public Inventor.ThickenFeature Add(object Faces, object Distance, Inventor.PartFeatureExtentDirectionEnum ExtentDirection, Inventor.PartFeatureOperationEnum Operation, bool AutomaticFaceChain = false, bool CreateVerticalSurfaces = false, bool AutomaticBlending = false)
        {
            var faces = Features.OwnFaces(Faces);
            if (faces.Count == 0) throw new ArgumentException("Keine Flächen zum Aufdicken");
            double d = Convert.ToDouble(Distance, CultureInfo.InvariantCulture);
            if (ExtentDirection == Inventor.PartFeatureExtentDirectionEnum.kNegativeExtentDirection) d = -d;
            var f = new HostPartFeature { Kind = "thicken", Distance = d, Operation = Operation, Count = faces.Count };
            f.Inputs.AddRange(faces);
            foreach (var face in faces)
            {
                var copy = DeriveMath.Offset(face, d);
                copy.CreatedByFeature = f;
                f.Faces.Add(copy);
                DeriveMath.AddToShell(Features.Def, copy, face.Shell);
            }
            return Features.Record(f, "Aufdickung");
        }
    }

    public class HostDeleteFaceFeatures : Inventor.DeleteFaceFeatures
    {
        public HostPartFeatures Features;
        public HostDeleteFaceFeatures(HostPartFeatures features) { Features = features; }
        public int Count { get { return Features.OfKind("deleteface").Count(); } }

        public Inventor.DeleteFaceFeature Add(object FacesToDelete, bool Heal)
        {
            var faces = Features.OwnFaces(FacesToDelete);
            if (faces.Count == 0) throw new ArgumentException("Keine Flächen zum Löschen");
            var bodies = faces.Select(x => x.Shell.Body).Distinct().ToList();
            foreach (var face in faces) Features.Def.RemoveFace(face);
            foreach (var b in bodies) DeriveMath.PruneEdges(b);
            var f = new HostPartFeature { Kind = "deleteface", Heal = Heal, Count = faces.Count };
            f.Inputs.AddRange(faces);
            f.Faces.AddRange(faces);
            return Features.Record(f, "Fläche löschen");
        }
    }

    public class HostCombineFeatures : Inventor.CombineFeatures
    {
        public HostPartFeatures Features;
        public HostCombineFeatures(HostPartFeatures features) { Features = features; }
        // the stand-in makes no combine features; only those read from a file count
        public int Count { get { return Features.OfKind("combine").Count(); } }
    }

    // ---------------------------------------------------------------- iFeatures

    public class HostiFeatures : Inventor.iFeatures
    {
        public HostPartFeatures Features;
        public List<HostiFeature> Items = new List<HostiFeature>();   // suppressed ones too
        public HostiFeatures(HostPartFeatures features) { Features = features; }

        public int Count { get { return Items.Count; } }
        public Inventor.iFeature this[object Index] { get { return HostPaths.Pick(Items, Index, f => f.Name); } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }   // a snapshot: callers add while looping

        public Inventor.iFeatureDefinition CreateiFeatureDefinition(string FullFileName) { return HostiFeatureDefinition.Read(FullFileName); }

        // The sketch lies on the plane input (a planar face or a work plane); the name is "<file name>:<n>".
        public Inventor.iFeature Add(Inventor.iFeatureDefinition Definition)
        {
            var def = (HostiFeatureDefinition)Definition;
            var input = def.Inputs.Items.FirstOrDefault(i => i.Type == Inventor.ObjectTypeEnum.kiFeatureSketchPlaneInputObject);
            if (input == null || input.PlaneInput == null) throw new ArgumentException("iFeature ohne Skizzenebene: " + def.Stem);
            var sketch = new HostPlanarSketch(Features.Def, input.PlaneInput);
            foreach (var l in def.Lines) sketch.AddLine(l[0], l[1], l[2], l[3]);
            var f = new HostiFeature(this, ModelMath.NextName(def.Stem + ":", Items.Select(i => i.Name)), sketch, def.Emboss);
            Items.Add(f);
            f.Build(true);
            Features.Def.Doc.Touch();
            Features.Fire(f);
            return f;
        }
    }

    public class HostiFeature : Inventor.iFeature, Inventor.PartFeature
    {
        public HostiFeatures Owner;
        public HostPlanarSketch Sketch;
        public double Emboss;
        public List<HostFace> Faces = new List<HostFace>();
        public HostAsset AppearanceSet;   // null until set: its faces show the document's appearance
        bool suppressed;

        public HostiFeature(HostiFeatures owner, string name, HostPlanarSketch sketch, double emboss)
        {
            Owner = owner; Name = name; Sketch = sketch; Emboss = emboss;
            sketch.Moved += () => Build(false);
        }
        HostPartComponentDefinition Def { get { return Owner.Features.Def; } }

        public string Name { get; set; }
        public Inventor.ObjectTypeEnum Type { get { return Inventor.ObjectTypeEnum.kiFeatureObject; } }
        public Inventor.SketchesEnumerator Sketches { get { return new HostSketchesEnumerator(new[] { Sketch }); } }
        public Inventor.Asset Appearance
        {
            get { return AppearanceSet ?? (Faces.Count > 0 && Faces[0].Def != null ? Faces[0].Appearance : Def.Doc.ActiveAppearance); }
            set
            {
                AppearanceSet = Def.Doc.AssetList.Import((HostAsset)value);
                foreach (var f in Faces) f.AppearanceOverride = AppearanceSet;
                Def.Doc.Touch();
            }
        }
        // suppressed: its faces leave the part (they come back when unsuppressed)
        public bool Suppressed
        {
            get { return suppressed; }
            set
            {
                if (value == suppressed) return;
                suppressed = value;
                foreach (var f in Faces)
                    if (value) Def.RemoveFace(f); else DeriveMath.AddToShell(Def, f, Sketch.EntityShell);
                Def.Doc.Touch();
            }
        }
        public bool SuppressedNoTouch { set { suppressed = value; } }

        // The faces from the sketch's loops at its current place. add: new faces go into the part (unless suppressed);
        // otherwise the existing faces take the new geometry.
        public void Build(bool add)
        {
            var n = Sketch.Normal;
            var made = new List<HostFace>();
            foreach (var path in SketchMath.Paths(Sketch.Lines.Select(l => l.Coordinates)).Where(p => p.Depth % 2 == 0))
            {
                var face = new HostFace(FaceKind.Plane, null);
                var root = Sketch.ToModel(path.Points[0][0], path.Points[0][1]);
                face.Geometry = new HostPlane(new HostPoint(root.X + Emboss * n.X, root.Y + Emboss * n.Y, root.Z + Emboss * n.Z), n.X, n.Y, n.Z);
                foreach (var tri in SketchMath.Triangulate(path.Points))
                {
                    var t = new double[9];
                    for (int k = 0; k < 3; k++)
                    {
                        var p = Sketch.ToModel(tri[k][0], tri[k][1]);
                        t[3 * k] = p.X + Emboss * n.X; t[3 * k + 1] = p.Y + Emboss * n.Y; t[3 * k + 2] = p.Z + Emboss * n.Z;
                    }
                    face.Facets.Add(t);
                }
                made.Add(face);
            }
            if (!add && made.Count == Faces.Count)
            {
                for (int i = 0; i < made.Count; i++) { Faces[i].Geometry = made[i].Geometry; Faces[i].Facets = made[i].Facets; }
                Def.Doc.Touch();
                return;
            }
            foreach (var f in Faces) if (f.Shell != null) Def.RemoveFace(f);
            Faces = made;
            foreach (var f in Faces)
            {
                f.CreatedByFeature = this;
                f.AppearanceOverride = AppearanceSet;
                if (!suppressed) DeriveMath.AddToShell(Def, f, Sketch.EntityShell);
            }
        }
        public override string ToString() { return "iFeature " + Name; }
    }

    // An iFeature file read (format in FeaturesFile.cs): its name, lines and emboss height, and its one input.
    public class HostiFeatureDefinition : Inventor.iFeatureDefinition
    {
        public string File, Stem;
        public double Emboss;
        public List<double[]> Lines = new List<double[]>();   // x0 y0 x1 y1 in sketch coordinates
        public HostiFeatureInputs Inputs = new HostiFeatureInputs();
        public Inventor.iFeatureInputs iFeatureInputs { get { return Inputs; } }
        public static HostiFeatureDefinition Read(string fullFileName) { return FeaturesFile.ReadIde(fullFileName); }
    }

    public class HostiFeatureInputs : Inventor.iFeatureInputs
    {
        public List<HostiFeatureInput> Items = new List<HostiFeatureInput>();
        public int Count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostiFeatureInput : Inventor.iFeatureInput, Inventor.iFeatureSketchPlaneInput
    {
        public string Name;
        public Inventor.ObjectTypeEnum Type { get; set; } = Inventor.ObjectTypeEnum.kiFeatureSketchPlaneInputObject;
        // a planar face or a work plane
        public object PlaneInput { get; set; }
        public override string ToString() { return "Eingabe " + Name; }
    }

    // ---------------------------------------------------------------- sketches

    public class HostPlanarSketches : Inventor.PlanarSketches
    {
        public HostPartComponentDefinition Def;
        public List<HostPlanarSketch> Items = new List<HostPlanarSketch>();
        public HostPlanarSketches() : this(null) { }   // Model.cs's fallback; MakeSketches always gives the part
        public HostPlanarSketches(HostPartComponentDefinition def) { Def = def; }
        public int Count { get { return Items.Count; } }

        // UseFaceEdges on a face: the face's boundary (the edges of its facets that only one facet has) becomes the
        // sketch's lines.
        public Inventor.PlanarSketch Add(object PlanarEntity, bool UseFaceEdges)
        {
            var s = new HostPlanarSketch(Def, PlanarEntity) { Owner = this };
            s.Name = ModelMath.NextName("Skizze", Items.Select(i => i.Name));
            if (UseFaceEdges && s.Face != null)
                foreach (var seg in SketchMath.Boundary(s.Face.Facets))
                {
                    var a = s.ToSketch(seg[0], seg[1], seg[2]); var b = s.ToSketch(seg[3], seg[4], seg[5]);
                    s.AddLine(a[0], a[1], b[0], b[1]);
                }
            Items.Add(s);
            Def.Doc.Touch();
            return s;
        }
    }

    // A sketch on a planar face or work plane. Its frame: origin, X axis in the plane, Y = N × X, N the plane's normal
    // (the face's outward normal). Default origin: on a face the centroid of its facets, on a work plane its root
    // point; default X axis: the model X axis, or for planes normal to it the model Y axis (ModelMath.Perpendicular).
    // OriginPoint moves the origin to the point projected onto the plane; AxisEntity (a sketch line, work axis, edge or
    // line) turns the axis named by AxisIsX into the entity's direction projected onto the plane, reversed when
    // NaturalAxisDirection is false. The lines keep their sketch coordinates, so they move with the frame.
    public class HostPlanarSketch : Inventor.PlanarSketch, Inventor.Sketch
    {
        public HostPartComponentDefinition Def;
        public HostPlanarSketches Owner;     // null for an iFeature's sketch
        public string Name = "Skizze";
        public object Entity;                // the planar face or work plane
        public HostFace Face;                // the native face, when on a face
        public HostUnitVector Normal;
        public HostPoint Origin;
        public HostUnitVector XAxis;
        public List<HostSketchLine> Lines = new List<HostSketchLine>();
        public bool Consumed;                // used by a feature (then not offered to picks)
        public bool Deleted;
        public event Action Moved;           // the frame changed
        HostUnitVector baseX;
        object axisEntity, originPoint;
        bool axisIsX = true, natural = true;

        public HostPlanarSketch(HostPartComponentDefinition def, object planarEntity)
        {
            Def = def;
            Entity = planarEntity;
            HostPlane plane;
            Face = planarEntity as HostFace;
            if (Face is HostFaceProxy fp) Face = fp.Native;
            if (planarEntity is HostFace f && f.Geometry is HostPlane p) plane = p;
            else if (planarEntity is HostWorkPlane w) plane = (HostPlane)w.Plane;
            else if (planarEntity is HostPlane hp) plane = hp;
            else throw new ArgumentException("Keine ebene Fläche oder Arbeitsebene: " + planarEntity);
            Normal = new HostUnitVector(plane.Normal.X, plane.Normal.Y, plane.Normal.Z);
            Origin = plane.RootPoint;
            if (planarEntity is HostFace face && face.Facets.Count > 0) Origin = Project(SketchMath.Centroid(face.Facets));
            var x = ModelMath.Perpendicular(Normal);
            baseX = XAxis = new HostUnitVector(x[0], x[1], x[2]);
        }
        // a sketch with a given frame (read from a file)
        public HostPlanarSketch(HostPartComponentDefinition def, object planarEntity, HostPoint origin, HostUnitVector x, HostUnitVector n)
        {
            Def = def; Entity = planarEntity;
            Face = planarEntity as HostFace;
            Normal = n; Origin = origin; baseX = XAxis = x;
        }

        public HostUnitVector YAxis { get { return Cross(Normal, XAxis); } }
        // where faces made from this sketch go: the shell of its face (null: body 1, shell 1)
        public HostFaceShell EntityShell { get { return Face == null ? null : Face.Shell; } }

        public object PlanarEntity { get { return Entity; } }
        public Inventor.Plane PlanarEntityGeometry { get { return new HostPlane(Origin, Normal.X, Normal.Y, Normal.Z); } }
        public Inventor.Point OriginPointGeometry { get { return Origin.Copy(); } }
        public Inventor.Matrix SketchToModelTransform
        {
            get
            {
                var m = new HostMatrix();
                var y = YAxis;
                double[][] cols = { new[] { XAxis.X, XAxis.Y, XAxis.Z }, new[] { y.X, y.Y, y.Z }, new[] { Normal.X, Normal.Y, Normal.Z }, new[] { Origin.X, Origin.Y, Origin.Z } };
                for (int j = 0; j < 4; j++) for (int i = 0; i < 3; i++) m.Cell[i, j] = cols[j][i];
                return m;
            }
        }
        public Inventor.SketchLines SketchLines { get { return new HostSketchLines(Lines); } }
        public Inventor.Profiles Profiles { get { return new HostProfiles(this); } }

        public object OriginPoint
        {
            get { return originPoint; }
            set
            {
                originPoint = value;
                var p = value is HostSketchPoint sp ? sp.Geometry3d : ModelMath.PointOf(value);
                Origin = Project(p);
                Changed();
            }
        }
        public object AxisEntity { get { return axisEntity; } set { axisEntity = value; Frame(); } }
        public bool AxisIsX { get { return axisIsX; } set { axisIsX = value; Frame(); } }
        public bool NaturalAxisDirection { get { return natural; } set { natural = value; Frame(); } }

        public void Delete()
        {
            Deleted = true;
            if (Owner != null) Owner.Items.Remove(this);
            Def.Doc.Touch();
        }

        public HostSketchLine AddLine(double x0, double y0, double x1, double y1)
        {
            var l = new HostSketchLine(this, x0, y0, x1, y1);
            Lines.Add(l);
            return l;
        }
        public HostPoint ToModel(double x, double y)
        {
            var v = YAxis;
            return new HostPoint(Origin.X + x * XAxis.X + y * v.X, Origin.Y + x * XAxis.Y + y * v.Y, Origin.Z + x * XAxis.Z + y * v.Z);
        }
        public double[] ToSketch(double x, double y, double z)
        {
            double dx = x - Origin.X, dy = y - Origin.Y, dz = z - Origin.Z;
            var v = YAxis;
            return new[] { dx * XAxis.X + dy * XAxis.Y + dz * XAxis.Z, dx * v.X + dy * v.Y + dz * v.Z };
        }
        HostPoint Project(Inventor.Point p)
        {
            var plane = new HostPlane(Origin, Normal.X, Normal.Y, Normal.Z);
            double d = plane.SignedDistance(p);
            return new HostPoint(p.X - d * Normal.X, p.Y - d * Normal.Y, p.Z - d * Normal.Z);
        }

        void Frame()
        {
            Inventor.UnitVector dir = baseX;
            if (axisEntity != null)
            {
                var e = axisEntity;
                if (e is HostSketchLine sl) e = sl.Geometry3d;
                else if (e is Inventor.WorkAxis wa) e = wa.Line;
                else if (e is Inventor.Edge ed) e = ed.Geometry;
                dir = e is Inventor.LineSegment ls ? ls.Direction : e is Inventor.Line ln ? ln.Direction
                    : throw new ArgumentException("Keine gerade Achse: " + axisEntity);
            }
            double k = dir.X * Normal.X + dir.Y * Normal.Y + dir.Z * Normal.Z;
            var d = new HostUnitVector(dir.X - k * Normal.X, dir.Y - k * Normal.Y, dir.Z - k * Normal.Z);
            if (d.X == 0 && d.Y == 0 && d.Z == 0) throw new ArgumentException("Die Achse steht senkrecht auf der Skizze");
            if (!natural) d = new HostUnitVector(-d.X, -d.Y, -d.Z);
            XAxis = axisIsX ? d : Cross(d, Normal);
            Changed();
        }
        void Changed()
        {
            Def.Doc.Touch();
            if (Moved != null) Moved();
        }
        static HostUnitVector Cross(Inventor.UnitVector a, Inventor.UnitVector b)
        {
            return new HostUnitVector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        // the distinct end points of its lines
        public List<HostSketchPoint> Points()
        {
            var seen = new Dictionary<string, HostSketchPoint>();
            foreach (var l in Lines)
                foreach (var p in new[] { l.StartSketchPoint, l.EndSketchPoint })
                {
                    var hp = (HostSketchPoint)p;
                    string key = SketchMath.Key(hp.X, hp.Y);
                    if (!seen.ContainsKey(key)) seen[key] = hp;
                }
            return seen.Values.ToList();
        }
        public override string ToString() { return Name; }
    }

    public class HostSketchesEnumerator : Inventor.SketchesEnumerator
    {
        public List<Inventor.Sketch> Items;
        public HostSketchesEnumerator(IEnumerable<Inventor.Sketch> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.Sketch this[int Index] { get { return Items[Index - 1]; } }
    }

    public class HostSketchLines : Inventor.SketchLines
    {
        public List<HostSketchLine> Items;
        public HostSketchLines(IEnumerable<HostSketchLine> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.SketchLine this[int Index] { get { return Items[Index - 1]; } }
    }

    // A line in sketch coordinates; its model geometry follows the sketch's frame.
    public class HostSketchLine : Inventor.SketchLine
    {
        public HostPlanarSketch Sketch;
        public double X0, Y0, X1, Y1;
        public HostSketchLine(HostPlanarSketch sketch, double x0, double y0, double x1, double y1) { Sketch = sketch; X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; }
        public double[] Coordinates { get { return new[] { X0, Y0, X1, Y1 }; } }
        public Inventor.LineSegment Geometry3d { get { return new HostLineSegment(Sketch.ToModel(X0, Y0), Sketch.ToModel(X1, Y1)); } }
        public Inventor.SketchPoint StartSketchPoint { get { return new HostSketchPoint(Sketch, X0, Y0); } }
        public Inventor.SketchPoint EndSketchPoint { get { return new HostSketchPoint(Sketch, X1, Y1); } }
        public override string ToString() { return "Skizzenlinie " + (Sketch.Lines.IndexOf(this) + 1) + " – " + Sketch.Name; }
    }

    public class HostSketchPoint : Inventor.SketchPoint
    {
        public HostPlanarSketch Sketch;
        public double X, Y;
        public HostSketchPoint(HostPlanarSketch sketch, double x, double y) { Sketch = sketch; X = x; Y = y; }
        public Inventor.Point2d Geometry { get { return new HostPoint2d(X, Y); } }
        public Inventor.Point Geometry3d { get { return Sketch.ToModel(X, Y); } }
        public override string ToString() { return "Skizzenpunkt " + Geometry3d + " – " + Sketch.Name; }
    }

    public class HostSketchPoint3D : Inventor.SketchPoint3D
    {
        public Inventor.Point Geometry { get; set; }
    }

    public class HostProfiles : Inventor.Profiles
    {
        public HostPlanarSketch Sketch;
        public HostProfiles(HostPlanarSketch sketch) { Sketch = sketch; }
        // One path for every closed loop of the sketch's lines (or of the given sketch lines); a loop inside an odd
        // number of others is a hole: its path does not add material until set so.
        public Inventor.Profile AddForSolid(bool Combine = true, object Curves = null, object Reserved = null)
        {
            var lines = Curves == null || Curves is System.Reflection.Missing ? Sketch.Lines
                : HostMeasureTools.Enumerate(Curves).Cast<HostSketchLine>().ToList();
            var paths = SketchMath.Paths(lines.Select(l => l.Coordinates));
            if (paths.Count == 0) throw new ArgumentException("Die Skizze hat kein geschlossenes Profil: " + Sketch.Name);
            return new HostProfile { Sketch = Sketch, Paths = paths };
        }
    }

    public class HostProfile : Inventor.Profile
    {
        public HostPlanarSketch Sketch;
        public List<HostProfilePath> Paths = new List<HostProfilePath>();
        public int Count { get { return Paths.Count; } }
        public Inventor.ProfilePath this[int Index] { get { return Paths[Index - 1]; } }

        // model-space triangles of the region the profile closes (rule at the top of this file)
        public List<double[]> RegionFacets()
        {
            var tris = new List<double[]>();
            bool onFace = Sketch.Face != null && Sketch.Face.Facets.Count > 0;
            if (onFace && Paths.Where(p => p.Depth == 0).All(p => p.AddsMaterial)) tris.AddRange(Sketch.Face.Facets.Select(t => (double[])t.Clone()));
            foreach (var p in Paths.Where(p => p.AddsMaterial && p.Depth == (onFace ? 1 : 0)))
                foreach (var tri in SketchMath.Triangulate(p.Points))
                    tris.Add(tri.SelectMany(q => { var m = Sketch.ToModel(q[0], q[1]); return new[] { m.X, m.Y, m.Z }; }).ToArray());
            return tris;
        }
    }

    public class HostProfilePath : Inventor.ProfilePath
    {
        public List<double[]> Points = new List<double[]>();   // the loop in sketch coordinates
        public int Depth;                                       // number of loops around it
        public bool AddsMaterial { get; set; }
    }

    // ---------------------------------------------------------------- derived components

    public class HostReferenceComponents : Inventor.ReferenceComponents
    {
        public HostPartComponentDefinition Def;
        public HostDerivedAssemblyComponents AssemblyComponents;
        public HostDerivedPartComponents PartComponents;
        public HostReferenceComponents() : this(null) { }   // Model.cs's fallback; MakeReferenceComponents gives the part
        public HostReferenceComponents(HostPartComponentDefinition def)
        {
            Def = def;
            AssemblyComponents = new HostDerivedAssemblyComponents(def);
            PartComponents = new HostDerivedPartComponents(def);
        }
        public Inventor.DerivedAssemblyComponents DerivedAssemblyComponents { get { return AssemblyComponents; } }
        public Inventor.DerivedPartComponents DerivedPartComponents { get { return PartComponents; } }
    }

    public class HostDerivedAssemblyComponents : Inventor.DerivedAssemblyComponents
    {
        public HostPartComponentDefinition Def;
        public List<HostDerivedAssemblyComponent> Items = new List<HostDerivedAssemblyComponent>();
        public HostDerivedAssemblyComponents(HostPartComponentDefinition def) { Def = def; }
        public int Count { get { return Items.Count; } }

        public Inventor.DerivedAssemblyDefinition CreateDefinition(string FullDocumentName)
        {
            var a = DeriveMath.Documents(Def).Load(FullDocumentName) as HostAssemblyDocument;
            if (a == null) throw new ArgumentException("Keine Baugruppe: " + FullDocumentName);
            return new HostDerivedAssemblyDefinition(a);
        }

        // Copies the faces of every shown leaf occurrence (visible, not suppressed, as the assembly in memory has them)
        // below a top-level occurrence that is not excluded, moved into assembly space (DeriveMath.Copy). Like the
        // host, it fails when no part is left to derive.
        public Inventor.DerivedAssemblyComponent Add(Inventor.DerivedAssemblyDefinition Definition)
        {
            var d = (HostDerivedAssemblyDefinition)Definition;
            var included = new HashSet<HostComponentOccurrence>(d.Occ.Items.Where(o => o.InclusionOption != Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll).Select(o => o.Occurrence));
            var leaves = d.Source.Def.Leaves(true).Where(l => included.Contains(l.Root) && l.ReferencedDoc is HostPartDocument).ToList();
            if (leaves.Count == 0) throw new InvalidOperationException("Keine Bauteile zum Ableiten");
            var faces = DeriveMath.Copy(Def, leaves.Select(l => Tuple.Create((HostPartDocument)l.ReferencedDoc, l.Global())), d.UseColorOverridesFromSource);
            var c = new HostDerivedAssemblyComponent { Owner = Def, Definition = d, SourcePath = d.Source.FilePath, Faces = faces };
            Items.Add(c);
            Def.Doc.Touch();
            return c;
        }
    }

    public class HostDerivedAssemblyComponent : Inventor.DerivedAssemblyComponent
    {
        public HostPartComponentDefinition Owner;
        public HostDerivedAssemblyDefinition Definition;   // null when read from a file
        public string SourcePath;                           // file system path of the assembly
        public List<HostFace> Faces = new List<HostFace>(); // the faces copied
        public bool LinkSuppressed, LinkBroken;
        public bool SuppressLinkToFile { get { return LinkSuppressed; } set { LinkSuppressed = value; Owner.Doc.Touch(); } }
        // the copied faces are ordinary faces of the part already; the component just forgets its source
        public void BreakLinkToFile() { LinkBroken = true; Owner.Doc.Touch(); }
        public override string ToString() { return "Abgeleitete Baugruppe " + Path.GetFileName(SourcePath ?? ""); }
    }

    // The settings keep the values set; only the occurrences' inclusion and UseColorOverridesFromSource act on the copy.
    public class HostDerivedAssemblyDefinition : Inventor.DerivedAssemblyDefinition
    {
        public HostAssemblyDocument Source;
        public HostDerivedAssemblyOccurrences Occ;
        public HostDerivedAssemblyDefinition(HostAssemblyDocument source)
        {
            Source = source;
            Occ = new HostDerivedAssemblyOccurrences { Items = source.Def.Occ.Items.Select(o => new HostDerivedAssemblyOccurrence { Occurrence = o }).ToList() };
        }
        public Inventor.DerivedComponentStyleEnum DeriveStyle { get; set; } = Inventor.DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
        public bool ReducedMemoryMode { get; set; }
        public bool UseColorOverridesFromSource { get; set; } = true;
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelSketches { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll;
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelWorkFeatures { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll;
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLeveliMateDefinitions { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll;
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelParameters { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll;
        public bool IndependentSolidsOnFailedBoolean { get; set; }
        public bool RemoveInternalVoids { get; set; }
        public Inventor.DerivedAssemblyOccurrences Occurrences { get { return Occ; } }
        public Inventor.DerivedHolePatchEnum HolePatchType = Inventor.DerivedHolePatchEnum.kDerivedPatchNone;
        public double HolePatchMinimum, HolePatchMaximum;
        public Inventor.DerivedGeometryRemovalEnum? RemoveByVisibility;
        public int VisibilityPercentage;
        public object IgnoreSurfaceFeatures;
        public void SetHolePatchingOptions(Inventor.DerivedHolePatchEnum HolePatchType, double MinimumPerimeter, double MaximumPerimeter, object Reserved = null)
        {
            this.HolePatchType = HolePatchType; HolePatchMinimum = MinimumPerimeter; HolePatchMaximum = MaximumPerimeter;
        }
        public void SetRemoveByVisibilityOptions(Inventor.DerivedGeometryRemovalEnum GeometryToRemove, int VisibilityPercentage, object IgnoreSurfaceFeatures = null)
        {
            RemoveByVisibility = GeometryToRemove; this.VisibilityPercentage = VisibilityPercentage; this.IgnoreSurfaceFeatures = IgnoreSurfaceFeatures;
        }
    }

    // the assembly's top-level occurrences, by 1-based number or occurrence name
    public class HostDerivedAssemblyOccurrences : Inventor.DerivedAssemblyOccurrences
    {
        public List<HostDerivedAssemblyOccurrence> Items = new List<HostDerivedAssemblyOccurrence>();
        public int Count { get { return Items.Count; } }
        public Inventor.DerivedAssemblyOccurrence this[object Index] { get { return HostPaths.Pick(Items, Index, o => o.Occurrence.Name); } }
    }

    public class HostDerivedAssemblyOccurrence : Inventor.DerivedAssemblyOccurrence
    {
        public HostComponentOccurrence Occurrence;
        public Inventor.DerivedComponentOptionEnum InclusionOption { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedIncludeAll;
        public override string ToString() { return "Abgeleitet: " + Occurrence.Name; }
    }

    public class HostDerivedPartComponents : Inventor.DerivedPartComponents
    {
        public HostPartComponentDefinition Def;
        public List<HostDerivedPartComponent> Items = new List<HostDerivedPartComponent>();
        public HostDerivedPartComponents(HostPartComponentDefinition def) { Def = def; }
        public int Count { get { return Items.Count; } }

        public Inventor.DerivedPartTransformDef CreateTransformDef(string FullFileName)
        {
            var p = DeriveMath.Documents(Def).Load(FullFileName) as HostPartDocument;
            if (p == null) throw new ArgumentException("Kein Bauteil: " + FullFileName);
            return new HostDerivedPartTransformDef { Source = p };
        }

        // Copies the source part's solid faces moved by the transformation (DeriveMath.Copy), when solids are included.
        public Inventor.DerivedPartComponent Add(Inventor.DerivedPartDefinition Definition)
        {
            var d = (HostDerivedPartTransformDef)Definition;
            var faces = d.IncludeAllSolids == Inventor.DerivedComponentOptionEnum.kDerivedIncludeAll
                ? DeriveMath.Copy(Def, new[] { Tuple.Create(d.Source, d.Matrix) }, d.UseColorOverridesFromSource) : new List<HostFace>();
            var c = new HostDerivedPartComponent { Owner = Def, Definition = d, SourcePath = d.Source.FilePath, Faces = faces };
            Items.Add(c);
            Def.Doc.Touch();
            return c;
        }
    }

    public class HostDerivedPartComponent : Inventor.DerivedPartComponent
    {
        public HostPartComponentDefinition Owner;
        public HostDerivedPartTransformDef Definition;     // null when read from a file
        public string SourcePath;
        public List<HostFace> Faces = new List<HostFace>();
        public bool LinkSuppressed;
        public bool SuppressLinkToFile { get { return LinkSuppressed; } set { LinkSuppressed = value; Owner.Doc.Touch(); } }
        public override string ToString() { return "Abgeleitetes Bauteil " + Path.GetFileName(SourcePath ?? ""); }
    }

    public class HostDerivedPartTransformDef : Inventor.DerivedPartTransformDef, Inventor.DerivedPartDefinition
    {
        public HostPartDocument Source;
        public HostMatrix Matrix = new HostMatrix();
        public Inventor.DerivedComponentStyleEnum DeriveStyle { get; set; } = Inventor.DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
        public bool ReducedMemoryMode { get; set; }
        public bool UseColorOverridesFromSource { get; set; } = true;
        public Inventor.DerivedComponentOptionEnum IncludeAllSolids { get; set; } = Inventor.DerivedComponentOptionEnum.kDerivedIncludeAll;
        public bool IncludeOther = true;   // sketches, work features, parameters: cleared by ExcludeAll, never copied here
        // mirroring is not done by the stand-in (the add-in never asks for it)
        public void SetTransformation(Inventor.Matrix Transform, bool Mirror)
        {
            if (Mirror) throw new NotSupportedException("Spiegeln beim Ableiten unterstützt der Host-Platzhalter nicht");
            Matrix = ((HostMatrix)Transform).Copy();
        }
        public void ExcludeAll() { IncludeAllSolids = Inventor.DerivedComponentOptionEnum.kDerivedExcludeAll; IncludeOther = false; }
    }

    // ---------------------------------------------------------------- geometry of features and derives

    public static class DeriveMath
    {
        public static HostDocuments Documents(HostPartComponentDefinition def)
        {
            return def.Doc.Owner ?? HostApplication.Current.Documents;
        }

        // A derive: the faces of the sources' solid bodies (with facets and geometry, and their appearance when
        // colours come from the source) and their edges, moved by each source's matrix, all into body 1 of the part;
        // no boolean. Shells: a copied shell whose box lies strictly inside the box of another copied shell stays a
        // shell of its own (an inner shell, as a cavity or an enclosed part would leave one); all other copied shells
        // are joined into shell 1, the outer shell.
        public static List<HostFace> Copy(HostPartComponentDefinition def, IEnumerable<Tuple<HostPartDocument, HostMatrix>> sources, bool colours)
        {
            var groups = new List<List<HostFace>>();
            var edges = new List<HostEdge>();
            foreach (var s in sources)
                foreach (var body in s.Item1.Def.Bodies)
                {
                    foreach (var shell in body.Shells)
                        groups.Add(shell.FaceList.Select(f =>
                        {
                            var c = f.CopyTransformed(s.Item2);
                            c.AppearanceOverride = colours ? def.Doc.AssetList.Import((HostAsset)f.Appearance) : null;
                            return c;
                        }).ToList());
                    edges.AddRange(body.EdgeList.Select(e => e.CopyTransformed(s.Item2)));
                }
            var all = new List<HostFace>();
            if (groups.Count == 0) return all;
            var target = def.Body(1);
            target.Shell(1);
            var boxes = groups.Select(Box).ToList();
            for (int i = 0; i < groups.Count; i++)
            {
                bool inner = Enumerable.Range(0, groups.Count).Any(j => j != i && boxes[i] != null && boxes[j] != null && ModelMath.StrictlyInside(boxes[i], boxes[j]));
                int shell = inner ? target.Shells.Count + 1 : 1;
                foreach (var f in groups[i]) target.AddFace(f, shell);
                all.AddRange(groups[i]);
            }
            foreach (var e in edges) target.AddEdge(e);
            return all;
        }
        static double[] Box(List<HostFace> faces)
        {
            var box = ModelMath.EmptyBox();
            foreach (var f in faces) foreach (var t in f.Facets) for (int i = 0; i < 9; i += 3) ModelMath.Grow(box, null, t[i], t[i + 1], t[i + 2]);
            return box[0] > box[3] ? null : box;
        }

        // into that shell (if it is still in the part), else into body 1, shell 1
        public static void AddToShell(HostPartComponentDefinition def, HostFace f, HostFaceShell shell)
        {
            if (shell != null && shell.Body.Shells.Contains(shell) && shell.Body.Def == def) shell.Body.AddFace(f, shell.Body.Shells.IndexOf(shell) + 1);
            else def.Body(1).AddFace(f, 1);
        }

        // A copy of the face offset by d along its outward normal: a plane moves, a cylinder or cone changes its radius
        // (outward is away from the axis when the facets face away from it), other faces move each facet along its own
        // normal.
        public static HostFace Offset(HostFace f, double d)
        {
            var copy = new HostFace(f.Kind, null) { AppearanceOverride = f.AppearanceOverride };
            double sign = 1;
            if (f.Geometry is HostCylinder || f.Geometry is HostCone)
            {
                var t0 = f.Facets.FirstOrDefault();
                if (t0 != null)
                {
                    var fn = ModelMath.TriangleNormal(t0);
                    var r = Radial(f.Geometry, (t0[0] + t0[3] + t0[6]) / 3, (t0[1] + t0[4] + t0[7]) / 3, (t0[2] + t0[5] + t0[8]) / 3);
                    if (r[0] * fn[0] + r[1] * fn[1] + r[2] * fn[2] < 0) sign = -1;
                }
            }
            switch (f.Geometry)
            {
                case HostPlane p:
                    copy.Geometry = new HostPlane(new HostPoint(p.RootPoint.X + d * p.Normal.X, p.RootPoint.Y + d * p.Normal.Y, p.RootPoint.Z + d * p.Normal.Z), p.Normal.X, p.Normal.Y, p.Normal.Z);
                    break;
                case HostCylinder c:
                    copy.Geometry = new HostCylinder(c.BasePoint, c.AxisVector.X, c.AxisVector.Y, c.AxisVector.Z, c.Radius + sign * d);
                    break;
                case HostCone k:
                    copy.Geometry = new HostCone(k.BasePoint, k.AxisVector.X, k.AxisVector.Y, k.AxisVector.Z, k.Radius + sign * d / Math.Cos(k.HalfAngle), k.HalfAngle);
                    break;
            }
            foreach (var t in f.Facets)
            {
                var fn = ModelMath.TriangleNormal(t);
                var r = new double[9];
                for (int i = 0; i < 9; i += 3)
                {
                    double[] n = f.Geometry is HostPlane p ? new[] { p.Normal.X, p.Normal.Y, p.Normal.Z } : f.Geometry is HostCylinder ? Scale(Radial(f.Geometry, t[i], t[i + 1], t[i + 2]), sign) : fn;
                    r[i] = t[i] + d * n[0]; r[i + 1] = t[i + 1] + d * n[1]; r[i + 2] = t[i + 2] + d * n[2];
                }
                copy.Facets.Add(r);
            }
            return copy;
        }
        // unit vector from the axis of a cylinder or cone to the point, perpendicular to the axis
        static double[] Radial(object g, double x, double y, double z)
        {
            Inventor.Point b; Inventor.UnitVector a;
            if (g is HostCylinder c) { b = c.BasePoint; a = c.AxisVector; } else { var k = (HostCone)g; b = k.BasePoint; a = k.AxisVector; }
            double dx = x - b.X, dy = y - b.Y, dz = z - b.Z, s = dx * a.X + dy * a.Y + dz * a.Z;
            var r = new HostUnitVector(dx - s * a.X, dy - s * a.Y, dz - s * a.Z);
            return new[] { r.X, r.Y, r.Z };
        }
        static double[] Scale(double[] v, double s) { return new[] { v[0] * s, v[1] * s, v[2] * s }; }

        // after faces were deleted: edges none of whose end points is a facet corner of a remaining face go, and so do
        // vertices no edge uses any more
        public static void PruneEdges(HostSurfaceBody body)
        {
            var corners = new HashSet<string>();
            foreach (var f in body.AllFaces) foreach (var t in f.Facets) for (int i = 0; i < 9; i += 3) corners.Add(SketchMath.Key(t[i], t[i + 1], t[i + 2]));
            Func<Inventor.Vertex, bool> kept = v => corners.Contains(SketchMath.Key(v.Point.X, v.Point.Y, v.Point.Z));
            body.EdgeList.RemoveAll(e => !kept(e.StartVertex) && !kept(e.StopVertex));
            var used = new HashSet<Inventor.Vertex>(body.EdgeList.SelectMany(e => new[] { e.StartVertex, e.StopVertex }));
            body.VertexList.RemoveAll(v => !used.Contains(v));
        }
    }

    // plane geometry in sketch coordinates: loops of lines, nesting, triangulation; face boundaries from facets
    public static class SketchMath
    {
        public static string Key(params double[] v)
        {
            return string.Join(" ", v.Select(x => (Math.Round(x, 6) + 0.0).ToString("R", CultureInfo.InvariantCulture)));
        }

        // the edges of the facets that only one facet has, as x0 y0 z0 x1 y1 z1
        public static List<double[]> Boundary(IEnumerable<double[]> facets)
        {
            var count = new Dictionary<string, int>();
            var segs = new List<Tuple<string, double[]>>();
            foreach (var t in facets)
                for (int k = 0; k < 3; k++)
                {
                    int a = 3 * k, b = 3 * ((k + 1) % 3);
                    string ka = Key(t[a], t[a + 1], t[a + 2]), kb = Key(t[b], t[b + 1], t[b + 2]);
                    if (ka == kb) continue;
                    string key = string.CompareOrdinal(ka, kb) < 0 ? ka + "|" + kb : kb + "|" + ka;
                    count[key] = count.TryGetValue(key, out int n) ? n + 1 : 1;
                    segs.Add(Tuple.Create(key, new[] { t[a], t[a + 1], t[a + 2], t[b], t[b + 1], t[b + 2] }));
                }
            return segs.Where(s => count[s.Item1] == 1).Select(s => s.Item2).ToList();
        }

        // area centroid of the facets
        public static HostPoint Centroid(IEnumerable<double[]> facets)
        {
            double a = 0, x = 0, y = 0, z = 0;
            foreach (var t in facets)
            {
                double ux = t[3] - t[0], uy = t[4] - t[1], uz = t[5] - t[2], vx = t[6] - t[0], vy = t[7] - t[1], vz = t[8] - t[2];
                double cx = uy * vz - uz * vy, cy = uz * vx - ux * vz, cz = ux * vy - uy * vx;
                double w = Math.Sqrt(cx * cx + cy * cy + cz * cz) / 2;
                a += w;
                x += w * (t[0] + t[3] + t[6]) / 3; y += w * (t[1] + t[4] + t[7]) / 3; z += w * (t[2] + t[5] + t[8]) / 3;
            }
            return a == 0 ? new HostPoint(0, 0, 0) : new HostPoint(x / a, y / a, z / a);
        }

        // the closed loops the lines (x0 y0 x1 y1) form, each with its nesting depth; AddsMaterial for even depths
        public static List<HostProfilePath> Paths(IEnumerable<double[]> lines)
        {
            var segs = lines.ToList();
            var used = new bool[segs.Count];
            var at = new Dictionary<string, List<int>>();
            Action<string, int> note = (k, i) => { if (!at.TryGetValue(k, out var l)) at[k] = l = new List<int>(); l.Add(i); };
            for (int i = 0; i < segs.Count; i++) { note(Key(segs[i][0], segs[i][1]), i); note(Key(segs[i][2], segs[i][3]), i); }
            var loops = new List<List<double[]>>();
            for (int i = 0; i < segs.Count; i++)
            {
                if (used[i]) continue;
                used[i] = true;
                string start = Key(segs[i][0], segs[i][1]);
                var pts = new List<double[]> { new[] { segs[i][0], segs[i][1] } };
                double[] cur = { segs[i][2], segs[i][3] };
                bool closed = false;
                while (true)
                {
                    string k = Key(cur[0], cur[1]);
                    if (k == start) { closed = true; break; }
                    pts.Add(cur);
                    if (at[k].All(j => used[j])) break;   // an open chain: no loop
                    int next = at[k].First(j => !used[j]);
                    used[next] = true;
                    var s = segs[next];
                    cur = Key(s[0], s[1]) == k ? new[] { s[2], s[3] } : new[] { s[0], s[1] };
                }
                if (closed && pts.Count >= 3) loops.Add(pts);
            }
            return loops.Select((l, i) =>
            {
                int depth = loops.Where((o, j) => j != i && Inside(l[0], o)).Count();
                return new HostProfilePath { Points = l, Depth = depth, AddsMaterial = depth % 2 == 0 };
            }).ToList();
        }

        public static double Area(List<double[]> poly)
        {
            double a = 0;
            for (int i = 0; i < poly.Count; i++) { var p = poly[i]; var q = poly[(i + 1) % poly.Count]; a += p[0] * q[1] - q[0] * p[1]; }
            return a / 2;
        }
        public static bool Inside(double[] p, List<double[]> poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                var a = poly[i]; var b = poly[j];
                if ((a[1] > p[1]) != (b[1] > p[1]) && p[0] < (b[0] - a[0]) * (p[1] - a[1]) / (b[1] - a[1]) + a[0]) inside = !inside;
            }
            return inside;
        }

        // ear clipping of a simple polygon; triangles counter-clockwise
        public static List<double[][]> Triangulate(List<double[]> polygon)
        {
            var pts = new List<double[]>(polygon);
            if (Area(pts) < 0) pts.Reverse();
            var tris = new List<double[][]>();
            while (pts.Count > 3)
            {
                int ear = -1;
                for (int i = 0; i < pts.Count && ear < 0; i++)
                {
                    var a = pts[(i + pts.Count - 1) % pts.Count]; var b = pts[i]; var c = pts[(i + 1) % pts.Count];
                    if (Cross(a, b, c) <= 1e-12) continue;
                    bool empty = true;
                    foreach (var p in pts)
                        if (p != a && p != b && p != c && Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0) { empty = false; break; }
                    if (empty) ear = i;
                }
                if (ear < 0)
                {
                    // no ear: drop a straight (collinear) corner, or give up on a polygon that is not simple
                    int flat = Enumerable.Range(0, pts.Count).FirstOrDefault(i => Math.Abs(Cross(pts[(i + pts.Count - 1) % pts.Count], pts[i], pts[(i + 1) % pts.Count])) <= 1e-12);
                    if (Math.Abs(Cross(pts[(flat + pts.Count - 1) % pts.Count], pts[flat], pts[(flat + 1) % pts.Count])) > 1e-12) break;
                    pts.RemoveAt(flat);
                    continue;
                }
                tris.Add(new[] { pts[(ear + pts.Count - 1) % pts.Count], pts[ear], pts[(ear + 1) % pts.Count] });
                pts.RemoveAt(ear);
            }
            if (pts.Count == 3 && Cross(pts[0], pts[1], pts[2]) > 1e-12) tris.Add(pts.ToArray());
            return tris;
        }
        static double Cross(double[] a, double[] b, double[] c) { return (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]); }
    }
}
