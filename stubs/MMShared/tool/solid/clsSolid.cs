// The add-in's replacement for the maker's media library (OBREREN.MediaManagement.MMShared). It works against a
// catalogue folder instead of the maker's database:
//   * the catalogue is the folder named by "Data Source=" in the Katalog connection string
//     (clsOBREREN.obrerenSettings.OverrideKatalogConnectionString); a relative folder is taken from the folder of
//     this library's DLL, which is the add-in's output folder;
//   * a part is a sub-folder of the catalogue named like the part;
//   * help pictures are <catalogue>/HelpPics/<SolidSTEP>.png;
//   * each AddXxx(file, theme) copies the file into the part's folder and appends "kind;theme;filename" to
//     <part folder>/Liste.txt (kind = the method name without "Add").

using System;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace OBREREN.MediaManagement.MMShared.tool.solid
{
    public class clsSolid
    {
        /// <summary>Name of the list file kept in each part's folder.</summary>
        internal const string ListFileName = "Liste.txt";

        /// <summary>Name of the catalogue's sub-folder holding the help pictures.</summary>
        internal const string HelpPicsFolderName = "HelpPics";

        private static readonly Encoding s_listEncoding = new UTF8Encoding(false);

        // Set by a successful Load; cleared by a failed one.
        private string _catalogueFolder;
        private string _partFolder;

        /// <summary>
        /// Opens the catalogue folder and looks for the part's folder in it. True when the catalogue folder exists and
        /// holds a sub-folder named like the part; false otherwise, also when no Katalog connection string is set or it
        /// names no Data Source. The part's folder is remembered for the AddXxx calls. The callers pass "" for the last
        /// two arguments; the catalogue folder does not use them.
        /// </summary>
        public bool Load(string partName, string sArg2, string sArg3)
        {
            _catalogueFolder = null;
            _partFolder = null;

            if (string.IsNullOrWhiteSpace(partName)) return false;
            string part = partName.Trim();
            if (part == "." || part == ".." || part.IndexOfAny(new[] { '/', '\\' }) >= 0
                || part.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;

            string catalogue = ResolveCatalogueFolder();
            if (catalogue == null || !Directory.Exists(catalogue)) return false;

            string partFolder;
            try
            {
                partFolder = FindEntry(catalogue, part, directory: true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
            if (partFolder == null) return false;

            _catalogueFolder = catalogue;
            _partFolder = partFolder;
            return true;
        }

        /// <summary>
        /// The help picture of a step: <c>&lt;catalogue&gt;/HelpPics/&lt;step&gt;.png</c>, read into memory so the file
        /// stays unlocked. Null when there is no catalogue folder or no such picture.
        /// </summary>
        public Image GetHelpPic(clsDefinition.SolidSTEP step)
        {
            string catalogue = _catalogueFolder ?? ResolveCatalogueFolder();
            if (catalogue == null || !Directory.Exists(catalogue)) return null;

            string helpPics = FindEntry(catalogue, HelpPicsFolderName, directory: true);
            if (helpPics == null) return null;
            string file = FindEntry(helpPics, step.ToString() + ".png", directory: false);
            if (file == null) return null;

            // Image.FromStream needs its stream for the image's lifetime, so the stream is a copy in memory and is
            // not disposed here; the file itself is closed once read.
            var stream = new MemoryStream(File.ReadAllBytes(file));
            return Image.FromStream(stream);
        }

        // ---- Part files (frmCSW) ----
        public void AddPictureColor_L(string file, string theme) => AddFile("PictureColor_L", file, theme);
        public void AddPictureColor_R(string file, string theme) => AddFile("PictureColor_R", file, theme);
        public void AddPictureGray_L(string file, string theme) => AddFile("PictureGray_L", file, theme);
        public void AddPictureGray_R(string file, string theme) => AddFile("PictureGray_R", file, theme);
        public void AddSTEP(string file, string theme) => AddFile("STEP", file, theme);
        public void AddSTEP4003(string file, string theme) => AddFile("STEP4003", file, theme);
        public void AddSAT(string file, string theme) => AddFile("SAT", file, theme);
        public void AddSTL(string file, string theme) => AddFile("STL", file, theme);
        public void AddViewing_OBJ_Solid(string file, string theme) => AddFile("Viewing_OBJ_Solid", file, theme);
        public void AddTemplateSolid(string file, string theme) => AddFile("TemplateSolid", file, theme);
        public void AddTemplateSolid4003(string file, string theme) => AddFile("TemplateSolid4003", file, theme);

        // ---- Assembly files (frmCSWAssy) ----
        public void AddSTEPAssySolid(string file, string theme) => AddFile("STEPAssySolid", file, theme);
        public void AddSTEPAssySolid4003(string file, string theme) => AddFile("STEPAssySolid4003", file, theme);
        public void AddSTEPAssy4003(string file, string theme) => AddFile("STEPAssy4003", file, theme);
        public void AddSTEPAssy(string file, string theme) => AddFile("STEPAssy", file, theme);
        public void AddSATAssy(string file, string theme) => AddFile("SATAssy", file, theme);
        public void AddViewing_OBJ_Assembly(string file, string theme) => AddFile("Viewing_OBJ_Assembly", file, theme);
        public void AddTemplateAssembly(string file, string theme) => AddFile("TemplateAssembly", file, theme);
        public void AddTemplateAssembly4003(string file, string theme) => AddFile("TemplateAssembly4003", file, theme);

        /// <summary>
        /// Copies <paramref name="file"/> into the loaded part's folder (overwriting) and appends
        /// <c>kind;theme;filename</c> to the part's list file.
        /// </summary>
        private void AddFile(string kind, string file, string theme)
        {
            if (_partFolder == null)
                throw new InvalidOperationException("No part is loaded: call Load with a part of the catalogue first.");
            if (file == null) throw new ArgumentNullException(nameof(file));
            if (theme == null) throw new ArgumentNullException(nameof(theme));
            if (theme.IndexOfAny(new[] { ';', '\r', '\n' }) >= 0)
                throw new ArgumentException("The theme must not contain ';' or a line break.", nameof(theme));

            string source = Path.GetFullPath(NormalizeSeparators(file));
            if (!File.Exists(source))
                throw new FileNotFoundException("The file to add to the catalogue does not exist.", source);

            string fileName = Path.GetFileName(source);
            if (fileName.IndexOfAny(new[] { '\r', '\n' }) >= 0)
                throw new ArgumentException("The file name must not contain a line break.", nameof(file));

            string target = Path.Combine(_partFolder, fileName);
            if (!string.Equals(Path.GetFullPath(target), source, PathComparison))
                File.Copy(source, target, overwrite: true);

            File.AppendAllText(Path.Combine(_partFolder, ListFileName),
                kind + ";" + theme + ";" + fileName + Environment.NewLine, s_listEncoding);
        }

        /// <summary>
        /// The catalogue folder named by Data Source in the Katalog connection string, made absolute against the
        /// folder of this DLL; null when no connection string is set, it cannot be parsed or it has no Data Source.
        /// </summary>
        private static string ResolveCatalogueFolder()
        {
            string connection = modObjects.CurrentSettings?.OverrideKatalogConnectionString;
            if (string.IsNullOrWhiteSpace(connection)) return null;

            string dataSource;
            try
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = connection };
                if (!builder.TryGetValue("Data Source", out object value)) return null;
                dataSource = Convert.ToString(value)?.Trim();
            }
            catch (ArgumentException)
            {
                return null;
            }
            if (string.IsNullOrEmpty(dataSource)) return null;

            try
            {
                string folder = NormalizeSeparators(dataSource);
                if (!Path.IsPathRooted(folder))
                {
                    string dllFolder = Path.GetDirectoryName(typeof(clsSolid).Assembly.Location);
                    folder = Path.Combine(dllFolder ?? Directory.GetCurrentDirectory(), folder);
                }
                return Path.GetFullPath(folder);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
                return null;
            }
        }

        /// <summary>
        /// Path of the entry <paramref name="name"/> in <paramref name="folder"/>: the exact name if it exists, else the
        /// first entry whose name differs only in case (the catalogue is meant for Windows, where names ignore case).
        /// Null when there is none.
        /// </summary>
        private static string FindEntry(string folder, string name, bool directory)
        {
            string exact = Path.Combine(folder, name);
            if (directory ? Directory.Exists(exact) : File.Exists(exact)) return exact;

            var entries = directory ? Directory.EnumerateDirectories(folder) : Directory.EnumerateFiles(folder);
            return entries
                .Where(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(e => e, StringComparer.Ordinal)
                .FirstOrDefault();
        }

        /// <summary>The add-in joins paths with backslashes; where the separator is '/', they are turned into it.</summary>
        private static string NormalizeSeparators(string path) =>
            Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;

        private static StringComparison PathComparison =>
            Path.DirectorySeparatorChar == '/' ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
    }
}
