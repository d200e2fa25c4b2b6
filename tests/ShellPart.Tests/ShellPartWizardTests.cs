/*
 * Walks the ShellPart wizard end to end in a hosted application, with each xUnit test copying the
 * example model, running the host and clicking the ribbon button, then driving forms, picks and
 * message boxes through Driver as a user would. The helpers chain: Wizard opens the main form,
 * Prepare opens step 1, Orient picks the plane and the shaft, and ToDerive and ToCsw carry on into
 * steps 2 and 3, so a test for a late step repeats the earlier ones. Results are checked as
 * visible occurrence names, 4×4 placement matrices, facet corners rounded into text keys, files in
 * the output folder and the catalogue, and messages collected by Driver. Picks and Driver.Answer
 * are set before the click that needs them. WithCatalogue and a finally block put back the
 * repository's catalogue folder and the saved folder setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InventorHost;
using Ionic.Zip;
using Xunit;

namespace ShellPart.Tests
{
    // The part wizard from the host's ShellPart button on the example assembly: frmPrepare, frmDerive, frmCSW with
    // frmPlane and frmiUCS. Each test walks the wizard as far as its job needs (earlier steps as a user would take them).
    public class ShellPartWizardTests
    {
        /// <summary>
        /// Part names both the output folder beside the model's folder and the catalogue folder;
        /// Stem prefixes every picture, part, STEP, SAT, STL, OBJ and zip file checked below.
        /// </summary>
        const string Part = "SP-1000", Stem = "OBREREN_SP-1000";

        // ---------------------------------------------------------------- walking the wizard

        static frmShellPart Wizard(HostApplication app, bool release = false)
        {
            // Single fails the test unless exactly one frmShellPart is open after the click, so a
            // wizard left open by an earlier step shows up here.
            app.MainWindow.RibbonButton("ShellPart").PerformClick();
            var wizard = Driver.Open<frmShellPart>().Single();
            // Ticking radFreigabe before any step starts selects release mode, which the tests tie
            // to no pictures after Next and zips copied to a chosen folder instead of uploaded.
            if (release) Driver.Find<RadioButton>(wizard, "radFreigabe").Checked = true;
            return wizard;
        }

        static frmPrepare Prepare(frmShellPart wizard)
        {
            // btnStart opens step 1; Single again requires exactly one frmPrepare.
            Driver.Click(wizard, "btnStart");
            return Driver.Open<frmPrepare>().Single();
        }

        // Chooses the first entity of the running pick that fits.
        static void Pick(HostApplication app, Func<object, bool> which)
        {
            // The handler answers a pick window w; every test calls Pick before clicking the
            // button that takes the selection, so the answer is ready when the add-in asks.
            Driver.WhenPicking(app, w =>
            {
                // which runs over the offered items in list order, and FindIndex keeps the first
                // match, so when several entities fit, the one listed first is picked.
                int i = w.PickList.Items.Cast<object>().ToList().FindIndex(o => which(o));
                // With no match the test fails with this message rather than picking some other
                // entity.
                if (i < 0) throw new InvalidOperationException("Nichts Passendes in der Auswahl");
                w.Pick(i);
            });
        }
        /// <summary>
        /// Done ends a selection of several entities; it follows one or more Pick calls wherever
        /// the add-in collects a set (loops, faces to colour or offset).
        /// </summary>
        static void Done(HostApplication app) { Driver.WhenPicking(app, w => w.Done()); }

        /// <summary>
        /// Casts the proxy's occurrence to the host type to read its name, for example "Platte:1".
        /// </summary>
        static string OccOf(object proxy) { return ((HostComponentOccurrence)((Inventor.FaceProxy)proxy).ContainingOccurrence).Name; }
        /// <summary>
        /// A planar face of Platte:1 whose normal has Z above 0.9, that is within about 26° of +Z:
        /// the plate's top before the wizard moves anything.
        /// </summary>
        static bool PlateTop(object o) { return o is HostFaceProxy f && OccOf(f) == "Platte:1" && f.Geometry is HostPlane p && p.Normal.Z > 0.9; }
        /// <summary>
        /// Any cylindrical face fits; Pick takes the first one offered.
        /// </summary>
        static bool Shaft(object o) { return o is Inventor.Face f && f.Geometry is HostCylinder; }

        // Step 1 up to the Next button: the plate's top face as plane, the shaft.
        static void Orient(HostApplication app, frmPrepare prep)
        {
            // Each pick is taken by the button after it; btnSelShaft comes last, and the
            // rigid-motion test shows the assembly is moved by then.
            Pick(app, PlateTop);
            Driver.Click(prep, "btnSelFace");
            Pick(app, Shaft);
            Driver.Click(prep, "btnSelShaft");
        }

        // Steps 1 and 2 up to frmDerive; update: the enclosed part hidden by Aktualisieren.
        static frmDerive ToDerive(HostApplication app, frmShellPart wizard, bool update, frmPrepare prep = null)
        {
            // A step-1 form opened earlier (as for frmPlane) is reused; otherwise step 1 is opened
            // fresh.
            prep = prep ?? Prepare(wizard);
            Orient(app, prep);
            Driver.Click(prep, "btnNext");
            // btnUpdate hides the enclosed part (Kern), so only plate and shaft go into the
            // derived part; without it the core stays visible and leaves an inner shell.
            if (update) Driver.Click(prep, "btnUpdate");
            // Saving closes frmPrepare and returns to the wizard, whose btnPics is then enabled
            // and opens step 2.
            Driver.Click(prep, "btnSave");
            Driver.Click(wizard, "btnPics");
            return Driver.Open<frmDerive>().Single();
        }

        // Steps 1 and 2 (inner faces deleted) up to frmCSW.
        static frmCSW ToCsw(HostApplication app, frmShellPart wizard, frmPrepare prep = null)
        {
            // Reaches step 2 without Update, so the derived part has the core's inner shell for
            // btnDeletFaces to remove.
            var derive = ToDerive(app, wizard, false, prep);
            Driver.Click(derive, "btnNext");
            // The delete-faces question appears during the click, so the answer is set before it;
            // Yes confirms deleting the preselected faces.
            Driver.Answer = DialogResult.Yes;
            Driver.Click(derive, "btnDeletFaces");
            // Later message boxes get OK again instead of Yes.
            Driver.Answer = DialogResult.OK;
            // btnDerive on the wizard opens step 3.
            Driver.Click(wizard, "btnDerive");
            return Driver.Open<frmCSW>().Single();
        }

        /// <summary>
        /// Goes two folders up from the model and into Part: a model at X\Y\Shell.iam gives
        /// X\SP-1000.
        /// </summary>
        static string OutDir(string model) { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(model)), Part); }
        /// <summary>
        /// The assembly is found by its file name; First throws if Shell.iam is not open.
        /// </summary>
        static HostAssemblyDocument Assembly(HostApplication app) { return app.Documents.Items.OfType<HostAssemblyDocument>().First(d => Path.GetFileName(d.FilePath) == "Shell.iam"); }
        /// <summary>
        /// Names of the visible leaf occurrences, sorted so whole arrays can be compared.
        /// </summary>
        static string[] Shown(HostApplication app) { return Assembly(app).Def.Leaves(true).Select(o => o.Name).OrderBy(n => n).ToArray(); }
        // a saved model file read into a fresh document collection
        static T Reload<T>(string path) where T : HostDocumentBase { return (T)new HostDocuments().Load(path); }

        // ---------------------------------------------------------------- small math of the tests

        static double[,] Mul(double[,] a, double[,] b)
        {
            // c starts as zeros, so += builds the plain product c[i,j] = Σk a[i,k]·b[k,j].
            var c = new double[4, 4];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) c[i, j] += a[i, k] * b[k, j];
            return c;
        }
        static double[,] Rot(int axis, double degrees)
        {
            // Degrees to radians, then cosine and sine for a right-handed rotation about axis 0
            // (X), 1 (Y) or 2 (Z).
            double c = Math.Cos(degrees * Math.PI / 180), s = Math.Sin(degrees * Math.PI / 180);
            var m = new double[4, 4];
            for (int i = 0; i < 4; i++) m[i, i] = 1;
            // a and b are the other two axes in cyclic order: axis 2 gives a = 0, b = 1 and the XY
            // block [c −s; s c], so Rot(2, 90) sends (1,0,0) to (0,1,0); axis 0 gives the YZ
            // block.
            int a = (axis + 1) % 3, b = (axis + 2) % 3;
            m[a, a] = c; m[a, b] = -s; m[b, a] = s; m[b, b] = c;
            return m;
        }
        static void Near(double[,] expected, double[,] actual)
        {
            // All 16 entries must agree to 9 decimal places.
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) Assert.Equal(expected[i, j], actual[i, j], 9);
        }
        /// <summary>
        /// Points and unit vectors are compared with the same 9 decimals as matrices.
        /// </summary>
        static void Near(double x, double y, double z, Inventor.Point p) { Assert.Equal(x, p.X, 9); Assert.Equal(y, p.Y, 9); Assert.Equal(z, p.Z, 9); }
        static void Near(double x, double y, double z, Inventor.UnitVector v) { Assert.Equal(x, v.X, 9); Assert.Equal(y, v.Y, 9); Assert.Equal(z, v.Z, 9); }
        // inverse of a rigid motion
        static double[,] Inverse(double[,] m)
        {
            // For a rigid motion [R t] the inverse is [Rᵀ  −Rᵀt]; this shortcut holds only when
            // the 3×3 part is a pure rotation.
            var r = new double[4, 4];
            // Bottom row 0 0 0 1; the rest of row 3 stays zero.
            r[3, 3] = 1;
            // Upper-left block transposed: Rᵀ.
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) r[i, j] = m[j, i];
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) r[i, 3] -= m[j, i] * m[j, 3];
            return r;
        }
        static Dictionary<string, double[,]> Placements(HostApplication app)
        {
            // Occurrence name to its global 4×4 placement; ToDictionary throws if two occurrences
            // share a name.
            return Assembly(app).Def.Occ.Items.ToDictionary(o => o.Name, o => o.Global().Cell);
        }
        // facet corners of faces, rounded, as text
        static string[] Corners(IEnumerable<HostFace> faces, Func<double, double, double, double[]> map = null)
        {
            var list = new List<string>();
            // Each facet holds 9 doubles, three corners of x, y, z, so i steps 0, 3, 6.
            foreach (var t in faces.SelectMany(f => f.Facets))
                for (int i = 0; i < 9; i += 3)
                    list.Add(Key(map == null ? new[] { t[i], t[i + 1], t[i + 2] } : map(t[i], t[i + 1], t[i + 2])));
            // Distinct and sorted, so corners shared between triangles count once and facet order
            // does not matter; two shapes compare equal when their corner sets match.
            return list.Distinct().OrderBy(s => s).ToArray();
        }
        /// <summary>
        /// Rounds to 4 decimals; adding 0.0 turns −0 into +0 so a tiny negative does not print as
        /// "-0"; "0.####" drops trailing zeros with a dot separator: 1.23456 gives "1.2346",
        /// −0.00001 gives "0".
        /// </summary>
        static string Key(double[] p) { return string.Join(" ", p.Select(v => (Math.Round(v, 4) + 0.0).ToString("0.####", System.Globalization.CultureInfo.InvariantCulture))); }
        // a point mapping by a placement
        static Func<double, double, double, double[]> By(double[,] m)
        {
            // Maps (x,y,z) by the top three rows of m as (x,y,z,1), that is R·p + t, from part
            // space into assembly space.
            return (x, y, z) => Enumerable.Range(0, 3).Select(i => m[i, 0] * x + m[i, 1] * y + m[i, 2] * z + m[i, 3]).ToArray();
        }

        // ---------------------------------------------------------------- step 1: frmPrepare

        [Fact]
        public void UpdateHidesTheEnclosedPartsWithoutCombineFeatureToggleSwapsTheSetsAndResetShowsAll()
        {
            // a second enclosed part, made with a combine feature, in the plate beside the core
            string model = Driver.CopyModel(edit: t => t + "occurrence Guss.ipt 1 0 0 5  0 1 0 5  0 0 1 0.25  0 0 0 1  1 0 Guss:1\n");
            // Guss.ipt goes beside the model: a 2×2×0.5 box with a combine feature, placed at (5,
            // 5, 0.25) in the plate by the appended occurrence line.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(model), "Guss.ipt"),
                "type part\nbox 0 0 0  2 2 0.5\nfeature combine Kombinieren1 0 0 0 faces 0\n");
            Driver.Run(model, app =>
            {
                var prep = Prepare(Wizard(app));
                Orient(app, prep);
                Driver.Click(prep, "btnNext");
                // Next has already run, and all four parts are still visible here.
                Assert.Equal(new[] { "Guss:1", "Kern:1", "Platte:1", "Welle:1" }, Shown(app));

                Driver.Click(prep, "btnUpdate");
                // Update hides the core but leaves Guss shown: the part made with a combine
                // feature is not hidden as enclosed.
                Assert.Equal(new[] { "Guss:1", "Platte:1", "Welle:1" }, Shown(app));
                var toggle = Driver.Find<CheckBox>(prep, "chkToggle");
                toggle.Checked = true;
                // The toggle swaps the hidden and shown sets; Guss stays visible in both states.
                Assert.Equal(new[] { "Guss:1", "Kern:1" }, Shown(app));
                toggle.Checked = false;
                // Unticking restores the state after Update.
                Assert.Equal(new[] { "Guss:1", "Platte:1", "Welle:1" }, Shown(app));
                Driver.Click(prep, "btnReset");
                // Reset shows every part again and disables the toggle.
                Assert.Equal(new[] { "Guss:1", "Kern:1", "Platte:1", "Welle:1" }, Shown(app));
                Assert.False(toggle.Enabled);
            });
        }

        [Fact]
        public void PlaneAndShaftMoveAllSoTheShaftMeetsThePlaneInTheOriginWithItsNormalAlongMinusZThenRotateAndFlipTurnAll()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var prep = Prepare(Wizard(app));
                // Placements before Orient, to find the single motion the picks apply.
                var before = Placements(app);
                Orient(app, prep);
                var view = ((HostView)app.ActiveView).TopCamera;   // its up vector across the view
                // The top camera's up vector is perpendicular to its viewing direction (Target −
                // Eye), to 9 decimals.
                Assert.Equal(0, (view.Target.X - view.Eye.X) * view.UpVector.X + (view.Target.Y - view.Eye.Y) * view.UpVector.Y + (view.Target.Z - view.Eye.Z) * view.UpVector.Z, 9);

                // the picked faces as they lie now
                var plane = Driver.Field<HostFaceProxy>(prep, "oFacePlanar").Native;
                // Driver.Field reads the form's private fields; Native identifies the underlying
                // face so the same face can be found among the current selectables, whose geometry
                // reflects the moved placements.
                var shaft = Driver.Field<HostFaceProxy>(prep, "oFaceShaft").Native;
                var faces = HostDocuments.Selectables(Assembly(app)).OfType<HostFaceProxy>().ToList();
                var top = (HostPlane)faces.Single(f => f.Native == plane).Geometry;
                var axis = (HostCylinder)faces.Single(f => f.Native == shaft).Geometry;
                // After Orient the plane's normal is −Z and the plane passes through the origin.
                Near(0, 0, -1, top.Normal);
                Assert.Equal(0, top.SignedDistance(new HostPoint(0, 0, 0)), 9);
                var b = axis.BasePoint; var a = axis.AxisVector;
                // For a unit axis a, t = −(b·a) gives the axis point nearest the origin: b =
                // (0,0,3), a = (0,0,1) gives t = −3 and the point (0,0,0), so the check says the
                // axis passes through the origin.
                double t = -(b.X * a.X + b.Y * a.Y + b.Z * a.Z);   // the axis point nearest the origin
                Near(0, 0, 0, new HostPoint(b.X + t * a.X, b.Y + t * a.Y, b.Z + t * a.Z));
                // one rigid motion for every occurrence
                var moved = Placements(app);
                // M = moved·before⁻¹ taken from the plate alone.
                var motion = Mul(moved["Platte:1"], Inverse(before["Platte:1"]));
                // Every occurrence must satisfy moved = M·before, so the assembly moved as one
                // rigid body.
                foreach (var o in before.Keys) Near(Mul(motion, before[o]), moved[o]);

                Driver.Find<TextBox>(prep, "txtAngle").Text = "30";
                Driver.Click(prep, "btnRotate");
                var rotated = Placements(app);
                // The 30° turn is multiplied on the left, a rotation about the assembly's global Z
                // axis, the new plane normal.
                foreach (var o in before.Keys) Near(Mul(Rot(2, 30), moved[o]), rotated[o]);
                Driver.Click(prep, "btnFlip");
                // Flip is 180° about global X, which also turns the plane's −Z normal to +Z.
                foreach (var o in before.Keys) Near(Mul(Rot(0, 180), rotated[o]), Placements(app)[o]);

                var flipped = Placements(app);
                Driver.Find<TextBox>(prep, "txtAngle").Text = "neunzig";
                Driver.Click(prep, "btnRotate");
                Assert.Equal("Der eingegebene Wert ist ungültig - keine Zahl", Assert.Single(Driver.Messages));
                foreach (var o in before.Keys) Near(flipped[o], Placements(app)[o]);
            });
        }

        [Fact]
        public void PlaneFormAddsAWorkPlaneOffsetByTheTypedMillimetresInThePickedFacesPartOrInThePart()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var wizard = Wizard(app);
                var prep = Prepare(wizard);
                // btnPlane_1 opens frmPlane and hides step 1 while it is open.
                Driver.Click(prep, "btnPlane_1");
                var form = Driver.Open<frmPlane>().Single();
                Assert.False(prep.Visible);
                var plate = (HostPartDocument)app.Documents.Items.Single(d => Path.GetFileName(d.FilePath) == "Platte.ipt");
                // Work plane count before, so an added plane shows up as one more.
                int planes = plate.Def.Planes.Count;

                // The trailing x makes the text invalid whatever the decimal separator; no plane
                // is added.
                Driver.Find<TextBox>(form, "txtDist").Text = "2,5x";
                Driver.Click(form, "btnSel");
                Assert.Equal("Der eingegebene Wert ist ungültig - keine Zahl", Assert.Single(Driver.Messages));
                Assert.Equal(planes, plate.Def.Planes.Count);

                Driver.Find<TextBox>(form, "txtDist").Text = "5";
                // The face is picked before btnSel; the distance is typed in millimetres and the
                // host works in centimetres.
                Pick(app, PlateTop);   // the plate's face z = 1 cm, normal +Z in the plate
                Driver.Click(form, "btnSel");
                var added = plate.Def.Planes.Items.Last();
                Assert.Equal(planes + 1, plate.Def.Planes.Count);
                Assert.True(added.Visible);
                var p = (HostPlane)added.Plane;
                Near(0, 0, 1, p.Normal);
                // 5 mm is 0.5 cm above the face at z = 1 cm, so the plane's root lies at z = 1.5
                // in the plate's space.
                Assert.Equal(1.5, p.RootPoint.Z, 9);
                // Adding the plane also turns on user work plane visibility in the assembly.
                Assert.True(Assembly(app).Visibility.UserWorkPlanes);
                form.Close();
                Assert.True(prep.Visible);

                // in step 3 the part is active: a plane from its own face or work plane
                var csw = ToCsw(app, wizard, prep);
                // After step 2 the derived part is the active document, and planes go into it.
                var part = (HostPartDocument)app.Documents.Active;
                Driver.Click(csw, "btnPlane_1");
                form = Driver.Open<frmPlane>().Single();
                Driver.Find<TextBox>(form, "txtDist").Text = "-10";
                // Picks the part's origin XY plane by its name.
                Pick(app, o => o is HostWorkPlane w && w.Name == "XY-Ebene");
                Driver.Click(form, "btnSel");
                added = part.Def.Planes.Items.Last();
                Assert.False(added.IsOrigin);
                Assert.True(added.Visible);
                Near(0, 0, 1, added.Plane.Normal);
                // −10 mm from the XY plane gives −1 cm on its +Z normal.
                Assert.Equal(-1, ((HostPlane)added.Plane).RootPoint.Z, 9);
                Assert.True(part.Visibility.UserWorkPlanes);
                form.Close();
                // Closing frmPlane shows step 3 again.
                Assert.True(csw.Visible);
            });
        }

        [Fact]
        public void NextHidesTheExcludedPartsRemakesTheOutputFolderAndRendersFourPicturesOnlyForTheCatalogue()
        {
            // The same checks run for the catalogue model and for the release model.
            foreach (bool release in new[] { false, true })
            {
                string model = Driver.CopyModel(), output = OutDir(model);
                Directory.CreateDirectory(output);
                File.WriteAllText(Path.Combine(output, "alt.txt"), "vom letzten Lauf");
                Driver.Run(model, app =>
                {
                    var prep = Prepare(Wizard(app, release));
                    Orient(app, prep);
                    Driver.Click(prep, "btnNext");
                    // SilentOperation is off again once Next has finished.
                    Assert.False(app.SilentOperation);
                    // Schraube is among the excluded parts Next hides; the shaft stays.
                    Assert.DoesNotContain("Schraube:1", Shown(app));
                    Assert.Contains("Welle:1", Shown(app));
                    // The release model gets no pictures; otherwise two gray (_G_) and two colour
                    // (_S_) pictures.
                    var pictures = release ? new string[0] : new[] { "_G_1.bmp", "_G_2.bmp", "_S_1.bmp", "_S_2.bmp" }.Select(s => Stem + s).ToArray();
                    Assert.Equal(pictures, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
                    foreach (var f in pictures)
                    {
                        var bmp = File.ReadAllBytes(Path.Combine(output, f));
                        // BMP header: "BM" at bytes 0–1, width at offset 18, height at 22 taken as
                        // an absolute value since a negative height marks top-down rows; every
                        // picture is 2040×1600.
                        Assert.Equal(new[] { "BM", "2040", "1600" }, new[] { "" + (char)bmp[0] + (char)bmp[1], "" + BitConverter.ToInt32(bmp, 18), "" + Math.Abs(BitConverter.ToInt32(bmp, 22)) });
                    }
                    Assert.True(Driver.Find<Button>(prep, "btnSave").Enabled);
                });
            }
        }

        [Fact]
        public void SaveWritesTheAssemblyAndReturnsToTheWizardWithItsNextStepEnabled()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Wizard(app);
                var prep = Prepare(wizard);
                Orient(app, prep);
                Driver.Click(prep, "btnNext");
                // Placements after Next, to compare with what the saved file holds.
                var placements = Placements(app);
                Driver.Click(prep, "btnSave");

                // Reading the file into a fresh collection checks what was written, not the open
                // document.
                var saved = Reload<HostAssemblyDocument>(model);
                foreach (var o in saved.Def.Occ.Items) Near(placements[o.Name], o.Global().Cell);
                // Visibility is saved too: Schraube stays hidden in the file.
                Assert.Equal(new[] { "Kern:1", "Platte:1", "Welle:1" }, saved.Def.Leaves(true).Select(o => o.Name).OrderBy(n => n));
                Assert.False(Assembly(app).Dirty);
                // Save closes step 1 and shows the wizard with step 2 enabled and step 1 disabled.
                Assert.Empty(Driver.Open<frmPrepare>());
                Assert.True(wizard.Visible);
                Assert.True(Driver.Find<Button>(wizard, "btnPics").Enabled);
                Assert.False(Driver.Find<Button>(wizard, "btnStart").Enabled);
            });
        }

        // ---------------------------------------------------------------- step 2: frmDerive

        [Fact]
        public void ContourShowsTheLengthOfThePickedCircleOrLoopInMillimetres()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var derive = ToDerive(app, Wizard(app), false);
                var label = Driver.Find<Label>(derive, "lblLoop");
                // The shaft's end circle, radius 1 cm: 2π·10 mm = 62.832, shown with three
                // decimals.
                Pick(app, o => o is HostEdge e && e.Geometry is HostCircle);   // the shaft's end, r = 1 cm
                Done(app);
                Driver.Click(derive, "btnLoop");
                Assert.Equal("L = 62.832", label.Text);

                // the four edges round one 8 cm face of the plate
                var edges = HostDocuments.Selectables(Assembly(app)).OfType<HostEdge>()
                    .Where(e => ((HostComponentOccurrence)e.ContainingOccurrence).Name == "Platte:1").ToList();
                // The highest Z among the plate's edge start points marks the top face.
                double z = edges.Max(e => e.StartVertex.Point.Z);
                // Edges with both ends at that Z form the top loop; their text form identifies
                // them for the picks below.
                var loop = edges.Where(e => Math.Abs(e.StartVertex.Point.Z - z) < 1e-9 && Math.Abs(e.StopVertex.Point.Z - z) < 1e-9).Select(e => e.ToString()).ToList();
                Assert.Equal(4, loop.Count);
                foreach (var name in loop) Pick(app, o => o.ToString() == name);
                Done(app);
                Driver.Click(derive, "btnLoop");
                // Four 80 mm edges give 320, printed without decimals; a picked length also
                // enables Next.
                Assert.Equal("L = 320", label.Text);
                Assert.True(Driver.Find<Button>(derive, "btnNext").Enabled);
            });
        }

        [Fact]
        public void NextDerivesTheDin4003PartFromTheVisiblePartsIntoTheOutputFolder()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                // With Update the core is hidden, leaving plate and shaft.
                var derive = ToDerive(app, Wizard(app), true);
                var visible = Assembly(app).Def.Leaves(true).ToList();
                Assert.Equal(new[] { "Platte:1", "Welle:1" }, visible.Select(o => o.Name).OrderBy(n => n));
                // The derived part must have as many faces as the visible parts together.
                int faces = visible.Sum(o => ((HostPartDocument)o.ReferencedDoc).Def.AllFaces().Count());
                // Each visible part's corners are mapped by its placement into assembly space, so
                // the derived part must lie where the parts lie in the assembly.
                var corners = visible.SelectMany(o => Corners(((HostPartDocument)o.ReferencedDoc).Def.AllFaces(), By(o.Global().Cell))).Distinct().OrderBy(c => c);
                Driver.Click(derive, "btnNext");

                string file = Path.Combine(OutDir(model), Stem + "_DIN4003.ipt");
                // HostPaths.ToFs turns the path into the form FilePath holds, and the derived part
                // is now active.
                Assert.Equal(HostPaths.ToFs(file), ((HostPartDocument)app.Documents.Active).FilePath);
                var part = Reload<HostPartDocument>(file);
                Assert.Equal(faces, part.Def.AllFaces().Count());
                Assert.Equal(corners, Corners(part.Def.AllFaces()));
                // A successful derive enables the simplification group and btnDeletFaces.
                Assert.True(Driver.Find<GroupBox>(derive, "grpSimple").Enabled);
                Assert.True(Driver.Find<Button>(derive, "btnDeletFaces").Enabled);
            });
        }

        [Fact]
        public void NextWithNothingToDeriveSaysSoSavesNothingAndStaysOnTheStep()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var derive = ToDerive(app, Wizard(app), false);
                // All occurrences hidden leaves nothing to derive.
                foreach (var o in Assembly(app).Def.Occ.Items) o.Visible = false;
                Driver.Click(derive, "btnNext");
                // The failure message begins with this text; no file is written and the assembly
                // stays active.
                Assert.StartsWith("Die Ableitung der Baugruppe ist fehlgeschlagen", Assert.Single(Driver.Messages));
                Assert.False(File.Exists(Path.Combine(OutDir(model), Stem + "_DIN4003.ipt")));
                Assert.Same(Assembly(app), app.Documents.Active);
                // SilentOperation is off again after the failure too.
                Assert.False(app.SilentOperation);
                // The simplification group stays disabled when no part was derived.
                Assert.False(Driver.Find<GroupBox>(derive, "grpSimple").Enabled);
            });
        }

        [Fact]
        public void FaceRegionAndThickenBuildOnThePickedFacesByTheTypedDistanceAndANonNumberOnlyWarns()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var derive = ToDerive(app, Wizard(app), true);
                Driver.Click(derive, "btnNext");
                var part = (HostPartDocument)app.Documents.Active;
                var features = part.Def.FeatureList;
                var distance = Driver.Find<TextBox>(derive, "txtDistance");

                distance.Text = "fünf";
                // Both buttons check the distance first: two warnings, no feature added and no
                // command left running.
                foreach (var button in new[] { "btnSelectFace", "btnSelectThick" }) Driver.Click(derive, button);
                Assert.Equal(2, Driver.Messages.Count(m => m == "Der eingegebene Wert ist ungültig - keine Zahl"));
                Assert.Empty(features.All);
                Assert.Null(app.CommandManager.Active);

                distance.Text = "5";
                var planar = part.Def.AllFaces().Where(f => f.Geometry is HostPlane).ToList();
                // The first three planar faces of the derived part, one for each operation.
                HostFace first = planar[0], second = planar[1], third = planar[2];
                Pick(app, o => o == first);
                Done(app);
                Driver.Click(derive, "btnSelectFace");
                var extrude = features.OfKind("extrude").Single();
                // The face operation extrudes by −5 mm, that is −0.5 cm.
                Assert.Equal(-0.5, extrude.Distance, 9);
                // The new face is the picked one moved by −0.5 along its normal, over the same
                // region.
                OffsetBy(first, extrude.Faces.Single(), -0.5);

                Pick(app, o => o == second);
                // Region: a single pick, with no Done; a sketch is made on the face and the host's
                // extrude command is started for the user.
                Driver.Click(derive, "btnSelectRegion");
                Assert.Same(second, part.Def.SketchList.Items.Last().Face);
                Assert.Equal("Befehl kCreateExtrudeCommand", app.LastStatus);

                Pick(app, o => o == third);
                Done(app);
                Driver.Click(derive, "btnSelectThick");
                var thicken = features.OfKind("thicken").Single();
                // Thicken uses +0.5 cm, opposite in sign to the face extrude.
                Assert.Equal(0.5, thicken.Distance, 9);
                OffsetBy(third, thicken.Faces.Single(), 0.5);
                // No command is left running after thicken, and the step's buttons are enabled.
                Assert.Null(app.CommandManager.Active);
                Assert.True(Driver.Find<Button>(derive, "btnSelectFace").Enabled);
            });
        }

        // made lies parallel to face, moved by d along the face's normal, over the same region
        static void OffsetBy(HostFace face, HostFace made, double d)
        {
            // Moves each corner of face by d along its plane's normal and requires the same corner
            // set as made; d = −0.5 with normal (0,0,1) lowers every corner by 0.5.
            var n = ((HostPlane)face.Geometry).Normal;
            Assert.Equal(Corners(new[] { face }, (x, y, z) => new[] { x + d * n.X, y + d * n.Y, z + d * n.Z }), Corners(new[] { made }));
        }

        [Fact]
        public void DeleteFacesRemovesTheInnerShellAndSavesTheDin4003PartAndItsCopyWithBlueiFeatures()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var wizard = Wizard(app);
                // Without Update the core stays visible, which leaves an inner shell in the
                // derived part.
                var derive = ToDerive(app, wizard, false);   // the core stays visible: an inner shell in the part
                Driver.Click(derive, "btnNext");
                var part = (HostPartDocument)app.Documents.Active;
                // Calls the form's private click handler by reflection with a null sender; an
                // exception inside it would surface as TargetInvocationException.
                typeof(frmDerive).GetMethod("btnLogo_New_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(derive, new object[] { null, EventArgs.Empty });
                var body = part.Def.Bodies.Single();
                // One body with two shells: index 0 is kept, index 1 is the core's six faces.
                Assert.Equal(2, body.Shells.Count);
                var inner = body.Shells[1].FaceList.ToList();
                var kept = body.Shells[0].FaceList.ToList();
                Assert.Equal(6, inner.Count);

                Driver.Answer = DialogResult.Yes;
                Driver.Click(derive, "btnDeletFaces");
                // The only message is the confirmation question, answered Yes.
                Assert.Equal("Sollen die vorselektierten Flächen gelöscht werden ?", Assert.Single(Driver.Messages));
                string file = Path.Combine(OutDir(model), Stem + "_DIN4003.ipt");
                var din = Reload<HostPartDocument>(file);
                // The saved DIN4003 part keeps only the outer shell's corners, and one deleteface
                // feature covers all six inner faces.
                Assert.Equal(Corners(kept), Corners(din.Def.AllFaces()));
                Assert.Equal(inner.Count, din.Def.FeatureList.OfKind("deleteface").Single().Count);
                // The _OBREREN copy has the same file name with the suffix swapped and the same
                // geometry.
                var copy = Reload<HostPartDocument>(file.Replace("_DIN4003.ipt", "_OBREREN.ipt"));
                Assert.Equal(Corners(kept), Corners(copy.Def.AllFaces()));
                var logo = (HostAsset)copy.Def.FeatureList.iFeatureList.Items.Single().Appearance;
                // The copy's single iFeature is pure blue, while the DIN4003 part's iFeature is
                // not full blue.
                Assert.Equal(new byte[] { 0, 0, 255 }, new[] { logo.Color.Red, logo.Color.Green, logo.Color.Blue });
                Assert.NotEqual(255, ((HostAsset)din.Def.FeatureList.iFeatureList.Items.Single().Appearance).Color.Blue);
                // btnDeletFaces closes step 2 and shows the wizard with step 3 enabled.
                Assert.Empty(Driver.Open<frmDerive>());
                Assert.True(wizard.Visible);
                Assert.True(Driver.Find<Button>(wizard, "btnDerive").Enabled);
            });
        }

        // ---------------------------------------------------------------- step 3: frmCSW and frmiUCS

        [Fact]
        public void ColoursSetTheBaseAppearanceTheListColourAndThePickedFacesWithTheirAttributes()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var csw = ToCsw(app, Wizard(app));
                var part = (HostPartDocument)app.Documents.Active;
                // Colours from the source parts arrive as face overrides.
                Assert.Contains(part.Def.AllFaces(), f => f.AppearanceOverride != null);   // the source parts' colours

                // Choosing a base colour sets the part's appearance from the list entry and clears
                // every face override.
                Driver.Find<ComboBox>(csw, "cmbBaseColors").SelectedIndex = 1;   // Weiß;245;245;245
                var baseColour = (HostAsset)part.ActiveAppearance;
                Assert.Equal("Weiß", baseColour.DisplayName);
                Assert.Equal(new byte[] { 245, 245, 245 }, Rgb(baseColour));
                Assert.All(part.Def.AllFaces(), f => Assert.Null(f.AppearanceOverride));

                var colours = Driver.Find<ComboBox>(csw, "cmbColors");
                Assert.True(colours.Enabled);
                colours.SelectedIndex = 2;   // Blau;30;60;200
                // Picking a list colour adds an asset named base name + "2" with that entry's RGB,
                // and enables btnNoCut.
                Assert.Equal(new byte[] { 30, 60, 200 }, Rgb(part.AssetList.Items.Single(a => a.DisplayName == baseColour.Name + "2")));
                Assert.True(Driver.Find<Button>(csw, "btnNoCut").Enabled);

                var faces = part.Def.AllFaces().Take(2).ToList();
                // The first two faces are picked, then Done.
                foreach (var f in faces) Pick(app, o => o == f);
                Done(app);
                Driver.Click(csw, "btnNoCut");
                foreach (var f in faces)
                {
                    var asset = (HostAsset)f.Appearance;
                    // The faces' appearance is named base name + "__2", not the "2" asset created
                    // from the list.
                    Assert.Equal(baseColour.Name + "__2", asset.DisplayName);
                    Assert.Equal(new byte[] { 30, 60, 200 }, Rgb(asset));
                    var set = (HostAttributeSet)f.AttributeSets["EWS_ColorOverride"];
                    // Each face gets an attribute set with four entries, in this order: name, red,
                    // blue, green.
                    Assert.Equal(new[] { "ColorName=" + asset.DisplayName, "ColorR=30", "ColorB=200", "ColorG=60" },
                        set.Items.Select(a => a.Name + "=" + a.Value));
                }
                // Exactly the two picked faces carry overrides.
                Assert.Equal(2, part.Def.AllFaces().Count(f => f.AppearanceOverride != null));
            });
        }
        /// <summary>
        /// Red, green, blue of an asset's colour, for array comparison.
        /// </summary>
        static byte[] Rgb(HostAsset a) { return new[] { a.Color.Red, a.Color.Green, a.Color.Blue }; }

        [Fact]
        public void UcsFormMakesNamedTaggedSystemsByPlaneAndShaftOrByPointsAndTurnsThem()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var csw = ToCsw(app, Wizard(app));
                var part = (HostPartDocument)app.Documents.Active;
                Driver.Click(csw, "btnCSW");
                var form = Driver.Open<frmiUCS>().Single();
                // The UCS form hides step 3 and starts with type MCS.
                Assert.False(csw.Visible);
                Assert.Equal("MCS", Driver.Find<ComboBox>(form, "cmbUCS").Text);

                // by plane and shaft: origin where the shaft's axis meets the plane, Z the plane's normal
                var shaft = part.Def.AllFaces().Single(f => f.Geometry is HostCylinder);
                var axis = (HostCylinder)shaft.Geometry;
                // The first planar face whose normal is within about 26° of the shaft axis (|cos|
                // > 0.9), so the axis meets it.
                var face = part.Def.AllFaces().First(f => f.Geometry is HostPlane p && Math.Abs(Dot(p.Normal, axis.AxisVector)) > 0.9);
                var plane = (HostPlane)face.Geometry;
                Driver.Click(form, "btnUCS");
                Pick(app, o => o == face);
                Driver.Click(form, "btnSelFace");
                Pick(app, o => o == shaft);
                Driver.Click(form, "btnSelShaft");
                var first = part.Def.Ucs.Items.Single();
                // Line–plane intersection: t = −dist(base)/(n·a); a base 2 cm above the plane with
                // n·a = 1 gives t = −2.
                double t = -plane.SignedDistance(axis.BasePoint) / Dot(plane.Normal, axis.AxisVector);
                var b = axis.BasePoint; var a = axis.AxisVector;
                Near(b.X + t * a.X, b.Y + t * a.Y, b.Z + t * a.Z, first.Origin.Point);
                Near(plane.Normal.X, plane.Normal.Y, plane.Normal.Z, first.ZAxis.Line.Direction);
                // The first MCS is named MCS_1 and tagged with type MCS and number 1.
                Tagged(first, "MCS_1", "MCS", "1");

                var x = first.XAxis.Line.Direction; var y = first.YAxis.Line.Direction; var z = first.ZAxis.Line.Direction;
                Driver.Click(form, "btnRotate");   // 90°
                // Rotate turns by 90° about Z: new X = old Y, new Y = −old X, Z kept.
                Near(y.X, y.Y, y.Z, first.XAxis.Line.Direction);
                Near(-x.X, -x.Y, -x.Z, first.YAxis.Line.Direction);
                Near(z.X, z.Y, z.Z, first.ZAxis.Line.Direction);
                Driver.Click(form, "btnFlip");
                // Flip is 180° about the current X: X stays (old Y), Y = −(−x) = x, Z negated, and
                // the origin stays.
                Near(y.X, y.Y, y.Z, first.XAxis.Line.Direction);
                Near(x.X, x.Y, x.Z, first.YAxis.Line.Direction);
                Near(-z.X, -z.Y, -z.Z, first.ZAxis.Line.Direction);
                Near(b.X + t * a.X, b.Y + t * a.Y, b.Z + t * a.Z, first.Origin.Point);

                // a pick started in the points tab leaves the turn buttons here working: flip, then turn
                var points = part.Def.AllBodies().SelectMany(body => body.VertexList).Take(3).ToList();
                var tab = Driver.Find<TabControl>(form, "tabControl1");
                // Each round starts a point pick on the points tab, leaves it unfinished, returns
                // to the plane tab and turns the first system.
                foreach (var turn in new[] { "btnFlip", "btnRotate" })
                {
                    tab.SelectedTab = Driver.Find<TabPage>(form, "tabSquare");
                    Driver.Click(form, "btnUCS_2");
                    Pick(app, o => o == points[0]);
                    Driver.Click(form, "btnPoint");
                    tab.SelectedTab = Driver.Find<TabPage>(form, "tabRound");
                    Driver.Click(form, turn);
                }
                // Flip then rotate from (y, x, −z): flip gives (y, −x, z), rotate gives X = −x, Y
                // = −y, Z = z.
                Near(-x.X, -x.Y, -x.Z, first.XAxis.Line.Direction);
                Near(z.X, z.Y, z.Z, first.ZAxis.Line.Direction);

                // by points: origin the first point, Z from the second to the third
                tab.SelectedTab = Driver.Find<TabPage>(form, "tabSquare");
                Driver.Click(form, "btnUCS_2");
                Pick(app, o => o == points[0]);
                Driver.Click(form, "btnPoint");
                Pick(app, o => o == points[1]);
                Pick(app, o => o == points[2]);
                Driver.Click(form, "btnZ");
                var second = part.Def.Ucs.Items.Last();
                // Two systems in all, so the unfinished picks above added none.
                Assert.Equal(2, part.Def.Ucs.Count);
                Near(points[0].Point.X, points[0].Point.Y, points[0].Point.Z, second.Origin.Point);
                var dir = new HostUnitVector(points[2].Point.X - points[1].Point.X, points[2].Point.Y - points[1].Point.Y, points[2].Point.Z - points[1].Point.Z);
                // Z points from the second picked vertex to the third.
                Near(dir.X, dir.Y, dir.Z, second.ZAxis.Line.Direction);
                // The second MCS is numbered 2.
                Tagged(second, "MCS_2", "MCS", "2");
                form.Close();
                Assert.True(csw.Visible);
            });
        }
        /// <summary>
        /// Dot product of two unit vectors, the cosine of their angle.
        /// </summary>
        static double Dot(Inventor.UnitVector a, Inventor.UnitVector b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        static void Tagged(HostUserCoordinateSystem ucs, string name, string type, string number)
        {
            // Requires the name, then exactly one attribute set OBREREN_CSW holding type and
            // number in this order.
            Assert.Equal(name, ucs.Name);
            var set = ucs.Attributes.Items.Single();
            Assert.Equal("OBREREN_CSW", set.Name);
            Assert.Equal(new[] { "Name=" + type, "Number=" + number }, set.Items.Select(x => x.Name + "=" + x.Value));
        }

        // A UCS of the given type by three picked vertices of the part (frmiUCS's points tab).
        static HostUserCoordinateSystem UcsByPoints(HostApplication app, frmCSW csw, int type, List<HostVertex> points)
        {
            Driver.Click(csw, "btnCSW");
            var form = Driver.Open<frmiUCS>().Single();
            // cmbUCS index picks the system type; it starts at MCS, and the caller passes 2 for a
            // CSW.
            Driver.Find<ComboBox>(form, "cmbUCS").SelectedIndex = type;
            Driver.Find<TabControl>(form, "tabControl1").SelectedTab = Driver.Find<TabPage>(form, "tabSquare");
            Driver.Click(form, "btnUCS_2");
            Pick(app, o => o == points[0]);
            Driver.Click(form, "btnPoint");
            Pick(app, o => o == points[1]);
            Pick(app, o => o == points[2]);
            Driver.Click(form, "btnZ");
            // Closing the form returns to step 3; the newest system is returned.
            form.Close();
            return ((HostPartDocument)app.Documents.Active).Def.Ucs.Items.Last();
        }

        // The catalogue's part folder: its files before, restored after body.
        static void WithCatalogue(Action<string, string[]> body)
        {
            // The catalogue folder lives in the repository, so changes must be undone after the
            // test.
            string folder = Path.Combine(Driver.Repo, "example", "Katalog", Part), list = Path.Combine(folder, "Liste.txt");
            var files = Directory.GetFiles(folder);
            // Liste.txt's lines before body run, or none if it is absent; tests expect new lines
            // after these.
            string[] lines = File.Exists(list) ? File.ReadAllLines(list) : new string[0];
            // Every file's bytes are kept for restoring.
            var keep = files.ToDictionary(f => f, File.ReadAllBytes);
            try { body(folder, lines); }
            finally
            {
                // Files body added (including a Liste.txt that did not exist) are deleted, and
                // kept files are rewritten with their old bytes, also when body throws.
                foreach (var f in Directory.GetFiles(folder)) if (!keep.ContainsKey(f)) File.Delete(f);
                foreach (var f in keep) File.WriteAllBytes(f.Key, f.Value);
            }
        }

        [Fact]
        public void NeutralFormatsWriteTheTurnedPublicPartTheDin4003StepWithTheUcsAndTheZipsUploadThemAndOpenTheStep()
        {
            // name is the output path plus Stem, the prefix of every written file.
            string model = Driver.CopyModel(), output = OutDir(model), name = Path.Combine(output, Stem);
            WithCatalogue((catalogue, listed) => Driver.Run(model, app =>
            {
                var wizard = Wizard(app);
                var csw = ToCsw(app, wizard);
                var part = (HostPartDocument)app.Documents.Active;
                // Vertices with |x|+|y|+|z| above 1 cm, so the three points are not at the origin.
                var points = part.Def.AllBodies().SelectMany(b => b.VertexList).Where(v => Math.Abs(v.Point.X) + Math.Abs(v.Point.Y) + Math.Abs(v.Point.Z) > 1).Take(3).ToList();
                var ucs = UcsByPoints(app, csw, 2, points);   // a CSW
                // zips of an earlier run and another part's OBJ in the folder
                foreach (var ext in new[] { ".obj", ".stp" })
                    using (var old = new ZipFile(name + ext + ".zip")) { old.AddEntry(Stem + ext, "alt"); old.Save(); }
                // Another part's OBJ in the same folder, which must be left where it is.
                File.WriteAllText(Path.Combine(output, "Anderes.obj"), "o Anderes\n");
                // btnSaveAs writes all formats, zips them and uploads them.
                Driver.Click(csw, "btnSaveAs");

                // the DIN4003 STEP: PCS, MCS and the part's CSW, each an AXIS2_PLACEMENT_3D on the shape
                var step = File.ReadAllLines(name + "_DIN4003.stp");
                // STEP entity id, such as "#12", mapped to the text after '='; each entity is
                // taken from a single line.
                var entity = step.Where(l => l.StartsWith("#")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
                // Only placements with a non-empty name.
                var placements = entity.Where(e => e.Value.StartsWith("AXIS2_PLACEMENT_3D('") && !e.Value.StartsWith("AXIS2_PLACEMENT_3D('',")).ToList();
                Assert.Equal(new[] { "CSW", "MCS", "PCS" }, placements.Select(e => e.Value.Split('\'')[1]).OrderBy(n => n));
                var shape = entity.Values.Single(v => v.StartsWith("ADVANCED_BREP_SHAPE_REPRESENTATION"));
                foreach (var p in placements) Assert.Contains(p.Key, shape);
                // Split on the brackets leaves the argument list "'CSW',#a,#b,#c": refs[1] is the
                // location, refs[2] the Z direction.
                var refs = placements.Single(e => e.Value.Contains("'CSW'")).Value.Split('(', ')')[1].Split(',');
                // The location is written in mm: the UCS origin in cm times 10, rounded to 6
                // decimals.
                Assert.Equal(new[] { ucs.Origin.Point.X * 10, ucs.Origin.Point.Y * 10, ucs.Origin.Point.Z * 10 }.Select(v => Math.Round(v, 6)), Numbers(entity[refs[1]]));
                var z = ucs.ZAxis.Line.Direction;
                Assert.Equal(new[] { z.X, z.Y, z.Z }.Select(v => Math.Round(v, 9)), Numbers(entity[refs[2]]));

                // the public formats: the _OBREREN part turned by 180° about Y, in mm
                var source = Reload<HostPartDocument>(name + "_OBREREN.ipt");
                // The public part is turned 180° about Y, (x,y,z) → (−x, y, −z), and scaled ×10 to
                // millimetres.
                var turned = Corners(source.Def.AllFaces(), (x, y, zz) => new[] { -x * 10, y * 10, -zz * 10 });
                var stl = File.ReadAllLines(name + ".stl").Select(l => l.Trim()).Where(l => l.StartsWith("vertex ")).ToList();
                // "vertex x y z" with spaces made commas has no '(', so Numbers parses the whole
                // string; the STL's corners must match the turned, scaled corners.
                Assert.Equal(turned, stl.Select(l => Key(Numbers(l.Substring(7).Replace(' ', ',')))).Distinct().OrderBy(l => l));
                var publicStep = (HostPartDocument)new HostDocuments().Open(name + ".stp", false);
                // The public STEP, read back into the host, gives the same turn but in
                // centimetres.
                Assert.Equal(Corners(source.Def.AllFaces(), (x, y, zz) => new[] { -x, y, -zz }), Corners(publicStep.Def.AllFaces()));
                // One line more than the part has faces.
                Assert.Equal(source.Def.AllFaces().Count() + 1, File.ReadAllLines(name + ".sat").Length);

                // the OBJ only zipped, with one triangle a facet; the other part's OBJ left alone
                Assert.Equal(new[] { "Anderes.obj" }, Directory.GetFiles(output, "*.obj").Concat(Directory.GetFiles(output, "*.mtl")).Select(Path.GetFileName));
                using (var zip = ZipFile.Read(name + ".obj.zip"))
                {
                    Assert.Equal(new[] { Stem + ".mtl", Stem + ".obj" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n));
                    var obj = new StreamReader(zip[Stem + ".obj"].OpenReader()).ReadToEnd().Split('\n');
                    // One "f " line for each facet of the source part.
                    Assert.Equal(source.Def.AllFaces().Sum(f => f.Facets.Count), obj.Count(l => l.StartsWith("f ")));
                }
                var zipped = new[] { "_DIN4003.stp", ".stp", ".sat", ".stl", "_DIN4003.ipt", "_OBREREN.ipt" };
                foreach (var ext in zipped)
                    using (var zip = ZipFile.Read(name + ext + ".zip"))
                    {
                        var bytes = new MemoryStream();
                        zip.Entries.Single(e => e.FileName == Stem + ext).Extract(bytes);
                        // Every other zip holds its file unchanged.
                        Assert.Equal(File.ReadAllBytes(name + ext), bytes.ToArray());
                    }

                // the catalogue gets the pictures and the zips
                var uploads = new[] { "PictureColor_L;_S_1.bmp", "PictureColor_R;_S_2.bmp", "PictureGray_L;_G_1.bmp", "PictureGray_R;_G_2.bmp",
                    "STEP;.stp.zip", "STEP4003;_DIN4003.stp.zip", "SAT;.sat.zip", "STL;.stl.zip", "Viewing_OBJ_Solid;.obj.zip",
                    "TemplateSolid4003;_DIN4003.ipt.zip", "TemplateSolid;_OBREREN.ipt.zip" }.Select(u => u.Split(';')).ToList();
                // Liste.txt keeps its old lines and gains one "type;NEUTRAL;file" line per upload,
                // in this order.
                Assert.Equal(listed.Concat(uploads.Select(u => u[0] + ";NEUTRAL;" + Stem + u[1])), File.ReadAllLines(Path.Combine(catalogue, "Liste.txt")));
                // Each uploaded catalogue file matches the output file byte for byte.
                foreach (var u in uploads) Assert.Equal(File.ReadAllBytes(name + u[1]), File.ReadAllBytes(Path.Combine(catalogue, Stem + u[1])));

                // the public STEP opened to check, the wizard closed, the other add-ins on again
                var opened = (HostDocumentBase)app.Documents.Active;
                Assert.Equal(HostPaths.ToFs(name + ".stp"), opened.FilePath);
                // The public STEP is left open in wireframe for checking, with the last message
                // saying not to save it.
                Assert.Equal(Inventor.DisplayModeEnum.kWireframeRendering, opened.View.DisplayMode);
                Assert.Equal("STEP Datei zur Kontrolle geöffnet... diese Datei NICHT speichern...", Driver.Messages.Last());
                // Step 3 is closed at the end.
                Assert.Empty(Driver.Open<frmCSW>());
            }));
        }

        [Fact]
        public void NeutralFormatsSayWhenTheCatalogueCannotTakeAFile()
        {
            string model = Driver.CopyModel();
            WithCatalogue((catalogue, listed) => Driver.Run(model, app =>
            {
                var csw = ToCsw(app, Wizard(app));
                // With one picture gone the catalogue upload cannot finish; the message reports
                // it.
                File.Delete(Path.Combine(OutDir(model), Stem + "_S_1.bmp"));   // a picture missing
                Driver.Click(csw, "btnSaveAs");
                Assert.Contains(Driver.Messages, m => m.StartsWith("Dateien konnten nicht in der DB gespeichert werden"));
            }));
        }

        static double[] Numbers(string entity)
        {
            // Takes the text after the last '(' and trims the ");" tail:
            // "CARTESIAN_POINT('',(1.,2.,3.));" gives "1.,2.,3."; with no '(' the whole string is
            // used.
            string inner = entity.Substring(entity.LastIndexOf('(') + 1).TrimEnd(')', ';');
            // Dot decimals whatever the machine's culture.
            return inner.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void NeutralFormatsForTheReleaseModelCopyTheZipsIntoTheChosenFolderAndUploadNothing()
        {
            string model = Driver.CopyModel(), output = OutDir(model);
            // The release folder, next to the output folder.
            string chosen = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(model)), "Freigabe");
            Directory.CreateDirectory(chosen);
            var settings = new ShellPart.Properties.Settings();
            // The folder setting is kept and written back in the finally below.
            string saved = settings.lblFolder;
            try
            {
                WithCatalogue((catalogue, listed) => Driver.Run(model, app =>
                {
                    var csw = ToCsw(app, Wizard(app, true));
                    // The release group is enabled only in release mode in this test.
                    Assert.True(Driver.Find<GroupBox>(csw, "grpFreigabe").Enabled);
                    var dialog = Driver.Field<FolderBrowserDialog>(csw, "dlgFolder");
                    var folder = Driver.Find<Label>(csw, "lblFolder");
                    string before = folder.Text;
                    Driver.Then(() =>
                    {
                        // The callback cancels the first open modal form whose type name contains
                        // "Dialog" and returns whether it found one.
                        var open = Driver.Open<Form>().FirstOrDefault(f => f.Modal && f.GetType().FullName.Contains("Dialog"));
                        if (open != null) open.DialogResult = DialogResult.Cancel;
                        return open != null;
                    });
                    Driver.Click(csw, "btnFolder");
                    // Cancelling leaves the folder label as it was.
                    Assert.Equal(before, folder.Text);   // cancelled: the folder stays
                    Driver.Then(() =>
                    {
                        var open = Driver.Open<Form>().FirstOrDefault(f => f.Modal && f.GetType().FullName.Contains("Dialog"));
                        if (open == null) return false;
                        // The path is set on the form's own dialog field before OK, as a user's
                        // choice would be.
                        dialog.SelectedPath = chosen;
                        open.DialogResult = DialogResult.OK;
                        return true;
                    });
                    Driver.Click(csw, "btnFolder");
                    // The chosen folder is shown with a trailing backslash.
                    Assert.Equal(chosen + "\\", Driver.Find<Label>(csw, "lblFolder").Text);
                    Driver.Click(csw, "btnSaveAs");

                    var zips = new[] { "_DIN4003.stp", ".stp", ".sat", ".stl", "_DIN4003.ipt", "_OBREREN.ipt", ".obj" }.Select(e => Stem + e + ".zip").OrderBy(n => n);
                    // Exactly seven zips, the OBJ's included, are copied and match the output
                    // folder's copies.
                    Assert.Equal(zips, Directory.GetFiles(chosen).Select(Path.GetFileName).OrderBy(n => n));
                    foreach (var z in zips) Assert.Equal(File.ReadAllBytes(Path.Combine(output, z)), File.ReadAllBytes(Path.Combine(chosen, z)));
                    // The release run renders no pictures.
                    Assert.Empty(Directory.GetFiles(output, "*.bmp"));
                    // Nothing is uploaded: Liste.txt is absent or keeps its line count.
                    Assert.False(File.Exists(Path.Combine(catalogue, "Liste.txt")) && File.ReadAllLines(Path.Combine(catalogue, "Liste.txt")).Length != listed.Length);
                    settings.Reload();
                    // Reload reads the stored setting, so the chosen folder was saved.
                    Assert.Equal(chosen + "\\", settings.lblFolder);
                }));
            }
            finally { settings.lblFolder = saved; settings.Save(); }
        }

        [Fact]
        public void ClosingTheLastStepClosesTheWizardWhichSwitchesTheOtherAddInsOnAgain()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var wizard = Wizard(app);
                var csw = ToCsw(app, wizard);
                // While the wizard is open, ShellPart is the only activated add-in.
                Assert.Equal(new[] { "ShellPart" }, app.ApplicationAddIns.Items.Where(a => a.Activated).Select(a => a.Name));
                csw.Close();
                // Closing the last step disposes the wizard, turns every add-in back on and
                // enables the ribbon button again.
                Assert.True(wizard.IsDisposed);
                Assert.Empty(Driver.Open<frmShellPart>());
                Assert.All(app.ApplicationAddIns.Items, a => Assert.True(a.Activated));
                Assert.True(app.MainWindow.RibbonButton("ShellPart").Enabled);
            });
        }
    }
}
