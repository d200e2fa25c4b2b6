/*
 * Runs a three-step job on the active Inventor assembly from a small tool window. On load it reads
 * the OBREREN_PART user property, reads paths and connection strings from a text file beside the
 * DLL, and loads the matching solid record from the database. It closes the window if any of these
 * steps fails. The Start, Pics and Derive buttons become enabled one after another. Each shows
 * optional help pictures modally and then opens a follow-on form non-modally. Other add-ins are
 * toggled off on load and back on in FormClosing, and closing the frmCSW form closes this window
 * too.
 */
using System;
using System.Windows.Forms;
using OBREREN.MediaManagement.MMShared;
using System.IO;
using System.Reflection;

namespace ShellPart
{
    public class frmShellPart : Form
    {
        public static readonly int GWL_HWNDPARENT = -8;//Used to assign the fomr owner as Inventor's main window (so form stays always on top)
        private Inventor.Application _oApp;
        private Inventor.AssemblyDocument _oDoc = null;
        private Inventor.AssemblyComponentDefinition _oCD = null;

        private System.String sOrigAssyName = "";
        private System.Windows.Forms.RadioButton radKatalog;
        private System.Windows.Forms.RadioButton rad3Ddrucker;
        private Inventor.ButtonDefinition oActButton = null;    //Buttondefintion for disabling the command (allow only single instance per session)
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnPics;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button btnDerive;
        private frmPrepare fPrep = null;
        private frmCSW fCSW = null;
        private frmDerive fDerive = null;
        private System.Windows.Forms.RadioButton radFreigabe;
        private System.Windows.Forms.GroupBox grpJob;
        /// <summary>
        /// Job mode passed to frmPrepare and frmCSW: 1 by default, or 3 when radFreigabe is checked
        /// at Start.
        /// </summary>
        private int iOutput = 1;
        /// <summary>
        /// Filled from the first line of Pfade.txt by getDirectories; the next four fields take
        /// lines two to five in order.
        /// </summary>
        private string sPathCopy = "";
        private string sPathIF = "";
        private string sPathPictures = "";
        private string sCatalogDBconnection = "";
        private string sInforDBconnection = "";
        private clsAddIns cAddIns = null;
        /// <summary>
        /// Set twice in Load: first without a trailing backslash for getDirectories, then with one
        /// to build the XML path.
        /// </summary>
        private string _sAppPath = "";
        private string sXmlPathAndName = "";
        private string sAddInGUID = "";
        private System.ComponentModel.IContainer components = null;
        #region API
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(
            IntPtr hWnd,
            int nIndex,
            int dwNewLong
            );
        #endregion
        public frmShellPart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the button definition so FormClosing can re-enable it.
        /// </summary>
        public frmShellPart(Inventor.Application oActiveApp, Inventor.ButtonDefinition oButton, string _sAddInGUID)
        {
            InitializeComponent();
            _oApp = oActiveApp;
            oActButton = oButton;
            sAddInGUID = _sAddInGUID;
        }
        /// <summary>
        /// Any failed step calls Close and returns, so the later steps and the add-in toggle never
        /// run for that window.
        /// </summary>
        private void frmShellPart_Load(object sender, EventArgs e)
        {
            // Makes Inventor's main frame the owner window, so this tool window stays above it.
            IntPtr result = SetWindowLong(Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);

            // The cast needs the active document to be an assembly.
            _oDoc = (Inventor.AssemblyDocument)_oApp.ActiveDocument;
            try
            {
                // A missing property or null value throws and leaves the label empty, which the
                // check below treats like an empty value.
                lblName.Text = _oDoc.PropertySets[4]["OBREREN_PART"].Value.ToString();
            }
            catch
            {
                lblName.Text = "";
            }
            if (lblName.Text == "")
            {
                MessageBox.Show("Die User-Property 'OBREREN_PART' ist leer oder nicht vorhanden" + "\n\n" + _sAppPath + "Erzeugung kann nicht fortgesetzt werden", "Error: OBREREN_PART", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close here still raises FormClosing, where cAddIns is still null; that toggle
                // call is inside a try, and the command button is re-enabled.
                this.Close();
                return;
            }
            _sAppPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!getDirectories())
            {
                this.Close();
                return;
            }
            // The shared settings must be assigned before the connection-string overrides and the
            // Load call below.
            OBREREN.MediaManagement.MMShared.modObjects.AppSettings = clsOBREREN.obrerenSettingsWrapper;

            clsOBREREN.obrerenSettings.OverrideKatalogConnectionString = sCatalogDBconnection;
            clsOBREREN.obrerenSettings.OverrideINFORConnectionString = sInforDBconnection;
            clsOBREREN.cEWSsolid = new OBREREN.MediaManagement.MMShared.tool.solid.clsSolid();
            try
            {
                // A false result or an exception from Load closes the form.
                if(!clsOBREREN.cEWSsolid.Load(lblName.Text, "", ""))
                {
                    MessageBox.Show("Verbindung zur Datenbank fehlgeschlagen..." + "\n\n" + _sAppPath + "Erzeugung kann nicht fortgesetzt werden", "Error: DB-Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Verbindung zur Datenbank fehlgeschlagen..." + "\n\n" + ex.Message + "\n\n" + "Erzeugung kann nicht fortgesetzt werden", "Error: DB-Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            //Ab hier läuft das Programm weiter
            sOrigAssyName = _oDoc.FullFileName;
            _oCD = _oDoc.ComponentDefinition;
            // Places the window at the active view's top edge, 100 pixels left of the view.
            this.Top = _oApp.ActiveView.Top;
            this.Left = _oApp.ActiveView.Left-100;
            btnStart.Enabled = true;
            _sAppPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            sXmlPathAndName = _sAppPath + System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            // For example, C:\AddIn\ShellPart.dll becomes C:\AddIn\ShellPart.xml.
            sXmlPathAndName = sXmlPathAndName.Replace(".dll", ".xml");
            cAddIns = new clsAddIns();
            try
            {
                // Errors from the add-in toggle are swallowed, so the form still opens.
                cAddIns.toggleAddIns(_oApp, false, sXmlPathAndName, sAddInGUID); //switch off all AddIns when Form opens
            }
            catch { };
        }

        /// <summary>
        /// Runs on every close, including early closes from Load and the close triggered by fCSW.
        /// </summary>
        private void frmShellPart_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                cAddIns.toggleAddIns(_oApp, true, sXmlPathAndName, sAddInGUID); //switch on all AddIns when Form closes
            }
            catch { };
            _oApp.SilentOperation = false;
            oActButton.Enabled = true;
            _oApp.CommandManager.StopActiveCommand();
            _oApp = null;
        }
        private void frmShellPart_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible) this.Refresh();
        }

        #region Get Paths
        /// <summary>
        /// Returns false only when Pfade.txt is missing. A shorter file leaves the later fields
        /// null, because ReadLine returns null at end of file.
        /// </summary>
        private bool getDirectories()
        {
            if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\Pfade.txt"))
            {
                StreamReader oFile = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\Pfade.txt");
                sPathCopy = oFile.ReadLine();
                sPathIF = oFile.ReadLine();
                sPathPictures = oFile.ReadLine();
                sCatalogDBconnection = oFile.ReadLine();
                sInforDBconnection = oFile.ReadLine();
                oFile.Close();
                oFile = null;
            }
            else
            {
                MessageBox.Show("Die Datei " + "\n\n" + _sAppPath + "\\OBREREN_Shell\\Pfade.txt" + "\n\n konnte nicht gefunden werden", "Error: ShellPart", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Start is enabled only once, since it disables itself, so iOutput is decided a single
        /// time.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (radFreigabe.Checked) iOutput = 3;

            try
            {
                System.Drawing.Image[] oImages = new System.Drawing.Image[2];
                oImages[0] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.OrientTop);
                oImages[1] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.OrientRight);
                // Shows the top picture, then the right picture, each as a modal dialog.
                // showPreview skips nulls, and any exception skips the remaining pictures.
                for (int i = 0; i < 2; i++) showPreview(oImages[i]);
            }
            catch { };

            // frmPrepare is shown non-modally, so this window stays usable while it is open.
            fPrep = new frmPrepare(_oApp, _oDoc, this, lblName.Text, iOutput);
            fPrep.Show();
            btnStart.Enabled = false;
            btnPics.Enabled = true;
            // Locks the job choice once the chosen mode has been passed on.
            grpJob.Enabled = false;
        }

        private void showPreview(System.Drawing.Image iImg)
        {
            if (iImg != null)
            {
                frmPreview fPreview = new frmPreview(iImg);
                fPreview.ShowDialog();
            }
        }
        /// <summary>
        /// The second step needs Start first, because btnPics starts disabled and only Start
        /// enables it.
        /// </summary>
        private void btnPics_Click(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Image oImageCorrI = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.CheckColors);
                if (oImageCorrI != null)
                {
                    frmPreview fPreview = new frmPreview(oImageCorrI);
                    fPreview.ShowDialog();
                }
            }
            catch { };
            // frmDerive gets the same application, document and name as frmPrepare, but no job
            // mode.
            fDerive = new frmDerive(_oApp, _oDoc, this, lblName.Text);
            fDerive.Show();
            btnPics.Enabled = false;
            btnDerive.Enabled = true;
        }

        /// <summary>
        /// The third step shows the centre-check picture, then opens frmCSW with the job mode
        /// chosen at Start.
        /// </summary>
        private void btnDerive_Click(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Image oImageCenterDr = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.CheckCenter);
                if (oImageCenterDr != null)
                {
                    frmPreview fPreview = new frmPreview(oImageCenterDr);
                    fPreview.ShowDialog();
                }
            }
            catch { };
            fCSW = new frmCSW(_oApp, _oDoc, this, lblName.Text, iOutput);
            fCSW.Show();
            // Subscribing after Show still catches the close, since closing happens later through
            // the message loop.
            fCSW.FormClosed += new FormClosedEventHandler(fCSW_FormClosed);
            btnDerive.Enabled = false;
        }

        /// <summary>
        /// Ends the whole workflow when the last step's form is closed.
        /// </summary>
        private void fCSW_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults: radKatalog checked, rad3Ddrucker hidden, btnPics and btnDerive disabled, so
        /// only Start is clickable at first.
        /// </summary>
        private void InitializeComponent()
        {
            this.radKatalog = new System.Windows.Forms.RadioButton();
            this.rad3Ddrucker = new System.Windows.Forms.RadioButton();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnPics = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.btnDerive = new System.Windows.Forms.Button();
            this.radFreigabe = new System.Windows.Forms.RadioButton();
            this.grpJob = new System.Windows.Forms.GroupBox();
            this.grpJob.SuspendLayout();
            this.SuspendLayout();
            // 
            // radKatalog
            // 
            this.radKatalog.AutoSize = true;
            this.radKatalog.Checked = true;
            this.radKatalog.Location = new System.Drawing.Point(19, 23);
            this.radKatalog.Name = "radKatalog";
            this.radKatalog.Size = new System.Drawing.Size(61, 17);
            this.radKatalog.TabIndex = 3;
            this.radKatalog.TabStop = true;
            this.radKatalog.Text = "Katalog";
            this.radKatalog.UseVisualStyleBackColor = true;
            // 
            // rad3Ddrucker
            // 
            this.rad3Ddrucker.AutoSize = true;
            this.rad3Ddrucker.Location = new System.Drawing.Point(97, 23);
            this.rad3Ddrucker.Name = "rad3Ddrucker";
            this.rad3Ddrucker.Size = new System.Drawing.Size(78, 17);
            this.rad3Ddrucker.TabIndex = 4;
            this.rad3Ddrucker.Text = "3D Drucker";
            this.rad3Ddrucker.UseVisualStyleBackColor = true;
            this.rad3Ddrucker.Visible = false;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 121);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(190, 39);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "Ausrichtung und Bilder";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnPics
            // 
            this.btnPics.Enabled = false;
            this.btnPics.Location = new System.Drawing.Point(12, 171);
            this.btnPics.Name = "btnPics";
            this.btnPics.Size = new System.Drawing.Size(190, 39);
            this.btnPics.TabIndex = 6;
            this.btnPics.Text = "Ableitung und Vereinfachung";
            this.btnPics.UseVisualStyleBackColor = true;
            this.btnPics.Click += new System.EventHandler(this.btnPics_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Ausgabename:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(96, 98);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(0, 13);
            this.lblName.TabIndex = 8;
            // 
            // btnDerive
            // 
            this.btnDerive.Enabled = false;
            this.btnDerive.Location = new System.Drawing.Point(12, 221);
            this.btnDerive.Name = "btnDerive";
            this.btnDerive.Size = new System.Drawing.Size(190, 39);
            this.btnDerive.TabIndex = 9;
            this.btnDerive.Text = "UCS, Farben und speichern";
            this.btnDerive.UseVisualStyleBackColor = true;
            this.btnDerive.Click += new System.EventHandler(this.btnDerive_Click);
            // 
            // radFreigabe
            // 
            this.radFreigabe.AutoSize = true;
            this.radFreigabe.Location = new System.Drawing.Point(19, 49);
            this.radFreigabe.Name = "radFreigabe";
            this.radFreigabe.Size = new System.Drawing.Size(97, 17);
            this.radFreigabe.TabIndex = 10;
            this.radFreigabe.Text = "Freigabemodell";
            this.radFreigabe.UseVisualStyleBackColor = true;
            // 
            // grpJob
            // 
            this.grpJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpJob.Controls.Add(this.radKatalog);
            this.grpJob.Controls.Add(this.radFreigabe);
            this.grpJob.Controls.Add(this.rad3Ddrucker);
            this.grpJob.Location = new System.Drawing.Point(5, 5);
            this.grpJob.Name = "grpJob";
            this.grpJob.Size = new System.Drawing.Size(204, 80);
            this.grpJob.TabIndex = 11;
            this.grpJob.TabStop = false;
            this.grpJob.Text = "Job auswählen";
            // 
            // frmShellPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 268);
            this.Controls.Add(this.grpJob);
            this.Controls.Add(this.btnDerive);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPics);
            this.Controls.Add(this.btnStart);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShellPart";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "OBREREN ShellPart 2023";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmShellPart_FormClosing);
            this.Load += new System.EventHandler(this.frmShellPart_Load);
            this.VisibleChanged += new System.EventHandler(this.frmShellPart_VisibleChanged);
            this.grpJob.ResumeLayout(false);
            this.grpJob.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
