/*
 * Each test builds a part from the text in Part, or an edited variant of it, starts the host on
 * it, writes a small STEP or OBJ input next to the model and compares the add-in's output line by
 * line. The zip test needs no host and reaches the private createZips by reflection.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using InventorHost;
using Ionic.Zip;
using Xunit;

namespace ShellPart.Tests
{
    // The STEP rewriting of the last step: the part's marked coordinate systems become AXIS2_PLACEMENT_3D entities.
    // Also the last step's OBJ and the customer export's zips.
    public class CswTests
    {
        // A part with an MCS at (1,2,3) cm, a CSW at (0,0,0.5) cm turned 90° about Z, and an unmarked UCS.
        const string Part = "type part\nbox 0 0 0 2 2 2\n"
            + "ucs MCS1 1 0 0 1  0 1 0 2  0 0 1 3  0 0 0 1  1\n"
            + "ucs CSW1 0 -1 0 0  1 0 0 0  0 0 1 0.5  0 0 0 1  1\n"
            + "ucs Frei 1 0 0 0  0 1 0 0  0 0 1 0  0 0 0 1  1\n"
            + "attribute ucs:1 OBREREN_CSW Name MCS\nattribute ucs:2 OBREREN_CSW Name CSW\n";

        // The twelve entities the part gets (PCS, MCS, CSW), numbered from n.
        static IEnumerable<string> Placements(int n)
        {
            // The first entry is the part's own origin; the others are the two marked systems in
            // millimetres: the MCS at (1,2,3) cm gives 10,20,30 and the CSW at 0.5 cm gives 0,0,5.
            // The CSW's first matrix column is (0,1,0), which makes its reference direction 0,1,0.
            // The unmarked "Frei" system gets no entry.
            var ucs = new[] { ("PCS", "0,0,0", "1,0,0"), ("MCS", "10,20,30", "1,0,0"), ("CSW", "0,0,5", "0,1,0") };
            foreach (var (name, origin, refdir) in ucs)
            {
                yield return $"#{n}=CARTESIAN_POINT('',({origin}));";
                yield return $"#{n + 1}=DIRECTION('axis',(0,0,1));";
                yield return $"#{n + 2}=DIRECTION('refdir',({refdir}));";
                // Each system takes four numbers: point, axis, reference direction and the
                // placement that refers to them. With n=13 the placements are #16, #20 and #24.
                yield return $"#{n + 3}=AXIS2_PLACEMENT_3D('{name}',#{n},#{n + 1},#{n + 2});";
                n += 4;
            }
        }

        /// <summary>
        /// Writes a temporary STEP whose last entity is #12 and whose shape lists `items`. _getCSW
        /// collects the marked systems of the active part first, and then _writeUCS turns the
        /// temporary file into Teil.stp. The returned object keeps the collected lines for the
        /// assembly test.
        /// </summary>
        static clsCSW WritePart(HostApplication app, string dir, string items = "#1")
        {
            string tmp = Path.Combine(dir, "Teil_tmp.stp");
            File.WriteAllLines(tmp, new[] { "ISO-10303-21;", "HEADER;", "FILE_NAME('Teil');", "ENDSEC;", "DATA;",
                "#1=CARTESIAN_POINT('',(0.,0.,0.));", "#7=GEOMETRIC_REPRESENTATION_CONTEXT(3);",
                "#10=ADVANCED_BREP_SHAPE_REPRESENTATION('Teil',(" + items + "),#7);", "#12=SURFACE_STYLE_TRANSPARENT(0.8);",
                "ENDSEC;", "END-ISO-10303-21;" });
            var csw = new clsCSW();
            csw._getCSW(app, (Inventor.PartDocument)app.ActiveDocument);
            csw._writeUCS(tmp);
            return csw;
        }

        [Fact]
        public void PartStepGetsThePlacementsOfItsMarkedUcsAfterItsLastEntity()
        {
            string model = Driver.CopyModel("Teil.ipt", t => Part);
            Driver.Run(model, app =>
            {
                WritePart(app, Path.GetDirectoryName(model));
                // Numbering continues after #12, the three placements are appended to the shape's
                // item list, and the transparency 0.8 is written as 0.
                var expected = new[] { "ISO-10303-21;", "HEADER;", "FILE_NAME('Teil');", "ENDSEC;", "DATA;",
                    "#1=CARTESIAN_POINT('',(0.,0.,0.));", "#7=GEOMETRIC_REPRESENTATION_CONTEXT(3);",
                    "#10=ADVANCED_BREP_SHAPE_REPRESENTATION('Teil',(#1,#16,#20,#24),#7);", "#12=SURFACE_STYLE_TRANSPARENT(0.);" }
                    .Concat(Placements(13)).Concat(new[] { "ENDSEC;", "END-ISO-10303-21;" });
                Assert.Equal(expected, File.ReadAllLines(Path.Combine(Path.GetDirectoryName(model), "Teil.stp")));
            });
        }

        [Fact]
        public void PlacementsJoinAShapeOfTwoItemsAndEveryExportWritesAllMarkedSystemsHiddenOrNot()
        {
            // a second MCS, hidden by the user, elsewhere than the first
            string model = Driver.CopyModel("Teil.ipt", t => Part + "ucs MCS2 1 0 0 4  0 1 0 0  0 0 1 0  0 0 0 1  0\nattribute ucs:4 OBREREN_CSW Name MCS\n");
            Driver.Run(model, app =>
            {
                string dir = Path.GetDirectoryName(model), stp = Path.Combine(dir, "Teil.stp");
                WritePart(app, dir, "#1,#2");
                var first = File.ReadAllLines(stp);
                // The hidden MCS2 still gets its placement, #28, after the other three.
                Assert.Contains("#10=ADVANCED_BREP_SHAPE_REPRESENTATION('Teil',(#1,#2,#16,#20,#24,#28),#7);", first);
                Assert.Equal(2, first.Count(l => l.Contains("=AXIS2_PLACEMENT_3D('MCS")));
                WritePart(app, dir, "#1,#2");   // the same open part once more
                // A second run on the same open part must not add or renumber any placement.
                Assert.Equal(first, File.ReadAllLines(stp));
            });
        }

        [Fact]
        public void ObjOfAPartInTwoColoursKeepsDecimalPointsUnderAGermanLocale()
        {
            string model = Driver.CopyModel("Teil.ipt", t => "type part\nbox 0 0 0 0.5 0.25 1\nappearance Rot 255 0 0 1 Rot\n"
                + "appearance Blau 0 0 255 1 Blau\nactiveappearance Rot\nfaceappearance 1 Blau\n");
            Driver.Run(model, app =>
            {
                // German number formatting uses a decimal comma; the OBJ must still write 0.5 with
                // a point.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                string dir = Path.GetDirectoryName(model), obj = Path.Combine(dir, "Teil.obj");
                // The folder is passed with a trailing backslash, the way the add-in joins paths.
                new clsOBJ()._createOBJ(app, (Inventor.PartDocument)app.ActiveDocument, dir + "\\", obj);
                var v = File.ReadAllLines(obj).Where(l => l.StartsWith("v ")).Select(l => l.Substring(2).Split(' ')).ToList();
                Assert.Contains(v, p => p.SequenceEqual(new[] { "0.5", "0.25", "1" }));
                // Every vertex line holds exactly three coordinates.
                Assert.All(v, p => Assert.Equal(3, p.Length));
            });
        }

        [Fact]
        public void CustomerZipOfAFileIsMadeAgainOnTheNextRun()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), file = Path.Combine(dir, "Teil.stp");
            Directory.CreateDirectory(dir);
            try
            {
                var createZips = typeof(clsCustomerFormats).GetMethod("createZips", BindingFlags.NonPublic | BindingFlags.Instance);
                // The second run with "neu" must replace the content zipped in the first run, not
                // keep the old entry.
                foreach (string text in new[] { "alt", "neu" })
                {
                    File.WriteAllText(file, text);
                    createZips.Invoke(new clsCustomerFormats(), new object[] { file });
                }
                using (var zip = ZipFile.Read(file + ".zip"))
                    Assert.Equal("neu", new StreamReader(zip["Teil.stp"].OpenReader()).ReadToEnd());
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void AssemblyStepGetsThePartsPlacementsNumberedAfterItsLastEntity()
        {
            string model = Driver.CopyModel("Teil.ipt", t => Part), dir = Path.GetDirectoryName(model);
            Driver.Run(model, app =>
            {
                // The entries start with the parent line naming the part, followed by the lines
                // the part's run collected.
                var entries = new List<string> { "=COORDINATE_SYSTEM_PARENT:'Teil';" };
                entries.AddRange(WritePart(app, dir)._sListLines);
                string tmp = Path.Combine(dir, "Baugruppe_DIN4003_tmp.stp");
                // A temporary assembly STEP whose names carry the _DIN4003 suffix; its last entity
                // is #20.
                File.WriteAllLines(tmp, new[] { "ISO-10303-21;", "HEADER;", "FILE_NAME('Baugruppe_DIN4003');", "ENDSEC;", "DATA;",
                    "#1=PRODUCT('Teil_DIN4003','Teil_DIN4003','',(#2));", "#20=ADVANCED_BREP_SHAPE_REPRESENTATION('Teil',(#5),#3);",
                    "ENDSEC;", "END-ISO-10303-21;" });
                new clsCSW()._writeAssy(tmp, entries);

                var lines = File.ReadAllLines(Path.Combine(dir, "Baugruppe_DIN4003.stp"));
                Assert.False(File.Exists(tmp));
                // The output file keeps the suffix, but _writeAssy removes it from FILE_NAME and
                // from the product names.
                Assert.Contains("FILE_NAME('Baugruppe');", lines);
                // inside DATA, listed on the part's shape line
                var expected = new[] { "#1=PRODUCT('Teil','Teil','',(#2));", "#20=ADVANCED_BREP_SHAPE_REPRESENTATION('Teil',(#5,#25,#29,#33),#3);",
                    "#21=COORDINATE_SYSTEM_PARENT:'Teil';" }.Concat(Placements(22)).Concat(new[] { "ENDSEC;", "END-ISO-10303-21;" });
                Assert.Equal(expected, lines.SkipWhile(l => l != "DATA;").Skip(1));
            });
        }
    }
}
