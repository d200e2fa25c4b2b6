// The add-in's replacement for the maker's media library (OBREREN.MediaManagement.MMShared). It works against a
// catalogue folder instead of the maker's database: this file holds the shared settings and the module-style holders
// the add-in wires up before it loads a part (see frmShellPart / frmShellAssy).

namespace OBREREN.MediaManagement.MMShared
{
    /// <summary>
    /// Connection settings of the media library. Only the two overrides the add-in sets are kept.
    /// The Katalog connection string names the catalogue folder with <c>Data Source=</c>.
    /// </summary>
    public class clsObrerenSettings
    {
        /// <summary>Katalog connection string; its <c>Data Source</c> is the catalogue folder.</summary>
        public string OverrideKatalogConnectionString { get; set; }

        /// <summary>INFOR connection string; kept as set, the catalogue folder does not need it.</summary>
        public string OverrideINFORConnectionString { get; set; }
    }

    /// <summary>Wraps a settings object so it can be handed to <see cref="modObjects.AppSettings"/>.</summary>
    public class clsObrerenSettingsWrapper
    {
        public clsObrerenSettingsWrapper(clsObrerenSettings settings)
        {
            Settings = settings;
        }

        /// <summary>The wrapped settings.</summary>
        public clsObrerenSettings Settings { get; }
    }

    /// <summary>Module-style holder of the library's shared objects.</summary>
    public static class clsOBREREN
    {
        private static readonly clsObrerenSettings s_settings = new clsObrerenSettings();
        private static readonly clsObrerenSettingsWrapper s_wrapper = new clsObrerenSettingsWrapper(s_settings);

        /// <summary>The catalogue access of the running wizard (set by the wizard forms, read by every step).</summary>
        public static tool.solid.clsSolid cEWSsolid { get; set; }

        /// <summary>The library's settings; the add-in writes the connection overrides here.</summary>
        public static clsObrerenSettings obrerenSettings => s_settings;

        /// <summary>Wrapper around <see cref="obrerenSettings"/>, handed to <see cref="modObjects.AppSettings"/>.</summary>
        public static clsObrerenSettingsWrapper obrerenSettingsWrapper => s_wrapper;
    }

    /// <summary>Module-style holder of the settings the library's objects use.</summary>
    public static class modObjects
    {
        /// <summary>
        /// The settings clsSolid reads its connection strings from. While it is null, clsSolid reads
        /// <see cref="clsOBREREN.obrerenSettings"/>.
        /// </summary>
        public static clsObrerenSettingsWrapper AppSettings { get; set; }

        /// <summary>The settings currently in force.</summary>
        internal static clsObrerenSettings CurrentSettings => AppSettings?.Settings ?? clsOBREREN.obrerenSettings;
    }
}
