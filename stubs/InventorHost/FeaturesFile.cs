// Part of the plain stand-in for the CAD host: the features part's file records, the iFeature file (.ide) reader,
// the host command PartiFeatureInsertCmd and the sketch points offered to picks.
//
// Records in the part files (.ipt, format in ModelFile.cs), written after the others; face numbers as there:
//   feature <kind> <name> <distance> <count> <heal> faces <n> <face#...>
//        kind extrude|thicken|deleteface|combine; distance signed (cm); count: faces made or deleted; the faces the
//        feature made that are still in the part
//   ifeature <name> <suppressed> <appearance name|""> <emboss> <plane> <ox oy oz> <xx xy xz> <nx ny nz>
//            faces <n> <face#...> lines <m> <x0 y0 x1 y1 ...>
//        plane: face:<n>, workplane:<name> or -; then the sketch's origin, X axis and normal; its faces (none while
//        suppressed: they are made again from the lines); the sketch lines in sketch coordinates
//   derived assembly|part <source file, relative to the part's folder> <link suppressed> <link broken>
//        a derived component; its copied faces are ordinary faces of the part
//
// iFeature file (.ide), the stand-in's own plain format, read with the same tokens (# starts a comment line):
//   input <name>                 the sketch-plane input (at most one is used)
//   emboss <height>              how far the iFeature's faces lie above the plane, along its normal (cm)
//   line <x0> <y0> <x1> <y1>     a sketch line in sketch coordinates (cm, around the sketch origin)
// The iFeature is named after the file: Logo.ide gives Logo:1, Logo:2, ...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace InventorHost
{
    public static partial class ModelFile
    {
        static partial void Extend(Dictionary<string, RecordReader> readers, List<RecordWriter> writers)
        {
            readers["feature"] = FeaturesFile.ReadFeature;
            readers["ifeature"] = FeaturesFile.ReadiFeature;
            readers["derived"] = FeaturesFile.ReadDerived;
            writers.Add(FeaturesFile.Write);
        }
    }

    public static class FeaturesFile
    {
        static double Num(string s) { return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

        // ---------------------------------------------------------------- .ide

        public static HostiFeatureDefinition ReadIde(string fullFileName)
        {
            string fs = HostPaths.ToFs(fullFileName);
            if (!File.Exists(fs)) throw new FileNotFoundException("iFeature-Datei nicht gefunden: " + fullFileName, fs);
            var def = new HostiFeatureDefinition { File = fs, Stem = Path.GetFileNameWithoutExtension(fs) };
            foreach (var t in File.ReadAllLines(fs).Select(ModelFile.Tokenize).Where(t => t.Length > 0))
                switch (t[0])
                {
                    case "input": def.Inputs.Items.Add(new HostiFeatureInput { Name = t.Length > 1 ? t[1] : "Skizzenebene" }); break;
                    case "emboss": def.Emboss = Num(t[1]); break;
                    case "line": def.Lines.Add(new[] { Num(t[1]), Num(t[2]), Num(t[3]), Num(t[4]) }); break;
                    default: throw new FormatException(fs + ": unbekannter Datensatz " + t[0]);
                }
            return def;
        }

        // ---------------------------------------------------------------- reading

        public static void ReadFeature(ModelFile.LoadContext c, string[] t)
        {
            var f = new HostPartFeature { Kind = t[1], Name = t[2], Distance = c.Num(t[3]), Count = c.Int(t[4]), Heal = c.Bool(t[5]) };
            c.Part.Def.FeatureList.All.Add(f);
            var numbers = Numbers(c, t, 6, "faces");
            c.Deferred.Add(() => { foreach (var n in numbers) { var face = c.Face(n); face.CreatedByFeature = f; f.Faces.Add(face); } });
        }

        public static void ReadiFeature(ModelFile.LoadContext c, string[] t)
        {
            var def = c.Part.Def;
            bool suppressed = c.Bool(t[2]);
            string appearance = t[3], plane = t[5];
            var sketch = new HostPlanarSketch(def, null, c.Point(t, 6), Unit(c, t, 9), Unit(c, t, 12));
            var f = new HostiFeature(def.FeatureList.iFeatureList, t[1], sketch, c.Num(t[4]));
            f.SuppressedNoTouch = suppressed;
            def.FeatureList.iFeatureList.Items.Add(f);
            var faces = Numbers(c, t, 15, "faces");
            int li = Array.IndexOf(t, "lines", 15);
            int m = c.Int(t[li + 1]);
            for (int k = 0; k < m; k++) sketch.AddLine(c.Num(t[li + 2 + 4 * k]), c.Num(t[li + 3 + 4 * k]), c.Num(t[li + 4 + 4 * k]), c.Num(t[li + 5 + 4 * k]));
            c.Deferred.Add(() =>
            {
                if (plane.StartsWith("face:")) sketch.Entity = sketch.Face = c.Face(plane.Substring(5));
                else if (plane.StartsWith("workplane:")) sketch.Entity = def.Planes.Items.First(w => w.Name == plane.Substring(10));
                if (appearance != "") f.AppearanceSet = (HostAsset)def.Doc.AssetList[appearance];
                if (suppressed) f.Build(true);
                else foreach (var n in faces) { var face = c.Face(n); face.CreatedByFeature = f; f.Faces.Add(face); }
            });
        }

        public static void ReadDerived(ModelFile.LoadContext c, string[] t)
        {
            var refs = c.Part.Def.ReferenceList;
            string source = t[2] == "" ? null : Path.GetFullPath(Path.Combine(c.Folder, t[2]));
            if (t[1] == "assembly")
                refs.AssemblyComponents.Items.Add(new HostDerivedAssemblyComponent { Owner = c.Part.Def, SourcePath = source, LinkSuppressed = c.Bool(t[3]), LinkBroken = c.Bool(t[4]) });
            else
                refs.PartComponents.Items.Add(new HostDerivedPartComponent { Owner = c.Part.Def, SourcePath = source, LinkSuppressed = c.Bool(t[3]) });
        }

        // "<word> <n> <n numbers>" from position i
        static List<string> Numbers(ModelFile.LoadContext c, string[] t, int i, string word)
        {
            if (i >= t.Length || t[i] != word) return new List<string>();
            return t.Skip(i + 2).Take(c.Int(t[i + 1])).ToList();
        }
        static HostUnitVector Unit(ModelFile.LoadContext c, string[] t, int i) { return new HostUnitVector(c.Num(t[i]), c.Num(t[i + 1]), c.Num(t[i + 2])); }

        // ---------------------------------------------------------------- writing

        public static void Write(ModelFile.SaveContext c)
        {
            if (c.Part == null) return;
            var def = c.Part.Def;
            var number = new Dictionary<HostFace, int>();
            foreach (var f in def.AllFaces()) number[f] = number.Count + 1;
            Func<IEnumerable<HostFace>, object[]> faces = list =>
            {
                var ns = list.Where(number.ContainsKey).Select(f => (object)number[f]).ToList();
                return new object[] { "faces", ns.Count }.Concat(ns).ToArray();
            };
            var features = def.FeatureList;
            foreach (var f in features.All)
                c.Record("feature", f.Kind, f.Name, f.Distance, f.Count, f.Heal, f.Kind == "deleteface" ? faces(new HostFace[0]) : faces(f.Faces));
            foreach (var f in features.iFeatureList.Items)
            {
                var s = f.Sketch;
                string plane = s.Face != null && number.ContainsKey(s.Face) ? "face:" + number[s.Face]
                    : s.Entity is HostWorkPlane w ? "workplane:" + w.Name : "-";
                var asset = f.AppearanceSet == null ? null : def.Doc.AssetList.Import(f.AppearanceSet);
                c.Record("ifeature", f.Name, f.Suppressed, asset == null ? "" : asset.Name, f.Emboss, plane,
                    new[] { s.Origin.X, s.Origin.Y, s.Origin.Z }, new[] { s.XAxis.X, s.XAxis.Y, s.XAxis.Z }, new[] { s.Normal.X, s.Normal.Y, s.Normal.Z },
                    faces(f.Suppressed ? new HostFace[0] : (IEnumerable<HostFace>)f.Faces), "lines", s.Lines.Count, s.Lines.Select(l => l.Coordinates));
            }
            Func<string, string> rel = p => p == null ? "" : ModelFile.Relative(c.Folder, p);
            foreach (var d in def.ReferenceList.AssemblyComponents.Items) c.Record("derived", "assembly", rel(d.SourcePath), d.LinkSuppressed, d.LinkBroken);
            foreach (var d in def.ReferenceList.PartComponents.Items) c.Record("derived", "part", rel(d.SourcePath), d.LinkSuppressed, false);
        }

        // ---------------------------------------------------------------- the host command

        // PartiFeatureInsertCmd: inserts the iFeature file named by the last private event (PostPrivateEvent) into the
        // active part, on its first planar face (of its solid bodies), or on its XY work plane when it has none; the
        // same path as iFeatures.Add. Without an active part or such a file it only says so in the status line.
        public static void InsertiFeature()
        {
            var app = HostApplication.Current;
            string file = app.CommandManager.LastPrivateEventData as string;
            app.CommandManager.LastPrivateEventData = null;
            var part = app.Documents.Active as HostPartDocument;
            if (part == null) { app.Status("iFeature einfügen: kein Bauteil aktiv"); return; }
            if (string.IsNullOrEmpty(file) || Path.GetExtension(file).ToLowerInvariant() != ".ide" || !File.Exists(HostPaths.ToFs(file)))
            {
                app.Status("iFeature einfügen: keine iFeature-Datei: " + file);
                return;
            }
            var def = part.Def;
            object target = def.Bodies.SelectMany(b => b.AllFaces).FirstOrDefault(f => f.Geometry is HostPlane)
                ?? (object)def.Planes.Items.First(w => w.Name == "XY-Ebene");
            var features = def.FeatureList.iFeatureList;
            var idef = (HostiFeatureDefinition)features.CreateiFeatureDefinition(file);
            foreach (var input in idef.Inputs.Items) input.PlaneInput = target;
            var made = features.Add(idef);
            app.Status("iFeature eingefügt: " + made.Name + " auf " + target);
        }
    }

    // The features part registers its host command when the Documents collection is first used (the application
    // makes one at its start), and offers the end points of a part's sketches to picks while its sketches are shown
    // (not those a feature used, as the host hides those).
    public partial class HostDocuments
    {
        static HostDocuments() { HostControlDefinition.Commands["PartiFeatureInsertCmd"] = FeaturesFile.InsertiFeature; }

        static partial void MoreSelectables(object document, List<object> list)
        {
            var p = document as HostPartDocument;
            if (p == null || !p.Visibility.Sketches) return;
            foreach (var s in p.Def.SketchList.Items.Where(s => !s.Consumed)) list.AddRange(s.Points());
        }
    }
}
