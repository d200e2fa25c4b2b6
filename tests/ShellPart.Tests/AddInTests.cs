/*
 * Each test starts the host on its own temporary copy of the example model through Driver.Run and
 * drives the add-in as a user would, by clicking the ribbon buttons and then checking the ribbon,
 * the wizard forms, the host's add-in list and the message texts the driver collected. The static
 * clsOBREREN.cEWSsolid survives from one test to the next, so a test that checks it clears it
 * first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InventorHost;
using OBREREN.MediaManagement.MMShared;
using Xunit;

namespace ShellPart.Tests
{
    // The host starts the add-in; its two buttons open the wizards, which switch the other add-ins off while open.
    public class AddInTests
    {
        /// <summary>
        /// Names of the activated add-ins in the host's list order. The tests expect three of them
        /// normally and only "ShellPart" while a wizard is open.
        /// </summary>
        static string[] Active(HostApplication app) { return app.ApplicationAddIns.Items.Where(a => a.Activated).Select(a => a.Name).ToArray(); }

        [Fact]
        public void HostStartsTheAddInWithTwoButtonsAndShutdownRemovesThem()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                var buttons = app.MainWindow.Ribbon.Controls.OfType<Button>().ToList();
                // The buttons must appear in this order, and both must be usable right after
                // start.
                Assert.Equal(new[] { "ShellPart", "ShellAssy" }, buttons.Select(b => b.Text));
                Assert.All(buttons, b => Assert.True(b.Enabled));
                // Shutdown must take away the add-in's panels and all its ribbon controls, not
                // merely hide them.
                app.Shutdown();
                Assert.Empty(app.UserInterfaceManager.Panels);
                Assert.Empty(app.MainWindow.Ribbon.Controls);
            });
        }

        [Fact]
        public void TheButtonsShowOnlyWhileAnAssemblyIsActive()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                Func<bool[]> shown = () => app.MainWindow.Ribbon.Controls.OfType<Button>().Select(b => b.Visible).ToArray();
                Assert.Equal(new[] { true, true }, shown());
                // Kern.ipt sits next to the copied assembly; opening it as the active document
                // must hide both buttons.
                var part = app.Documents.Open(Path.Combine(Path.GetDirectoryName(model), "Kern.ipt"), true);
                Assert.Equal(new[] { false, false }, shown());
                // Closing the part makes the assembly active again, and after CloseAll no document
                // is active, so the buttons hide again.
                app.Documents.CloseDocument((HostDocumentBase)part);
                Assert.Equal(new[] { true, true }, shown());
                app.Documents.CloseAll(false);
                Assert.Equal(new[] { false, false }, shown());
            });
        }

        [Fact]
        public void ShellPartOpensItsWizardAndSwitchesTheOtherAddInsOffWhileOpen()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                // Cleared so that the later NotNull check proves this click set the catalogue
                // access, and not an earlier test.
                clsOBREREN.cEWSsolid = null;
                app.MainWindow.RibbonButton("ShellPart").PerformClick();
                var form = Driver.Open<frmShellPart>().Single();
                Assert.Equal("SP-1000", Driver.Find<Label>(form, "lblName").Text);
                // No message box was answered, so the wizard opened without an error.
                Assert.Empty(Driver.Messages);
                Assert.NotNull(clsOBREREN.cEWSsolid);
                Assert.False(app.MainWindow.RibbonButton("ShellPart").Enabled);
                Assert.Equal(new[] { "ShellPart" }, Active(app));
                form.Close();
                Assert.Equal(3, Active(app).Length);
                Assert.True(app.MainWindow.RibbonButton("ShellPart").Enabled);
            });
        }

        [Fact]
        public void ShellPartStopsWithoutThePropertyThePartsCatalogueOrTheVersion()
        {
            // Runs one failing start: after the click, Pump lets the driver's timer answer the
            // single message box, and then no wizard may be open, the button must be enabled again
            // and all three add-ins must be active.
            Action<string, Action<HostApplication>, string> stops = (model, prepare, message) => Driver.Run(model, app =>
            {
                prepare(app);
                app.MainWindow.RibbonButton("ShellPart").PerformClick();
                Driver.Pump();
                Assert.Contains(message, Assert.Single(Driver.Messages));
                Assert.Empty(Driver.Open<frmShellPart>());
                Assert.True(app.MainWindow.RibbonButton("ShellPart").Enabled);
                Assert.Equal(3, Active(app).Length);
            });
            // Without the part-number property, the message names that property.
            stops(Driver.CopyModel(edit: t => t.Replace("property 4 OBREREN_PART SP-1000", "")), app => { }, "'OBREREN_PART'");
            // SP-9999 has no sub-folder in the catalogue, so clsSolid.Load returns false.
            stops(Driver.CopyModel(edit: t => t.Replace("SP-1000", "SP-9999")), app => { }, "Verbindung zur Datenbank");
            // The name holds a null character, and that failure must end in the same message as a
            // missing folder.
            stops(Driver.CopyModel(edit: t => t.Replace("SP-1000", "SP-\01000")), app => { }, "Verbindung zur Datenbank");   // Load throws
            // Raising the host's major version makes the add-in refuse to start.
            stops(Driver.CopyModel(), app => app.SoftwareVersion.Major = 25, "nicht mit dieser Inventor Version kompatibel");
        }

        [Fact]
        public void ShellAssyOpensItsWizardAndSwitchesTheOtherAddInsOffWhileOpen()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                app.MainWindow.RibbonButton("ShellAssy").PerformClick();
                var form = Driver.Open<frmShellAssy>().Single();
                Assert.Equal("SP-1000", Driver.Find<Label>(form, "lblName").Text);
                Assert.Empty(Driver.Messages);
                Assert.Equal(new[] { "ShellPart" }, Active(app));
                form.Close();
                Assert.Equal(3, Active(app).Length);
                Assert.True(app.MainWindow.RibbonButton("ShellAssy").Enabled);
            });
        }

        [Fact]
        public void OnlyTheAddInsSwitchedOffAreSwitchedOnAgain()
        {
            string model = Driver.CopyModel();
            Driver.Run(model, app =>
            {
                var addIns = app.ApplicationAddIns.Items;
                // The third add-in is switched off before the toggle, so the add-in has no reason
                // to switch it back on.
                addIns[2].Activated = false;
                string xml = Path.Combine(Path.GetDirectoryName(model), "AddIns.xml");
                string own = addIns[0].ClientId.ToUpperInvariant();  // the ClientId compares without case
                new clsAddIns().toggleAddIns(app, false, xml, own);
                // Switching off keeps only the add-in's own entry, found by its upper-cased
                // ClientId, and switching on restores only the second entry, which the toggle
                // itself had switched off.
                Assert.Equal(new[] { true, false, false }, addIns.Select(a => a.Activated));
                new clsAddIns().toggleAddIns(app, true, xml, own);
                Assert.Equal(new[] { true, true, false }, addIns.Select(a => a.Activated));
            });
        }

        [Fact]
        public void WorkspaceIsThePathBeforeFolderZeroElseTheModelsFolder()
        {
            // The first model lies in Werk/0 and the second in Werk/A. For
            // /tmp/spX/Werk/0/Shell.iam the workspace is \tmp\spX\Werk\, and for
            // /tmp/spY/Werk/A/Shell.iam it is \tmp\spY\Werk\A\.
            string model = Driver.CopyModel(), other = Driver.CopyModel(folder: "A");
            // The add-in returns paths with backslashes and a trailing backslash.
            Func<string, string> host = p => p.Replace('/', '\\') + "\\";
            Driver.Run(model, app =>
            {
                var path = new clsInventorPath();
                Assert.Equal(host(Path.GetDirectoryName(Path.GetDirectoryName(model))), path._getWorkspace((Inventor.Document)app.ActiveDocument));
                var doc = app.Documents.Open(other, false);
                Assert.Equal(host(Path.GetDirectoryName(other)), path._getWorkspace((Inventor.Document)doc));
                var unsaved = app.Documents.Add(Inventor.DocumentTypeEnum.kPartDocumentObject, "", false);   // no name yet
                // A document with no file name yields just the separator.
                Assert.Equal("\\", path._getWorkspace((Inventor.Document)unsaved));
            });
        }
    }
}
