/*
 * Guides the user through a fixed four-step sequence on Inventor's active assembly: preparation,
 * assembly structure, geometry simplification, then UCS, colors and saving. On load it reads the
 * OBREREN_PART user property, a paths file and database connection strings, loads a solid record,
 * and calls toggleAddIns with false. On closing it calls toggleAddIns with true and re-enables the
 * ribbon button. Each step button shows an optional help picture, opens its step form without
 * blocking, and then enables only the next button, so the steps run once and in order. Closing the
 * last step form closes this window.
 */
using Inventor;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using OBREREN.MediaManagement.MMShared.tool.solid;

namespace ShellPart {
    public partial class frmShellAssy : Form {

        /// <summary>
        /// Win32 index that SetWindowLong uses to set a window's owner.
        /// </summary>
        public static readonly int GWL_HWNDPARENT = -8;
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private Inventor.Application _oApp;
        private ButtonDefinition oActButton = null;

        private AssemblyDocument _oDoc = null;
        private AssemblyComponentDefinition _oCD = null;
        private string sOrigAssyName = "";
        private string _sPrjPath = "";

        private frmPrepare fPrep = null;
        private frmAssyStructure fAssyStruct = null;
        private frmAssySimplify fAssySimplify = null;
        private frmCSWAssy fCSWAssy = null;
        /// <summary>
        /// Set to 3 when the release-model radio is checked at start, and passed on to frmPrepare
        /// and frmCSWAssy.
        /// </summary>
        private Int32 iOutput = 1; //Katalog Default

        internal bool _bEnableButton = true;

        private string sPathCopy = "";
        private string sPathIF = "";
        private string sPathPictures = "";

        private string sCatalogDBconnection = "";
        private string sInforDBconnection = "";

        private clsAddIns cAddIns = null;

        private string _sAppPath = "";
        private string sXmlPathAndName = "";
        private string sAddInGUID = "";

        public frmShellAssy() {
            InitializeComponent();
        }
        public frmShellAssy(Inventor.Application oActiveApp, ButtonDefinition oButton, string _sAddInGUID) {
            InitializeComponent();
            _oApp = oActiveApp;
            oActButton = oButton;
            sAddInGUID = _sAddInGUID;
        }
        private void frmShellAssy_Load(object sender, EventArgs e) {
            // Makes Inventor's main frame the owner of this form, so the form stays above
            // Inventor. The returned previous owner is not used.
            IntPtr parent = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);

            // The cast throws if the active document is not an assembly.
            _oDoc = (AssemblyDocument)_oApp.ActiveDocument;
            try {
                // Any failure here, such as a missing set or property or a null value, leaves the
                // name empty, which the next check rejects.
                lblName.Text = _oDoc.PropertySets[4]["OBREREN_PART"].Value.ToString();
            } catch {
                lblName.Text = "";
            }

            if (lblName.Text == "") {
                MessageBox.Show("Die User-Property 'OBREREN_PART' ist leer oder nicht vorhanden\n\nErzeugung kann nicht fortgesetzt werden", "Error: OBREREN_PART", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            } else {
                sOrigAssyName = _oDoc.FullFileName;
                _oCD = _oDoc.ComponentDefinition;
                _sAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                clsInventorPath cInvPath = new clsInventorPath();
                // The workspace path is only handed on to frmCSWAssy in the final step.
                _sPrjPath = cInvPath._getWorkspace((Document)_oDoc);
                this.Top = _oApp.ActiveView.Top;
                this.Left = _oApp.ActiveView.Left - 100;
                btnStart.Enabled = true;
                // Must succeed before the connection overrides below, because it fills both
                // connection strings.
                if (!getDirectories()) {
                    this.Close();
                } else {
                    OBREREN.MediaManagement.MMShared.modObjects.AppSettings = clsOBREREN.obrerenSettingsWrapper;
                    clsOBREREN.obrerenSettings.OverrideKatalogConnectionString = sCatalogDBconnection;
                    clsOBREREN.obrerenSettings.OverrideINFORConnectionString = sInforDBconnection;

                    clsOBREREN.cEWSsolid = new clsSolid();
                    // A false result is treated as a failed database connection, and the form
                    // closes.
                    if (!clsOBREREN.cEWSsolid.Load(lblName.Text, "", "")) {
                        MessageBox.Show("Verbindung zur Datenbank fehlgeschlagen...\n\n" + _sAppPath + "Erzeugung kann nicht fortgesetzt werden", "Error: DB-Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                    } else {
                        // Recomputed here with a trailing backslash. getDirectories ran earlier
                        // without it and adds its own separator.
                        _sAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                        sXmlPathAndName = _sAppPath + System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        // Gives the XML file beside the DLL with the same base name, for example
                        // Shell.dll becoming Shell.xml.
                        sXmlPathAndName = sXmlPathAndName.Replace(".dll", ".xml");
                        cAddIns = new clsAddIns();
                        try {
                            cAddIns.toggleAddIns(_oApp, false, sXmlPathAndName, sAddInGUID);
                        } catch {
                        }
                    }

                }
            }
        }
        /// <summary>
        /// If Load closed the form before cAddIns was created, this call throws. The catch swallows
        /// that, so the cleanup below still runs.
        /// </summary>
        private void frmShellAssy_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                cAddIns.toggleAddIns(_oApp, true, sXmlPathAndName, sAddInGUID);
            } catch {
            }
            _oApp.SilentOperation = false;
            // Re-enables the ribbon button that opened this form.
            oActButton.Enabled = true;
            _oApp.CommandManager.StopActiveCommand();
            _oApp = null;
        }
        private void frmShellAssy_VisibleChanged(object sender, EventArgs e) {
            if (this.Visible == true) { this.Refresh(); }
        }
        /// <summary>
        /// Reads five lines in fixed order: copy path, iFeature path, picture path, catalog
        /// connection and INFOR connection. A file with fewer lines leaves the remaining fields
        /// null.
        /// </summary>
        private Boolean getDirectories() {
            if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\Pfade.txt") == true) {
                var reader = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\Pfade.txt");
                sPathCopy = reader.ReadLine(); //1.Zeile Pfad für kopie ArtiVoll
                sPathIF = reader.ReadLine(); //2.Zeile Pfad zum iFeature Verzeichnis
                sPathPictures = reader.ReadLine(); // 3.Zeile Pfad zum Bilder Verzeichnis
                sCatalogDBconnection = reader.ReadLine();
                sInforDBconnection = reader.ReadLine();
                reader.Close();
                reader = null;
            } else {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Pfade.txt\n\n konnte nicht gefunden werden", "Error: iFeatures", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        private void btnStart_Click(object sender, EventArgs e) {
            // Locks the job choice so iOutput cannot change after preparation has started.
            grpJob.Enabled = false;
            try {
                // The help picture is shown modally before the step form. Any error while fetching
                // or showing it is ignored, so the step still opens.
                Image bmpPreview = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.SHELL_START);
                if (bmpPreview != null) {
                    using (frmPreview fPrev = new frmPreview(bmpPreview)) fPrev.ShowDialog();
                    bmpPreview.Dispose();
                }
            } catch { }
            if (radFreigabe.Checked == true) iOutput = 3;
            fPrep = new frmPrepare(_oApp, _oDoc, this, lblName.Text, iOutput);
            // Non-modal, so the user can keep working in Inventor while the step form is open.
            fPrep.Show();
            btnStart.Enabled = false;
            // Each handler disables its own button and enables only the next one, so no step can
            // be repeated or skipped.
            btnAssyStructure.Enabled = true;
        }

        private void btnAssyStructure_Click(object sender, EventArgs e) {
            try {
                Image bmpPreview = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.SHELL_ASSY);
                if (bmpPreview != null) {
                    using (frmPreview fPrev = new frmPreview(bmpPreview)) fPrev.ShowDialog();
                    bmpPreview.Dispose();
                }
            } catch { }


            // Receives the same document and part name as the preparation step.
            fAssyStruct = new frmAssyStructure(_oApp, _oDoc, this, lblName.Text);
            fAssyStruct.Show();
            btnAssyStructure.Enabled = false;
            btnSimplify.Enabled = true;
        }

        private void btnSimplify_Click(object sender, EventArgs e) {
            try {
                Image bmpPreview = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.SHELL_SIMPLIFY);
                if (bmpPreview != null) {
                    using (frmPreview fPrev = new frmPreview(bmpPreview)) fPrev.ShowDialog();
                    bmpPreview.Dispose();
                }
            } catch { }


            // Receives the same document and part name as the earlier steps.
            fAssySimplify = new frmAssySimplify(_oApp, _oDoc, this, lblName.Text);
            fAssySimplify.Show();
            btnSimplify.Enabled = false;
            btnColors.Enabled = true;
        }

        private void btnColors_Click(object sender, EventArgs e) {
            try {
                Image bmpPreview = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.STAGING_ASSY);
                if (bmpPreview != null) {
                    using (frmPreview fPrev = new frmPreview(bmpPreview)) fPrev.ShowDialog();
                    bmpPreview.Dispose();
                }
            } catch { }

            // Unlike the earlier steps, it gets the workspace path and output mode instead of the
            // document.
            fCSWAssy = new frmCSWAssy(_oApp, this, _sPrjPath, lblName.Text, iOutput);
            fCSWAssy.Show();
            // Closing the final step form closes this form, which runs the FormClosing cleanup.
            fCSWAssy.FormClosed += fCSWAssy_FormClosed;
            btnColors.Enabled = false;
        }

        private void fCSWAssy_FormClosed(object sender, FormClosedEventArgs e) {
            this.Close();
        }


    }
}
