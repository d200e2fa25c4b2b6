/*
 * Tests SPPV_txt.Load, which reads a text file and fills a byte buffer, by writing small temporary
 * text files and reading the buffer back field by field with a BinaryReader. One test traces a
 * transform record followed by a mesh record. Another checks four inputs that return false with a
 * null buffer. A third checks number parsing while the thread runs under a German culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace ShellPart.Tests
{
    public class SPPV_txtTests
    {
        /// <summary>
        /// Each call makes a new temp file, writes one line per argument and returns its path for
        /// Load.
        /// </summary>
        static string Write(params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void MeshRecordBecomesTransformAndMeshInTheBuffer()
        {
            // The leading "//" line does not reach the buffer, which starts with the "SPP" header.
            // The mesh's three point lines are 0 0 0, 1 0 0 and 0 2 0; with the factor 10 passed
            // to Load they come back as 0 0 0, 10 0 0, 0 20 0.
            string file = Write("// comment", "SPP", "0", "t", "root", "Teil", "1 2 3", "0 0 0 1", "1 1 1",
                "m", "3", "1", "7", "0 0 0", "1 0 0", "0 2 0", "0 1 2", "0.5 0.25 1 1");
            byte[] buffer;
            Assert.True(SPPV_txt.Load(file, 10f, new Vector_4(0, 0, 0, 1), out buffer));

            // In the buffer a name is an Int32 byte count followed by that many UTF-8 bytes, while
            // the header and the record tags are read as single chars.
            BinaryReader r = new BinaryReader(new MemoryStream(buffer), Encoding.UTF8);
            Assert.Equal("SPP", new string(r.ReadChars(3)));
            Assert.Equal(0, r.ReadInt32());
            Assert.Equal('t', r.ReadChar());
            Assert.Equal("root", Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32())));
            Assert.Equal("Teil", Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32())));
            // The ten floats take 40 bytes; they are skipped here without being checked.
            r.ReadBytes(10 * 4);                       // position, rotation, scale
            Assert.Equal('t', r.ReadChar());           // the mesh's own transform, parent "Teil"
            Assert.Equal("Teil", Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32())));
            Assert.Equal("Mesh1", Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32())));
            Assert.Equal(1f, r.ReadSingle());          // the transform's position is kept
            r.ReadBytes(9 * 4);
            Assert.Equal('m', r.ReadChar());
            Assert.Equal(3, r.ReadInt32());
            Assert.Equal(1, r.ReadInt32());
            Assert.Equal(7, r.ReadInt32());
            float[] pts = new float[9];
            for (int i = 0; i < 9; i++) pts[i] = r.ReadSingle();
            Assert.Equal(new float[] { 0, 0, 0, 10, 0, 0, 0, 20, 0 }, pts); // scaled by the factor
            Assert.Equal(new[] { 0, 1, 2 }, new[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
            Assert.Equal(0.25f, new[] { r.ReadSingle(), r.ReadSingle() }[1]);
        }

        [Fact]
        public void WrongHeaderUnknownTagAndMissingFileGiveNoBuffer()
        {
            byte[] buffer;
            // Each rejected input returns false and leaves the buffer null: a header other than
            // SPP, an unknown record tag "q", a path that does not exist, and a header with no
            // line after it.
            Assert.False(SPPV_txt.Load(Write("SPX", "0"), 1f, new Vector_4(0, 0, 0, 1), out buffer));
            Assert.Null(buffer);
            Assert.False(SPPV_txt.Load(Write("SPP", "0", "q"), 1f, new Vector_4(0, 0, 0, 1), out buffer));
            Assert.Null(buffer);
            Assert.False(SPPV_txt.Load(Path.Combine(Path.GetTempPath(), "fehlt.3dtxt"), 1f, new Vector_4(0, 0, 0, 1), out buffer));
            Assert.Null(buffer);
            Assert.False(SPPV_txt.Load(Write("// nur ein Kommentar", "SPP"), 1f, new Vector_4(0, 0, 0, 1), out buffer));
            Assert.Null(buffer);
        }

        [Fact]
        public void NumbersKeepTheirDecimalPointUnderAGermanLocale()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, yet the asserts expect "0.5" to be
            // read as 0.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                byte[] buffer;
                Assert.True(SPPV_txt.Load(Write("SPP", "0", "t", "a", "b", "0.5 0 0", "0.25 0 0 1", "1 1 1"), 1f, new Vector_4(0, 0, 0, 1), out buffer));
                // The offsets follow the layout: "SPP" takes 3 bytes, the Int32 4, the tag 't' 1,
                // then "a" and "b" take 4+1 bytes each, so the first position float starts at
                // 3+4+1+5+5 = 18. Three floats of 4 bytes lead to 30, the first rotation value,
                // 0.25.
                Assert.Equal(new[] { 0.5f, 0.25f }, new[] { BitConverter.ToSingle(buffer, 18), BitConverter.ToSingle(buffer, 30) });
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
