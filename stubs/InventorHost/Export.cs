// Part of the plain stand-in for the CAD host: export of documents to neutral formats, by file name (.stp/.step, .sat,
// .stl), and reading the host's own STEP back (Documents.Open of a .stp). The model is in cm; every export is in mm
// (coordinates and radii ×10, angles in radians).
//
// STEP (ISO 10303-21, one entity a line, numbers rising): units and context, then for each body (part: each body with
// faces; assembly: each shown leaf occurrence, faces in assembly space, in occurrence order) per face its surface
// (PLANE / CYLINDRICAL_SURFACE / CONICAL_SURFACE on an AXIS2_PLACEMENT_3D, none for other surfaces), an ADVANCED_FACE
// without bounds (the stand-in keeps no face loops) and its facets as COORDINATES_LIST + TRIANGULATED_FACE linked to
// the face; a CLOSED_SHELL per shell; one MANIFOLD_SOLID_BREP (BREP_WITH_VOIDS for more shells); exactly one
// ADVANCED_BREP_SHAPE_REPRESENTATION line with that single item, `#r=ADVANCED_BREP_SHAPE_REPRESENTATION('name',(#b),#c);`
// (the add-in splits that line on ',' and extends field [1]); a PRODUCT chain for it; for an assembly a
// NEXT_ASSEMBLY_USAGE_OCCURRENCE per occurrence. Last lines `ENDSEC;` and `END-ISO-10303-21;`, as the add-in's rewriting
// (clsCSW._writeUCS/_writeAssy) expects. The header's FILE_NAME names this host as the originating system.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace InventorHost
{
    public static class HostExport
    {
        public const string OriginatingSystem = "InventorHost stand-in";   // marks the host's own STEP files
        const double Mm = 10.0;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // one exported body: its shells' faces in document (or assembly) space
        class Solid
        {
            public string Name;          // part name
            public string Occurrence;    // assembly: the occurrence's name
            public List<List<HostFace>> Shells = new List<List<HostFace>>();
        }

        // Writes a copy of the document (HostPartDocument or HostAssemblyDocument) in the format its extension names.
        public static void SaveCopy(object document, string fullFileName)
        {
            var doc = document as HostDocumentBase;
            if (doc == null) throw new ArgumentException("Kein Dokument: " + document);
            string fs = HostPaths.ToFs(fullFileName);
            string ext = Path.GetExtension(fs).ToLowerInvariant();
            List<string> lines;
            switch (ext)
            {
                case ".stp": case ".step": lines = Step(doc, Path.GetFileName(fs)); break;
                case ".sat": lines = Sat(doc); break;
                case ".stl": lines = Stl(doc); break;   // always ASCII (the add-in passes no ASCII/binary option)
                default: throw new NotSupportedException("Exportformat nicht unterstützt: " + fullFileName);
            }
            File.WriteAllLines(fs, lines, new UTF8Encoding(false));
        }

        // name of a document without .ipt/.iam
        static string Stem(HostDocumentBase doc)
        {
            string n = doc.DisplayName ?? "";
            string ext = Path.GetExtension(n).ToLowerInvariant();
            return ext == ".ipt" || ext == ".iam" ? n.Substring(0, n.Length - 4) : n;
        }

        static List<Solid> Solids(HostDocumentBase doc)
        {
            var list = new List<Solid>();
            if (doc is HostPartDocument p)
            {
                foreach (var b in p.Def.AllBodies())
                {
                    var s = new Solid { Name = Stem(p) };
                    foreach (var sh in b.Shells) if (sh.FaceList.Count > 0) s.Shells.Add(sh.FaceList.ToList());
                    if (s.Shells.Count > 0) list.Add(s);
                }
            }
            else if (doc is HostAssemblyDocument a)
            {
                foreach (var leaf in a.Def.Leaves(true))
                {
                    var part = (HostPartDocument)leaf.ReferencedDoc;
                    var m = leaf.Global();
                    var s = new Solid { Name = Stem(part), Occurrence = leaf.Name };
                    foreach (var b in part.Def.AllBodies())
                        foreach (var sh in b.Shells)
                            if (sh.FaceList.Count > 0) s.Shells.Add(sh.FaceList.Select(f => f.CopyTransformed(m)).ToList());
                    list.Add(s);   // one per shown leaf, even without faces, so the add-in's counting stays aligned
                }
            }
            else throw new ArgumentException("Kein Bauteil und keine Baugruppe: " + doc);
            return list;
        }

        // ---------------------------------------------------------------- STEP

        class StepOut
        {
            public List<string> Lines = new List<string>();
            int n;
            public int Add(string entity) { Lines.Add("#" + (++n) + "=" + entity + ";"); return n; }
        }

        static List<string> Step(HostDocumentBase doc, string fileName)
        {
            var o = new StepOut();
            o.Lines.Add("ISO-10303-21;");
            o.Lines.Add("HEADER;");
            o.Lines.Add("FILE_DESCRIPTION((" + Str("Platzhalter-Host: Flaechen als Koerper") + "),'2;1');");
            o.Lines.Add("FILE_NAME(" + Str(fileName) + "," + Str(DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", Inv)) + ",(''),(''),"
                + Str(OriginatingSystem) + "," + Str(OriginatingSystem) + ",'');");
            o.Lines.Add("FILE_SCHEMA(('AP242_MANAGED_MODEL_BASED_3D_ENGINEERING_MIM_LF { 1 0 10303 442 1 1 4 }'));");
            o.Lines.Add("ENDSEC;");
            o.Lines.Add("DATA;");
            int app = o.Add("APPLICATION_CONTEXT('managed model based 3d engineering')");
            o.Add("APPLICATION_PROTOCOL_DEFINITION('international standard','ap242_managed_model_based_3d_engineering',2014,#" + app + ")");
            int pctx = o.Add("PRODUCT_CONTEXT('',#" + app + ",'mechanical')");
            int pdctx = o.Add("PRODUCT_DEFINITION_CONTEXT('part definition',#" + app + ",'design')");
            int len = o.Add("(LENGTH_UNIT()NAMED_UNIT(*)SI_UNIT(.MILLI.,.METRE.))");
            int ang = o.Add("(NAMED_UNIT(*)PLANE_ANGLE_UNIT()SI_UNIT($,.RADIAN.))");
            int sol = o.Add("(NAMED_UNIT(*)SI_UNIT($,.STERADIAN.)SOLID_ANGLE_UNIT())");
            int unc = o.Add("UNCERTAINTY_MEASURE_WITH_UNIT(LENGTH_MEASURE(1.E-06),#" + len + ",'distance_accuracy_value','')");
            int ctx = o.Add("(GEOMETRIC_REPRESENTATION_CONTEXT(3)GLOBAL_UNCERTAINTY_ASSIGNED_CONTEXT((#" + unc
                + "))GLOBAL_UNIT_ASSIGNED_CONTEXT((#" + len + ",#" + ang + ",#" + sol + "))REPRESENTATION_CONTEXT('',''))");

            int assyPd = 0;
            if (doc.IsAssembly) assyPd = Product(o, Stem(doc), pctx, pdctx, out _);

            int index = 0;
            foreach (var s in Solids(doc))
            {
                index++;
                var shells = new List<int>();
                foreach (var faces in s.Shells)
                    shells.Add(o.Add("CLOSED_SHELL(''," + Refs(faces.Select(f => WriteFace(o, f)).ToList()) + ")"));
                if (shells.Count == 0) shells.Add(o.Add("CLOSED_SHELL('',())"));
                int brep = shells.Count == 1
                    ? o.Add("MANIFOLD_SOLID_BREP(" + Str(s.Name) + ",#" + shells[0] + ")")
                    : o.Add("BREP_WITH_VOIDS(" + Str(s.Name) + ",#" + shells[0] + "," + Refs(shells.Skip(1).ToList()) + ")");
                // the name must hold no ',' : the add-in splits this line on ','
                int rep = o.Add("ADVANCED_BREP_SHAPE_REPRESENTATION(" + Str(s.Name.Replace(',', '_')) + ",(#" + brep + "),#" + ctx + ")");
                int pd = Product(o, s.Name, pctx, pdctx, out int pds);
                o.Add("SHAPE_DEFINITION_REPRESENTATION(#" + pds + ",#" + rep + ")");
                if (doc.IsAssembly)
                    o.Add("NEXT_ASSEMBLY_USAGE_OCCURRENCE(" + Str(index.ToString(Inv)) + "," + Str(s.Occurrence) + ",'',#" + assyPd + ",#" + pd + ",$)");
            }
            o.Lines.Add("ENDSEC;");
            o.Lines.Add("END-ISO-10303-21;");
            return o.Lines;
        }

        // PRODUCT … PRODUCT_DEFINITION_SHAPE; returns the PRODUCT_DEFINITION
        static int Product(StepOut o, string name, int pctx, int pdctx, out int pds)
        {
            int prod = o.Add("PRODUCT(" + Str(name) + "," + Str(name) + ",'',(#" + pctx + "))");
            int pdf = o.Add("PRODUCT_DEFINITION_FORMATION('',''," + "#" + prod + ")");
            int pd = o.Add("PRODUCT_DEFINITION('design','',#" + pdf + ",#" + pdctx + ")");
            pds = o.Add("PRODUCT_DEFINITION_SHAPE('','',#" + pd + ")");
            return pd;
        }

        // surface, face and facets of one face; returns the ADVANCED_FACE
        static int WriteFace(StepOut o, HostFace f)
        {
            string surface = "$";
            Inventor.Point root = null; Inventor.UnitVector axis = null;
            if (f.Geometry is HostPlane pl) { root = pl.RootPoint; axis = pl.Normal; }
            else if (f.Geometry is HostCylinder cy) { root = cy.BasePoint; axis = cy.AxisVector; }
            else if (f.Geometry is HostCone co) { root = co.BasePoint; axis = co.AxisVector; }
            if (root != null)
            {
                var refDir = ModelMath.Perpendicular(axis);
                int pt = o.Add("CARTESIAN_POINT(''," + Coords(root.X * Mm, root.Y * Mm, root.Z * Mm) + ")");
                int ax = o.Add("DIRECTION(''," + Coords(axis.X, axis.Y, axis.Z) + ")");
                int rd = o.Add("DIRECTION(''," + Coords(refDir[0], refDir[1], refDir[2]) + ")");
                int place = o.Add("AXIS2_PLACEMENT_3D('',#" + pt + ",#" + ax + ",#" + rd + ")");
                if (f.Geometry is HostPlane) surface = "#" + o.Add("PLANE('',#" + place + ")");
                else if (f.Geometry is HostCylinder c) surface = "#" + o.Add("CYLINDRICAL_SURFACE('',#" + place + "," + Num(c.Radius * Mm) + ")");
                else { var k = (HostCone)f.Geometry; surface = "#" + o.Add("CONICAL_SURFACE('',#" + place + "," + Num(k.Radius * Mm) + "," + Num(k.HalfAngle) + ")"); }
            }
            int face = o.Add("ADVANCED_FACE('',()," + surface + ",.T.)");
            if (f.Facets.Count > 0)
            {
                var points = new List<string>();
                var seen = new Dictionary<string, int>();
                var tris = new List<string>();
                foreach (var t in f.Facets)
                {
                    var idx = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        string p = Coords(t[3 * i] * Mm, t[3 * i + 1] * Mm, t[3 * i + 2] * Mm);
                        if (!seen.TryGetValue(p, out idx[i])) { points.Add(p); seen[p] = idx[i] = points.Count; }
                    }
                    tris.Add("(" + idx[0] + "," + idx[1] + "," + idx[2] + ")");
                }
                int list = o.Add("COORDINATES_LIST(''," + points.Count + ",(" + string.Join(",", points) + "))");
                o.Add("TRIANGULATED_FACE('',#" + list + "," + points.Count + ",(),#" + face + ",(),(" + string.Join(",", tris) + "))");
            }
            return face;
        }

        static string Refs(List<int> ids) { return "(" + string.Join(",", ids.Select(i => "#" + i)) + ")"; }
        static string Coords(double x, double y, double z) { return "(" + Num(x) + "," + Num(y) + "," + Num(z) + ")"; }

        // a STEP real: always with a decimal point ("10.", "1.5", "1.E-07")
        static string Num(double v)
        {
            string s = Plain(v);
            if (s.Contains("E")) return s.Contains(".") ? s : s.Replace("E", ".E");
            return s.Contains(".") ? s : s + ".";
        }
        static string Plain(double v)
        {
            v = Math.Round(v, 9);
            if (v == 0) v = 0;   // no "-0"
            return v.ToString("R", Inv);
        }

        // a STEP string: '' for ', \\ for \, other than printable ASCII as \X\hh or \X2\hhhh\X0\
        static string Str(string s)
        {
            var b = new StringBuilder("'");
            foreach (char ch in s ?? "")
            {
                if (ch == '\'') b.Append("''");
                else if (ch == '\\') b.Append("\\\\");
                else if (ch >= 32 && ch < 127) b.Append(ch);
                else if (ch < 256) b.Append("\\X\\").Append(((int)ch).ToString("X2"));
                else b.Append("\\X2\\").Append(((int)ch).ToString("X4")).Append("\\X0\\");
            }
            return b.Append("'").ToString();
        }

        // ---------------------------------------------------------------- SAT (a plain listing) and STL

        // header line, then one line a face: body, shell, kind, geometry (mm; plane: root, normal; cylinder: base, axis,
        // radius; cone: base, axis, radius, half angle)
        static List<string> Sat(HostDocumentBase doc)
        {
            var lines = new List<string> { "Flaechenliste des Platzhalter-Hosts: " + Stem(doc) + "; Laengen in mm; Koerper Schale Art Geometrie" };
            int body = 0;
            foreach (var s in Solids(doc))
            {
                body++;
                for (int sh = 0; sh < s.Shells.Count; sh++)
                    foreach (var f in s.Shells[sh])
                        lines.Add(body + " " + (sh + 1) + " " + SatGeometry(f));
            }
            return lines;
        }
        static string SatGeometry(HostFace f)
        {
            switch (f.Geometry)
            {
                case HostPlane p: return "plane " + P(p.RootPoint, Mm) + " " + P(p.Normal);
                case HostCylinder c: return "cylinder " + P(c.BasePoint, Mm) + " " + P(c.AxisVector) + " " + Plain(c.Radius * Mm);
                case HostCone c: return "cone " + P(c.BasePoint, Mm) + " " + P(c.AxisVector) + " " + Plain(c.Radius * Mm) + " " + Plain(c.HalfAngle);
                default: return "other";
            }
        }
        static string P(Inventor.Point p, double k) { return Plain(p.X * k) + " " + Plain(p.Y * k) + " " + Plain(p.Z * k); }
        static string P(Inventor.UnitVector v) { return Plain(v.X) + " " + Plain(v.Y) + " " + Plain(v.Z); }

        // ASCII STL of every face's facets (mm)
        static List<string> Stl(HostDocumentBase doc)
        {
            string name = Stem(doc).Replace(' ', '_');
            var lines = new List<string> { "solid " + name };
            foreach (var s in Solids(doc))
                foreach (var f in s.Shells.SelectMany(x => x))
                    foreach (var t in f.Facets)
                    {
                        double ax = t[3] - t[0], ay = t[4] - t[1], az = t[5] - t[2], bx = t[6] - t[0], by = t[7] - t[1], bz = t[8] - t[2];
                        double nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx, l = Math.Sqrt(nx * nx + ny * ny + nz * nz);
                        if (l > 0) { nx /= l; ny /= l; nz /= l; }
                        lines.Add("  facet normal " + Plain(nx) + " " + Plain(ny) + " " + Plain(nz));
                        lines.Add("    outer loop");
                        for (int i = 0; i < 9; i += 3) lines.Add("      vertex " + Plain(t[i] * Mm) + " " + Plain(t[i + 1] * Mm) + " " + Plain(t[i + 2] * Mm));
                        lines.Add("    endloop");
                        lines.Add("  endfacet");
                    }
            lines.Add("endsolid " + name);
            return lines;
        }
    }

    // Documents.Open of a foreign file: the host's own STEP is read back (the entities HostExport writes: per brep
    // representation a body of ADVANCED_FACEs with plane/cylinder/cone geometry and the linked TRIANGULATED_FACE facets;
    // no edges). With NEXT_ASSEMBLY_USAGE_OCCURRENCE entities it becomes an assembly of one new part per representation
    // (faces already in assembly space, identity placement), otherwise a part with one body per brep. A STEP file that
    // another system wrote gives an empty part. Other formats are not read (Open then throws NotSupportedException).
    public partial class HostDocuments
    {
        partial void ImportForeign(string fsPath, ref HostDocumentBase document)
        {
            string ext = Path.GetExtension(fsPath).ToLowerInvariant();
            if (ext != ".stp" && ext != ".step") return;
            document = StepReader.Read(File.ReadAllText(fsPath, Encoding.UTF8), this);
            document.FilePath = fsPath;
        }
    }

    static class StepReader
    {
        const double Cm = 0.1;   // file mm → model cm

        class Ref { public int Id; }
        class Entity { public string Type; public List<object> Args; }

        public static HostDocumentBase Read(string text, HostDocuments owner)
        {
            var ents = new Dictionary<int, Entity>();
            bool ours = false;
            foreach (string st in Statements(text))
            {
                if (st.StartsWith("FILE_NAME(")) ours = st.Contains("'" + HostExport.OriginatingSystem + "'");
                if (!st.StartsWith("#")) continue;
                int eq = st.IndexOf('=');
                if (eq < 0 || !int.TryParse(st.Substring(1, eq - 1).Trim(), out int id)) continue;
                string body = st.Substring(eq + 1).Trim();
                int open = body.IndexOf('(');
                if (open <= 0) continue;   // complex entities "(A()B())" are not needed
                int i = open;
                ents[id] = new Entity { Type = body.Substring(0, open).Trim().ToUpperInvariant(), Args = (List<object>)Value(body, ref i) };
            }
            if (!ours) return new HostPartDocument { Owner = owner };

            // facets of each face from the TRIANGULATED_FACEs linked to it
            var facets = new Dictionary<int, List<double[]>>();
            foreach (var e in ents.Values.Where(e => e.Type == "TRIANGULATED_FACE"))
            {
                var link = e.Args[4] as Ref;
                var coords = e.Args[1] as Ref;
                if (link == null || coords == null || !ents.ContainsKey(coords.Id)) continue;
                var pts = ((List<object>)ents[coords.Id].Args[2]).Cast<List<object>>().Select(p => p.Select(Convert.ToDouble).ToArray()).ToList();
                var pn = ((List<object>)e.Args[5]).Select(Convert.ToInt32).ToList();
                if (!facets.TryGetValue(link.Id, out var list)) facets[link.Id] = list = new List<double[]>();
                foreach (List<object> tri in (List<object>)e.Args[6])
                {
                    var t = new double[9];
                    for (int k = 0; k < 3; k++)
                    {
                        int v = Convert.ToInt32(tri[k]);
                        var p = pts[(pn.Count > 0 ? pn[v - 1] : v) - 1];
                        t[3 * k] = p[0] * Cm; t[3 * k + 1] = p[1] * Cm; t[3 * k + 2] = p[2] * Cm;
                    }
                    list.Add(t);
                }
            }

            var reps = ents.Where(kv => kv.Value.Type == "ADVANCED_BREP_SHAPE_REPRESENTATION").OrderBy(kv => kv.Key).ToList();
            bool assembly = ents.Values.Any(e => e.Type == "NEXT_ASSEMBLY_USAGE_OCCURRENCE");
            if (!assembly)
            {
                var part = new HostPartDocument { Owner = owner };
                int body = 0;
                foreach (var rep in reps) foreach (var brep in Breps(ents, rep.Value)) Fill(part.Def.Body(++body), brep, ents, facets);
                return part;
            }
            var assy = new HostAssemblyDocument { Owner = owner };
            foreach (var rep in reps)
            {
                string name = rep.Value.Args[0] as string ?? "";
                var part = new HostPartDocument { Owner = owner, DefaultName = name };
                int body = 0;
                foreach (var brep in Breps(ents, rep.Value)) Fill(part.Def.Body(++body), brep, ents, facets);
                part.Dirty = false;
                owner.Items.Add(part);   // referenced only, like a loaded occurrence's part
                assy.Def.Occ.AddOccurrence(part, new HostMatrix(), OccurrenceName(ents, rep.Key));
            }
            return assy;
        }

        // the brep items (MANIFOLD_SOLID_BREP / BREP_WITH_VOIDS) of a representation; added placements are skipped
        static IEnumerable<Entity> Breps(Dictionary<int, Entity> ents, Entity rep)
        {
            foreach (var r in ((List<object>)rep.Args[1]).OfType<Ref>())
                if (ents.TryGetValue(r.Id, out var e) && (e.Type == "MANIFOLD_SOLID_BREP" || e.Type == "BREP_WITH_VOIDS")) yield return e;
        }

        static void Fill(HostSurfaceBody body, Entity brep, Dictionary<int, Entity> ents, Dictionary<int, List<double[]>> facets)
        {
            var shells = new List<Ref> { (Ref)brep.Args[1] };
            if (brep.Type == "BREP_WITH_VOIDS") shells.AddRange(((List<object>)brep.Args[2]).OfType<Ref>());
            for (int s = 0; s < shells.Count; s++)
            {
                body.Shell(s + 1);
                foreach (var fr in ((List<object>)ents[shells[s].Id].Args[1]).OfType<Ref>())
                {
                    var f = Face(ents, ents[fr.Id]);
                    if (facets.TryGetValue(fr.Id, out var t)) f.Facets.AddRange(t);
                    body.AddFace(f, s + 1);
                }
            }
        }

        static HostFace Face(Dictionary<int, Entity> ents, Entity face)
        {
            var sr = face.Args[2] as Ref;
            if (sr == null || !ents.TryGetValue(sr.Id, out var surf)) return new HostFace(FaceKind.Other, null);
            var place = ents[((Ref)surf.Args[1]).Id];
            var p = Point(ents, place.Args[1]);
            var a = place.Args[2] is Ref ar ? Point(ents, ar, 1) : new HostPoint(0, 0, 1);
            switch (surf.Type)
            {
                case "PLANE": return new HostFace(FaceKind.Plane, new HostPlane(p, a.X, a.Y, a.Z));
                case "CYLINDRICAL_SURFACE": return new HostFace(FaceKind.Cylinder, new HostCylinder(p, a.X, a.Y, a.Z, Convert.ToDouble(surf.Args[2]) * Cm));
                case "CONICAL_SURFACE": return new HostFace(FaceKind.Cone, new HostCone(p, a.X, a.Y, a.Z, Convert.ToDouble(surf.Args[2]) * Cm, Convert.ToDouble(surf.Args[3])));
                default: return new HostFace(FaceKind.Other, null);
            }
        }

        // CARTESIAN_POINT (scaled to cm) or DIRECTION (scale 1)
        static HostPoint Point(Dictionary<int, Entity> ents, object r, double k = Cm)
        {
            var c = ((List<object>)ents[((Ref)r).Id].Args[1]).Select(Convert.ToDouble).ToArray();
            return new HostPoint(c[0] * k, c[1] * k, c[2] * k);
        }

        // the NEXT_ASSEMBLY_USAGE_OCCURRENCE's name of the product whose shape is this representation
        static string OccurrenceName(Dictionary<int, Entity> ents, int rep)
        {
            foreach (var sdr in ents.Values.Where(e => e.Type == "SHAPE_DEFINITION_REPRESENTATION"))
            {
                if (!(sdr.Args[1] is Ref r) || r.Id != rep || !(sdr.Args[0] is Ref pds) || !ents.ContainsKey(pds.Id)) continue;
                var pd = ents[pds.Id].Args[2] as Ref;
                foreach (var nauo in ents.Values.Where(e => e.Type == "NEXT_ASSEMBLY_USAGE_OCCURRENCE"))
                    if (pd != null && nauo.Args[4] is Ref rel && rel.Id == pd.Id && nauo.Args[1] is string n && n != "") return n;
            }
            return null;
        }

        // the file's statements (text up to each ';' outside strings), comments dropped
        static IEnumerable<string> Statements(string text)
        {
            var b = new StringBuilder();
            bool str = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (!str && c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? text.Length : end + 1;
                    continue;
                }
                if (c == '\'') str = !str;   // '' inside a string toggles twice
                if (!str && c == ';') { yield return b.ToString().Trim(); b.Clear(); continue; }
                if (!str && (c == '\r' || c == '\n')) continue;
                b.Append(c);
            }
        }

        // one parameter at s[i]: list, string, reference, enumeration (as "*.X.*"), number, typed value, $ or *
        static object Value(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
            char c = s[i];
            if (c == '(')
            {
                var list = new List<object>();
                i++;
                while (true)
                {
                    while (char.IsWhiteSpace(s[i])) i++;
                    if (s[i] == ')') { i++; return list; }
                    list.Add(Value(s, ref i));
                    while (char.IsWhiteSpace(s[i])) i++;
                    if (s[i] == ',') i++;
                }
            }
            if (c == '\'')
            {
                var b = new StringBuilder();
                for (i++; ; i++)
                {
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { b.Append('\''); i++; } else { i++; break; } }
                    else b.Append(s[i]);
                }
                return Decode(b.ToString());
            }
            if (c == '#') { int st = ++i; while (char.IsDigit(s[i])) i++; return new Ref { Id = int.Parse(s.Substring(st, i - st), Inv) }; }
            if (c == '.') { int end = s.IndexOf('.', i + 1); string e = s.Substring(i, end - i + 1); i = end + 1; return e; }
            if (c == '$' || c == '*') { i++; return null; }
            if (char.IsLetter(c))   // typed value, e.g. LENGTH_MEASURE(1.E-06)
            {
                while (char.IsLetterOrDigit(s[i]) || s[i] == '_') i++;
                return Value(s, ref i);
            }
            int start = i;
            while (i < s.Length && "+-.0123456789Ee".IndexOf(s[i]) >= 0) i++;
            return double.Parse(s.Substring(start, i - start), NumberStyles.Float, Inv);
        }
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // \\ → \, \X\hh → Latin-1 character, \X2\hhhh…\X0\ → characters
        static string Decode(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\') { b.Append(s[i]); continue; }
                if (s.Substring(i).StartsWith("\\\\")) { b.Append('\\'); i++; }
                else if (s.Substring(i).StartsWith("\\X\\")) { b.Append((char)Convert.ToInt32(s.Substring(i + 3, 2), 16)); i += 4; }
                else if (s.Substring(i).StartsWith("\\X2\\"))
                {
                    int end = s.IndexOf("\\X0\\", i, StringComparison.Ordinal);
                    for (int k = i + 4; k + 4 <= end; k += 4) b.Append((char)Convert.ToInt32(s.Substring(k, 4), 16));
                    i = end + 3;
                }
                else b.Append('\\');
            }
            return b.ToString();
        }
    }
}
