// Part of the plain stand-in for the CAD host: documents and the Documents collection, component definitions,
// occurrences (and their proxies in an upper assembly), property sets, bodies/shells/faces/edges/vertices (and proxies),
// work planes/points/axes/surfaces, user coordinate systems, attributes, appearances, object visibility, views and
// camera, select set, display/ground/lighting settings. Lengths in cm. The file format is in ModelFile.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace InventorHost
{
    // The host reports names with backslashes (as the real host does); file IO here uses '/'.
    public static class HostPaths
    {
        public static string ToFs(string path) { return Path.GetFullPath(path.Replace('\\', '/')); }
        public static string ToHost(string fsPath) { return fsPath == null ? "" : fsPath.Replace('/', '\\'); }
        public static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        // 1-based int or a name, as the host's indexers take them
        public static T Pick<T>(IList<T> items, object index, Func<T, string> name)
        {
            if (index is string s)
            {
                foreach (var item in items) if (name(item) == s) return item;
                throw new ArgumentException("Nicht vorhanden: " + s);
            }
            int i = Convert.ToInt32(index, CultureInfo.InvariantCulture);
            if (i < 1 || i > items.Count) throw new ArgumentOutOfRangeException("Index", i, "1.." + items.Count);
            return items[i - 1];
        }
    }

    // ---------------------------------------------------------------- documents

    public abstract class HostDocumentBase
    {
        public HostDocuments Owner;              // the Documents collection holding it
        public string FilePath;                  // file system path ('/'); null until first saved
        public bool OpenVisible;                 // opened or created visible (not only referenced)
        public bool Held;                        // opened or created explicitly; referenced-only documents are not held
        public string DefaultName = "";          // display name of a new, unsaved document
        public string DisplayNameOverride;       // set by the add-in; saved in the file
        public List<string[]> ExtraRecords = new List<string[]>(); // file records without a reader, written back unchanged
        public HostPropertySets PropertySetList = new HostPropertySets();
        public HostObjectVisibility Visibility = new HostObjectVisibility();
        public HostSelectSet Selection = new HostSelectSet();
        public HostViews ViewList;

        protected HostDocumentBase() { ViewList = new HostViews(new HostView(this)); }

        public abstract bool IsAssembly { get; }
        public abstract IEnumerable<HostDocumentBase> ReferencedDocuments();

        public string DisplayName
        {
            get { return DisplayNameOverride ?? (FilePath != null ? Path.GetFileName(FilePath) : DefaultName); }
            set { DisplayNameOverride = value; Touch(); }
        }
        public string FullFileName
        {
            get { return HostPaths.ToHost(FilePath); }
            set { FilePath = HostPaths.ToFs(value); }
        }
        public string FullDocumentName { get { return FullFileName; } }
        public bool Dirty { get; set; }
        public void Touch() { Dirty = true; }
        public HostView View { get { return ViewList.View; } }
        public Inventor.Views Views { get { return ViewList; } }
        public Inventor.PropertySets PropertySets { get { return PropertySetList; } }
        public Inventor.ObjectVisibility ObjectVisibility { get { return Visibility; } }
        public Inventor.SelectSet SelectSet { get { return Selection; } }

        // An assembly saves its changed referenced documents first. A new document without a file is not written.
        public void Save()
        {
            foreach (var d in ReferencedDocuments()) if (d.Dirty && d.FilePath != null) d.Save();
            if (FilePath == null) return;
            string ext = Path.GetExtension(FilePath).ToLowerInvariant();
            if (ext != ".ipt" && ext != ".iam") return;   // a document read from a foreign file (e.g. .stp) is not written back
            ModelFile.Save(this, FilePath);
            Dirty = false;
        }

        // .ipt/.iam write the stand-in's own format; any other extension is an export (Export.cs).
        public void SaveAs(string FileName, bool SaveCopyAs)
        {
            string fs = HostPaths.ToFs(FileName);
            string ext = Path.GetExtension(fs).ToLowerInvariant();
            if (ext != ".ipt" && ext != ".iam") { HostExport.SaveCopy(this, fs); return; }
            foreach (var d in ReferencedDocuments()) if (d.Dirty && d.FilePath != null) d.Save();
            if (Owner != null) Owner.DropStale(fs, this);
            ModelFile.Save(this, fs);
            if (!SaveCopyAs) { FilePath = fs; Dirty = false; }
        }

        public void Close(bool SkipSave = false)
        {
            if (!SkipSave && Dirty && FilePath != null) Save();
            Owner.CloseDocument(this);
        }

        public void Activate() { Owner.Activate(this); }
        /// <summary>
        /// Update does nothing in this stub, whereas Inventor's Document.Update recomputes the
        /// document.
        /// </summary>
        public void Update() { }
        public void ReleaseReference() { } // the stand-in counts no references of the caller

        public override string ToString() { return DisplayName; }
    }

    public class HostPartDocument : HostDocumentBase, Inventor.PartDocument, Inventor.Document
    {
        public HostPartComponentDefinition Def;
        public HostAssets AssetList;
        HostAsset activeAppearance;

        public HostPartDocument()
        {
            AssetList = new HostAssets(this);
            Def = new HostPartComponentDefinition(this);
        }
        public override bool IsAssembly { get { return false; } }
        public override IEnumerable<HostDocumentBase> ReferencedDocuments() { return new HostDocumentBase[0]; }

        public Inventor.PartComponentDefinition ComponentDefinition { get { return Def; } }
        public Inventor.Assets Assets { get { return AssetList; } }
        // the document's appearance; faces without an override show it. A document always has one.
        public Inventor.Asset ActiveAppearance
        {
            get
            {
                if (activeAppearance == null || !AssetList.Items.Contains(activeAppearance))
                    activeAppearance = AssetList.Items.FirstOrDefault() ?? AssetList.AddAsset("Standard", "Standard", new HostColor(160, 160, 160, 1));
                return activeAppearance;
            }
            set { activeAppearance = AssetList.Import((HostAsset)value); Touch(); }
        }
    }

    public class HostAssemblyDocument : HostDocumentBase, Inventor.AssemblyDocument, Inventor.Document
    {
        public HostAssemblyComponentDefinition Def;
        public HostLightingStyles LightingStyleList = new HostLightingStyles();
        public HostDisplaySettings Settings = new HostDisplaySettings();

        public HostAssemblyDocument()
        {
            Def = new HostAssemblyComponentDefinition(this);
            ActiveLightingStyle = LightingStyleList.Items[0];
        }
        public override bool IsAssembly { get { return true; } }
        public override IEnumerable<HostDocumentBase> ReferencedDocuments() { return Def.Occ.Items.Select(o => o.Doc).Distinct().ToList(); }

        /// <summary>
        /// Type is a plain settable value here and keeps the enum's default unless something sets
        /// it; in Inventor the property is read-only and reports the object's own type.
        /// </summary>
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.AssemblyComponentDefinition ComponentDefinition { get { return Def; } }
        public Inventor.LightingStyle ActiveLightingStyle { get; set; }
        public Inventor.LightingStyles LightingStyles { get { return LightingStyleList; } }
        public Inventor.DisplaySettings DisplaySettings { get { return Settings; } }
    }

    // All documents in memory: those opened or created, and those only referenced by an open assembly.
    public partial class HostDocuments : Inventor.Documents, IEnumerable
    {
        public List<HostDocumentBase> Items = new List<HostDocumentBase>();
        int newParts, newAssemblies;
        Inventor._Document active;

        public event Action<object> ActiveChanged;
        public event Action<object, string> Closed;   // document, its full name

        public Inventor._Document Active
        {
            get { return active; }
            set { if (active != value) { active = value; if (ActiveChanged != null) ActiveChanged(value); } }
        }
        public Inventor.View ActiveView { get { var d = active as HostDocumentBase; return d == null ? null : d.View; } }

        public int Count { get { return Items.Count; } }
        public Inventor._Document this[int Index] { get { return (Inventor._Document)Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }

        // .ipt/.iam: the open document of that file or the file read. Any other file (e.g. a STEP) is imported into a
        // new unsaved document by ImportForeign, which the export part implements (partial method, Export.cs).
        public Inventor._Document Open(string FullDocumentName, bool OpenVisible)
        {
            string fs = HostPaths.ToFs(FullDocumentName);
            string ext = Path.GetExtension(fs).ToLowerInvariant();
            if (ext != ".ipt" && ext != ".iam")
            {
                HostDocumentBase imported = null;
                ImportForeign(fs, ref imported);
                if (imported == null) throw new NotSupportedException("Dateiformat kann nicht geöffnet werden: " + FullDocumentName);
                imported.Owner = this;
                imported.FilePath = fs;            // FullFileName is the foreign file; Save leaves such a file alone
                imported.DefaultName = Path.GetFileName(fs);
                imported.Dirty = false;
                imported.Held = true;
                imported.OpenVisible = OpenVisible;
                Items.Add(imported);
                if (OpenVisible) Active = (Inventor._Document)imported;
                return (Inventor._Document)imported;
            }
            var doc = Load(FullDocumentName);
            doc.Held = true;
            if (OpenVisible) { doc.OpenVisible = true; Active = (Inventor._Document)doc; }
            return (Inventor._Document)doc;
        }

        // A new unsaved document: a copy of the template's content.
        public Inventor._Document Add(Inventor.DocumentTypeEnum DocumentType, string TemplateFileName, bool CreateVisible)
        {
            bool assembly = DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject;
            HostDocumentBase doc;
            if (string.IsNullOrEmpty(TemplateFileName)) doc = assembly ? (HostDocumentBase)new HostAssemblyDocument() : new HostPartDocument();
            else doc = ModelFile.Load(HostPaths.ToFs(TemplateFileName), this);
            if (doc.IsAssembly != assembly) throw new ArgumentException("Vorlage passt nicht zum Dokumenttyp: " + TemplateFileName);
            doc.Owner = this;
            doc.FilePath = null;
            doc.DisplayNameOverride = null;
            doc.DefaultName = assembly ? "Baugruppe" + (++newAssemblies) : "Bauteil" + (++newParts);
            doc.Dirty = false;
            doc.Held = true;
            doc.OpenVisible = CreateVisible;
            Items.Add(doc);
            if (CreateVisible) Active = (Inventor._Document)doc;
            return (Inventor._Document)doc;
        }

        public void CloseAll(bool UnreferencedOnly)
        {
            foreach (var d in Items.ToList())
                if (Items.Contains(d) && (!UnreferencedOnly || (!d.OpenVisible && !IsReferenced(d)))) Remove(d);
        }

        // reads a foreign file (fsPath) into a new HostPartDocument or HostAssemblyDocument; implemented in Export.cs
        partial void ImportForeign(string fsPath, ref HostDocumentBase document);

        // the open document of that file, or the file read (not held: only referenced until opened)
        public HostDocumentBase Load(string path)
        {
            string fs = HostPaths.ToFs(path);
            var doc = Find(fs);
            if (doc != null) return doc;
            doc = ModelFile.Load(fs, this);
            doc.FilePath = fs;
            doc.Dirty = false;
            Items.Add(doc);
            return doc;
        }

        public HostDocumentBase Find(string fsPath)
        {
            return Items.FirstOrDefault(d => d.FilePath != null && HostPaths.Same(d.FilePath, fsPath));
        }

        public void Activate(HostDocumentBase doc)
        {
            doc.OpenVisible = true;
            doc.Held = true;
            Active = (Inventor._Document)doc;
        }

        public bool IsReferenced(HostDocumentBase doc)
        {
            return Items.Any(d => d != doc && d.ReferencedDocuments().Contains(doc));
        }

        // Close: a document still referenced by an open assembly stays in memory, invisible.
        public void CloseDocument(HostDocumentBase doc)
        {
            doc.Held = false;
            doc.OpenVisible = false;
            if (!RemoveIfUnused(doc) && active == doc) Active = NextActive();
        }

        public bool RemoveIfUnused(HostDocumentBase doc)
        {
            if (!Items.Contains(doc) || doc.Held || IsReferenced(doc)) return false;
            Remove(doc);
            foreach (var r in doc.ReferencedDocuments()) RemoveIfUnused(r);
            return true;
        }

        // A file about to be overwritten: an older in-memory copy of it (another document) is dropped.
        public void DropStale(string fsPath, HostDocumentBase keep)
        {
            var old = Find(fsPath);
            if (old != null && old != keep) Remove(old);
        }

        void Remove(HostDocumentBase doc)
        {
            string name = doc.FullDocumentName;
            Items.Remove(doc);
            if (active == doc) Active = NextActive();
            if (Closed != null) Closed(doc, name);
        }

        Inventor._Document NextActive()
        {
            return (Inventor._Document)Items.LastOrDefault(d => d.OpenVisible);
        }

        // Every entity of the document a pick could choose. Part: faces, edges, vertices, work planes/points/axes
        // (with those of the coordinate systems). Assembly: proxies of those of every shown leaf occurrence (geometry
        // in assembly space; of the work features only the visible ones), the assembly's own work features, and the
        // shown leaf occurrences.
        public static IEnumerable<object> Selectables(object document)
        {
            var list = new List<object>();
            if (document is HostPartDocument p) list.AddRange(PartEntities(p.Def, null));
            else if (document is HostAssemblyDocument a)
            {
                var leaves = a.Def.Leaves(true).ToList();
                foreach (var leaf in leaves)
                    if (leaf.ReferencedDoc is HostPartDocument lp) list.AddRange(PartEntities(lp.Def, leaf));
                list.AddRange(a.Def.Planes.Items);
                list.AddRange(a.Def.Points.Items);
                list.AddRange(a.Def.Axes.Items);
                list.AddRange(leaves);
            }
            MoreSelectables(document, list);
            return list;
        }
        // more pickable entities (e.g. sketch points) from the features part (Features.cs)
        static partial void MoreSelectables(object document, List<object> list);

        static IEnumerable<object> PartEntities(HostPartComponentDefinition d, HostComponentOccurrence occ)
        {
            var list = new List<object>();
            var m = occ == null ? null : occ.Global();
            var bodies = d.AllBodies().ToList();
            foreach (var b in bodies)
                foreach (var f in b.AllFaces) list.Add(occ == null ? f : new HostFaceProxy(f, occ, m));
            var vertexProxies = new Dictionary<HostVertex, HostVertexProxy>();
            foreach (var b in bodies)
                foreach (var e in b.EdgeList) list.Add(occ == null ? e : e.Proxy(occ, m, vertexProxies));
            foreach (var b in bodies)
                foreach (var v in b.VertexList) list.Add(occ == null ? (object)v : HostVertexProxy.Of(v, occ, m, vertexProxies));
            var planes = d.Planes.Items.Concat(d.Ucs.Items.SelectMany(u => u.Planes));
            var points = d.Points.Items.Concat(d.Ucs.Items.Select(u => u.OriginPoint));
            var axes = d.Axes.Items.Concat(d.Ucs.Items.SelectMany(u => u.Axes));
            // in an assembly only the parts' visible work features (their origin features are hidden)
            foreach (var w in planes) if (occ == null) list.Add(w); else if (w.Visible) list.Add(w.Proxy(occ, m));
            foreach (var w in points) if (occ == null) list.Add(w); else if (w.Visible) list.Add(w.Proxy(occ, m));
            foreach (var w in axes) if (occ == null) list.Add(w); else if (w.Visible) list.Add(w.Proxy(occ, m));
            return list;
        }
    }

    public class HostDocumentDescriptor : Inventor.DocumentDescriptor
    {
        public HostDocumentBase Doc;
        public HostDocumentDescriptor(HostDocumentBase doc) { Doc = doc; }
        public string FullDocumentName { get { return Doc.FullDocumentName; } }
        public object ReferencedDocument { get { return Doc; } }
    }

    // ---------------------------------------------------------------- property sets

    public class HostPropertySets : Inventor.PropertySets, IEnumerable
    {
        public List<HostPropertySet> Items = new List<HostPropertySet>();
        // four sets; the add-in reads its own properties from set 4 (user defined)
        public HostPropertySets() { foreach (var n in new[] { "Übersicht", "Dokument", "Projekt", "Benutzerdefiniert" }) Items.Add(new HostPropertySet(n)); }
        public int Count { get { return Items.Count; } }
        public Inventor.PropertySet this[object Index] { get { return HostPaths.Pick(Items, Index, s => s.Name); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostPropertySet : Inventor.PropertySet, IEnumerable
    {
        public string Name;
        public List<HostProperty> Items = new List<HostProperty>();
        public HostPropertySet(string name) { Name = name; }
        public int Count { get { return Items.Count; } }
        public Inventor.Property this[object Index] { get { return HostPaths.Pick(Items, Index, p => p.Name); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public HostProperty Set(string name, object value)
        {
            var p = Items.FirstOrDefault(x => x.Name == name);
            if (p == null) Items.Add(p = new HostProperty { Name = name });
            p.Value = value;
            return p;
        }
    }

    public class HostProperty : Inventor.Property
    {
        public string Name;
        public object Value { get; set; }
        public override string ToString() { return Name + " = " + Value; }
    }

    // ---------------------------------------------------------------- component definitions

    public partial class HostPartComponentDefinition : Inventor.PartComponentDefinition, Inventor.ComponentDefinition
    {
        public HostPartDocument Doc;
        public List<HostSurfaceBody> Bodies = new List<HostSurfaceBody>();        // solid bodies
        public List<HostWorkSurface> Surfaces = new List<HostWorkSurface>();      // work surfaces (one body each)
        public HostWorkPlanes Planes;
        public HostWorkPoints Points;
        public HostWorkAxes Axes;
        public HostUserCoordinateSystems Ucs;
        HostPartFeatures features;
        HostPlanarSketches sketches;
        HostReferenceComponents references;

        public HostPartComponentDefinition(HostPartDocument doc)
        {
            Doc = doc;
            Planes = new HostWorkPlanes(doc); Points = new HostWorkPoints(doc); Axes = new HostWorkAxes(doc);
            HostWorkPlanes.AddOrigin(doc, Planes, Axes, Points);
            Ucs = new HostUserCoordinateSystems(this);
        }

        public object Document { get { return Doc; } }
        public Inventor.UserCoordinateSystems UserCoordinateSystems { get { return Ucs; } }
        // Handed out once per definition. The features part may make its own in the partial methods (Features.cs).
        partial void MakeFeatures(ref HostPartFeatures made);
        partial void MakeReferenceComponents(ref HostReferenceComponents made);
        partial void MakeSketches(ref HostPlanarSketches made);
        public Inventor.PartFeatures Features
        {
            get { if (features == null) { MakeFeatures(ref features); if (features == null) features = new HostPartFeatures(); } return features; }
        }
        public Inventor.ReferenceComponents ReferenceComponents
        {
            get { if (references == null) { MakeReferenceComponents(ref references); if (references == null) references = new HostReferenceComponents(); } return references; }
        }
        public Inventor.PlanarSketches Sketches
        {
            get { if (sketches == null) { MakeSketches(ref sketches); if (sketches == null) sketches = new HostPlanarSketches(); } return sketches; }
        }
        public Inventor.SurfaceBodies SurfaceBodies { get { return new HostSurfaceBodies(Bodies); } }
        public Inventor.WorkAxes WorkAxes { get { return Axes; } }
        public Inventor.WorkPoints WorkPoints { get { return Points; } }
        public Inventor.WorkPlanes WorkPlanes { get { return Planes; } }
        public Inventor.WorkSurfaces WorkSurfaces { get { return new HostWorkSurfaces(Surfaces); } }

        public void SetEndOfPartToTopOrBottom(bool SetToTop) { }   // no feature history to roll back here
        // Without argument all face appearance overrides go; otherwise those of the given faces.
        public void ClearAppearanceOverrides(object ObjectsToClear = null)
        {
            var faces = ObjectsToClear == null || ObjectsToClear is System.Reflection.Missing
                ? AllFaces() : HostMeasureTools.Enumerate(ObjectsToClear).OfType<HostFace>();
            foreach (var f in faces.ToList()) f.AppearanceOverride = null;
            Doc.Touch();
        }

        // solid bodies, then the work surfaces' bodies; faces are numbered 1.. in this order (bodies, shells, faces)
        public IEnumerable<HostSurfaceBody> AllBodies() { return Bodies.Concat(Surfaces.Select(s => s.Body)); }
        public IEnumerable<HostFace> AllFaces() { return AllBodies().SelectMany(b => b.AllFaces); }

        // solid body n (1-based), created when missing
        public HostSurfaceBody Body(int n)
        {
            while (Bodies.Count < n) Bodies.Add(new HostSurfaceBody(this));
            return Bodies[n - 1];
        }
        public HostSurfaceBody AddWorkSurface()
        {
            var s = new HostWorkSurface(new HostSurfaceBody(this));
            Surfaces.Add(s);
            Doc.Touch();
            return s.Body;
        }
        // the face leaves its shell; an empty shell goes
        public void RemoveFace(HostFace f)
        {
            var shell = f.Shell;
            if (shell == null) return;
            shell.FaceList.Remove(f);
            if (shell.FaceList.Count == 0) shell.Body.Shells.Remove(shell);
            f.Shell = null;
            Doc.Touch();
        }
        // axis-aligned box of the part's facets (and edge end points) in the space of m; null when empty
        public double[] Box(HostMatrix m)
        {
            var box = ModelMath.EmptyBox();
            foreach (var b in AllBodies())
            {
                foreach (var f in b.AllFaces) foreach (var t in f.Facets) for (int i = 0; i < 9; i += 3) ModelMath.Grow(box, m, t[i], t[i + 1], t[i + 2]);
                foreach (var v in b.VertexList) ModelMath.Grow(box, m, v.Point.X, v.Point.Y, v.Point.Z);
            }
            return box[0] > box[3] ? null : box;
        }
        public override string ToString() { return "Bauteil-Definition " + Doc.DisplayName; }
    }

    public class HostAssemblyComponentDefinition : Inventor.AssemblyComponentDefinition, Inventor.ComponentDefinition
    {
        public HostAssemblyDocument Doc;
        public HostComponentOccurrences Occ;
        public HostWorkPlanes Planes;
        public HostWorkPoints Points;
        public HostWorkAxes Axes;

        public HostAssemblyComponentDefinition(HostAssemblyDocument doc)
        {
            Doc = doc;
            Occ = new HostComponentOccurrences(this);
            Planes = new HostWorkPlanes(doc); Points = new HostWorkPoints(doc); Axes = new HostWorkAxes(doc);
            HostWorkPlanes.AddOrigin(doc, Planes, Axes, Points);
        }

        public object Document { get { return Doc; } }
        public Inventor.ComponentOccurrences Occurrences { get { return Occ; } }
        public Inventor.WorkPoints WorkPoints { get { return Points; } }
        public Inventor.WorkPlanes WorkPlanes { get { return Planes; } }
        public Inventor.WorkAxes WorkAxes { get { return Axes; } }

        // Part occurrences at every level, seen from this assembly (deeper ones as proxies); shownOnly: only those
        // that are visible and unsuppressed together with all their parents.
        public IEnumerable<HostComponentOccurrence> Leaves(bool shownOnly)
        {
            return LeavesOf(Occ.Items, shownOnly);
        }
        static IEnumerable<HostComponentOccurrence> LeavesOf(IEnumerable<HostComponentOccurrence> occs, bool shownOnly)
        {
            foreach (var o in occs)
            {
                if (shownOnly && !o.IsShown) continue;
                if (o.ReferencedDoc.IsAssembly) { foreach (var s in LeavesOf(o.SubList(), shownOnly)) yield return s; }
                else yield return o;
            }
        }

        // The stand-in's visibility rule (no rendering): every shown leaf part occurrence gets the axis-aligned box of
        // its facets in assembly space. It counts as hidden when that box lies strictly inside the box of another shown
        // leaf, otherwise as visible. Visible=true finds the visible ones, Visible=false the hidden (enclosed) ones.
        // PercentageVisible and Compact are not used.
        public Inventor.VisibleOccurrenceFinder CreateVisibleOccurrenceFinder(bool Visible, double PercentageVisible, bool Compact)
        {
            var leaves = Leaves(true).ToList();
            var boxes = leaves.Select(o => ((HostPartDocument)o.ReferencedDoc).Def.Box(o.Global())).ToList();
            var found = new List<HostComponentOccurrence>();
            for (int i = 0; i < leaves.Count; i++)
            {
                bool enclosed = false;
                for (int j = 0; j < leaves.Count && !enclosed; j++)
                    enclosed = i != j && boxes[i] != null && boxes[j] != null && ModelMath.StrictlyInside(boxes[i], boxes[j]);
                if (enclosed != Visible) found.Add(leaves[i]);
            }
            return new HostVisibleOccurrenceFinder { FoundOccurrences = new HostComponentOccurrencesEnumerator(found) };
        }

        // "<file name>:<n>" with the next free n for that file
        public string NextName(HostDocumentBase doc)
        {
            string stem = doc.FilePath != null ? Path.GetFileNameWithoutExtension(doc.FilePath) : doc.DisplayName;
            int n = 0;
            foreach (var o in Occ.Items)
            {
                string name = o.Name ?? "";
                int colon = name.LastIndexOf(':');
                if (colon > 0 && name.Substring(0, colon) == stem && int.TryParse(name.Substring(colon + 1), out int k)) n = Math.Max(n, k);
            }
            return stem + ":" + (n + 1);
        }
        public override string ToString() { return "Baugruppen-Definition " + Doc.DisplayName; }
    }

    // ---------------------------------------------------------------- occurrences

    // A native occurrence lives in its assembly (Owner set). Seen from an upper assembly, the occurrences of a
    // sub-assembly are proxies (Parent and Native set): their Transformation is in the upper assembly's space and
    // their visibility belongs to the upper assembly.
    public class HostComponentOccurrence : Inventor.ComponentOccurrence
    {
        public HostAssemblyComponentDefinition Owner;  // natives: the assembly holding it
        public HostDocumentBase Doc;                   // natives: the referenced document
        public HostMatrix Matrix = new HostMatrix();   // natives: placement in the owner assembly
        public bool SuppressedFlag;                    // natives
        public HostComponentOccurrence Parent;         // proxies: the sub-assembly's occurrence in the upper context
        public HostComponentOccurrence Native;         // proxies: the occurrence inside the sub-assembly
        string name;
        bool visible = true;
        List<HostComponentOccurrence> subs = new List<HostComponentOccurrence>();

        public static HostComponentOccurrence ProxyOf(HostComponentOccurrence parent, HostComponentOccurrence native)
        {
            return new HostComponentOccurrence { Parent = parent, Native = native, visible = native.visible };
        }

        public HostDocumentBase ReferencedDoc { get { return Native != null ? Native.ReferencedDoc : Doc; } }
        public HostComponentOccurrence Root { get { return Parent == null ? this : Parent.Root; } }
        // the document in whose tree this occurrence is seen
        public HostDocumentBase ContextDoc { get { return Root.Owner.Doc; } }
        public bool IsShown { get { return Visible && !Suppressed && (Parent == null || Parent.IsShown); } }
        // names from the top: "Baugruppe:1/Welle:1"
        public string Path { get { return Parent == null ? Name : Parent.Path + "/" + Name; } }

        public Inventor.ComponentDefinition Definition
        {
            get { return ReferencedDoc is HostPartDocument p ? (Inventor.ComponentDefinition)p.Def : ((HostAssemblyDocument)ReferencedDoc).Def; }
        }
        public Inventor.DocumentTypeEnum DefinitionDocumentType
        {
            get { return ReferencedDoc.IsAssembly ? Inventor.DocumentTypeEnum.kAssemblyDocumentObject : Inventor.DocumentTypeEnum.kPartDocumentObject; }
        }
        public Inventor.DocumentDescriptor ReferencedDocumentDescriptor { get { return new HostDocumentDescriptor(ReferencedDoc); } }
        public Inventor.ComponentOccurrencesEnumerator SubOccurrences { get { return new HostComponentOccurrencesEnumerator(SubList()); } }

        // one proxy per occurrence of the referenced sub-assembly, kept while that occurrence exists
        public List<HostComponentOccurrence> SubList()
        {
            var a = ReferencedDoc as HostAssemblyDocument;
            if (a == null) return new List<HostComponentOccurrence>();
            subs = a.Def.Occ.Items.Select(n => subs.FirstOrDefault(s => s.Native == n) ?? ProxyOf(this, n)).ToList();
            return subs;
        }

        public bool Suppressed { get { return Native != null ? Native.Suppressed : SuppressedFlag; } }
        // placement in the context assembly's space
        public HostMatrix Global() { return Parent == null ? Matrix.Copy() : HostMatrix.Product(Parent.Global(), Native.Matrix); }
        public Inventor.Matrix Transformation { get { return Global(); } }
        public void SetTransformWithoutConstraints(Inventor.Matrix Matrix)
        {
            var m = ((HostMatrix)Matrix).Copy();
            if (Parent == null) { this.Matrix = m; Owner.Doc.Touch(); }
            else { Native.Matrix = HostMatrix.Product(Parent.Global().Inverse(), m); Native.Owner.Doc.Touch(); }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; ContextDoc.Touch(); }
        }
        public bool VisibleNoTouch { set { visible = value; } }
        public string Name
        {
            get { return Native != null ? Native.Name : name; }
            set { if (Native != null) Native.Name = value; else { name = value; if (Owner != null) Owner.Doc.Touch(); } }
        }
        // the occurrence (or, ReplaceAll, every occurrence of the same document in its assembly) now shows FileName
        public void Replace(string FileName, bool ReplaceAll)
        {
            if (Native != null) { Native.Replace(FileName, ReplaceAll); return; }
            var docs = Owner.Doc.Owner;
            var newDoc = docs.Load(FileName);
            var old = Doc;
            foreach (var o in ReplaceAll ? Owner.Occ.Items.Where(o => o.Doc == old).ToList() : new List<HostComponentOccurrence> { this }) o.Doc = newDoc;
            Owner.Doc.Touch();
            docs.RemoveIfUnused(old);
        }
        public override string ToString() { return "Komponente " + Path; }
    }

    public class HostComponentOccurrences : Inventor.ComponentOccurrences
    {
        public HostAssemblyComponentDefinition Def;
        public List<HostComponentOccurrence> Items = new List<HostComponentOccurrence>();
        public HostComponentOccurrences(HostAssemblyComponentDefinition def) { Def = def; }
        public int Count { get { return Items.Count; } }
        public Inventor.ComponentOccurrence this[int Index] { get { return Items[Index - 1]; } }
        // the file is opened as a referenced document
        public Inventor.ComponentOccurrence Add(string FullDocumentName, Inventor.Matrix Position)
        {
            var occ = AddOccurrence(Def.Doc.Owner.Load(FullDocumentName), (HostMatrix)Position, null);
            Def.Doc.Touch();
            return occ;
        }
        public HostComponentOccurrence AddOccurrence(HostDocumentBase doc, HostMatrix position, string name)
        {
            var occ = new HostComponentOccurrence { Owner = Def, Doc = doc, Matrix = position.Copy() };
            occ.VisibleNoTouch = true;
            Items.Add(occ);
            occ.Name = name ?? Def.NextName(doc);
            return occ;
        }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public class HostComponentOccurrencesEnumerator : Inventor.ComponentOccurrencesEnumerator
    {
        public List<HostComponentOccurrence> Items;
        public HostComponentOccurrencesEnumerator(IEnumerable<HostComponentOccurrence> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.ComponentOccurrence this[int Index] { get { return Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostVisibleOccurrenceFinder : Inventor.VisibleOccurrenceFinder
    {
        public Inventor.ComponentOccurrencesEnumerator FoundOccurrences { get; set; }
    }

    // ---------------------------------------------------------------- bodies, shells, faces, edges, vertices

    public class HostSurfaceBodies : Inventor.SurfaceBodies
    {
        public List<HostSurfaceBody> Items;
        public HostSurfaceBodies(IEnumerable<HostSurfaceBody> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.SurfaceBody this[int Index] { get { return Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostSurfaceBody : Inventor.SurfaceBody
    {
        public HostPartComponentDefinition Def;
        public List<HostFaceShell> Shells = new List<HostFaceShell>();
        public List<HostEdge> EdgeList = new List<HostEdge>();
        public List<HostVertex> VertexList = new List<HostVertex>();
        public HostSurfaceBody(HostPartComponentDefinition def) { Def = def; }

        public IEnumerable<HostFace> AllFaces { get { return Shells.SelectMany(s => s.FaceList); } }
        public Inventor.Faces Faces { get { return new HostFaces(AllFaces); } }
        public Inventor.FaceShells FaceShells { get { return new HostFaceShells(Shells); } }

        // shell n (1-based) of this body, created when missing
        public HostFaceShell Shell(int n)
        {
            while (Shells.Count < n) Shells.Add(new HostFaceShell(this));
            return Shells[n - 1];
        }
        public HostFace AddFace(HostFace f, int shell = 1)
        {
            var s = Shell(shell);
            f.Shell = s;
            f.Def = Def;
            s.FaceList.Add(f);
            Def.Doc.Touch();
            return f;
        }
        // the edge's vertices are merged with the body's vertices at the same place
        public HostEdge AddEdge(HostEdge e)
        {
            e.Body = this;
            e.StartVertex = VertexAt(e.StartVertex.Point);
            e.StopVertex = VertexAt(e.StopVertex.Point);
            EdgeList.Add(e);
            Def.Doc.Touch();
            return e;
        }
        public HostVertex VertexAt(Inventor.Point p)
        {
            foreach (var v in VertexList) if (v.Point.DistanceTo(p) < 1e-9) return v;
            var nv = new HostVertex(new HostPoint(p.X, p.Y, p.Z)) { Body = this };
            VertexList.Add(nv);
            return nv;
        }
        public override string ToString() { return "Körper " + (Def.AllBodies().ToList().IndexOf(this) + 1); }
    }

    public class HostFaceShells : Inventor.FaceShells
    {
        public List<HostFaceShell> Items;
        public HostFaceShells(IEnumerable<HostFaceShell> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.FaceShell this[int Index] { get { return Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostFaceShell : Inventor.FaceShell
    {
        public HostSurfaceBody Body;
        public List<HostFace> FaceList = new List<HostFace>();
        public HostFaceShell(HostSurfaceBody body) { Body = body; }
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Faces Faces { get { return new HostFaces(FaceList); } }
        // axis-aligned box of the shell's facets
        public Inventor.Box RangeBox
        {
            get
            {
                var box = ModelMath.EmptyBox();
                foreach (var f in FaceList) foreach (var t in f.Facets) for (int i = 0; i < 9; i += 3) ModelMath.Grow(box, null, t[i], t[i + 1], t[i + 2]);
                if (box[0] > box[3]) box = new double[6];
                return new HostBox(new HostPoint(box[0], box[1], box[2]), new HostPoint(box[3], box[4], box[5]));
            }
        }
        public override string ToString() { return "Schale " + (Body.Shells.IndexOf(this) + 1); }
    }

    public class HostFaces : Inventor.Faces
    {
        public List<HostFace> Items;
        public HostFaces(IEnumerable<HostFace> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.Face this[int Index] { get { return Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public enum FaceKind { Plane, Cylinder, Cone, Other }

    public class HostFace : Inventor.Face
    {
        public FaceKind Kind;
        // triangles, 9 numbers each (x1 y1 z1 x2 y2 z2 x3 y3 z3, cm), counter-clockwise seen from outside
        public List<double[]> Facets = new List<double[]>();
        public HostFaceShell Shell;
        public HostPartComponentDefinition Def;        // the part holding the face (null for a loose copy)
        public HostAsset AppearanceOverride;            // null: the document's active appearance shows
        HostAttributeSets attributes;
        Inventor.PartFeature createdBy;

        public HostFace() { }
        public HostFace(FaceKind kind, object geometry) { Kind = kind; Geometry = geometry; }

        public Inventor.ObjectTypeEnum Type { get; set; }
        // HostPlane, HostCylinder, HostCone, or null for other surfaces
        public object Geometry { get; set; }
        // values for plane and other surfaces are not declared by the add-in: 0
        public Inventor.SurfaceTypeEnum SurfaceType
        {
            get
            {
                // Inventor reports kPlaneSurface for a plane and its own enum value for each other
                // surface kind, where this stub gives 0 for both.
                return Kind == FaceKind.Cylinder ? Inventor.SurfaceTypeEnum.kCylinderSurface
                    : Kind == FaceKind.Cone ? Inventor.SurfaceTypeEnum.kConeSurface : (Inventor.SurfaceTypeEnum)0;
            }
        }
        public virtual Inventor.PartFeature CreatedByFeature
        {
            // A face with no feature set gets a new HostPartFeature here, while Inventor returns
            // the feature that made the face.
            get { return createdBy ?? (createdBy = new HostPartFeature()); }
            set { createdBy = value; }
        }
        public virtual Inventor.AttributeSets AttributeSets
        {
            get { return attributes ?? (attributes = new HostAttributeSets(() => { if (Def != null) Def.Doc.Touch(); })); }
        }
        public HostAttributeSets AttributeSetsIfAny { get { return attributes; } }
        public virtual Inventor.Asset Appearance
        {
            get { return AppearanceOverride ?? (Def != null ? Def.Doc.ActiveAppearance : null); }
            set { AppearanceOverride = Def != null ? Def.Doc.AssetList.Import((HostAsset)value) : (HostAsset)value; if (Def != null) Def.Doc.Touch(); }
        }
        public virtual int Index { get { return Def == null ? 0 : Def.AllFaces().ToList().IndexOf(this) + 1; } }

        // Facets as the host hands them out: shared vertices, one normal each, 1-based indices.
        public void CalculateFacets(double Tolerance, out int VertexCount, out int FacetCount, out double[] VertexCoordinates, out double[] NormalVectors, out int[] VertexIndices)
        {
            // Tolerance is ignored, so the stored triangles are handed out as they are; Inventor
            // tessellates the face to the tolerance given.
            var coords = new List<double>();
            var normals = new List<double>();
            var indices = new List<int>();
            var seen = new Dictionary<string, int>();
            foreach (var t in Facets)
            {
                var fn = ModelMath.TriangleNormal(t);
                for (int i = 0; i < 9; i += 3)
                {
                    string key = t[i].ToString("R") + " " + t[i + 1].ToString("R") + " " + t[i + 2].ToString("R");
                    if (!seen.TryGetValue(key, out int k))
                    {
                        k = seen.Count + 1;
                        seen[key] = k;
                        coords.AddRange(new[] { t[i], t[i + 1], t[i + 2] });
                        normals.AddRange(VertexNormal(t[i], t[i + 1], t[i + 2], fn));
                    }
                    indices.Add(k);
                }
            }
            VertexCount = seen.Count; FacetCount = Facets.Count;
            VertexCoordinates = coords.ToArray(); NormalVectors = normals.ToArray(); VertexIndices = indices.ToArray();
        }
        double[] VertexNormal(double x, double y, double z, double[] facetNormal)
        {
            if (Geometry is HostPlane p) return new[] { p.Normal.X, p.Normal.Y, p.Normal.Z };
            if (Geometry is HostCylinder c)
            {
                var a = c.AxisVector; var b = c.BasePoint;
                double dx = x - b.X, dy = y - b.Y, dz = z - b.Z, d = dx * a.X + dy * a.Y + dz * a.Z;
                var r = new HostUnitVector(dx - d * a.X, dy - d * a.Y, dz - d * a.Z);
                return new[] { r.X, r.Y, r.Z };
            }
            return facetNormal;
        }

        // a loose copy (no shell, no part) with geometry and facets moved by m; keeps kind and appearance override
        public HostFace CopyTransformed(HostMatrix m)
        {
            var f = new HostFace(Kind, ModelMath.Transform(Geometry, m)) { AppearanceOverride = AppearanceOverride };
            foreach (var t in Facets) f.Facets.Add(ModelMath.TransformTriangle(t, m));
            return f;
        }

        public string KindLabel
        {
            get { return Kind == FaceKind.Plane ? "eben" : Kind == FaceKind.Cylinder ? "zylindrisch" : Kind == FaceKind.Cone ? "konisch" : "sonstige"; }
        }
        public override string ToString() { return "Fläche " + Index + " (" + KindLabel + ")"; }
    }

    // A face of a part seen in an assembly: geometry in assembly space; appearance and attributes are the native face's.
    public class HostFaceProxy : HostFace, Inventor.FaceProxy
    {
        public HostFace Native;
        public HostFaceProxy(HostFace native, HostComponentOccurrence occ, HostMatrix m)
        {
            Native = native;
            ContainingOccurrence = occ;
            Kind = native.Kind;
            Geometry = ModelMath.Transform(native.Geometry, m);
            foreach (var t in native.Facets) Facets.Add(ModelMath.TransformTriangle(t, m));
        }
        public Inventor.Face NativeObject { get { return Native; } }
        public Inventor.ComponentOccurrence ContainingOccurrence { get; set; }
        public override Inventor.PartFeature CreatedByFeature { get { return Native.CreatedByFeature; } set { Native.CreatedByFeature = value; } }
        public override Inventor.AttributeSets AttributeSets { get { return Native.AttributeSets; } }
        public override Inventor.Asset Appearance { get { return Native.Appearance; } set { Native.Appearance = value; } }
        public override int Index { get { return Native.Index; } }
        public override string ToString() { return base.ToString() + " – " + ((HostComponentOccurrence)ContainingOccurrence).Path; }
    }

    public class HostEdge : Inventor.Edge
    {
        public HostSurfaceBody Body;
        public Inventor.ComponentOccurrence ContainingOccurrence; // proxies
        public HostEdge NativeObject;                             // proxies

        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Vertex StartVertex { get; set; }
        public Inventor.Vertex StopVertex { get; set; }
        public Inventor.CurveTypeEnum GeometryType { get; set; }
        // HostLineSegment, HostCircle or HostArc3d
        public object Geometry { get; set; }

        public static HostEdge Line(Inventor.Point a, Inventor.Point b)
        {
            return new HostEdge { Geometry = new HostLineSegment(a, b), GeometryType = Inventor.CurveTypeEnum.kLineSegmentCurve, StartVertex = new HostVertex(a), StopVertex = new HostVertex(b) };
        }
        // a full circle starts and stops at the same point on it
        public static HostEdge Circle(Inventor.Point center, double nx, double ny, double nz, double r)
        {
            var c = new HostCircle(center, nx, ny, nz, r);
            var u = ModelMath.Perpendicular(c.Normal);
            var p = new HostPoint(center.X + r * u[0], center.Y + r * u[1], center.Z + r * u[2]);
            return new HostEdge { Geometry = c, GeometryType = Inventor.CurveTypeEnum.kCircleCurve, StartVertex = new HostVertex(p), StopVertex = new HostVertex(p) };
        }
        // an arc from start, turning by sweep (radians) about the normal
        public static HostEdge Arc(Inventor.Point center, double nx, double ny, double nz, double r, double sweep, Inventor.Point start)
        {
            var a = new HostArc3d(center, nx, ny, nz, r, sweep);
            var rot = new HostMatrix();
            rot.SetToRotation(sweep, new HostVector(a.Normal.X, a.Normal.Y, a.Normal.Z), center);
            return new HostEdge { Geometry = a, GeometryType = Inventor.CurveTypeEnum.kCircularArcCurve, StartVertex = new HostVertex(start), StopVertex = new HostVertex(rot.Apply(start)) };
        }

        // a loose copy moved by m, with its own vertices
        public HostEdge CopyTransformed(HostMatrix m)
        {
            return new HostEdge
            {
                Geometry = ModelMath.Transform(Geometry, m), GeometryType = GeometryType,
                StartVertex = new HostVertex(m.Apply(StartVertex.Point)), StopVertex = new HostVertex(m.Apply(StopVertex.Point))
            };
        }
        public HostEdge Proxy(HostComponentOccurrence occ, HostMatrix m, Dictionary<HostVertex, HostVertexProxy> vertexProxies)
        {
            var e = CopyTransformed(m);
            e.ContainingOccurrence = occ;
            e.NativeObject = this;
            e.StartVertex = HostVertexProxy.Of((HostVertex)StartVertex, occ, m, vertexProxies);
            e.StopVertex = HostVertexProxy.Of((HostVertex)StopVertex, occ, m, vertexProxies);
            return e;
        }
        public int Index { get { var n = NativeObject ?? this; return n.Body == null ? 0 : n.Body.Def.AllBodies().SelectMany(b => b.EdgeList).ToList().IndexOf(n) + 1; } }
        public override string ToString()
        {
            string kind = Geometry is Inventor.Circle ? "Kreis" : Geometry is Inventor.Arc3d ? "Bogen" : "Linie";
            string s = "Kante " + Index + " (" + kind + ")";
            return ContainingOccurrence == null ? s : s + " – " + ((HostComponentOccurrence)ContainingOccurrence).Path;
        }
    }

    public class HostVertex : Inventor.Vertex
    {
        public HostSurfaceBody Body;
        public HostVertex(Inventor.Point p) { Point = new HostPoint(p.X, p.Y, p.Z); }
        public Inventor.Point Point { get; set; }
        public int Index { get { return Body == null ? 0 : Body.Def.AllBodies().SelectMany(b => b.VertexList).ToList().IndexOf(this) + 1; } }
        public override string ToString() { return "Eckpunkt " + Index + " " + Point; }
    }

    public class HostVertexProxy : Inventor.VertexProxy, Inventor.Vertex
    {
        public HostVertex NativeObject;
        public Inventor.ComponentOccurrence ContainingOccurrence;
        public Inventor.Point Point { get; set; }
        // one proxy per native vertex within one listing
        public static HostVertexProxy Of(HostVertex v, HostComponentOccurrence occ, HostMatrix m, Dictionary<HostVertex, HostVertexProxy> made)
        {
            if (!made.TryGetValue(v, out var p)) made[v] = p = new HostVertexProxy { NativeObject = v, ContainingOccurrence = occ, Point = m.Apply(v.Point) };
            return p;
        }
        public override string ToString() { return "Eckpunkt " + NativeObject.Index + " " + Point + " – " + ((HostComponentOccurrence)ContainingOccurrence).Path; }
    }

    // ---------------------------------------------------------------- work features

    public class HostWorkPlanes : Inventor.WorkPlanes, IEnumerable
    {
        public HostDocumentBase Doc;
        public List<HostWorkPlane> Items = new List<HostWorkPlane>();
        public HostWorkPlanes(HostDocumentBase doc) { Doc = doc; }
        public int Count { get { return Items.Count; } }
        public Inventor.WorkPlane this[object Index] { get { return HostPaths.Pick(Items, Index, w => w.Name); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        // Origin features of every document: planes YZ, XZ, XY, axes X, Y, Z, the origin point; hidden.
        public static void AddOrigin(HostDocumentBase doc, HostWorkPlanes planes, HostWorkAxes axes, HostWorkPoints points)
        {
            var o = new HostPoint(0, 0, 0);
            planes.Items.Add(new HostWorkPlane(doc, "YZ-Ebene", new HostPlane(o, 1, 0, 0), false) { IsOrigin = true });
            planes.Items.Add(new HostWorkPlane(doc, "XZ-Ebene", new HostPlane(o, 0, 1, 0), false) { IsOrigin = true });
            planes.Items.Add(new HostWorkPlane(doc, "XY-Ebene", new HostPlane(o, 0, 0, 1), false) { IsOrigin = true });
            axes.Items.Add(new HostWorkAxis(doc, "X-Achse", new HostLine(o, 1, 0, 0), false) { IsOrigin = true });
            axes.Items.Add(new HostWorkAxis(doc, "Y-Achse", new HostLine(o, 0, 1, 0), false) { IsOrigin = true });
            axes.Items.Add(new HostWorkAxis(doc, "Z-Achse", new HostLine(o, 0, 0, 1), false) { IsOrigin = true });
            points.Items.Add(new HostWorkPoint(doc, "Ursprung", o, false) { IsOrigin = true });
        }

        // a plane parallel to a planar face, work plane or plane, moved by Offset (cm) along its normal
        public Inventor.WorkPlane AddByPlaneAndOffset(object Plane, object Offset, bool Construction)
        {
            // Construction is not passed on, so the plane is always a visible, regular one; in
            // Inventor, true makes a construction work plane instead.
            HostPlane p = Plane is HostWorkPlane w ? (HostPlane)w.Plane
                : Plane is HostFace f && f.Geometry is HostPlane fp ? fp
                : Plane is HostPlane hp ? hp : throw new ArgumentException("Keine ebene Fläche oder Arbeitsebene: " + Plane);
            double d = Convert.ToDouble(Offset, CultureInfo.InvariantCulture);
            var n = p.Normal;
            var root = new HostPoint(p.RootPoint.X + d * n.X, p.RootPoint.Y + d * n.Y, p.RootPoint.Z + d * n.Z);
            return Add(NextName("Arbeitsebene"), new HostPlane(root, n.X, n.Y, n.Z), true);
        }
        public HostWorkPlane Add(string name, HostPlane plane, bool visible)
        {
            var wp = new HostWorkPlane(Doc, name, plane, visible);
            Items.Add(wp);
            Doc.Touch();
            return wp;
        }
        public string NextName(string stem) { return ModelMath.NextName(stem, Items.Select(i => i.Name)); }
    }

    public class HostWorkPlane : Inventor.WorkPlane
    {
        public HostDocumentBase Doc;
        public string Name;
        public bool IsOrigin;                               // origin and coordinate-system features are not saved
        public Inventor.ComponentOccurrence ContainingOccurrence; // proxies
        public HostWorkPlane NativeObject;                  // proxies
        bool visible;
        public HostWorkPlane(HostDocumentBase doc, string name, HostPlane plane, bool visible) { Doc = doc; Name = name; Plane = plane; this.visible = visible; }
        public Inventor.Plane Plane { get; set; }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (NativeObject != null) NativeObject.Visible = value; else if (!IsOrigin) Doc.Touch(); }
        }
        public HostWorkPlane Proxy(HostComponentOccurrence occ, HostMatrix m)
        {
            return new HostWorkPlane(Doc, Name, (HostPlane)ModelMath.Transform(Plane, m), visible) { IsOrigin = IsOrigin, ContainingOccurrence = occ, NativeObject = this };
        }
        public override string ToString() { return "Arbeitsebene " + Name + (ContainingOccurrence == null ? "" : " – " + ((HostComponentOccurrence)ContainingOccurrence).Path); }
    }

    public class HostWorkPoints : Inventor.WorkPoints, IEnumerable
    {
        public HostDocumentBase Doc;
        public List<HostWorkPoint> Items = new List<HostWorkPoint>();
        public HostWorkPoints(HostDocumentBase doc) { Doc = doc; }
        public int Count { get { return Items.Count; } }
        public Inventor.WorkPoint this[object Index] { get { return HostPaths.Pick(Items, Index, w => w.Name); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        /// <summary>
        /// Construction is ignored and the point is always visible; in Inventor, true makes a
        /// construction work point.
        /// </summary>
        public Inventor.WorkPoint AddFixed(Inventor.Point Point, bool Construction) { return Add(NextName("Arbeitspunkt"), Point, true); }
        public HostWorkPoint Add(string name, Inventor.Point p, bool visible)
        {
            var wp = new HostWorkPoint(Doc, name, p, visible);
            Items.Add(wp);
            Doc.Touch();
            return wp;
        }
        public string NextName(string stem) { return ModelMath.NextName(stem, Items.Select(i => i.Name)); }
    }

    public class HostWorkPoint : Inventor.WorkPoint
    {
        public HostDocumentBase Doc;
        public string Name;
        public bool IsOrigin;
        public Inventor.ComponentOccurrence ContainingOccurrence;
        public HostWorkPoint NativeObject;
        bool visible;
        public HostWorkPoint(HostDocumentBase doc, string name, Inventor.Point p, bool visible) { Doc = doc; Name = name; Point = new HostPoint(p.X, p.Y, p.Z); this.visible = visible; }
        public Inventor.Point Point { get; set; }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (NativeObject != null) NativeObject.Visible = value; else if (!IsOrigin) Doc.Touch(); }
        }
        public HostWorkPoint Proxy(HostComponentOccurrence occ, HostMatrix m)
        {
            return new HostWorkPoint(Doc, Name, m.Apply(Point), visible) { IsOrigin = IsOrigin, ContainingOccurrence = occ, NativeObject = this };
        }
        public override string ToString() { return "Arbeitspunkt " + Name + " " + Point + (ContainingOccurrence == null ? "" : " – " + ((HostComponentOccurrence)ContainingOccurrence).Path); }
    }

    public class HostWorkAxes : Inventor.WorkAxes, IEnumerable
    {
        public HostDocumentBase Doc;
        public List<HostWorkAxis> Items = new List<HostWorkAxis>();
        public HostWorkAxes(HostDocumentBase doc) { Doc = doc; }
        public int Count { get { return Items.Count; } }
        public Inventor.WorkAxis this[object Index] { get { return HostPaths.Pick(Items, Index, w => w.Name); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        // points: Point, WorkPoint, Vertex or VertexProxy
        public Inventor.WorkAxis AddByTwoPoints(object Point1, object Point2, bool Construction)
        {
            var a = ModelMath.PointOf(Point1); var b = ModelMath.PointOf(Point2);
            // Construction is ignored here as well, so the axis is always a visible, regular one,
            // unlike Inventor, where true makes a construction work axis.
            return Add(NextName("Arbeitsachse"), new HostLine(a, b.X - a.X, b.Y - a.Y, b.Z - a.Z), true);
        }
        public HostWorkAxis Add(string name, HostLine line, bool visible)
        {
            var wa = new HostWorkAxis(Doc, name, line, visible);
            Items.Add(wa);
            Doc.Touch();
            return wa;
        }
        public string NextName(string stem) { return ModelMath.NextName(stem, Items.Select(i => i.Name)); }
    }

    public class HostWorkAxis : Inventor.WorkAxis
    {
        public HostDocumentBase Doc;
        public string Name;
        public bool IsOrigin;
        public Inventor.ComponentOccurrence ContainingOccurrence;
        public HostWorkAxis NativeObject;
        bool visible;
        public HostWorkAxis(HostDocumentBase doc, string name, HostLine line, bool visible) { Doc = doc; Name = name; Line = line; this.visible = visible; }
        public Inventor.Line Line { get; set; }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (NativeObject != null) NativeObject.Visible = value; else if (!IsOrigin) Doc.Touch(); }
        }
        public HostWorkAxis Proxy(HostComponentOccurrence occ, HostMatrix m)
        {
            return new HostWorkAxis(Doc, Name, (HostLine)ModelMath.Transform(Line, m), visible) { IsOrigin = IsOrigin, ContainingOccurrence = occ, NativeObject = this };
        }
        public override string ToString() { return "Arbeitsachse " + Name + (ContainingOccurrence == null ? "" : " – " + ((HostComponentOccurrence)ContainingOccurrence).Path); }
    }

    public class HostWorkSurfaces : Inventor.WorkSurfaces
    {
        public List<HostWorkSurface> Items;
        public HostWorkSurfaces(IEnumerable<HostWorkSurface> items) { Items = items.ToList(); }
        public int Count { get { return Items.Count; } }
        public Inventor.WorkSurface this[object Index] { get { return HostPaths.Pick(Items, Index, s => s.ToString()); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostWorkSurface : Inventor.WorkSurface
    {
        public HostSurfaceBody Body;
        public HostWorkSurface(HostSurfaceBody body) { Body = body; }
        public Inventor.SurfaceBodies SurfaceBodies { get { return new HostSurfaceBodies(new[] { Body }); } }
        public override string ToString() { return "Arbeitsfläche " + (Body.Def.Surfaces.IndexOf(this) + 1); }
    }

    // ---------------------------------------------------------------- user coordinate systems

    public class HostUserCoordinateSystems : Inventor.UserCoordinateSystems
    {
        public HostPartComponentDefinition Def;
        public List<HostUserCoordinateSystem> Items = new List<HostUserCoordinateSystem>();
        public HostUserCoordinateSystems(HostPartComponentDefinition def) { Def = def; }
        public int Count { get { return Items.Count; } }
        public Inventor.UserCoordinateSystemDefinition CreateDefinition() { return new HostUserCoordinateSystemDefinition(); }
        public Inventor.UserCoordinateSystem Add(Inventor.UserCoordinateSystemDefinition Definition)
        {
            var u = Add(ModelMath.NextName("BKS", Items.Select(i => i.Name)), ((HostUserCoordinateSystemDefinition)Definition).Matrix, true);
            Def.Doc.Touch();
            return u;
        }
        public HostUserCoordinateSystem Add(string name, HostMatrix m, bool visible)
        {
            var u = new HostUserCoordinateSystem(Def, name, m, visible);
            Items.Add(u);
            return u;
        }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public class HostUserCoordinateSystemDefinition : Inventor.UserCoordinateSystemDefinition
    {
        public HostMatrix Matrix = new HostMatrix();
        public Inventor.Matrix Transformation { get { return Matrix.Copy(); } set { Matrix = ((HostMatrix)value).Copy(); } }
    }

    // Origin, axes and planes follow the transformation: origin = M·0, X/Y/Z = M's columns, XY plane normal Z, etc.
    public class HostUserCoordinateSystem : Inventor.UserCoordinateSystem
    {
        public HostPartComponentDefinition Def;
        public HostWorkPoint OriginPoint;
        public HostWorkAxis X, Y, Z;
        public HostWorkPlane XY, XZ, YZ;
        HostMatrix matrix;
        string name;
        bool visible;
        HostAttributeSets attributes;

        public HostUserCoordinateSystem(HostPartComponentDefinition def, string name, HostMatrix m, bool visible)
        {
            Def = def; this.name = name; this.visible = visible;
            var doc = def.Doc; var o = new HostPoint(0, 0, 0);
            OriginPoint = new HostWorkPoint(doc, name + ": Ursprung", o, true) { IsOrigin = true };
            X = new HostWorkAxis(doc, name + ": X-Achse", new HostLine(o, 1, 0, 0), true) { IsOrigin = true };
            Y = new HostWorkAxis(doc, name + ": Y-Achse", new HostLine(o, 0, 1, 0), true) { IsOrigin = true };
            Z = new HostWorkAxis(doc, name + ": Z-Achse", new HostLine(o, 0, 0, 1), true) { IsOrigin = true };
            XY = new HostWorkPlane(doc, name + ": XY-Ebene", new HostPlane(o, 0, 0, 1), true) { IsOrigin = true };
            XZ = new HostWorkPlane(doc, name + ": XZ-Ebene", new HostPlane(o, 0, 1, 0), true) { IsOrigin = true };
            YZ = new HostWorkPlane(doc, name + ": YZ-Ebene", new HostPlane(o, 1, 0, 0), true) { IsOrigin = true };
            SetMatrix(m);
        }
        public IEnumerable<HostWorkPlane> Planes { get { return new[] { XY, XZ, YZ }; } }
        public IEnumerable<HostWorkAxis> Axes { get { return new[] { X, Y, Z }; } }

        void SetMatrix(HostMatrix m)
        {
            matrix = m.Copy();
            var o = matrix.Apply(new HostPoint(0, 0, 0));
            var x = matrix.ApplyToVector(1, 0, 0); var y = matrix.ApplyToVector(0, 1, 0); var z = matrix.ApplyToVector(0, 0, 1);
            OriginPoint.Point = o;
            X.Line = new HostLine(o, x.X, x.Y, x.Z); Y.Line = new HostLine(o, y.X, y.Y, y.Z); Z.Line = new HostLine(o, z.X, z.Y, z.Z);
            XY.Plane = new HostPlane(o, z.X, z.Y, z.Z); XZ.Plane = new HostPlane(o, y.X, y.Y, y.Z); YZ.Plane = new HostPlane(o, x.X, x.Y, x.Z);
        }

        public Inventor.AttributeSets AttributeSets { get { return Attributes; } }
        public HostAttributeSets Attributes { get { return attributes ?? (attributes = new HostAttributeSets(() => Def.Doc.Touch())); } }
        public Inventor.WorkPoint Origin { get { return OriginPoint; } }
        public Inventor.WorkAxis XAxis { get { return X; } }
        public Inventor.WorkAxis YAxis { get { return Y; } }
        public Inventor.WorkAxis ZAxis { get { return Z; } }
        public Inventor.WorkPlane XYPlane { get { return XY; } }
        public Inventor.WorkPlane XZPlane { get { return XZ; } }
        public Inventor.WorkPlane YZPlane { get { return YZ; } }
        public bool Visible { get { return visible; } set { visible = value; Def.Doc.Touch(); } }
        // names are unique within the part: a taken name throws
        public string Name
        {
            get { return name; }
            set
            {
                if (Def.Ucs.Items.Any(u => u != this && u.name == value)) throw new ArgumentException("Name schon vergeben: " + value);
                name = value; Def.Doc.Touch();
            }
        }
        public Inventor.Matrix Transformation { get { return matrix.Copy(); } set { SetMatrix((HostMatrix)value); Def.Doc.Touch(); } }
        public HostMatrix Matrix { get { return matrix; } }
        public override string ToString() { return "BKS " + name; }
    }

    // ---------------------------------------------------------------- attributes

    public class HostAttributeSets : Inventor.AttributeSets
    {
        public List<HostAttributeSet> Items = new List<HostAttributeSet>();
        public Action Changed;
        public HostAttributeSets(Action changed) { Changed = changed; }
        public int Count { get { return Items.Count; } }
        public Inventor.AttributeSet this[object Index] { get { return HostPaths.Pick(Items, Index, s => s.Name); } }
        public bool get_NameIsUsed(string AttributeSetName) { return Items.Any(s => s.Name == AttributeSetName); }
        public Inventor.AttributeSet Add(string AttributeSetName, bool CopyWithOwner = false)
        {
            // CopyWithOwner is ignored here; in Inventor it decides whether the set goes along
            // when its owner is copied.
            if (get_NameIsUsed(AttributeSetName)) throw new ArgumentException("Attributsatz schon vorhanden: " + AttributeSetName);
            var s = new HostAttributeSet(this, AttributeSetName);
            Items.Add(s);
            Changed();
            return s;
        }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public class HostAttributeSet : Inventor.AttributeSet
    {
        public HostAttributeSets Parent;
        public List<HostAttribute> Items = new List<HostAttribute>();
        string name;
        public HostAttributeSet(HostAttributeSets parent, string name) { Parent = parent; this.name = name; }
        public string Name { get { return name; } set { name = value; Parent.Changed(); } }
        public int Count { get { return Items.Count; } }
        public Inventor.Attribute this[object Index] { get { return HostPaths.Pick(Items, Index, a => a.Name); } }
        public Inventor.Attribute Add(string AttributeName, Inventor.ValueTypeEnum ValueType, object Value)
        {
            if (Items.Any(a => a.Name == AttributeName)) throw new ArgumentException("Attribut schon vorhanden: " + AttributeName);
            var a = new HostAttribute(this, AttributeName, ValueType, Value);
            Items.Add(a);
            Parent.Changed();
            return a;
        }
        public void Delete() { Parent.Items.Remove(this); Parent.Changed(); }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
        public override string ToString() { return "Attributsatz " + name; }
    }

    public class HostAttribute : Inventor.Attribute
    {
        public HostAttributeSet Set;
        public string Name;
        public Inventor.ValueTypeEnum ValueType;
        object value;
        public HostAttribute(HostAttributeSet set, string name, Inventor.ValueTypeEnum type, object value) { Set = set; Name = name; ValueType = type; this.value = value; }
        public Inventor.ObjectTypeEnum Type { get; set; }
        public object Value { get { return value; } set { this.value = value; Set.Parent.Changed(); } }
        public override string ToString() { return Name + " = " + value; }
    }

    // ---------------------------------------------------------------- appearances

    public class HostAssets : Inventor.Assets
    {
        public HostPartDocument Doc;
        public List<HostAsset> Items = new List<HostAsset>();
        public HostAssets(HostPartDocument doc) { Doc = doc; }
        public int Count { get { return Items.Count; } }
        // by 1-based index, or by name, then by display name
        public Inventor.Asset this[object Index]
        {
            get
            {
                if (Index is string s) return Items.FirstOrDefault(a => a.Name == s) ?? HostPaths.Pick(Items, s, a => a.DisplayName);
                return HostPaths.Pick(Items, Index, a => a.Name);
            }
        }
        // Add(kind, category, name, display name): a new appearance, grey until its colour is set
        public Inventor.Asset Add(Inventor.AssetTypeEnum AssetType, string LocalType, object Reserved = null, object DisplayName = null)
        {
            // AssetType and LocalType are ignored, so every new asset is an appearance holding
            // only a colour; in Inventor they choose the kind of asset made.
            string dn = DisplayName as string;
            string n = Reserved as string ?? dn ?? "Darstellung";
            var a = AddAsset(UniqueName(n), dn ?? n, new HostColor(160, 160, 160, 1));
            Doc.Touch();
            return a;
        }
        public HostAsset AddAsset(string name, string displayName, HostColor color)
        {
            var a = new HostAsset(this, name, displayName, color);
            Items.Add(a);
            return a;
        }
        public string UniqueName(string name)
        {
            if (!Items.Any(a => a.Name == name)) return name;
            return ModelMath.NextName(name + "_", Items.Select(a => a.Name));
        }
        // an appearance of another document becomes one of this document (same name and colour, or a copy)
        public HostAsset Import(HostAsset a)
        {
            if (a == null || a.Owner == this) return a;
            var c = a.Color;
            var same = Items.FirstOrDefault(x => x.Name == a.Name && x.Color.Red == c.Red && x.Color.Green == c.Green && x.Color.Blue == c.Blue);
            return same ?? AddAsset(UniqueName(a.Name), a.DisplayName, new HostColor(c.Red, c.Green, c.Blue, c.Opacity));
        }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    // An appearance: name, display name and one value, "generic_diffuse" (its colour).
    public class HostAsset : Inventor.Asset
    {
        public HostAssets Owner;
        public HostColorAssetValue Diffuse;
        string name, displayName;
        public HostAsset(HostAssets owner, string name, string displayName, HostColor color)
        {
            Owner = owner; this.name = name; this.displayName = displayName;
            Diffuse = new HostColorAssetValue(this, color);
        }
        public HostColor Color { get { return (HostColor)Diffuse.Value; } }
        public Inventor.AssetValue this[object Index]
        {
            get
            {
                if ((Index as string) == "generic_diffuse" || (!(Index is string) && Convert.ToInt32(Index) == 1)) return Diffuse;
                throw new ArgumentException("Kein Wert " + Index + " in " + name);
            }
        }
        public string DisplayName { get { return displayName; } set { displayName = value; Owner.Doc.Touch(); } }
        public string Name { get { return name; } }
        // a copy in the same document; its name and display name are the given one
        public Inventor.Asset Duplicate(object NewDisplayName = null)
        {
            string dn = NewDisplayName as string ?? displayName + " 1";
            var c = Color;
            var a = Owner.AddAsset(Owner.UniqueName(dn), dn, new HostColor(c.Red, c.Green, c.Blue, c.Opacity));
            Owner.Doc.Touch();
            return a;
        }
        public IEnumerator GetEnumerator() { return new object[] { Diffuse }.GetEnumerator(); }
        public override string ToString() { return "Darstellung " + displayName; }
    }

    public class HostColorAssetValue : Inventor.ColorAssetValue, Inventor.AssetValue
    {
        public HostAsset Asset;
        Inventor.Color color;
        public HostColorAssetValue(HostAsset asset, HostColor color) { Asset = asset; this.color = color; }
        public Inventor.Color Value
        {
            get { return color; }
            set { color = new HostColor(value.Red, value.Green, value.Blue, value is HostColor hc ? hc.Opacity : 1); Asset.Owner.Doc.Touch(); }
        }
    }

    // ---------------------------------------------------------------- display: visibility, views, camera, selection

    public class HostObjectVisibility : Inventor.ObjectVisibility
    {
        public bool AllWorkFeatures { get; set; } = true;
        public bool SketchDimensions { get; set; } = true;
        public bool Sketches { get; set; } = true;
        public bool Sketches3D { get; set; } = true;
        public bool UCSTriads { get; set; } = true;
        public bool UserWorkAxes { get; set; } = true;
        public bool UserWorkPlanes { get; set; } = true;
        public bool UserWorkPoints { get; set; } = true;
        public bool WeldmentSymbols { get; set; } = true;
    }

    public class HostViews : Inventor.Views
    {
        public HostView View;
        public HostViews(HostView view) { View = view; }
        public int Count { get { return 1; } }
        /// <summary>
        /// Count is fixed at 1 and only index 1 works, whereas an Inventor document can have
        /// several views.
        /// </summary>
        public Inventor.View this[int Index] { get { if (Index != 1) throw new ArgumentOutOfRangeException("Index"); return View; } }
    }

    // One view per document. Camera, display mode and ground flags keep the values set; the view commands are
    // recorded in the status line. Fit aims the camera at the shown geometry's box, keeping the viewing direction.
    public class HostView : Inventor.View
    {
        public HostDocumentBase Doc;
        public HostCamera Cam = new HostCamera();
        public HostCamera HomeCamera, TopCamera, FrontCamera;
        public HostView(HostDocumentBase doc) { Doc = doc; }

        public int Top { get { return HostApplication.Current.Top; } }
        public int Left { get { return HostApplication.Current.Left; } }
        public Inventor.Camera Camera { get { return Cam; } }
        public Inventor.DisplayModeEnum DisplayMode { get; set; } = Inventor.DisplayModeEnum.kShadedRendering;
        public bool ShowGroundReflections { get; set; }
        public bool ShowGroundShadows { get; set; }

        public void GoHome() { if (HomeCamera != null) Cam.CopyFrom(HomeCamera); else Fit(false); Note("Ansicht: Grundansicht"); }
        /// <summary>
        /// Update does nothing here, where Inventor redraws the view.
        /// </summary>
        public void Update() { }
        public void SetCurrentAsTop() { TopCamera = Cam.Clone(); Note("Ansicht: aktuelle Ansicht als Draufsicht"); }
        public void ResetFront() { FrontCamera = Cam.Clone(); Note("Ansicht: Vorderansicht gesetzt"); }
        public void SetCurrentAsHome(bool FitToView) { if (FitToView) Fit(false); HomeCamera = Cam.Clone(); Note("Ansicht: aktuelle Ansicht als Grundansicht"); }
        public void Fit(bool DoUpdate)
        {
            var box = ModelBox();
            if (box != null)
            {
                var t = new HostPoint((box[0] + box[3]) / 2, (box[1] + box[4]) / 2, (box[2] + box[5]) / 2);
                double size = Math.Max(1, Math.Sqrt(Math.Pow(box[3] - box[0], 2) + Math.Pow(box[4] - box[1], 2) + Math.Pow(box[5] - box[2], 2)));
                var d = new HostUnitVector(Cam.Eye.X - Cam.Target.X, Cam.Eye.Y - Cam.Target.Y, Cam.Eye.Z - Cam.Target.Z);
                Cam.Target = t;
                Cam.Eye = new HostPoint(t.X + 2 * size * d.X, t.Y + 2 * size * d.Y, t.Z + 2 * size * d.Z);
            }
            Note("Ansicht: Zoom alles");
        }
        // a blank (white) monochrome BMP of the asked size
        public void SaveAsBitmap(string FullFileName, int Width, int Height)
        {
            // Inventor writes an image of the rendered view; this stub draws nothing and only
            // fills in the header, the two-colour palette and zeroed pixel rows.
            int row = (Width + 31) / 32 * 4, size = 62 + row * Height;
            var b = new byte[size];
            b[0] = (byte)'B'; b[1] = (byte)'M';
            BitConverter.GetBytes(size).CopyTo(b, 2);
            BitConverter.GetBytes(62).CopyTo(b, 10);
            BitConverter.GetBytes(40).CopyTo(b, 14);
            BitConverter.GetBytes(Width).CopyTo(b, 18);
            BitConverter.GetBytes(Height).CopyTo(b, 22);
            BitConverter.GetBytes((short)1).CopyTo(b, 26);
            BitConverter.GetBytes((short)1).CopyTo(b, 28);
            BitConverter.GetBytes(row * Height).CopyTo(b, 34);
            BitConverter.GetBytes(2835).CopyTo(b, 38); BitConverter.GetBytes(2835).CopyTo(b, 42);
            BitConverter.GetBytes(2).CopyTo(b, 46);
            b[54] = b[55] = b[56] = 255;   // palette: 0 = white, 1 = black; all pixels 0
            File.WriteAllBytes(HostPaths.ToFs(FullFileName), b);
            Note("Ansicht als Bild gespeichert: " + Path.GetFileName(HostPaths.ToFs(FullFileName)));
        }
        double[] ModelBox()
        {
            if (Doc is HostPartDocument p) return p.Def.Box(new HostMatrix());
            var a = (HostAssemblyDocument)Doc;
            var box = ModelMath.EmptyBox();
            foreach (var o in a.Def.Leaves(true))
            {
                var b = ((HostPartDocument)o.ReferencedDoc).Def.Box(o.Global());
                if (b != null) { ModelMath.Grow(box, null, b[0], b[1], b[2]); ModelMath.Grow(box, null, b[3], b[4], b[5]); }
            }
            return box[0] > box[3] ? null : box;
        }
        static void Note(string text) { HostApplication.Current.Status(text); }
    }

    public class HostCamera : Inventor.Camera
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Point Eye { get; set; } = new HostPoint(0, 0, 100);
        public Inventor.Point Target { get; set; } = new HostPoint(0, 0, 0);
        public Inventor.UnitVector UpVector { get; set; } = new HostUnitVector(0, 1, 0);
        public int Applied;   // how often Apply ran
        /// <summary>
        /// Apply only counts its calls, while in Inventor it moves the view to the camera's eye,
        /// target and up vector.
        /// </summary>
        public void Apply() { Applied++; }
        public HostCamera Clone() { var c = new HostCamera(); c.CopyFrom(this); return c; }
        public void CopyFrom(HostCamera c) { Eye = c.Eye.Copy(); Target = c.Target.Copy(); UpVector = new HostUnitVector(c.UpVector.X, c.UpVector.Y, c.UpVector.Z); }
        public override string ToString() { return "Kamera " + Eye + " → " + Target; }
    }

    public class HostSelectSet : Inventor.SelectSet, IEnumerable
    {
        public List<object> Items = new List<object>();
        public int Count { get { return Items.Count; } }
        public void Clear() { Items.Clear(); }
        public void Select(object Entity) { if (!Items.Contains(Entity)) Items.Add(Entity); }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostDisplaySettings : Inventor.DisplaySettings
    {
        public Inventor.GroundPlaneSettings GroundPlaneSettings { get; } = new HostGroundPlaneSettings();
    }

    public class HostGroundPlaneSettings : Inventor.GroundPlaneSettings
    {
        public bool AutoResize { get; set; }
        public bool DisplayGridLines { get; set; } = true;
    }

    public class HostLightingStyles : Inventor.LightingStyles
    {
        public List<HostLightingStyle> Items = new List<HostLightingStyle>
        {
            new HostLightingStyle { Name = "Standard" }, new HostLightingStyle { Name = "Zwei Leuchten" }, new HostLightingStyle { Name = "Hell" }
        };
        public Inventor.LightingStyle this[object Index] { get { return HostPaths.Pick(Items, Index, s => s.Name); } }
        public int Count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostLightingStyle : Inventor.LightingStyle
    {
        public string Name { get; set; }
        public override string ToString() { return "Beleuchtung " + Name; }
    }

    // ---------------------------------------------------------------- geometry helpers of the model

    public static class ModelMath
    {
        public static object Transform(object g, HostMatrix m)
        {
            switch (g)
            {
                case null: return null;
                case HostPlane p: { var n = m.ApplyToVector(p.Normal.X, p.Normal.Y, p.Normal.Z); return new HostPlane(m.Apply(p.RootPoint), n.X, n.Y, n.Z); }
                case HostCylinder c: { var a = m.ApplyToVector(c.AxisVector.X, c.AxisVector.Y, c.AxisVector.Z); return new HostCylinder(m.Apply(c.BasePoint), a.X, a.Y, a.Z, c.Radius); }
                case HostCone c: { var a = m.ApplyToVector(c.AxisVector.X, c.AxisVector.Y, c.AxisVector.Z); return new HostCone(m.Apply(c.BasePoint), a.X, a.Y, a.Z, c.Radius, c.HalfAngle); }
                case HostLineSegment s: return new HostLineSegment(m.Apply(s.StartPoint), m.Apply(s.EndPoint));
                case HostCircle c: { var n = m.ApplyToVector(c.Normal.X, c.Normal.Y, c.Normal.Z); return new HostCircle(m.Apply(c.Center), n.X, n.Y, n.Z, c.Radius); }
                case HostArc3d c: { var n = m.ApplyToVector(c.Normal.X, c.Normal.Y, c.Normal.Z); return new HostArc3d(m.Apply(c.Center), n.X, n.Y, n.Z, c.Radius, c.SweepAngle); }
                case HostLine l: { var d = m.ApplyToVector(l.Direction.X, l.Direction.Y, l.Direction.Z); return new HostLine(m.Apply(l.RootPoint), d.X, d.Y, d.Z); }
                default: throw new ArgumentException("Unbekannte Geometrie: " + g);
            }
        }
        public static double[] TransformTriangle(double[] t, HostMatrix m)
        {
            var r = new double[9];
            for (int i = 0; i < 9; i += 3)
            {
                var p = m.Apply(new HostPoint(t[i], t[i + 1], t[i + 2]));
                r[i] = p.X; r[i + 1] = p.Y; r[i + 2] = p.Z;
            }
            return r;
        }
        public static double[] TriangleNormal(double[] t)
        {
            double ax = t[3] - t[0], ay = t[4] - t[1], az = t[5] - t[2], bx = t[6] - t[0], by = t[7] - t[1], bz = t[8] - t[2];
            var n = new HostUnitVector(ay * bz - az * by, az * bx - ax * bz, ax * by - ay * bx);
            return new[] { n.X, n.Y, n.Z };
        }
        // a unit vector perpendicular to n
        public static double[] Perpendicular(Inventor.UnitVector n)
        {
            double[] e = Math.Abs(n.X) < 0.9 ? new double[] { 1, 0, 0 } : new double[] { 0, 1, 0 };
            var u = new HostUnitVector(n.Y * e[2] - n.Z * e[1], n.Z * e[0] - n.X * e[2], n.X * e[1] - n.Y * e[0]);
            // (n × e) × n: the part of e perpendicular to n, so for n = Z it is X
            var w = new HostUnitVector(u.Y * n.Z - u.Z * n.Y, u.Z * n.X - u.X * n.Z, u.X * n.Y - u.Y * n.X);
            return new[] { w.X, w.Y, w.Z };
        }
        public static Inventor.Point PointOf(object o)
        {
            switch (o)
            {
                case Inventor.Point p: return p;
                case Inventor.WorkPoint w: return w.Point;
                case Inventor.Vertex v: return v.Point;
                case Inventor.VertexProxy v: return v.Point;
                default: throw new ArgumentException("Kein Punkt: " + o);
            }
        }
        // box as min x,y,z, max x,y,z; empty while min > max
        public static double[] EmptyBox() { return new[] { double.MaxValue, double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MinValue }; }
        public static void Grow(double[] box, HostMatrix m, double x, double y, double z)
        {
            if (m != null) { var p = m.Apply(new HostPoint(x, y, z)); x = p.X; y = p.Y; z = p.Z; }
            box[0] = Math.Min(box[0], x); box[1] = Math.Min(box[1], y); box[2] = Math.Min(box[2], z);
            box[3] = Math.Max(box[3], x); box[4] = Math.Max(box[4], y); box[5] = Math.Max(box[5], z);
        }
        public static bool StrictlyInside(double[] inner, double[] outer)
        {
            const double eps = 1e-9;
            for (int i = 0; i < 3; i++)
                if (inner[i] <= outer[i] + eps || inner[i + 3] >= outer[i + 3] - eps) return false;
            return true;
        }
        // stem + the next number not yet used
        public static string NextName(string stem, IEnumerable<string> taken)
        {
            var set = new HashSet<string>(taken);
            int n = 1;
            while (set.Contains(stem + n)) n++;
            return stem + n;
        }
    }
}
