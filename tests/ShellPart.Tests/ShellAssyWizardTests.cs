/*
 * Walks the assembly wizard step by step in the scripted host and checks what each step leaves
 * behind: bitmaps, derived parts, features, DIN4003 copies, neutral files, zips and catalogue
 * entries. The helpers at the top register pick answers before the button that starts a pick and
 * walk the earlier steps, so each later test relies on the earlier steps working as their own
 * tests check. Results are read back from the saved files through a separate HostDocuments, not
 * from the running host. Catalogue snapshots the shared catalogue folder and restores it on
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using InventorHost;
using Xunit;

namespace ShellPart.Tests
{
    // The assembly wizard from the host's ShellAssy button: frmShellAssy → frmPrepare → frmAssyStructure →
    // frmAssySimplify → frmCSWAssy, walked on a copy of the example assembly (output folder Werk\SP-1000\).
    public class ShellAssyWizardTests
    {
        // ---------------------------------------------------------------- walking the wizard

        static int Index(MainWindow w, Func<object, bool> which) { return w.PickList.Items.Cast<object>().ToList().FindIndex(o => which(o)); }
        /// <summary>
        /// Registers one answer for the host's next pick: the first entry of the pick list that the
        /// predicate matches, located by Index.
        /// </summary>
        static void PickNext(HostApplication app, Func<object, bool> which) { Driver.WhenPicking(app, w => w.Pick(Index(w, which))); }
        static void EscapeNext(HostApplication app) { Driver.WhenPicking(app, w => w.Escape()); }
        static bool Occurrence(object o, string name) { return o is HostComponentOccurrence c && c.Name == name; }
        /// <summary>
        /// The normal's Z is compared within 1e-9, so nz = -1 selects a face facing down and nz = 1
        /// one facing up.
        /// </summary>
        static bool PlanarFace(object o, double nz) { return o is Inventor.Face f && f.Geometry is Inventor.Plane p && Math.Abs(p.Normal.Z - nz) < 1e-9; }
        static bool CylinderFace(object o) { return o is Inventor.Face f && f.Geometry is Inventor.Cylinder; }

        /// <summary>
        /// With release set, radFreigabe is chosen before any step; the release test needs this to
        /// find grpFreigabe enabled in step 4.
        /// </summary>
        static frmShellAssy Start(HostApplication app, bool release = false)
        {
            app.MainWindow.RibbonButton("ShellAssy").PerformClick();
            var wizard = Driver.Open<frmShellAssy>().Single();
            if (release) Driver.Find<RadioButton>(wizard, "radFreigabe").Checked = true;
            return wizard;
        }

        // Step 1 as in the part wizard: zero point on the plate's lower face and the shaft's axis, then Weiter twice.
        static void Prepare(HostApplication app, frmShellAssy wizard)
        {
            Driver.Click(wizard, "btnStart");
            var prep = Driver.Open<frmPrepare>().Single();
            // Each pick answer is registered right before the button whose pick it answers: the
            // lower planar face for btnSelFace, then the cylinder for btnSelShaft.
            PickNext(app, o => PlanarFace(o, -1));
            Driver.Click(prep, "btnSelFace");
            PickNext(app, CylinderFace);
            Driver.Click(prep, "btnSelShaft");
            // Weiter and then btnSave close frmPrepare; the first test checks that this shows the
            // wizard again.
            Driver.Click(prep, "btnNext");
            Driver.Click(prep, "btnSave");
        }

        static frmAssyStructure Structure(frmShellAssy wizard)
        {
            Driver.Click(wizard, "btnAssyStructure");
            return Driver.Open<frmAssyStructure>().Single();
        }

        // Step 2 by hand: helper 1 gets the plate and the core picked, helper 2 all that is still visible (the shaft;
        // the screw was hidden by step 1 as ExcludeParts.txt names it); Weiter derives both.
        static void TwoHelpers(HostApplication app, frmAssyStructure st, string baseColour = null)
        {
            // The base colour is chosen before any helper is made; the step 3 test passes "Weiß"
            // and finds it on every DIN4003 part.
            if (baseColour != null) Driver.Find<ComboBox>(st, "cmbBaseColors").SelectedItem = baseColour;
            Driver.Click(st, "btnNewAssy");
            PickNext(app, o => Occurrence(o, "Platte:1"));
            PickNext(app, o => Occurrence(o, "Kern:1"));
            // The Escape ends the instance pick that btnSelInstance starts, after Platte:1 and
            // Kern:1 were taken into helper 1.
            EscapeNext(app);
            Driver.Click(st, "btnSelInstance");
            Driver.Click(st, "btnSaveTempAssy");
            Driver.Click(st, "btnNewAssy");
            // Helper 2 gets only what is still visible; the manual test shows the occurrences
            // picked for helper 1 were hidden by that pick.
            Driver.Click(st, "btnAllVisivble");
            Driver.Click(st, "btnSaveTempAssy");
            // btnSave derives one part per saved helper, numbered in save order: Part(1) from
            // plate and core, Part(2) from the shaft.
            Driver.Click(st, "btnSave");
        }

        // The wizard walked up to an open frmAssySimplify with the two parts of TwoHelpers.
        static frmAssySimplify ToSimplify(HostApplication app, frmShellAssy wizard, string baseColour = null)
        {
            Prepare(app, wizard);
            TwoHelpers(app, Structure(wizard), baseColour);
            Driver.Click(wizard, "btnSimplify");
            return Driver.Open<frmAssySimplify>().Single();
        }

        static frmCSWAssy ToCswAssy(HostApplication app, frmShellAssy wizard)
        {
            var simp = ToSimplify(app, wizard);
            // Part(1) is opened before Weiter; Answer is Yes for btnNext, which the Weiter test
            // shows keeps the form open on No, and OK for btnColors.
            Choose(simp, Part(1));
            Driver.Answer = DialogResult.Yes;
            Driver.Click(simp, "btnNext");
            Driver.Answer = DialogResult.OK;
            Driver.Click(wizard, "btnColors");
            return Driver.Open<frmCSWAssy>().Single();
        }

        static void Choose(Form form, string part) { Driver.Find<ComboBox>(form, "cmbIPTs").SelectedItem = part; }

        // frmiUCS from frmCSWAssy on the shaft part: an MCS where the shaft's axis meets its upper cap.
        static void SetUcs(HostApplication app, frmCSWAssy csw)
        {
            // The upper planar face and the cylinder give the MCS; closing frmiUCS returns to
            // frmCSWAssy, which the step 4 test finds visible again.
            Driver.Click(csw, "btnCSW");
            var ucs = Driver.Open<frmiUCS>().Single();
            Driver.Click(ucs, "btnUCS");
            PickNext(app, o => PlanarFace(o, 1));
            Driver.Click(ucs, "btnSelFace");
            PickNext(app, CylinderFace);
            Driver.Click(ucs, "btnSelShaft");
            ucs.Close();
        }

        // ---------------------------------------------------------------- reading results

        static string Out(string model) { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(model)), "SP-1000"); }
        /// <summary>
        /// Part(2) gives "OBREREN_SP-1000_2_OBREREN.ipt" and Part(1, "DIN4003") gives
        /// "OBREREN_SP-1000_1_DIN4003.ipt".
        /// </summary>
        static string Part(int n, string kind = "OBREREN") { return "OBREREN_SP-1000_" + n + "_" + kind + ".ipt"; }

        // a saved part read apart from the running host
        static HostPartDocument Read(string file) { return (HostPartDocument)new HostDocuments().Load(file); }

        // number of faces and the range box (cm, rounded) of a part file, or of part occurrences in their assembly
        static string Shape(string file)
        {
            var def = Read(file).Def;
            // A saved part is measured in its own coordinates, with the identity matrix.
            return Shape(def.AllFaces().Count(), new[] { def.Box(new HostMatrix()) });
        }
        static string Shape(IEnumerable<HostComponentOccurrence> leaves)
        {
            // Each occurrence's box is taken through its global matrix, so the source leaves are
            // measured in the same frame as the part derived from them.
            var parts = leaves.Select(l => Tuple.Create(((HostPartDocument)l.ReferencedDoc).Def, l.Global())).ToList();
            return Shape(parts.Sum(p => p.Item1.AllFaces().Count()), parts.Select(p => p.Item1.Box(p.Item2)));
        }
        static string Shape(int faces, IEnumerable<double[]> boxes)
        {
            var b = boxes.ToList();
            // The first three values are the minimum over all boxes and the last three the
            // maximum. Each is rounded to 6 places, and adding 0.0 turns -0 into 0 so the text
            // never shows "-0". For example, boxes 0 0 0 2 2 1 and -1 0 0 1 1 3 give "-1 0 0 2 2
            // 3".
            var box = Enumerable.Range(0, 6).Select(i => Math.Round(i < 3 ? b.Min(x => x[i]) : b.Max(x => x[i]), 6) + 0.0);
            // The invariant culture keeps the decimal point, so the same shape gives the same
            // string under any culture.
            return faces + " Flächen " + string.Join(" ", box.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        static HostComponentOccurrence[] Leaves(HostApplication app, params string[] names)
        {
            // Single requires exactly one open document whose path ends in Shell.iam; the leaves
            // are taken from it and filtered by occurrence name.
            var shell = (HostAssemblyDocument)app.Documents.Items.Single(d => d.FilePath != null && d.FilePath.EndsWith("Shell.iam"));
            return shell.Def.Leaves(false).Where(l => names.Contains(l.Name)).ToArray();
        }

        static int[] Rgb(HostColor c) { return new int[] { c.Red, c.Green, c.Blue }; }
        /// <summary>
        /// Ordinal order makes the lists independent of the directory's own order; the step 3 test
        /// depends on the two orders differing.
        /// </summary>
        static string[] Files(string dir, string pattern = "*") { return Directory.GetFiles(dir, pattern).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray(); }
        static string[] Entries(string zip)
        {
            using (var z = ZipFile.OpenRead(zip)) return z.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        static string[] Lines(string zip, string entry)
        {
            using (var z = ZipFile.OpenRead(zip))
            using (var r = new StreamReader(z.GetEntry(entry).Open())) return r.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        // The example part's catalogue folder (example/Katalog/SP-1000, git-ignored but for Teil.txt): the files and
        // Liste.txt lines a test adds are taken out again.
        sealed class Catalogue : IDisposable
        {
            /// <summary>
            /// The folder lies in the repository, not in the copied model, so changes made by a
            /// test persist until Dispose undoes them.
            /// </summary>
            public readonly string Dir = Path.Combine(Driver.Repo, "example", "Katalog", "SP-1000");
            readonly string[] files;
            readonly string[] lines;
            string List { get { return Path.Combine(Dir, "Liste.txt"); } }
            string[] Current { get { return File.Exists(List) ? File.ReadAllLines(List) : new string[0]; } }
            /// <summary>
            /// The snapshot taken at construction, the file names and the Liste.txt lines, is what
            /// Added and Dispose compare against.
            /// </summary>
            public Catalogue() { files = Files(Dir); lines = Current; }

            // the lines added since the start, in their order
            public List<string> Added()
            {
                // Each starting line is removed once, so repeated lines are counted: starting with
                // [a] and now holding [a, b, a], the result is [b, a].
                var rest = Current.ToList();
                foreach (string l in lines) rest.Remove(l);
                return rest;
            }
            public void Dispose()
            {
                // Files that appeared since construction are deleted, except Liste.txt, which is
                // rewritten below.
                foreach (string f in Files(Dir).Except(files).Where(f => f != "Liste.txt")) File.Delete(Path.Combine(Dir, f));
                var keep = Current.ToList();
                // Added lines are removed by their last position, so any earlier copies that were
                // there at the start stay in place.
                foreach (string l in Added()) keep.RemoveAt(keep.LastIndexOf(l));
                // A list that started empty and ends empty is deleted; otherwise it is written
                // back with the kept lines.
                if (keep.Count == 0 && lines.Length == 0) File.Delete(List); else File.WriteAllLines(List, keep);
            }
        }

        // ================================================================ step 1

        [Fact]
        public void PrepareOpensFromTheFirstStepAndLeadsBackToTheWizardWithTheStructureStepEnabled()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Start(app);
                Driver.Click(wizard, "btnStart");
                var prep = Driver.Open<frmPrepare>().Single();
                Assert.True(prep.Visible);
                Assert.False(wizard.Visible);
                // btnStart stays disabled while frmPrepare is open.
                Assert.False(Driver.Find<Button>(wizard, "btnStart").Enabled);
                PickNext(app, o => PlanarFace(o, -1));
                Driver.Click(prep, "btnSelFace");
                PickNext(app, CylinderFace);
                Driver.Click(prep, "btnSelShaft");
                Driver.Click(prep, "btnNext");
                // After Weiter the wizard stays hidden; only btnSave brings it back.
                Assert.False(wizard.Visible);
                Driver.Click(prep, "btnSave");

                Assert.True(prep.IsDisposed);
                Assert.True(wizard.Visible);
                Assert.True(Driver.Find<Button>(wizard, "btnAssyStructure").Enabled);
                Assert.False(Driver.Find<Button>(wizard, "btnSimplify").Enabled);
                // Step 1 writes four bitmaps, G_1, G_2, S_1 and S_2; the upload test later records
                // them as the grey and colour pictures.
                Assert.Equal(new[] { "OBREREN_SP-1000_G_1.bmp", "OBREREN_SP-1000_G_2.bmp", "OBREREN_SP-1000_S_1.bmp", "OBREREN_SP-1000_S_2.bmp" }, Files(Out(model)));
                // No message boxes were shown during the step.
                Assert.Empty(Driver.Messages);
            });
        }

        // ================================================================ step 2

        [Fact]
        public void AutomaticStructureDerivesOnePartOfTheShownLeavesPerShownTopLevelOccurrence()
        {
            // top level only sub-assemblies: the plate with its core, the shaft assembly, and a hidden second one
            string model = Driver.CopyModel(edit: t => t
                .Replace("occurrence Platte.ipt ", "occurrence Platten.iam ").Replace("Platte:1", "Platten:1")
                .Replace("occurrence Kern.ipt ", "# ")
                + "occurrence Baugruppe.iam  1 0 0 20  0 1 0 0  0 0 1 0  0 0 0 1  0 0 Baugruppe:2\n");
            // Platten.iam holds the plate and the core as parts, so the top level of the model has
            // only sub-assemblies and radAsUsual is available.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(model), "Platten.iam"), "type assembly\n"
                + "occurrence Platte.ipt  1 0 0 0  0 1 0 0  0 0 1 0     0 0 0 1  1 0 Platte:1\n"
                + "occurrence Kern.ipt    1 0 0 1  0 1 0 1  0 0 1 0.25  0 0 0 1  1 0 Kern:1\n");
            Driver.Run(model, app =>
            {
                var wizard = Start(app);
                Prepare(app, wizard);
                var st = Structure(wizard);
                Assert.True(Driver.Find<RadioButton>(st, "radAsUsual").Checked);
                // The expected shapes come from the source leaves before saving. The shaft is
                // limited to the one in Baugruppe:1, so the Welle:1 of Baugruppe:2 is not counted;
                // the two-part assert below shows no part was made for it.
                var expected = new[] { Shape(Leaves(app, "Platte:1", "Kern:1")), Shape(Leaves(app, "Welle:1").Where(l => l.Parent.Name == "Baugruppe:1")) };
                Driver.Click(st, "btnSave");

                string dir = Out(model);
                // One part per shown top-level occurrence, and no helper .iam is left in the
                // folder.
                Assert.Equal(new[] { Part(1), Part(2) }, Files(dir, "*.ipt"));
                Assert.Empty(Files(dir, "*.iam"));
                Assert.Equal(expected, new[] { Shape(Path.Combine(dir, Part(1))), Shape(Path.Combine(dir, Part(2))) });
                // The derived part's display name is its file name without ".ipt".
                Assert.Equal("OBREREN_SP-1000_2_OBREREN", Read(Path.Combine(dir, Part(2))).DisplayName);
                Assert.True(wizard.Visible);
                Assert.True(Driver.Find<Button>(wizard, "btnSimplify").Enabled);
            });
        }

        [Fact]
        public void ManualStructureFillsHelperAssembliesByPickAndAllVisibleAndDerivesEachSavedOne()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Start(app);
                Prepare(app, wizard);
                var st = Structure(wizard);
                // With Platte and Kern as loose parts at the top level, radAsUsual is disabled.
                Assert.False(Driver.Find<RadioButton>(st, "radAsUsual").Enabled);   // loose parts at the top: by hand only
                var source = app.Documents.Active;
                var expected = new[] { Shape(Leaves(app, "Platte:1", "Kern:1")), Shape(Leaves(app, "Welle:1")) };

                Driver.Click(st, "btnNewAssy");
                // btnNewAssy builds the helper without changing the active document.
                Assert.Same(source, app.Documents.Active);
                PickNext(app, o => Occurrence(o, "Platte:1"));
                PickNext(app, o => Occurrence(o, "Kern:1"));
                List<object> third = null;
                Driver.WhenPicking(app, w => { third = w.PickList.Items.Cast<object>().ToList(); w.Escape(); });
                Driver.Click(st, "btnSelInstance");
                // Occurrences already picked are left out of the next pick list and hidden, while
                // Welle:1 stays visible and pickable.
                Assert.DoesNotContain(third, o => Occurrence(o, "Platte:1") || Occurrence(o, "Kern:1"));
                Assert.Contains(third, o => Occurrence(o, "Welle:1"));
                Assert.Equal(new[] { false, false, true }, Leaves(app, "Platte:1", "Kern:1", "Welle:1").Select(l => l.Visible));

                var show = Driver.Find<Button>(st, "btnShowNewAssy");
                // btnShowNewAssy switches to the helper and, clicked again, back to the source.
                show.PerformClick();
                var helper = (HostAssemblyDocument)app.Documents.Active;
                Assert.NotSame(source, helper);
                Assert.Equal(new[] { "Platte.ipt", "Kern.ipt" }, helper.Def.Occ.Items.Select(o => Path.GetFileName(o.ReferencedDoc.FilePath)));
                show.PerformClick();
                Assert.Same(source, app.Documents.Active);
                Driver.Click(st, "btnNewAssy");                    // no second helper while this one is not saved

                Driver.Click(st, "btnSaveTempAssy");
                string dir = Out(model);
                // Saving a helper writes it as OBREREN_1.iam in the output folder; after btnSave
                // no .iam remains.
                Assert.True(File.Exists(Path.Combine(dir, "OBREREN_1.iam")));
                Driver.Click(st, "btnNewAssy");
                Driver.Click(st, "btnAllVisivble");
                // All visible takes Welle:1 into the helper and hides it in the source.
                Assert.False(Leaves(app, "Welle:1").Single().Visible);
                Driver.Click(st, "btnSaveTempAssy");
                Driver.Click(st, "btnSave");

                Assert.Equal(new[] { Part(1), Part(2) }, Files(dir, "*.ipt"));
                Assert.Empty(Files(dir, "*.iam"));
                Assert.Equal(expected, new[] { Shape(Path.Combine(dir, Part(1))), Shape(Path.Combine(dir, Part(2))) });
                Assert.True(wizard.Visible);
            });
        }

        [Fact]
        public void KonturMeasuresThePickedEdgesForHolePatchingAndTheBaseColourIsKept()
        {
            // sGroundColor is saved empty first, so the final assert can only see the value this
            // run writes.
            var settings = new Properties.Settings { sGroundColor = "" };
            settings.Save();
            Driver.Run(Driver.CopyModel(), app =>
            {
                var patched = new List<double[]>();
                // For every closed part with a derived assembly component, the handler records its
                // hole patch range, or null when the patch type is not a range. The test expects
                // exactly one entry.
                app.Documents.Closed += (doc, name) =>
                {
                    if (doc is HostPartDocument p && p.Def.ReferenceList.AssemblyComponents.Items.Count > 0)
                    {
                        var d = p.Def.ReferenceList.AssemblyComponents.Items[0].Definition;
                        patched.Add(d.HolePatchType == Inventor.DerivedHolePatchEnum.kDerivedPatchRange ? new[] { d.HolePatchMinimum, d.HolePatchMaximum } : null);
                    }
                };
                var wizard = Start(app);
                Prepare(app, wizard);
                var st = Structure(wizard);
                var label = Driver.Find<Label>(st, "lblLoop");
                Func<object, bool> edgeOfShaft = o => o is Inventor.Edge e && e.Geometry is Inventor.Circle;
                Func<object, bool> edgeOfCore = o => o is HostEdge e && e.ContainingOccurrence is HostComponentOccurrence c && c.Name == "Kern:1" && e.Geometry is Inventor.LineSegment;

                // The circle's radius is 1 cm, so its length is 2π × 1 = 6.2832 cm, shown as
                // 62.832; the label reads in mm.
                Driver.WhenPicking(app, w => { w.Pick(Index(w, edgeOfShaft)); w.Done(); });   // one circle: its circumference (radius 1 cm)
                Driver.Click(st, "btnLoop");
                Assert.Equal("L = 62.832", label.Text);

                Func<object, double> height = o => Math.Abs(((Inventor.Edge)o).StartVertex.Point.Z - ((Inventor.Edge)o).StopVertex.Point.Z);
                Driver.WhenPicking(app, w => { w.Pick(Index(w, o => edgeOfCore(o) && height(o) > 0.1)); w.Done(); });
                Driver.Click(st, "btnLoop");                 // one straight edge: its length (the core is 0.5 cm high)
                Assert.Equal("L = 5", label.Text);

                // the four edges round the core's upper face: the loop's length, 2 x 2 cm
                Driver.WhenPicking(app, w =>
                {
                    // Horizontal core edges are grouped by their Z and the first group is taken,
                    // the four round one face: 4 × 2 cm = 8 cm, shown as 80.
                    var top = w.PickList.Items.Cast<object>().Where(o => edgeOfCore(o) && height(o) < 1e-9)
                        .GroupBy(o => Math.Round(((Inventor.Edge)o).StartVertex.Point.Z, 6)).First().ToList();
                    Assert.Equal(4, top.Count);
                    foreach (var e in top) w.Pick(w.PickList.Items.IndexOf(e));
                    w.Done();
                });
                Driver.Click(st, "btnLoop");
                Assert.Equal("L = 80", label.Text);

                var colours = Driver.Find<ComboBox>(st, "cmbBaseColors");
                colours.SelectedItem = "Schwarz";
                colours.Text = "Lila";                        // typed over the choice: no colour of the list
                Assert.Equal("Schwarz", colours.Text);       // the box shows the colour that is kept
                Driver.Click(st, "btnNewAssy");
                Driver.Click(st, "btnAllVisivble");
                Driver.Click(st, "btnSaveTempAssy");
                Driver.Click(st, "btnSave");

                // The single recorded range is 0 to 8 cm, which matches the 80 mm of the last loop
                // measured.
                Assert.Equal(new[] { 0, 8.0 }, Assert.Single(patched));
                // The kept colour is saved as name;R;G;B.
                Assert.Equal("Schwarz;30;30;30", new Properties.Settings().sGroundColor);
            });
        }

        // ================================================================ step 3

        [Fact]
        public void SimplifyOpensThePartShownInTheListAndSavesTheOneBeforeIfChanged()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Start(app);
                Prepare(app, wizard);
                TwoHelpers(app, Structure(wizard));
                // More parts until the folder lists them out of their sorted order (the list shows them sorted).
                string dir = Out(model);
                // Copies of Part(1) are added as Part(3), Part(4) and so on until the directory
                // lists its .ipt files in a different order than ordinal sorting, so the list's
                // order can only come from sorting.
                for (int n = 3; Files(dir, "*.ipt").SequenceEqual(new DirectoryInfo(dir).GetFiles("*.ipt").Select(f => f.Name)); n++)
                    File.Copy(Path.Combine(dir, Part(1)), Path.Combine(dir, Part(n)));
                Driver.Click(wizard, "btnSimplify");
                var simp = Driver.Open<frmAssySimplify>().Single();
                var list = Driver.Find<ComboBox>(simp, "cmbIPTs");
                var names = Files(dir, "*.ipt");
                Assert.Equal(names, list.Items.Cast<string>());

                HostPartDocument before = null;
                // The list is walked from last to first. Each selection opens that part as the
                // only visible document and closes the one before.
                foreach (string name in names.Reverse())
                {
                    list.SelectedItem = name;
                    var open = (HostPartDocument)app.Documents.Active;
                    Assert.Equal(Path.Combine(dir, name), open.FilePath);
                    // FullFileName gives the same path with backslashes.
                    Assert.Equal(Path.Combine(dir, name).Replace('/', '\\'), open.FullFileName);
                    Assert.Equal(1, app.Documents.Items.Count(d => d.OpenVisible));
                    if (before != null) Assert.DoesNotContain(before, app.Documents.Items);
                    before = open;
                    // Part(1) is chosen after Part(2), and the saved Part(2) then holds the added
                    // surface.
                    if (name == Part(2)) open.Def.AddWorkSurface();   // a change: saved when the next part is chosen
                }
                Assert.Single(Read(Path.Combine(dir, Part(2))).Def.Surfaces);
                // The label counts the entry chosen last, the first of the list, as "1 / n".
                Assert.Equal("1 / " + names.Length, Driver.Find<Label>(simp, "lblFiles").Text);
            });
        }

        [Fact]
        public void SimplifyToolsCloseFacesOpenTheExtrudeCommandThickenAndDeleteTheInnerShell()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var simp = ToSimplify(app, Start(app));
                Choose(simp, Part(1));
                var part = (HostPartDocument)app.Documents.Active;
                var features = part.Def.FeatureList;
                // The distance 5 is in mm and becomes 0.5 cm, as the extrusion (-0.5) and the
                // thickening (0.5) show.
                Driver.Find<TextBox>(simp, "txtDistance").Text = "5";

                PickNext(app, o => PlanarFace(o, 1));         // Fläche: a closing extrusion 0.5 cm, then the next pick
                EscapeNext(app);
                Driver.Click(simp, "btnSelectFace");
                // The Escape ends the pick repeated after the first face, so exactly one extrusion
                // is made.
                var extrude = Assert.Single(features.All);
                Assert.Equal("extrude", extrude.Kind);
                Assert.Equal(-0.5, extrude.Distance);

                // Region adds exactly one sketch and hands over to the host's extrude command, the
                // last log entry.
                int sketches = ((HostPlanarSketches)part.Def.Sketches).Items.Count;       // Region: a sketch on the face and the host's extrude command
                PickNext(app, o => PlanarFace(o, 1));
                Driver.Click(simp, "btnSelectRegion");
                Assert.Equal(sketches + 1, ((HostPlanarSketches)part.Def.Sketches).Items.Count);
                Assert.Equal("Befehl kCreateExtrudeCommand", app.Log.Last());

                PickNext(app, o => PlanarFace(o, -1));        // Aufdicken: 0.5 cm on the picked face
                EscapeNext(app);
                Driver.Click(simp, "btnSelectThick");
                Assert.Equal(new[] { "extrude", "thicken" }, features.All.Select(f => f.Kind));
                Assert.Equal(0.5, features.All.Last().Distance);

                Driver.Answer = DialogResult.Yes;             // Flächen löschen: the core's shell inside the plate
                // The body's second shell is the core inside the plate; its six faces are those
                // the delete removes.
                var core = part.Def.Bodies[0].Shells.Skip(1).Single().FaceList.ToList();
                Driver.Click(simp, "btnDeletFaces");
                Assert.Contains("Sollen die vorselektierten Flächen gelöscht werden ?", Driver.Messages);
                Assert.Equal(6, core.Count);
                Assert.All(core, f => Assert.DoesNotContain(f, part.Def.AllFaces()));
                Assert.Equal("deleteface", features.All.Last().Kind);
                // Deleting the faces saves the part: it is not dirty, and the file read back has
                // all three features.
                Assert.False(part.Dirty);
                Assert.Equal(new[] { "extrude", "thicken", "deleteface" }, Read(part.FilePath).Def.FeatureList.All.Select(f => f.Kind));
            });
        }

        [Fact]
        public void SimplifyWeiterWritesEachPartsDin4003PartInTheBaseColour()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Start(app);
                // Weiß is chosen in step 2 and is expected on every DIN4003 part.
                var simp = ToSimplify(app, wizard, "Weiß");
                Choose(simp, Part(2));
                PickNext(app, o => PlanarFace(o, 1));         // a thickening of the part shown, not saved before Weiter
                EscapeNext(app);
                Driver.Click(simp, "btnSelectThick");
                // With No the form stays open; with Yes, Weiter writes the copies.
                Driver.Answer = DialogResult.No;
                Driver.Click(simp, "btnNext");
                Assert.True(simp.Visible);
                Driver.Answer = DialogResult.Yes;
                Driver.Click(simp, "btnNext");

                string dir = Out(model);
                // Each part gets a DIN4003 copy next to it.
                Assert.Equal(new[] { Part(1, "DIN4003"), Part(1), Part(2, "DIN4003"), Part(2) }, Files(dir, "*.ipt"));
                // The thickening, never saved before Weiter, is in the DIN4003 copy of Part(2).
                Assert.Equal("thicken", Read(Path.Combine(dir, Part(2, "DIN4003"))).Def.FeatureList.All.Single().Kind);
                foreach (int n in new[] { 1, 2 })
                {
                    var din = Read(Path.Combine(dir, Part(n, "DIN4003")));
                    Assert.Equal("OBREREN_SP-1000_" + n + "_DIN4003", din.DisplayName);
                    // The appearance name uses the same name;R;G;B form as the saved base colour.
                    Assert.Equal("Weiß;245;245;245", din.ActiveAppearance.DisplayName);
                    Assert.Equal(new[] { 245, 245, 245 }, Rgb(((HostAsset)din.ActiveAppearance).Color));
                    Assert.All(din.Def.AllFaces(), f => Assert.Null(f.AppearanceOverride));
                    // The copy keeps the part's face count and range box.
                    Assert.Equal(Shape(Path.Combine(dir, Part(n))), Shape(Path.Combine(dir, Part(n, "DIN4003"))));
                }
                Assert.True(wizard.Visible);
                Assert.True(Driver.Find<Button>(wizard, "btnColors").Enabled);
            });
        }

        // ================================================================ step 4

        [Fact]
        public void CswAssyEditsThePartChosenWithUcsPlaneAndFaceColours()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var csw = ToCswAssy(app, Start(app));
                var list = Driver.Find<ComboBox>(csw, "cmbIPTs");
                // Only the DIN4003 copies are offered in step 4.
                Assert.Equal(new[] { Part(1, "DIN4003"), Part(2, "DIN4003") }, list.Items.Cast<string>());
                Choose(csw, Part(2, "DIN4003"));
                var part = (HostPartDocument)app.Documents.Active;
                Assert.EndsWith(Part(2, "DIN4003"), part.FilePath);

                SetUcs(app, csw);
                Assert.True(csw.Visible);
                var ucs = Assert.Single(part.Def.Ucs.Items);
                // The attribute index is one-based here; the value marks the coordinate system as
                // the MCS.
                Assert.Equal("MCS", ucs.AttributeSets[1][1].Value);

                Driver.Click(csw, "btnPlane_1");
                var plane = Driver.Open<frmPlane>().Single();
                Driver.Find<TextBox>(plane, "txtDist").Text = "20";
                PickNext(app, o => PlanarFace(o, 1));
                Driver.Click(plane, "btnSel");
                plane.Close();
                Assert.True(csw.Visible);

                string active = part.ActiveAppearance.Name;
                // Choosing Grün adds a copy of the active appearance named with "1" appended,
                // coloured 40, 160, 60.
                Driver.Find<ComboBox>(csw, "cmbColors").SelectedItem = "Grün";   // a copy of the part's colour, named by the index
                var cap = part.Def.AllFaces().First(f => PlanarFace(f, -1));
                PickNext(app, o => o == cap);
                Driver.WhenPicking(app, w => w.Done());
                // The lower cap is picked, then Done ends the pick for btnNoCut.
                Driver.Click(csw, "btnNoCut");

                // Choosing the other part saves Part(2, "DIN4003"), so the file read next holds
                // the changes.
                Choose(csw, Part(1, "DIN4003"));             // the shaft part is saved as it was changed
                var saved = Read(Path.Combine(Out(model), Part(2, "DIN4003")));
                var origin = saved.Def.Ucs.Items.Single().Transformation.Translation;
                Assert.Equal(new[] { 0.0, 0, -1 }, new[] { origin.X, origin.Y, origin.Z }.Select(v => Math.Round(v, 6) + 0));
                var wp = saved.Def.Planes.Items.Last();
                Assert.Equal(1, Math.Round(((HostPlane)wp.Plane).RootPoint.Z, 6));
                var green = new[] { 40, 160, 60 };
                Assert.Equal(green, Rgb(saved.AssetList.Items.Single(a => a.DisplayName == active + "1").Color));
                var coloured = saved.Def.AllFaces().Where(f => f.AppearanceOverride != null).ToList();
                var face = Assert.Single(coloured);
                Assert.Equal(green, Rgb(face.AppearanceOverride.Color));
                var set = face.AttributeSets["OBREREN_ColorOverride"];
                // The attribute set records the override's name and components; the keys are
                // listed in R, B, G order, so the expected values are 40, 60, 160.
                Assert.Equal(new[] { face.AppearanceOverride.DisplayName, "40", "60", "160" }, new[] { "ColorName", "ColorR", "ColorB", "ColorG" }.Select(n => set[n].Value));
            });
        }

        // The lines a part's coordinate systems add to a STEP file, entity numbers left out (CswTests checks them).
        static IEnumerable<string> Placements(string mcsOrigin)
        {
            // PCS at the origin and the MCS at the given point each give four lines joined with
            // "|": point, axis, reference direction and placement.
            foreach (var (name, origin) in new[] { ("PCS", "0,0,0"), ("MCS", mcsOrigin) })
                yield return string.Join("|", "#=CARTESIAN_POINT('',(" + origin + "));", "#=DIRECTION('axis',(0,0,1));", "#=DIRECTION('refdir',(1,0,0));", "#=AXIS2_PLACEMENT_3D('" + name + "',#,#,#);");
        }
        /// <summary>
        /// Replaces each "#" with its digits by a bare "#", so comparisons ignore entity numbering.
        /// </summary>
        static string Unnumbered(IEnumerable<string> lines) { return string.Join("|", lines.Select(l => System.Text.RegularExpressions.Regex.Replace(l, "#[0-9]+", "#"))); }
        /// <summary>
        /// Each TRIANGULATED_FACE line counts as one face.
        /// </summary>
        static int Faces(IEnumerable<string> stepLines) { return stepLines.Count(l => l.Contains("=TRIANGULATED_FACE(")); }

        [Fact]
        public void NeutralFormatsWriteAndZipTheDin4003AndTurnedAssembliesUploadThemAndOpenTheDin4003Step()
        {
            string model = Driver.CopyModel(), dir = Out(model);
            using (var catalogue = new Catalogue())
                Driver.Run(model, app =>
                {
                    var wizard = Start(app);
                    var csw = ToCswAssy(app, wizard);
                    Choose(csw, Part(2, "DIN4003"));
                    SetUcs(app, csw);                                   // the shaft part's MCS at (0, 0, -1) cm
                    // Each earlier zip holds an extra "alt.txt". The entry lists checked below
                    // contain only the new files, so the old zips are replaced, not added to.
                    foreach (string z in new[] { "DIN4003_PARTS.stp", "DIN4003.iam", "DIN4003.stp", "OBREREN.iam", "OBREREN.stp", "OBREREN.sat", "OBREREN_PARTS.stp", "OBREREN.obj" })
                        using (var old = ZipFile.Open(Path.Combine(dir, "OBREREN_SP-1000_" + z + ".zip"), ZipArchiveMode.Create))   // zips of an earlier run
                            foreach (string entry in new[] { "OBREREN_SP-1000_" + z, "alt.txt" }) old.CreateEntry(entry);
                    Driver.Answer = DialogResult.Yes;
                    Driver.Click(csw, "btnSave");

                    string p = Path.Combine(dir, "OBREREN_SP-1000_");
                    Func<string, string[]> lines = f => File.ReadAllLines(p + f);
                    // 12 faces for the plate with its core and 3 for the shaft.
                    var faces = new[] { 12, 3 };                        // plate and core; shaft
                    Assert.Equal(new[] { "1_DIN4003.ipt", "1_DIN4003.sat", "1_DIN4003.stp", "1_OBREREN.ipt", "1_OBREREN.stp",
                        "2_DIN4003.ipt", "2_DIN4003.sat", "2_DIN4003.stp", "2_OBREREN.ipt", "2_OBREREN.stp",
                        "DIN4003.iam", "DIN4003.iam.zip", "DIN4003.stp", "DIN4003.stp.zip", "DIN4003_PARTS.stp.zip",
                        "G_1.bmp", "G_2.bmp", "OBREREN.iam", "OBREREN.iam.zip", "OBREREN.obj.zip", "OBREREN.sat", "OBREREN.sat.zip",
                        "OBREREN.stp", "OBREREN.stp.zip", "OBREREN_PARTS.stp.zip", "S_1.bmp", "S_2.bmp" }.Select(f => "OBREREN_SP-1000_" + f), Files(dir));

                    // DIN4003: each part's STEP with its placements, the assembly of the parts as they are, its STEP with all
                    foreach (int n in new[] { 1, 2 })
                    {
                        var step = lines(n + "_DIN4003.stp");
                        Assert.Equal(faces[n - 1], Faces(step));
                        // The shaft's MCS at (0, 0, -1) cm appears as 0,0,-10, in mm; the first
                        // part's MCS stays at the origin.
                        Assert.Equal(string.Join("|", Placements(n == 2 ? "0,0,-10" : "0,0,0")) + "|ENDSEC;|END-ISO-10303-21;",
                            Unnumbered(step.SkipWhile(l => !l.Contains("=SHAPE_DEFINITION_REPRESENTATION(")).Skip(1)));
                        // The shape representation ends with two extra references, which the
                        // DIN4003 assembly check shows are the PCS and MCS placements.
                        Assert.Contains(step, l => l.Contains("=ADVANCED_BREP_SHAPE_REPRESENTATION(") && Unnumbered(new[] { l }).EndsWith(",#,#),#);"));
                        // The SAT file has one line more than the part's face count.
                        Assert.Equal(faces[n - 1] + 1, lines(n + "_DIN4003.sat").Length);
                    }
                    var din = (HostAssemblyDocument)new HostDocuments().Load(p + "DIN4003.iam");
                    Assert.Equal(new[] { Part(1, "DIN4003"), Part(2, "DIN4003") }, din.Def.Occ.Items.Select(o => Path.GetFileName(o.Doc.FilePath)));
                    // The DIN4003 assembly places both parts at the identity matrix.
                    Assert.All(din.Def.Occ.Items, o => Assert.Equal(new HostMatrix().Cell, o.Matrix.Cell));
                    var dinStep = lines("DIN4003.stp");
                    // 15 = 12 + 3 faces from both parts.
                    Assert.Equal(15, Faces(dinStep));
                    Assert.Equal("#=COORDINATE_SYSTEM_PARENT:'OBREREN_SP-1000_1';|" + string.Join("|", Placements("0,0,0"))
                        + "|#=COORDINATE_SYSTEM_PARENT:'OBREREN_SP-1000_2';|" + string.Join("|", Placements("0,0,-10")) + "|ENDSEC;|END-ISO-10303-21;",
                        Unnumbered(dinStep.SkipWhile(l => !l.Contains("=COORDINATE_SYSTEM_PARENT:"))));
                    // they stand inside DATA, and each part's shape line lists its PCS and MCS (4 entities each)
                    Assert.Single(dinStep.SkipWhile(l => l != "DATA;"), l => l == "ENDSEC;");
                    // k is the entity number of the first parent line, "#k=...". Part 1's PCS
                    // takes k+1 to k+4 with its placement last at k+4, and its MCS ends at k+8.
                    // Part 2's parent line is k+9, so its placements are k+13 and k+17.
                    int k = int.Parse(dinStep.First(l => l.Contains("=COORDINATE_SYSTEM_PARENT:")).Split('=')[0].Substring(1));
                    Assert.Equal(new[] { $",#{k + 4},#{k + 8}", $",#{k + 13},#{k + 17}" }, dinStep.Where(l => l.Contains("=ADVANCED_BREP_SHAPE_REPRESENTATION("))
                        .Select(l => System.Text.RegularExpressions.Regex.Match(l, @"\(#[0-9]+(.*)\),#[0-9]+\);").Groups[1].Value));

                    // OBREREN: the parts turned half round about -Y, the assembly's STEP and SAT, each part's STEP and OBJ
                    var turned = (HostAssemblyDocument)new HostDocuments().Load(p + "OBREREN.iam");
                    Assert.Equal(new[] { Part(1), Part(2) }, turned.Def.Occ.Items.Select(o => Path.GetFileName(o.Doc.FilePath)));
                    // A half turn about Y maps x to -x and z to -z.
                    var half = new HostMatrix(new double[] { -1, 0, 0, 0, 0, 1, 0, 0, 0, 0, -1, 0, 0, 0, 0, 1 });
                    // Rounding to 9 places and adding 0 removes float noise and -0 before
                    // comparing cells.
                    Assert.All(turned.Def.Occ.Items, o => Assert.Equal(half.Cell.Cast<double>(), o.Matrix.Cell.Cast<double>().Select(v => Math.Round(v, 9) + 0)));
                    Assert.Equal(15, Faces(lines("OBREREN.stp")));
                    Assert.Equal(16, lines("OBREREN.sat").Length);
                    foreach (int n in new[] { 1, 2 })
                    {
                        Assert.Equal(faces[n - 1], Faces(lines(n + "_OBREREN.stp")));
                        // The OBJ vertices should span the same box as the part turned by the half
                        // matrix, compared at 4 places.
                        var box = Read(p + n + "_OBREREN.ipt").Def.Box(half);
                        var v = Lines(p + "OBREREN.obj.zip", "OBREREN_SP-1000_" + n + "_OBREREN.obj").Where(l => l.StartsWith("v "))
                            .Select(l => l.Split(' ').Skip(1).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray()).ToList();
                        Assert.Equal(box.Select(x => Math.Round(x, 4) + 0), Enumerable.Range(0, 6).Select(i => i < 3 ? v.Min(x => x[i]) : v.Max(x => x[i - 3])).Select(x => Math.Round(x, 4) + 0));
                        // Each OBJ refers to its own .mtl file, which the zip contains.
                        Assert.Contains("mtllib ./OBREREN_SP-1000_" + n + "_OBREREN.mtl", Lines(p + "OBREREN.obj.zip", "OBREREN_SP-1000_" + n + "_OBREREN.obj"));
                    }

                    // the zips
                    Func<string, string> name = f => "OBREREN_SP-1000_" + f;
                    Assert.Equal(new[] { "1_DIN4003.stp", "2_DIN4003.stp" }.Select(name), Entries(p + "DIN4003_PARTS.stp.zip"));
                    Assert.Equal(new[] { "1_DIN4003.ipt", "2_DIN4003.ipt", "DIN4003.iam" }.Select(name), Entries(p + "DIN4003.iam.zip"));
                    Assert.Equal(new[] { name("DIN4003.stp") }, Entries(p + "DIN4003.stp.zip"));
                    Assert.Equal(new[] { "1_OBREREN.ipt", "2_OBREREN.ipt", "OBREREN.iam" }.Select(name), Entries(p + "OBREREN.iam.zip"));
                    Assert.Equal(new[] { name("OBREREN.stp") }, Entries(p + "OBREREN.stp.zip"));
                    Assert.Equal(new[] { name("OBREREN.sat") }, Entries(p + "OBREREN.sat.zip"));
                    Assert.Equal(new[] { "1_OBREREN.stp", "2_OBREREN.stp" }.Select(name), Entries(p + "OBREREN_PARTS.stp.zip"));
                    Assert.Equal(new[] { "1_OBREREN.mtl", "1_OBREREN.obj", "2_OBREREN.mtl", "2_OBREREN.obj" }.Select(name), Entries(p + "OBREREN.obj.zip"));

                    // the catalogue: pictures and zips, each recorded in Liste.txt
                    var uploads = new[] { "PictureColor_L;S_1.bmp", "PictureColor_R;S_2.bmp", "PictureGray_L;G_1.bmp", "PictureGray_R;G_2.bmp",
                        "STEPAssySolid;OBREREN_PARTS.stp.zip", "STEPAssySolid4003;DIN4003_PARTS.stp.zip", "STEPAssy4003;DIN4003.stp.zip",
                        "STEPAssy;OBREREN.stp.zip", "SATAssy;OBREREN.sat.zip", "Viewing_OBJ_Assembly;OBREREN.obj.zip",
                        "TemplateAssembly;OBREREN.iam.zip", "TemplateAssembly4003;DIN4003.iam.zip" }.Select(u => u.Split(';'));
                    // Each upload adds a line "key;NEUTRAL;file name" to Liste.txt, in this order.
                    Assert.Equal(uploads.Select(u => u[0] + ";NEUTRAL;" + name(u[1])), catalogue.Added());
                    // The catalogue copies are byte-identical to the files in the output folder.
                    Assert.All(uploads, u => Assert.Equal(File.ReadAllBytes(p + u[1]), File.ReadAllBytes(Path.Combine(catalogue.Dir, name(u[1])))));

                    // the DIN4003 STEP opened to look at, and the wizard closed with the other add-ins on again
                    Assert.Equal((p + "DIN4003.stp").Replace('/', '\\'), ((HostDocumentBase)app.Documents.Active).FullFileName);
                    // At the end the DIN4003 STEP is the active document, with a warning as the
                    // last message.
                    Assert.Equal("STEP Datei zur Kontrolle geöffnet... diese Datei NICHT speichern!", Driver.Messages.Last());
                    Assert.Empty(Driver.Open<frmShellAssy>());
                    Assert.Empty(Driver.Open<frmCSWAssy>());
                    // After the wizard closes, every add-in is active again and the ShellAssy
                    // button is enabled.
                    Assert.All(app.ApplicationAddIns.Items, a => Assert.True(a.Activated));
                    Assert.True(app.MainWindow.RibbonButton("ShellAssy").Enabled);
                });
        }

        [Fact]
        public void ReleaseModeCopiesEveryZipIntoTheChosenFolderAndUploadsNothing()
        {
            string model = Driver.CopyModel(), dir = Out(model);
            // The release folder lies next to the output folder, outside the catalogue.
            string target = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(model)), "Freigabe");
            Directory.CreateDirectory(target);
            using (var catalogue = new Catalogue())
                Driver.Run(model, app =>
                {
                    var wizard = Start(app, release: true);
                    var csw = ToCswAssy(app, wizard);
                    Assert.True(Driver.Find<GroupBox>(csw, "grpFreigabe").Enabled);
                    // The label is preset to "\\" so the cancel case can show it unchanged.
                    Driver.Find<Label>(csw, "lblFolder").Text = "\\";
                    Driver.Answer = DialogResult.Yes;
                    Driver.Field<FolderBrowserDialog>(csw, "dlgFolder").SelectedPath = target;
                    foreach (var answer in new[] { DialogResult.Cancel, DialogResult.OK })
                    {
                        // The handler sets the result of the first modal dialog that is neither
                        // frmCSWAssy nor a message box, returning false while no such dialog is
                        // open.
                        Driver.Then(() =>
                        {
                            var dialog = Driver.Open<Form>().FirstOrDefault(f => f.Modal && !(f is frmCSWAssy) && !f.GetType().Name.Contains("MessageBox"));
                            if (dialog == null) return false;
                            dialog.DialogResult = answer;
                            return true;
                        });
                        Driver.Click(csw, "btnFolder");
                        if (answer == DialogResult.Cancel) Assert.Equal("\\", Driver.Find<Label>(csw, "lblFolder").Text);   // cancelled: no folder yet
                    }
                    // After OK the label shows the chosen path with a trailing backslash.
                    Assert.Equal(target + "\\", Driver.Find<Label>(csw, "lblFolder").Text);
                    Driver.Click(csw, "btnSave");

                    Assert.Empty(Files(dir, "*.bmp"));                 // no pictures in release mode
                    var zips = Files(dir, "*.zip");
                    // Release mode writes eight zips, copies each one byte for byte into the
                    // target folder and adds no catalogue line.
                    Assert.Equal(8, zips.Length);
                    Assert.Equal(zips, Files(target));
                    Assert.All(zips, z => Assert.Equal(File.ReadAllBytes(Path.Combine(dir, z)), File.ReadAllBytes(Path.Combine(target, z))));
                    Assert.Empty(catalogue.Added());
                    Assert.Empty(Driver.Open<frmShellAssy>());
                });
        }
    }
}
