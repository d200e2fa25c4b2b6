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

namespace OBREREN.MediaManagement.MMShared.tool.solid
{
    public class clsSolid
    {
        // Set by a successful Load.
        private string _catalogueFolder;
        private string _partFolder;

        /// <summary>
        /// True when the catalogue folder exists and holds a sub-folder named like the part, which the AddXxx calls
        /// then fill. The callers pass "" for the last two arguments.
        /// </summary>
        public bool Load(string partName, string sArg2, string sArg3)
        {
            _catalogueFolder = CatalogueFolder();
            _partFolder = null;
            if (_catalogueFolder == null || !Directory.Exists(Path.Combine(_catalogueFolder, partName))) return false;
            _partFolder = Path.Combine(_catalogueFolder, partName);
            return true;
        }

        /// <summary>The help picture of a step, &lt;catalogue&gt;/HelpPics/&lt;step&gt;.png, or null.</summary>
        public Image GetHelpPic(clsDefinition.SolidSTEP step)
        {
            string file = Path.Combine(_catalogueFolder ?? CatalogueFolder() ?? "", "HelpPics", step.ToString() + ".png");
            if (!File.Exists(file)) return null;
            // Read into memory, so the file is not kept open; the image needs its stream for its lifetime.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
        }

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
        public void AddSTEPAssySolid(string file, string theme) => AddFile("STEPAssySolid", file, theme);
        public void AddSTEPAssySolid4003(string file, string theme) => AddFile("STEPAssySolid4003", file, theme);
        public void AddSTEPAssy4003(string file, string theme) => AddFile("STEPAssy4003", file, theme);
        public void AddSTEPAssy(string file, string theme) => AddFile("STEPAssy", file, theme);
        public void AddSATAssy(string file, string theme) => AddFile("SATAssy", file, theme);
        public void AddViewing_OBJ_Assembly(string file, string theme) => AddFile("Viewing_OBJ_Assembly", file, theme);
        public void AddTemplateAssembly(string file, string theme) => AddFile("TemplateAssembly", file, theme);
        public void AddTemplateAssembly4003(string file, string theme) => AddFile("TemplateAssembly4003", file, theme);

        /// <summary>Copies the file into the part's folder and appends "kind;theme;filename" to its Liste.txt.</summary>
        private void AddFile(string kind, string file, string theme)
        {
            if (_partFolder == null) throw new InvalidOperationException("Kein Teil geladen");
            string source = Unix(file);
            File.Copy(source, Path.Combine(_partFolder, Path.GetFileName(source)), true);
            File.AppendAllText(Path.Combine(_partFolder, "Liste.txt"), kind + ";" + theme + ";" + Path.GetFileName(source) + Environment.NewLine);
        }

        /// <summary>
        /// The folder named by Data Source in the Katalog connection string, a relative one taken from this DLL's
        /// folder; null when none is set.
        /// </summary>
        private static string CatalogueFolder()
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = modObjects.CurrentSettings.OverrideKatalogConnectionString ?? "" };
            object dataSource;
            if (!builder.TryGetValue("Data Source", out dataSource)) return null;
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(clsSolid).Assembly.Location), Unix(dataSource.ToString())));
        }

        // The add-in joins paths with backslashes.
        private static string Unix(string path) => path.Replace('\\', Path.DirectorySeparatorChar);
    }
}
