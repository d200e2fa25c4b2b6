/*
 * Exports a set of Inventor part files from a project folder as two assemblies and as zipped
 * neutral formats. The user picks each part ending in 4003.ipt from cmbIPTs, which opens it in
 * Inventor; coordinate systems are then set through two other forms, and faces are recoloured with
 * a colour from Colors.txt. btnSave_Click saves and closes every document, then runs buildAssyDIN
 * and afterwards buildOBRERENAssy. The second build relies on part paths and single-file lists
 * filled by the first. Both write STEP, SAT, OBJ and IAM files into sPathOut and zip them.
 * Depending on _iOutputType, the zips are uploaded or copied to the chosen folder, and the DIN
 * STEP is reopened for a visual check. bR, bG and bB are shared colour state: createColor and
 * createAsset set them, and craetColorAttribute and createAssetIF read them.
 */
using Ionic.Zip;
using Inventor;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using OBREREN.MediaManagement.MMShared.tool.solid;
using System.Drawing;
using System.Diagnostics;


namespace ShellPart 
{
    public partial class frmCSWAssy : Form 
    {


        /// <summary>
        /// Load calls this with GWL_HWNDPARENT and Inventor's main frame handle, which makes the
        /// Inventor window the owner of this form so it stays in front of Inventor; the return
        /// value is ignored.
        /// </summary>
        [DllImport("user32.dll")]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		public static readonly int GWL_HWNDPARENT = -8;
        /// <summary>
        /// Set only by the second constructor; Load, FormClosing and every export method
        /// dereference it.
        /// </summary>
        Inventor.Application _oApp;
        /// <summary>
        /// Taken from the application in the constructor and used for the placement matrices,
        /// vectors and points in both assembly builders.
        /// </summary>
        TransientGeometry _oTG;

        /// <summary>
        /// Holds the output folder text between sessions: LoadUserSettings reads it in Load and
        /// SaveUserSettings writes it in FormClosing.
        /// </summary>
        ShellPart.Properties.Settings mySettings = new ShellPart.Properties.Settings();
        /// <summary>
        /// Created from the Norm.iam template in buildOBRERENAssy and closed there again before the
        /// zips are written.
        /// </summary>
        Inventor.AssemblyDocument _oDocOBREREN = null;
        Inventor.AssemblyComponentDefinition _oCdOBREREN = null;

        /// <summary>
        /// Created from the Norm.iam template in buildAssyDIN and closed before its zip and UCS
        /// steps run.
        /// </summary>
        Inventor.AssemblyDocument _oDocDIN = null;
        Inventor.AssemblyComponentDefinition _oCdDIN = null;


        /// <summary>
        /// The part currently chosen in cmbIPTs; createColor and createAsset look up and duplicate
        /// appearances in its Assets. It is saved if dirty and closed before the next part is
        /// opened.
        /// </summary>
        PartDocument _oPt_Temp = null;

        /// <summary>
        /// Colour most recently parsed from sListColors; craetColorAttribute stores these values on
        /// a face and createAssetIF colours new assets with them, so createColor or createAsset
        /// must have run first.
        /// </summary>
        byte bR;
        byte bG;
        byte bB;
        PartDocument oD_OBREREN = null;

        /// <summary>
        /// Filled from the first three lines of Pfade.txt in getDirectories; a file with fewer
        /// lines leaves the later ones null.
        /// </summary>
        string sPathCopy = "";
        string sPathIF = "";
        string sPathPictures = "";
        /// <summary>
        /// One entry per line of Colors.txt before the first blank line, in the same order as
        /// cmbColors. Fields are split on ';' with the display name first and R, G, B in fields 1
        /// to 3; for example "Red;200;10;10" gives bR=200, bG=10, bB=10.
        /// </summary>
        List<string> sListColors = null;
        List<string> sListBaseColors = null;
        Asset oApperance = null;
        List<Asset> oListAssets = null;
        /// <summary>
        /// Files for createMultiZIP: buildAssyDIN fills it with the DIN single STEPs, and
        /// buildOBRERENAssy resets it and fills it with the per-part STEPs from createOBRERENParts.
        /// </summary>
        List<string> sListZipNames = null;
        /// <summary>
        /// Full .ipt paths of all listed parts, filled in buildAssyDIN; createMultiZIP_DIN_OBREREN
        /// adds each one, either unchanged or with the suffix swapped.
        /// </summary>
        List<string> sListZipNamesParts = null;
        //Variablen wegen ausblenden und wieder einblenden des Mainwindows
        string _sAppPath = "";
        string _sPrjPath = "";
        string _sAIMD = "";
        bool _bShowMainWindow = false;  //Merker, ob beim Beenden das MainWindow wieder eingeblendet werden muss
        /// <summary>
        /// Hidden by the constructor; FormClosing shows it again when _bShowMainWindow is true and
        /// otherwise closes it.
        /// </summary>
        System.Windows.Forms.Form _fMain = null;

        /// <summary>
        /// Value 1 disables the folder group and uploads the results to the database; value 3
        /// requires an output folder and copies the zips there; other values do neither.
        /// </summary>
        int _iOutputType = 0;

        /// <summary>
        /// Loop flag for btnNoCut_Click; FormClosing also clears it.
        /// </summary>
        bool doSel = false;
        double dLoop = 0;
        /// <summary>
        /// Built in getParts as project path + _sAIMD + "\"; every part read and every export
        /// written lives in this folder.
        /// </summary>
        string sPathOut = "";
        /// <summary>
        /// Incremented once per file found; getParts is called only from Load, so it equals the
        /// number of combo items.
        /// </summary>
        int iNumIPTs = 0;

        /// <summary>
        /// Replaced with a new instance for every part in createSingelFile; buildAssyDIN then calls
        /// _writeAssy on the instance left by the last part.
        /// </summary>
        clsCSW cCSW = null;
        /// <summary>
        /// For each part, a parent line followed by that part's lines from cCSW; the whole list
        /// goes to _writeAssy for the DIN assembly STEP.
        /// </summary>
        List<string> sListAllUCS = null;
        List<string> sListPartners = null;
        string sEWSorg = "";
        string sDINorg = "";
        /// <summary>
        /// Temporary files (TempOBREREN.iam and each _EWSobj.ipt); they are deleted after both
        /// builds, and failures are ignored.
        /// </summary>
        List<string> sListToDelete = null;

        string sPathCustIF = "";
        List<string> sListZipNamesOBJ = null;
        /// <summary>
        /// Passed with every database upload; createSingelFile switches it to "OBREREN" when a part
        /// contains iFeatures.
        /// </summary>
        string sTheme = "NEUTRAL";


        /// <summary>
        /// Konstruktor
        /// </summary>
        public frmCSWAssy() {
            InitializeComponent();
        }

          /// <summary>
          /// Hides fMain at once; oApp and fMain must not be null, because both are dereferenced
          /// here.
          /// </summary>
          public frmCSWAssy(Inventor.Application oApp, System.Windows.Forms.Form fMain, string sPrjPath, string sAIMD, int iOutputType) 
          {
            InitializeComponent();

            _oApp = oApp;
            _sAIMD = sAIMD;
            _sPrjPath = sPrjPath;
            _iOutputType = iOutputType;

            _oTG = _oApp.TransientGeometry;

            _fMain = fMain;
            _fMain.Visible = false; //Einstellungs-Dialogfenster soll ausgeblendet werden
            }

        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCSWAssy_Load(object sender, EventArgs e) 
        {
            //Bilder laden und auf Buttons präsentieren
            Image[] Helpimages = new Image[3];

            // The three help pictures are shown one after another as modal dialogs before the form
            // is positioned; an exception while fetching or showing one silently skips the rest.
            try 
            {
                Helpimages[0] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.UCSL);
                Helpimages[1] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.UCSR);
                Helpimages[2] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.COLORS);

                for (int i=0; i<3; i++)
                {
                    showPreview(Helpimages[i]);

                }
            }
            catch
            {

            }

        
            // Folder of the running assembly; its OBREREN_Shell subfolder must hold Pfade.txt,
            // Colors.txt, PfadePartner.txt, Norm.iam and Norm.ipt. It has to be set before
            // getDirectories runs.
            _sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            IntPtr varRet;
			varRet = SetWindowLong(Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
            // Places the form 100 pixels right of and below the Inventor window's top-left corner.
            this.Top = _oApp.Top + 100;
            this.Left = _oApp.Left + 100;
            // A missing Pfade.txt or Colors.txt closes the form immediately, so the parts,
            // settings and partner list are never loaded.
            if (!getDirectories()) 
            {
                Close();
            }
            else 
            {         

                getParts();
                LoadUserSettings();
                getPartners();

                // The designer leaves grpFreigabe enabled, so any output type other than 1 keeps
                // the folder choice available.
                if (_iOutputType == 1) //OBREREN intern
                {
                    grpFreigabe.Enabled = false;
                }

                if (_iOutputType == 3) //für Kunden
                {
                    grpFreigabe.Enabled = true;
                    // The designer default text is "\", so Save stays disabled until a folder is
                    // stored or chosen with btnFolder.
                    if (lblFolder.Text.Trim() == "\\" || lblFolder.Text.Trim() == "") btnSave.Enabled = false;
                }

            }        
        }

        /// <summary>
        /// Form closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCSWAssy_FormClosing(object sender, FormClosingEventArgs e) 
        {
            // btnSave_Click turns SilentOperation on, and this reset also runs when the form
            // closes after an export.
            _oApp.SilentOperation = false;
            doSel = false;
            SaveUserSettings();
            if (_bShowMainWindow) _fMain.Visible = true; else _fMain.Close();
        }

        /// <summary>
        /// Anzeigen der Bilder mit der Fenstergröße abhängig von Auflösung
        /// </summary>
        /// <param name="iImg"></param>
        private void showPreview(Image iImg)
        {
            // A null picture is skipped; a shown picture is disposed once its dialog closes.
            if (iImg != null) 
            {
                using (frmPreview preview = new frmPreview(iImg)) preview.ShowDialog();
                iImg.Dispose();
            }
        }

        /// <summary>
        /// Verzeichnisse einlesen und überprüfen, ob e Zugriff zu den Ressourcen besteht
        /// </summary>
        private bool getDirectories() 
        {
            // Pfade.txt is read as three consecutive lines: copy path, iFeature path and picture
            // path.
            if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\Pfade.txt")) 
            {
                StreamReader r = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\Pfade.txt");
                sPathCopy = r.ReadLine();
                sPathIF = r.ReadLine();
                sPathPictures = r.ReadLine();
                r.Close();
                r = null;
            }
            else 
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Pfade.txt\n\n konnte nicht gefunden werden", "Error: iFeatures", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            sListColors = new List<string>();
            oListAssets = new List<Asset>();
            // Reading stops at the first blank line, so any lines after it are ignored.
            if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\Colors.txt")) 
            {
                StreamReader r = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\Colors.txt");
                while (!r.EndOfStream) 
                {                    
                    string sC = r.ReadLine();
                    if (sC.Trim() == "") 
                    {
                        break;
                    }
                    sListColors.Add(sC);
                    string[] s = sC.Split(Convert.ToChar(";"));
                    cmbColors.Items.Add(s[0]);
                }
                
                r.Close();
                r = null;
            }
            else 
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Colors.txt\n\n konnte nicht gefunden werden", "Error: Colors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // No colour starts selected, so btnNoCut stays disabled until
            // cmbColors_SelectedIndexChanged runs with a real index.
            cmbColors.SelectedIndex = -1;
            return true;
        }

            /// <summary>
            /// Lesen der Einzelteile
            /// </summary>
            private void getParts()
            {
                cmbIPTs.Items.Clear();
                // Plain concatenation, so _sPrjPath must already end with a separator.
                sPathOut = _sPrjPath + _sAIMD + "\\";
                DirectoryInfo sDIR = new DirectoryInfo(sPathOut);

                // Only the top folder is searched. Because cmbIPTs is sorted, the item order is
                // alphabetical; that order sets the occurrence order in both assemblies and the
                // 1-based numbers used by createOBRERENParts.
                foreach (FileInfo datei in sDIR.GetFiles("*4003.ipt", SearchOption.TopDirectoryOnly))
                {
                    cmbIPTs.Items.Add(datei.Name);
                    iNumIPTs++;
                }
                // With 5 matching files this shows "0 / 5".
                lblFiles.Text = "0 / " + iNumIPTs.ToString();

            }

        /// <summary>
        /// Einlesen der Kunden-Abkürzungen
        /// </summary>
        private void getPartners()
        {
            // Lines starting with '#' are skipped, and reading stops at the first blank line; a
            // missing file leaves the list empty.
            sListPartners = new List<string>();
            if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\PfadePartner.txt"))
            {
                StreamReader r = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\PfadePartner.txt");
                while (!r.EndOfStream)
                {
                    string sC = r.ReadLine();
                    if (sC.Trim() == "")
                    {
                        break;
                    }
                    if (!sC.StartsWith("#")) sListPartners.Add(sC);
                }
                r.Close();
            }
        }

        /// <summary>
        /// User Settings holen
        /// </summary>
        private void LoadUserSettings() 
        {
            lblFolder.Text = mySettings.lblFolder;
        }

        /// <summary>
        /// User Settings schreiben
        /// </summary>
        private void SaveUserSettings() 
        {
            mySettings.lblFolder = lblFolder.Text;
            mySettings.Save();
        }

        /// <summary>
        /// Datei in der Combobox ausgewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbIPTs_SelectedIndexChanged(object sender, EventArgs e) {
            // Both groups stay disabled until the first part is chosen, because createColor and
            // createAsset need _oPt_Temp.
            grpUCS.Enabled = true;
            grpColors.Enabled = true;

            // The previous part is saved if modified and closed first, so at most one part opened
            // through this combo is open at a time.
            if (_oPt_Temp != null)
            {
                if (_oPt_Temp.Dirty) _oPt_Temp.Save();
                _oPt_Temp.Close(true);
                    _oPt_Temp = null;     
            }
            _oPt_Temp = (PartDocument)_oApp.Documents.Open(sPathOut + cmbIPTs.Text, true);

            // Choosing the third of 5 items shows "3 / 5".
            lblFiles.Text = Convert.ToString(cmbIPTs.SelectedIndex + 1) + " / " + iNumIPTs.ToString();
        }


        private void btnImage_Click(object sender, EventArgs e) 
        {
            MessageBox.Show("ToDo: Vorschaubild anzeigen");
        }

        private void btnPlane_1_Click(object sender, EventArgs e) 
        {
            // Opened without blocking, so it runs next to this form with the same application.
            frmPlane fPlane = new frmPlane(_oApp, this);
            fPlane.Show();
        }

        private void btnCSW_Click(object sender, EventArgs e) 
        {
            frmiUCS fCSW = new frmiUCS(_oApp, this);
            fCSW.Show();
        }

        private void btnFolder_Click(object sender, EventArgs e) 
        {
            // A cancelled dialog leaves the folder and the save button as they were.
            if (dlgFolder.ShowDialog() != DialogResult.OK) return;
            // The trailing backslash is needed because copyFilesFreigabe joins this text directly
            // with each file name.
            lblFolder.Text = dlgFolder.SelectedPath + "\\";
            btnSave.Enabled = true;
        }
        
        /// <summary>
        /// Farbe wurde im Dropdown gewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbColors_SelectedIndexChanged(object sender, EventArgs e) 
        {
            // Index -1 (no selection) is ignored.
            if (cmbColors.SelectedIndex > -1)
            {
                // The index goes in as a string, for example "2". The returned asset is not used;
                // the call only makes sure the duplicated appearance exists in the current part.
                createColor(cmbColors.SelectedIndex.ToString());
                btnNoCut.Enabled = true;
            }
        }

        /// <summary>
        /// Farbe für das Einzelteil erzeugen
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        Asset createColor(string sName) 
        {
            Asset oA = null;
            // Assets is 1-based. A match needs DisplayName to equal the active appearance name
            // followed by the colour index.
            for (int i = 1; i <= _oPt_Temp.Assets.Count; i++) 
            {
                if (_oPt_Temp.Assets[i].DisplayName == _oPt_Temp.ActiveAppearance.Name + sName) 
                {
                    oA = _oPt_Temp.Assets[i];
                    break;
                }
            }

            if (oA == null) 
            {
                //-- duplicate the active appearance --
                oA = _oPt_Temp.ActiveAppearance.Duplicate(_oPt_Temp.ActiveAppearance.Name.Replace("\n", "") + sName);

                //-- now change some values from the duplicated appearance --
                TransientObjects oTransObjs = _oApp.TransientObjects;
                // generic_diffuse is the appearance's base colour. Convert.ToByte throws for
                // fields outside 0–255 or non-numeric fields, and a line with fewer than four
                // fields throws on the split index. The new colour has opacity 1.0.
                ColorAssetValue oColor = (ColorAssetValue)oA["generic_diffuse"];
                string[] split = sListColors[cmbColors.SelectedIndex].Split(Convert.ToChar(";"));
                bR = Convert.ToByte(split[1]);
                bG = Convert.ToByte(split[2]);
                bB = Convert.ToByte(split[3]);

                oColor.Value = oTransObjs.CreateColor(bR, bG, bB, 1.0);
            }
            return oA;
        }


        /// <summary>
        /// Flächen auswählen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNoCut_Click(object sender, EventArgs e) 
        {
            Face oFace = null;

            // Both branches below clear doSel, so each click handles at most one batch of picked
            // faces; another batch needs another click.
            clsSelect oSel = new clsSelect(_oApp);
            doSel = true;


            while (doSel)
            {
                // After Pick, selectedObjects is read as a 1-based collection whose items are cast
                // to Face.
                oSel.Pick(SelectionFilterEnum.kPartFaceFilter, false, "Flächen wählen");

                if (oSel.selectedObjects.Count > 0)
                {
                    for (int i = 1; i <= oSel.selectedObjects.Count; i++)
                    {
                        oFace = (Face)oSel.selectedObjects[i];
                        // createAsset sets bR, bG and bB to the chosen colour, also when it reuses
                        // an existing asset.
                        oApperance = createAsset(oFace, cmbColors.SelectedIndex.ToString());
                        oFace.Appearance = oApperance;
                        // The applied asset's DisplayName is recorded on the face so adjustColor
                        // can later find the asset again by name.
                        craetColorAttribute(oFace, oApperance.DisplayName);

                    }
                    doSel = false;
                    oSel.selectedObjects.Clear();
                }
                else
                {
                    doSel = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Farbe am OBREREN-Part abspeichern in OBREREN_ColorOverride
        /// </summary>
        /// <param name="oF"></param>
        /// <param name="sColName"></param>
        void craetColorAttribute(Face oF, string sColName) 
        {
            // Every attribute set on the face is removed, whatever its name. Counting down keeps
            // the indexes still to be visited valid while sets are deleted.
            for (int i = oF.AttributeSets.Count; i > 0; i--)
                oF.AttributeSets[i].Delete();

            // All values are stored as strings, for example ColorR "200".
            AttributeSet oAS = oF.AttributeSets.Add("OBREREN_ColorOverride", false);
            oAS.Add("ColorName", ValueTypeEnum.kStringType, sColName);
            oAS.Add("ColorR", ValueTypeEnum.kStringType, bR.ToString());
            oAS.Add("ColorB", ValueTypeEnum.kStringType, bB.ToString());
            oAS.Add("ColorG", ValueTypeEnum.kStringType, bG.ToString());


        }

        /// <summary>
        /// Farbe für eine Fläche erstellen
        /// </summary>
        /// <param name="oF"></param>
        /// <param name="sName"></param>
        /// <returns></returns>
        Asset createAsset(Face oF, string sName) 
        {
            // The asset name is built from the face's own appearance, so faces with different base
            // appearances get separate recoloured assets; for example a face with appearance
            // "Steel" and colour index 2 gets "Steel__2".
            Asset oA = null;
            for (int i = 1; i <= _oPt_Temp.Assets.Count; i++) 
            {
                Debug.Print(_oPt_Temp.Assets[i].Name);
                if (_oPt_Temp.Assets[i].DisplayName == oF.Appearance.Name + "__" + sName) 
                {
                    oA = _oPt_Temp.Assets[i];
                    break;
                }
            }
            // The colour is parsed before the null check, so an asset that already exists is
            // reused as it is and its colour is not rewritten.
            string[] split = sListColors[cmbColors.SelectedIndex].Split(Convert.ToChar(";"));
            bR = Convert.ToByte(split[1]);
            bG = Convert.ToByte(split[2]);
            bB = Convert.ToByte(split[3]);
            if (oA == null) 
            {
                oA = oF.Appearance.Duplicate(oF.Appearance.Name.Replace("\n", "") + "__" + sName);

                //-- now change some values from the duplicated appearance --
                TransientObjects oTransObjs = _oApp.TransientObjects;
                ColorAssetValue oColor = (ColorAssetValue)oA["generic_diffuse"];

                oColor.Value = oTransObjs.CreateColor(bR, bG, bB, 1.0);
            }
            return oA;
        }

        /// <summary>
        /// STEP-Dateien erzeugen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e) 
        {
            // Starts empty on every run; the build methods add the temporary files to it.
            sListToDelete = new List<string>();
            DialogResult dRes = MessageBox.Show("Sind Sie sicher, dass alle " + iNumIPTs.ToString() + " fertig vorbereitet sind?",
                                              "OBREREN Shell Assy",
                                              MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Question);
            if (dRes == DialogResult.No) return;

            // This check repeats the Load-time rule, because the stored folder can still be "\" or
            // empty.
            if (_iOutputType == 3) //Kundenausgabe
            {
                if (lblFolder.Text.Trim() == "\\" || lblFolder.Text.Trim() == "")
                {
                    MessageBox.Show("Sie haben keinen Ordner für die Ausgabe gewählt", "Error: Ordner fehlt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            
            btnSave.Enabled = false;
            grpComponent.Enabled = false;
            grpColors.Enabled = false;
            grpFreigabe.Enabled = false;
           

            // SilentOperation keeps Inventor from showing prompts during the bulk save, close and
            // export; it is switched off again before Close and in FormClosing.
            _oApp.SilentOperation = true;
            // Every open document, including the edited part, is saved first; CloseAll then closes
            // them all, so the builds reopen the parts from disk with the latest edits.
            for (int i = 1; i <= _oApp.Documents.Count; i++) _oApp.Documents[i].Save();
            _oApp.Documents.CloseAll(false);
            
            //DIN-Part erzeugen
            buildAssyDIN();
            //OBREREN-Part erzeugen
            buildOBRERENAssy();

            // Deleting happens only after both builds, because the derived parts reference
            // TempOBREREN.iam until createOBRERENParts has finished; files that cannot be deleted
            // stay behind.
            for (int i = 0; i < sListToDelete.Count; i++)
            {
                try
                {
                    System.IO.File.Delete(sListToDelete[i]);
                }
                catch { }
            }
            
            //alle zu
            _oApp.Documents.CloseAll(false);
            lblProgress.Text = "Daten werden verteilt";
            this.Refresh();

            // Only customer output (type 3) copies the zips to the chosen folder.
            if (_iOutputType == 3) copyFilesFreigabe();
            
            lblProgress.Text = "Datenerzeugung abgeschlossen";
            this.Refresh();


            // openStep shows the finished DIN STEP and closes the form itself.
            openStep(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.stp");
            
            _oApp.SilentOperation = false;
            

            Close();
        }

        /// <summary>
        /// DIN-Assy erstellen
        /// </summary>
        void buildAssyDIN() 
        {
            // Exports each part as single STEP and SAT while collecting its coordinate-system
            // lines, then builds an assembly with every part at the identity placement. It saves
            // that assembly as STEP and IAM and writes the IAM, parts and STEP zips.
            sListZipNamesParts = new List<string>();         
            sListAllUCS = new List<string>(); 
            Cursor.Current = Cursors.WaitCursor;

           
            lblProgress.Text = "DIN4003 Einzelteil STEP's werden erstellt";
            this.Refresh();
            sListZipNames = new List<string>();
            // For each item, the .ipt path is kept for the assembly zip, createSingelFile exports
            // the part, and the .stp path is listed for the PARTS zip; that .stp must exist when
            // createMultiZIP runs.
            for (int i = 0; i < cmbIPTs.Items.Count; i++)
            {
                sListZipNamesParts.Add(sPathOut + cmbIPTs.Items[i].ToString());
                createSingelFile(sPathOut + cmbIPTs.Items[i].ToString().Replace(".ipt", ""));
                sListZipNames.Add(sPathOut + cmbIPTs.Items[i].ToString().Replace(".ipt", "") + ".stp");
            }
            createMultiZIP(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003_PARTS.stp");


            lblProgress.Text = "DIN4003 BG wird erstellt";
            this.Refresh();
            
            // The third argument creates the document visibly; Norm.iam supplies the template
            // settings.
            _oDocDIN = (AssemblyDocument)_oApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.iam", true);
            _oCdDIN = _oDocDIN.ComponentDefinition;
            _oDocDIN.DisplayName = _oDocDIN.DisplayName.Replace(".iam", "");
            
            //Create a matrix for positioning a component in the assembly.
            Matrix transMatrix = _oTG.CreateMatrix();
            
            //Add an instance of each part.
            for (int i = 0; i < cmbIPTs.Items.Count; i++)
            {
                // Occurrences.Count addresses the occurrence just added; it is renamed to the file
                // name without ".ipt", for example "A_DIN4003.ipt" becomes "A_DIN4003".
                _oCdDIN.Occurrences.Add(sPathOut + cmbIPTs.Items[i].ToString(), transMatrix);
                _oCdDIN.Occurrences[_oCdDIN.Occurrences.Count].Name = cmbIPTs.Items[i].ToString().Replace(".ipt", "");
            }
            lblProgress.Text = "DIN4003 Neutralformate werden erstellt";
            this.Refresh();
            // The _tmp.stp export is handed to cCSW._writeAssy together with sListAllUCS, and
            // createZips then zips the .stp without "_tmp", so that file must exist by then.
            _oDocDIN.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003_tmp.stp", true);
            _oDocDIN.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.iam", true);

            // These hold bare file names without a folder.
            sDINorg = "OBREREN_" + _sAIMD + "_DIN4003.iam";
            sEWSorg = "OBREREN_" + _sAIMD + "_OBREREN.iam";
            System.Threading.Thread.Sleep(500);
            _oDocDIN.Close(true); //closing the DIN IAM

            // The archive holds the DIN assembly and every listed part unchanged, because bIsDIN
            // keeps the "_DIN4003" suffix.
            createMultiZIP_DIN_OBREREN(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.iam", true);
            cCSW._writeAssy(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003_tmp.stp", sListAllUCS);
            createZips(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.stp");

            lblProgress.Text = "Daten-Erzeugung abgeschlossen";
            this.Refresh();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds the second assembly from parts whose names have "_DIN4003" replaced by
        /// "_OBREREN", each rotated a half turn, and exports it as STEP, SAT and IAM. It then makes
        /// per-part STEP and OBJ files, zips everything and uploads it for output type 1.
        /// buildAssyDIN must run first, because this method reuses sListZipNamesParts.
        /// </summary>
        void buildOBRERENAssy() 
        {
            Cursor.Current = Cursors.WaitCursor;


                    lblProgress.Text = "OBREREN BG wird erstellt";
                    this.Refresh();
                    _oDocOBREREN = (AssemblyDocument)_oApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.iam", true);
                    _oCdOBREREN = _oDocOBREREN.ComponentDefinition;
                    _oDocOBREREN.DisplayName = _oDocOBREREN.DisplayName.Replace(".iam", "");


                    Matrix transMatrix = _oTG.CreateMatrix();
                    Vector oAxis = _oTG.CreateVector(0, -1, 0);
                    Inventor.Point oCenter = _oTG.CreatePoint(0, 0, 0);
                    // The OBREREN assembly places every part rotated by PI about the negative Y
                    // axis through the origin, while the DIN assembly uses an identity matrix, so
                    // the two exports differ by a half turn.
                    transMatrix.SetToRotation(Math.PI, oAxis, oCenter);
            
            
                    //Add an instance of each part.
                    for (int i = 0; i < cmbIPTs.Items.Count; i++)
                         _oCdOBREREN.Occurrences.Add(sPathOut + cmbIPTs.Items[i].ToString().Replace("_DIN4003", "_OBREREN"), transMatrix);
                    
                    // The derived single parts built in createOBRERENParts reference
                    // TempOBREREN.iam, so this copy must be saved before that loop runs and is
                    // only deleted at the end of btnSave_Click.
                    _oDocOBREREN.SaveAs(sPathOut + "TempOBREREN.iam", false); //temporarily save
                    // TempOBREREN.iam is listed for deletion at the end of btnSave_Click.
                    sListToDelete.Add(sPathOut + "TempOBREREN.iam");

                    //create the STEP and SAT
                    _oDocOBREREN.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.stp", true);
                    // Both exports are saved as copies, so the open document stays linked to
                    // TempOBREREN.iam.
                    _oDocOBREREN.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.sat", true);
                    _oDocOBREREN.DisplayName = "OBREREN_" + _sAIMD + "_OBREREN.iam";
                    // FullFileName is still the TempOBREREN.iam path at this point, so the Replace
                    // gives the final name in the same folder; saving a copy leaves the temporary
                    // file on disk for the derived parts.
                    _oDocOBREREN.SaveAs(_oDocOBREREN.FullFileName.Replace("TempOBREREN.iam", "OBREREN_" + _sAIMD + "_OBREREN.iam"), true);
                    _oDocOBREREN.Close(true); //closing the original OBREREN_IAM

                    // sListZipNamesParts still holds the DIN4003 part paths from buildAssyDIN;
                    // passing false swaps "_DIN4003" for "_OBREREN" so this zip holds the
                    // OBREREN parts.
                    createMultiZIP_DIN_OBREREN(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.iam", false);
                    createZips(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.stp");
                    createZips(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.sat");

                    // The list is reset here because buildAssyDIN left the DIN single STEPs in it;
                    // from here on it collects only the OBREREN single STEPs for the PARTS zip.
                    sListZipNames = new List<string>();
                    //create the seperated singel-STEPS for OBREREN
                    for (int i = 0; i < cmbIPTs.Items.Count; i++)
                        createOBRERENParts(i+1);

                    // Every .obj and .mtl file in sPathOut goes into the archive, including any
                    // from earlier runs; createMultiZIPOBJ deletes them afterwards.
                    sListZipNamesOBJ = new List<string>();

                    
                    DirectoryInfo sDIR = new DirectoryInfo(sPathOut);
                    foreach (FileInfo datei in sDIR.GetFiles())
                    {
                        if (datei.Name.EndsWith(".obj") || datei.Name.EndsWith(".mtl")) sListZipNamesOBJ.Add(datei.FullName);
                    }
                    createMultiZIPOBJ(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.obj");

                    // Zips the per-part STEPs that createOBRERENParts just listed.
                    createMultiZIP(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN_PARTS.stp");

                  


                    // Database upload happens only for output type 1; an exception in one call skips
                    // all the uploads after it and is shown.
                    if (_iOutputType == 1) //OBREREN Datav6
                    {
                        
                        // All the archive paths uploaded here match names written by the two build
                        // methods; the bitmap files are read from sPathOut by name.
                        lblProgress.Text = "Dateien werden in DB gespeichert";
                        this.Refresh();
                        try
                        {
                        clsOBREREN.cEWSsolid.AddPictureColor_L(sPathOut + "OBREREN_" + _sAIMD + "_S_1.bmp", sTheme);
                        clsOBREREN.cEWSsolid.AddPictureColor_R(sPathOut + "OBREREN_" + _sAIMD + "_S_2.bmp", sTheme);
                        clsOBREREN.cEWSsolid.AddPictureGray_L(sPathOut + "OBREREN_" + _sAIMD + "_G_1.bmp", sTheme);
                        clsOBREREN.cEWSsolid.AddPictureGray_R(sPathOut + "OBREREN_" + _sAIMD + "_G_2.bmp", sTheme);
                        clsOBREREN.cEWSsolid.AddSTEPAssySolid(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN_PARTS.stp.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddSTEPAssySolid4003(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003_PARTS.stp.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddSTEPAssy4003(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.stp.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddSTEPAssy(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.stp.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddSATAssy(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.sat.zip", sTheme);
                      
                        clsOBREREN.cEWSsolid.AddViewing_OBJ_Assembly(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.obj.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddTemplateAssembly(sPathOut + "OBREREN_" + _sAIMD + "_OBREREN.iam.zip", sTheme);
                        clsOBREREN.cEWSsolid.AddTemplateAssembly4003(sPathOut + "OBREREN_" + _sAIMD + "_DIN4003.iam.zip", sTheme);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Die Dateien konnten nicht in der DB gespeichert werden\n\n" + ex.Message, "Error: DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }  
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Derives a single-body part from TempOBREREN.iam that includes only occurrence iNum
        /// (1-based, in sorted combo order). It saves that part as a temporary _EWSobj.ipt, then
        /// exports it as STEP and OBJ.
        /// </summary>
        void createOBRERENParts(int iNum)
        {
            lblProgress.Text = "OBREREN Einzelteil STEP wird erstellt";
            this.Refresh();
            PartDocument iDoc = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.ipt", true);
            PartComponentDefinition oDef = iDoc.ComponentDefinition;
            DerivedAssemblyDefinition dDef = oDef.ReferenceComponents.DerivedAssemblyComponents.CreateDefinition(sPathOut + "TempOBREREN.iam");
            dDef.DeriveStyle = DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
            dDef.ReducedMemoryMode = true;
            dDef.UseColorOverridesFromSource = true;
            dDef.IncludeAllTopLevelSketches = DerivedComponentOptionEnum.kDerivedExcludeAll;
            dDef.IncludeAllTopLevelWorkFeatures = DerivedComponentOptionEnum.kDerivedExcludeAll;

                
                // Every occurrence is excluded first; an index that fails is skipped silently.
                for (int iS = 0; iS < cmbIPTs.Items.Count; iS++) 
                {
                    try 
                    {
                        dDef.Occurrences[iS + 1].InclusionOption = DerivedComponentOptionEnum.kDerivedExcludeAll;
                    }
                    catch { }
                }
                
                // Only the requested occurrence is included again; with iNum 2, only the second
                // part ends up in the derived body.
                dDef.Occurrences[iNum].InclusionOption = DerivedComponentOptionEnum.kDerivedIncludeAll;
                dDef.IndependentSolidsOnFailedBoolean = true;

                // Holes are not patched, so the derived body keeps its openings.
                dDef.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchNone, 0, 0);
                DerivedAssemblyComponent oDerComp = oDef.ReferenceComponents.DerivedAssemblyComponents.Add(dDef);
                // SuppressLinkToFile stops the derived part from updating from TempOBREREN.iam,
                // which is deleted later.
                oDerComp.SuppressLinkToFile = true;
                iDoc.DisplayName = "OBREREN_" + _sAIMD + "_" + (iNum).ToString() +  "_OBREREN";

                // The first SaveAs is not a copy, so the document becomes this .ipt; the STEP that
                // follows is saved as a copy and listed for the PARTS zip.
                iDoc.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_" + (iNum).ToString() + "_EWSobj.ipt", false);
                sListToDelete.Add(sPathOut + "OBREREN_" + _sAIMD + "_" + (iNum).ToString() + "_EWSobj.ipt");
                iDoc.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_" + (iNum).ToString() + "_OBREREN.stp", true);
                sListZipNames.Add(sPathOut + "OBREREN_" + _sAIMD + "_" + (iNum).ToString() + "_OBREREN.stp");

                lblProgress.Text = "OBJ-Datei wird erstellt";
                this.Refresh();
                clsOBJ cOBJ = new clsOBJ();
                // The OBJ files written here, with their .mtl files, are collected and zipped
                // later by buildOBRERENAssy.
                cOBJ._createOBJ(_oApp, iDoc, sPathOut, sPathOut + "OBREREN_" + _sAIMD + "_" + (iNum).ToString() + "_OBREREN.obj");
              
           iDoc.Close(true);
            iDoc = null;
        }

        /// <summary>
        /// Copies the prefixed part files and both assemblies under sCustomerName + "_" instead of
        /// "OBREREN_". It then reopens the copied assemblies and points each occurrence at the
        /// copied part. The parameter sEWSorg and the local sDINorg shadow the fields of the same
        /// names.
        /// </summary>
        private void copyIAMs(string sEWSorg, string sCustomerName) 
        {
            // For example "OBREREN_A_OBREREN.iam" gives "OBREREN_A_DIN4003.iam".
            string sDINorg = sEWSorg.Replace("_OBREREN.iam", "_DIN4003.iam");

            DirectoryInfo sDIR = new DirectoryInfo(_sPrjPath + _sAIMD);
            FileInfo[] filesIPT = sDIR.GetFiles("*.ipt", SearchOption.TopDirectoryOnly);

            for (int i = 0; i < filesIPT.Length; i++) 
            {
                if (filesIPT[i].Name.StartsWith("OBREREN_")) 
                {
                    // Replace acts on the whole path, so every "OBREREN_" in the folder names is
                    // changed too. File.Copy throws if the target already exists.
                    if (filesIPT[i].Name.EndsWith("_OBREREN.ipt") || filesIPT[i].Name.EndsWith("_DIN4003.ipt")) System.IO.File.Copy(filesIPT[i].FullName, filesIPT[i].FullName.Replace("OBREREN_", sCustomerName + "_"));
                }
            }

            string sDINnewIAM = sDINorg.Replace("OBREREN_", sCustomerName + "_");
            string sEWSnewIAM = sEWSorg.Replace("OBREREN_", sCustomerName + "_");

            System.IO.File.Copy(sDINorg, sDINnewIAM);
            System.IO.File.Copy(sEWSorg, sEWSnewIAM);

            // The first assembly's parts get new colours in changeRefs; the DIN assembly instead
            // has its tagged face colours restored.
            AssemblyDocument oEWSDoc = (AssemblyDocument)_oApp.Documents.Open(sEWSnewIAM, true);
            changeRefs(oEWSDoc.ComponentDefinition, sCustomerName, true);
            oEWSDoc.DisplayName = sCustomerName + _sAIMD + "_OBREREN";

            AssemblyDocument oDINDoc = (AssemblyDocument)_oApp.Documents.Open(sDINnewIAM, true);
            changeRefs(oDINDoc.ComponentDefinition, sCustomerName, false);
            oDINDoc.DisplayName = sCustomerName + _sAIMD + "_DIN4003";

            oEWSDoc.Update();
            oEWSDoc.Save();

            oDINDoc.Update();
            oDINDoc.Save();

            oEWSDoc.Close(true);
            oDINDoc.Close(true);
        }

        /// <summary>
        /// For each occurrence, opens the renamed copy of its part invisibly, rebuilds its
        /// iFeatures with the customer's definitions, points the occurrence at the copy, renames
        /// the occurrence and saves the part.
        /// </summary>
        private void changeRefs(AssemblyComponentDefinition oACD, string sCustName, bool bChngColor) 
        {   
		    for(int i = 1; i <= oACD.Occurrences.Count; i++) 
            {
                Document oDoc = oACD.Occurrences[i].ReferencedDocumentDescriptor.ReferencedDocument;
                string sNewRef = oDoc.FullFileName.Replace("OBREREN_", sCustName + "_");
                PartDocument pDoc = (PartDocument)_oApp.Documents.Open(sNewRef, false);
                pDoc.DisplayName = pDoc.DisplayName.Replace("OBREREN_", sCustName + "_");
                changeIFeature(pDoc, sPathCustIF, sCustName, bChngColor);
                // With the second argument false, only this occurrence is repointed, not all
                // occurrences of the same file.
                oACD.Occurrences[i].Replace(sNewRef, false);
                string sName = System.IO.Path.GetFileNameWithoutExtension(sNewRef);
                oACD.Occurrences[i].Name = sName;
                pDoc.Save();
		    }

        }

        /// <summary>
        /// For each iFeature, loads the customer .ide chosen by the size part of the feature name
        /// and places it on the same face. It aligns the new sketch's origin and X axis with the
        /// old sketch, then suppresses the old feature.
        /// </summary>
        private void changeIFeature(PartDocument oD, string sCustPath, string sCustName, bool bChangeColor) 
        {
            PartComponentDefinition pDef = oD.ComponentDefinition;
            foreach (Inventor.iFeature oIF in pDef.Features.iFeatures) {
                string sIFname = getIFname(oIF);
                string sIFsize = getIFsize(oIF);

                PlanarSketch pSk = (PlanarSketch)oIF.Sketches[1];
                UnitVector uNorm = pSk.PlanarEntityGeometry.Normal;
                Face oF = pSk.PlanarEntity;
                Inventor.Point pOrigin = pSk.OriginPointGeometry;
                // For a feature named "Hole_10:1" and customer "ABC", this loads sCustPath +
                // "ABC_10.ide".
                iFeatureDefinition iDef = pDef.Features.iFeatures.CreateiFeatureDefinition(sCustPath + sCustName + "_" + sIFsize + ".ide");
                foreach (iFeatureInput iFi in iDef.iFeatureInputs) 
                {
			        // Only sketch-plane inputs are set, to the old sketch's face; any other inputs
			        // keep the defaults from the .ide.
			        if(iFi.Type == ObjectTypeEnum.kiFeatureSketchPlaneInputObject) 
                    {
				        iFeatureSketchPlaneInput siFi = (iFeatureSketchPlaneInput) iFi;
				        siFi.PlaneInput = oF;
			        }
                }

                iFeature iF = pDef.Features.iFeatures.Add(iDef);
                
                if (bChangeColor) createAssetIF(oD, iF, sCustName);
                
                PlanarSketch pS = (PlanarSketch)iF.Sketches[1];
                
                // A hidden fixed work point at the old sketch origin becomes the origin of the new
                // sketch.
                WorkPoint w = pDef.WorkPoints.AddFixed(pOrigin, false);
                pS.OriginPoint = w;
			
			    Matrix _oXform = pSk.SketchToModelTransform;
			    // The old first line's direction is a unit vector, so wx lies one length unit from
			    // the origin along that line.
			    Inventor.Point oX = _oApp.TransientGeometry.CreatePoint(pOrigin.X, pOrigin.Y, pOrigin.Z);
			    oX.TranslateBy(pSk.SketchLines[1].Geometry3d.Direction.AsVector());

                WorkPoint wx = pDef.WorkPoints.AddFixed(oX, false);
			
			    WorkAxis wA = pDef.WorkAxes.AddByTwoPoints(w, wx, false);

                w.Visible = false;
			    wx.Visible = false;
			    wA.Visible = false;
			
			    pS.AxisEntity = pSk.SketchLines[1];
			    pS.AxisIsX = true; 
			
			    // If the first lines of the two sketches end more than 0.1 apart (Inventor's
			    // internal length unit, centimetres), the new sketch's axis direction is flipped
			    // to match.
			    if (pSk.SketchLines[1].EndSketchPoint.Geometry.DistanceTo(pS.SketchLines[1].EndSketchPoint.Geometry) > 0.1) 
                {
				    pS.NaturalAxisDirection = false;
			    }
			    else 
                {
				    pS.NaturalAxisDirection = true;
			    }

			    oIF.Suppressed = true;
			    // Moving the end-of-part marker to the top and back to the bottom leaves every
			    // feature, including the new one, active.
			    pDef.SetEndOfPartToTopOrBottom(true);
			    pDef.SetEndOfPartToTopOrBottom(false);

                // When colours are not replaced, tagged faces are given back their recorded
                // appearance after each feature swap.
                if (!bChangeColor) adjustColor(oD);
            }
        }

        /// <summary>
        /// Walks every face of every body; the assets are looked up by the ColorName that
        /// craetColorAttribute stored.
        /// </summary>
        private void adjustColor(PartDocument oD) 
        {
            PartComponentDefinition pDef = oD.ComponentDefinition;
            foreach (SurfaceBody oSB in pDef.SurfaceBodies) {

                Asset oA = null;
                foreach (Face oF in oSB.Faces) {
                    if (oF.AttributeSets.get_NameIsUsed("OBREREN_ColorOverride")) {
                        if (oF.CreatedByFeature.Type != ObjectTypeEnum.kiFeatureObject) {
                            // Faces made by an iFeature keep their own colour; other tagged faces
                            // get back the asset named in OBREREN_ColorOverride.
                            oA = oD.Assets[oF.AttributeSets["OBREREN_ColorOverride"]["ColorName"].Value.ToString()];
                            oF.Appearance = oA;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For "Hole_10:1" this returns "Hole".
        /// </summary>
        private string getIFname(Inventor.iFeature oIF) 
        {
            string[] split = oIF.Name.Split(Convert.ToChar(":"));
            string[] iSplit = split[0].Split(Convert.ToChar("_"));
            return iSplit[0];
        }
        /// <summary>
        /// For "Hole_10:1" this returns "10"; a name with no underscore before the colon throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string getIFsize(Inventor.iFeature oIF) 
        {
            string[] split = oIF.Name.Split(Convert.ToChar(":"));
            string[] iSplit = split[0].Split(Convert.ToChar("_"));
            return iSplit[1];
        }

        /// <summary>
        /// Seiten-Farbe setzen
        /// </summary>
        /// <param name="oF"></param>
        /// <param name="sName"></param>
        /// <returns></returns>
        void createAssetIF(PartDocument oD, iFeature oF, string sName) 
        {            
            // Reuses or creates the appearance named after the feature's appearance + "_Temp_" +
            // customer, coloured with the current bR, bG and bB, and applies it to the whole
            // iFeature.
            Asset oA = null;
            for (int i = 1; i <= oD.Assets.Count; i++) 
            {
                Debug.Print(oD.Assets[i].Name);
                if (oD.Assets[i].DisplayName == oF.Appearance.Name + "_Temp_" + sName) 
                {
                    oA = oD.Assets[i];
                    break;
                }
            }
            if (oA == null) 
            {
                //-- create a new appearance from an existing one --
                oA = oF.Appearance.Duplicate(oF.Appearance.Name.Replace("\n", "") + "_Temp_" + sName);

                //-- now change some values in the new asset
                TransientObjects oTransObjs = _oApp.TransientObjects;
                ColorAssetValue oColor = (ColorAssetValue)oA["generic_diffuse"];
                oColor.Value = oTransObjs.CreateColor(bR, bG, bB, 1.0); 
            }
            oF.Appearance = oA;
        }

        /// <summary>
        /// Datei speichern
        /// </summary>
        /// <param name="sFileName"></param>
        void createSingelFile(string sFileName) 
        {
            // sFileName has no extension; for example "P_DIN4003" opens "P_DIN4003.ipt" and writes
            // "P_DIN4003_tmp.stp" as a copy.
            PartDocument pDoc = (PartDocument)_oApp.Documents.Open(sFileName + ".ipt", true);
            pDoc.SaveAs(sFileName + "_tmp.stp", true);

            // sTheme becomes "OBREREN" as soon as any part has iFeatures and is never reset to
            // "NEUTRAL" within this form instance.
            if(pDoc.ComponentDefinition.Features.iFeatures.Count > 0) sTheme =  "OBREREN";

            System.Threading.Thread.Sleep(500);
            // The UCS triads are made visible before clsCSW reads the part's coordinate systems.
            pDoc.ObjectVisibility.UCSTriads = true;
            
            cCSW = new clsCSW();
            cCSW._getCSW(_oApp, pDoc);
            cCSW._writeUCS(sFileName + "_tmp.stp");
            // For "P_DIN4003", GetFileNameWithoutExtension gives "P_DIN4003_DIN4003", and removing
            // every "_DIN4003" leaves "P", so the line becomes "=COORDINATE_SYSTEM_PARENT:'P';".
            sListAllUCS.Add("=COORDINATE_SYSTEM_PARENT:'" + System.IO.Path.GetFileNameWithoutExtension(sFileName + "_DIN4003.ipt").Replace("_DIN4003","") + "';");
            for(int i = 0; i < cCSW._sListLines.Count; i++) sListAllUCS.Add(cCSW._sListLines[i]);

            System.Threading.Thread.Sleep(500);
            // The SAT is saved as a copy; the document is closed without further saving.
            pDoc.SaveAs(sFileName + ".sat", true);
            
            pDoc.Close(true);
            pDoc = null;

            try 
            {
                // The temporary STEP is removed once _writeUCS has used it; a failed delete is
                // ignored.
                System.IO.File.Delete(sFileName + "_tmp.stp");
            }
            catch { }
        }

        void createZips(string sFileName) 
        {
            // Each archive is named after the input file with ".zip" added, for example "A.stp"
            // becomes "A.stp.zip"; an archive from an earlier run is replaced. The files are stored
            // without folder paths.
            System.IO.File.Delete(sFileName + ".zip");
            ZipFile zip = new ZipFile(sFileName + ".zip");
            zip.AddFile(sFileName, "");
            zip.Save();
        }

        /// <summary>
        /// Zips the assembly with every path from sListZipNamesParts, keeping "_DIN4003" when
        /// bIsDIN is true and replacing it with "_OBREREN" otherwise; entries are stored without
        /// folders.
        /// </summary>
        void createMultiZIP_DIN_OBREREN(string sOrgAssyName, bool bIsDIN) 
        {
            string sFind = "_OBREREN";
            if(bIsDIN) sFind = "_DIN4003";

            // File.Delete does not throw when the file does not exist, so the first run works
            // without an earlier archive.
            System.IO.File.Delete(sOrgAssyName + ".zip");
            ZipFile zip = new ZipFile(sOrgAssyName + ".zip");
            zip.AddFile(sOrgAssyName, "");
            for (int i = 0; i < sListZipNamesParts.Count; i++) zip.AddFile(sListZipNamesParts[i].Replace("_DIN4003", sFind), "");
            zip.Save();
        }

        /// <summary>
        /// Zips every path in sListZipNames under the given name + ".zip", replacing an older
        /// archive; entries are stored without folders.
        /// </summary>
        void createMultiZIP(string sFileName) 
        {
            System.IO.File.Delete(sFileName + ".zip");
            ZipFile zip = new ZipFile(sFileName + ".zip");
            for (int i = 0; i < sListZipNames.Count; i++) zip.AddFile(sListZipNames[i], "");
            zip.Save();
        }

        /// <summary>
        /// Like createMultiZIP, but the source files are deleted once the archive has been saved.
        /// </summary>
        void createMultiZIPOBJ(string sFileName)
        {
            System.IO.File.Delete(sFileName + ".zip");
            ZipFile zip = new ZipFile(sFileName + ".zip");
            for (int i = 0; i < sListZipNamesOBJ.Count; i++) zip.AddFile(sListZipNamesOBJ[i], "");
            zip.Save();
            for (int i = 0; i < sListZipNamesOBJ.Count; i++) System.IO.File.Delete(sListZipNamesOBJ[i]);
        }

        /// <summary>
        /// Opens the assembly STEP visibly in wireframe, switches to the isometric view and zooms
        /// to fit, then tells the user not to save it and closes this form.
        /// </summary>
        void openStep(string sName) 
        {
            AssemblyDocument asmDoc = (AssemblyDocument)_oApp.Documents.Open(sName, true);

            asmDoc.Views[1].DisplayMode = DisplayModeEnum.kWireframeRendering;
            asmDoc.Views[1].Update();

            ControlDefinition oCD;
            // Both names refer to Inventor's built-in view commands and run on the active view.
            oCD = _oApp.CommandManager.ControlDefinitions["AppIsometricViewCmd"];
		    oCD.Execute();

		    oCD = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
		    oCD.Execute();

            MessageBox.Show("STEP Datei zur Kontrolle geöffnet... diese Datei NICHT speichern!", "ShellPart", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        void copyFiles() 
        {

        }

        /// <summary>
        /// Copies every .zip in sPathOut, including archives from earlier runs, into the chosen
        /// folder and overwrites files of the same name; the label text already ends with a
        /// backslash.
        /// </summary>
        void copyFilesFreigabe() 
        {
            DirectoryInfo sDIR = new DirectoryInfo(sPathOut);
            foreach (FileInfo datei in sDIR.GetFiles()) 
            {
                if (datei.Name.EndsWith(".zip")) datei.CopyTo(lblFolder.Text + datei.Name, true);
            }
            sDIR = null;
        }

    }
}
