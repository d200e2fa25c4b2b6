/*
 * Lets the user work through the part files of an assembly folder one at a time, closing planar
 * openings, thickening faces, inserting logo iFeatures and deleting inner shells in Inventor, then
 * renames and recolours every part. Choosing a part in the combo box saves and closes the previous
 * one and opens the next one into _oPt_Temp, which the face, region, thicken, logo and delete
 * handlers all act on. The selection handlers share the doSel flag with the closing handler. Load
 * must run before anything else, because it reads the folder list, fills both combo boxes and
 * hooks the modeling event that colours new iFeatures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Inventor;

namespace ShellPart
{
    public partial class frmAssySimplify : Form
    {
        /// <summary>
        /// Passing this index to SetWindowLong replaces the owner window rather than a style, so
        /// the form stays above the window whose handle is given.
        /// </summary>
        public static readonly int GWL_HWNDPARENT = -8;
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Read again when Weiter is confirmed; setGroundColor takes the sGroundColor entry from
        /// it.
        /// </summary>
        private Properties.Settings mySettings = new Properties.Settings();
        private Inventor.Application _oApp = null;
        /// <summary>
        /// Only the assembly passed in; it is closed and set to null the first time a part is
        /// chosen, and later attempts to close it throw and are swallowed.
        /// </summary>
        private AssemblyDocument _oDoc = null;
        private AssemblyComponentDefinition _oCD = null;
        /// <summary>
        /// The part currently being simplified. It is null until a part is chosen from cmbIPTs, and
        /// every editing handler uses it without a null check.
        /// </summary>
        private PartDocument _oPt_Temp = null;
        private TransientGeometry _oTG = null;
        private string _sAppPath = "";
        /// <summary>
        /// Folder that holds the parts, ending in a backslash so that a file name from cmbIPTs can
        /// be appended directly.
        /// </summary>
        private string sPathOut = "";
        private int iNumIPTs = 0;
        private string sPathCopy = "";
        private string sPathIF = "";
        private string sPathPictures = "";
        private string _sAIMD = "";
        /// <summary>
        /// Controls the pick loops. The closing handler clears it so that a loop waiting for a pick
        /// does not start another one.
        /// </summary>
        private bool doSel = true;
        private FaceCollection oColl = null;
        /// <summary>
        /// Full paths in directory order, independent of the sorted combo box order; Weiter
        /// processes every entry in this list.
        /// </summary>
        private List<string> sListNames = null;
        /// <summary>
        /// Set only after Weiter completes. It decides whether closing this form shows the main
        /// form again or closes it too.
        /// </summary>
        private bool _bShowMainWindow = false;
        private Form _fMain = null;
        private ModelingEvents oModelEvents = null;

        public frmAssySimplify()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main form is hidden for as long as this form is open and is restored or closed in
        /// FormClosing. oDoc must not be null, because its ComponentDefinition is read immediately.
        /// </summary>
        public frmAssySimplify(Inventor.Application oApp, AssemblyDocument oDoc, Form fMain, string sAIMD)
        {
            InitializeComponent();
            _oApp = oApp;
            _oDoc = oDoc;
            _oCD = _oDoc.ComponentDefinition;
            _sAIMD = sAIMD;
            _oTG = _oApp.TransientGeometry;
            _fMain = fMain;
            _fMain.Visible = false;
        }

        private void frmAssySimplify_Load(object sender, EventArgs e)
        {
            // Pfade.txt is looked up in a subfolder next to the running assembly.
            _sAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            //get all necessary directories
            if (!getDirectories())
            {
                // Closing here also runs FormClosing, and because _bShowMainWindow is still false
                // the main form is closed as well.
                this.Close();
                return;
            }
            getIF();
            getParts();

            // The Inventor main frame owns this form, as in the other steps.
            IntPtr R = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
            // Places the form at the top of the active view and 100 pixels to the left of it.
            this.Top = _oApp.ActiveView.Top;
            this.Left = _oApp.ActiveView.Left - 100;

            // New iFeatures get the logo colour and the part is saved (oModelEvents_OnNewFeature).
            oModelEvents = _oApp.ModelingEvents;
            oModelEvents.OnNewFeature += oModelEvents_OnNewFeature;
        }

        private void showPreview(Image iImg)
        {
            if (iImg != null)
            {
                using (frmPreview fPreview = new frmPreview(iImg)) fPreview.ShowDialog();
                iImg.Dispose();
            }
        }

        /// <summary>
        /// Only iFeatures are handled. BeforeOrAfter is not checked, so the handler acts on each
        /// timing it is called with, and any error is swallowed. Returning kEventNotHandled leaves
        /// Inventor's own processing of the feature unchanged.
        /// </summary>
        private void oModelEvents_OnNewFeature(_Document DocumentObject, PartFeature Feature, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            try
            {
                if (Feature.Type == ObjectTypeEnum.kiFeatureObject)
                {
                    colorIF();
                    // Saves the document the feature was added to, not the counterpart that
                    // colorIF changes.
                    DocumentObject.Save();
                }
            }
            catch { }
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        private void frmAssySimplify_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Dropping the reference does not remove the OnNewFeature subscription made in Load.
            oModelEvents = null;
            doSel = false;
            if (_bShowMainWindow)
                _fMain.Visible = true;
            else
                _fMain.Close();
        }

        private void getIF()
        {
            // If the folder is missing or contains no .ide files, GetFiles or SelectedIndex = 0
            // throws and the catch leaves the logo list empty.
            DirectoryInfo dInfo = new DirectoryInfo(sPathIF);
            try
            {
                foreach (FileInfo fInfo in dInfo.GetFiles("*.ide", SearchOption.TopDirectoryOnly))
                {
                    cmbLogos.Items.Add(fInfo.Name);
                }
                dInfo = null;
                cmbLogos.SelectedIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Pfade.txt must hold the copy folder, the iFeature folder and the picture folder on its
        /// first three lines, in that order. A shorter file leaves the remaining paths null.
        /// </summary>
        private bool getDirectories()
        {
            if (File.Exists(_sAppPath + @"\OBREREN_Shell\Pfade.txt"))
            {
                StreamReader reader_Pfade = File.OpenText(_sAppPath + @"\OBREREN_Shell\Pfade.txt");
                sPathCopy = reader_Pfade.ReadLine();
                sPathIF = reader_Pfade.ReadLine();
                sPathPictures = reader_Pfade.ReadLine();
                reader_Pfade.Close();
                reader_Pfade = null;
            }
            else
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + @"\OBREREN_Shell\Pfade.txt" + "\n\n konnte nicht gefunden werden", "Error: iFeatures", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void getParts()
        {
            sListNames = new List<string>();
            cmbIPTs.Items.Clear();
            clsInventorPath oD = new clsInventorPath();
            // The parts folder is the workspace of the assembly plus the subfolder name passed in
            // as sAIMD.
            sPathOut = oD._getWorkspace((Document)_oDoc) + _sAIMD + @"\";
            DirectoryInfo dInfo = new DirectoryInfo(sPathOut);
            foreach (FileInfo fInfo in dInfo.GetFiles("*.ipt", SearchOption.TopDirectoryOnly))
            {
                cmbIPTs.Items.Add(fInfo.Name);
                // The counter is not reset here, so the total grows if this method runs a second
                // time.
                iNumIPTs++;
                sListNames.Add(fInfo.FullName);
            }
            // Shows "0 / n" until a part is chosen.
            lblFiles.Text = "0 / " + iNumIPTs.ToString();
        }

        private void cmbIPTs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing doSel before the current part is closed keeps a running pick loop from
            // restarting on a document that is about to go away.
            doSel = false;
            enableButtons();
            btnNext.Enabled = true;

            if (_oPt_Temp != null)
            {
                // The previous part is saved only if it was changed, and is then closed, so only
                // one part is open at a time.
                if (_oPt_Temp.Dirty) _oPt_Temp.Save();
                _oPt_Temp.Close(true);
                _oPt_Temp = null;
            }
            try
            {
                _oDoc.Close(true);
                _oDoc = null;
            }
            catch { }

            // The part is opened visibly because the pick and command handlers work in its active
            // view.
            _oPt_Temp = (PartDocument)_oApp.Documents.Open(sPathOut + cmbIPTs.Text, true);

            grpIF.Enabled = true;
            grpSimple.Enabled = true;
            lblFaces.Enabled = true;
            btnDeletFaces.Enabled = true;
            // The position is the sorted combo index plus one; for example, the second entry of
            // five shows "2 / 5".
            lblFiles.Text = Convert.ToString(cmbIPTs.SelectedIndex + 1) + " / " + iNumIPTs.ToString();
        }

        private void btnSelectFace_Click(object sender, EventArgs e)
        {
            double dOff = 0;
            try
            {
                dOff = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            disableButtons();
            doSel = true;
            Face oFace = null;
            clsSelect selObj = new clsSelect(_oApp);
            while (doSel)
            {
                selObj.Pick(SelectionFilterEnum.kPartFacePlanarFilter, true, "Planare Fläche zum verschliessen wählen");
                if (selObj.selectedObjects.Count != 0)
                {
                    // Inventor collections are 1-based, so index 1 is the single picked face.
                    oFace = (Face)selObj.selectedObjects[1];
                    doSel = false;
                    selObj.selectedObjects.Clear();
                }
                else
                {
                    // An empty pick, such as a cancel, re-enables the buttons and ends the repeat
                    // cycle described below.
                    enableButtons();
                    doSel = false;
                    return;
                }
            }
            try
            {
                dOff = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Projects the edges of the picked face into a new sketch, so that its inner loops
            // become closed profiles.
            PlanarSketch oSketch = _oPt_Temp.ComponentDefinition.Sketches.Add(oFace, true);
            Profile oProfile = oSketch.Profiles.AddForSolid(true, null, null);
            // Every profile path is forced to add material so that all openings inside the face
            // are filled, not just the outer region.
            for (int i = 1; i <= oProfile.Count; i++)
            {
                if (!oProfile[i].AddsMaterial)
                    oProfile[i].AddsMaterial = true;
            }
            try
            {
                // The typed value is divided by 10 because Inventor's API works in centimetres; an
                // entry of 1 becomes 0.1 cm, which is 1 mm. The negative direction extrudes the
                // closure into the body and joins it.
                _oPt_Temp.ComponentDefinition.Features.ExtrudeFeatures.AddByDistanceExtent(oProfile, dOff / 10, PartFeatureExtentDirectionEnum.kNegativeExtentDirection, PartFeatureOperationEnum.kJoinOperation, 0.0);
            }
            catch
            {
                // Removes the sketch again so that a failed closure leaves no orphan sketch in the
                // part.
                oSketch.Delete();
                MessageBox.Show("Die Operation konnte nicht durchgeführt werden", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Calling itself again starts the next pick, so faces can be closed one after another
            // until an empty pick re-enables the buttons.
            btnSelectFace_Click(null, null);
        }

        private void btnSelectRegion_Click(object sender, EventArgs e)
        {
            disableButtons();

            doSel = true;
            Face oFace = null;
            clsSelect selObj = new clsSelect(_oApp);
            while (doSel)
            {
                selObj.Pick(SelectionFilterEnum.kPartFacePlanarFilter, true, "Planare Fläche für Extrusionsdialog wählen");
                if (selObj.selectedObjects.Count != 0)
                {
                    oFace = (Face)selObj.selectedObjects[1];
                    doSel = false;
                    selObj.selectedObjects.Clear();
                }
                else
                {
                    enableButtons();
                    doSel = false;
                    return;
                }
            }

            // The sketch is left for the user: the interactive extrude command started next takes
            // its profiles, and the rest happens in Inventor's own dialog.
            PlanarSketch oSketch = _oPt_Temp.ComponentDefinition.Sketches.Add(oFace, true);
            _oApp.CommandManager.StartCommand(CommandIDEnum.kCreateExtrudeCommand);
            enableButtons();
        }

        private void btnSelectThick_Click(object sender, EventArgs e)
        {
            double dOff = 0;
            try
            {
                dOff = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            disableButtons();
            doSel = true;
            clsSelect selObj = new clsSelect(_oApp);
            while (doSel)
            {
                // Unlike the closing handler, any face type is accepted and the whole selection
                // collection is passed on.
                selObj.Pick(SelectionFilterEnum.kPartFaceFilter, true, "Fläche zum aufdicken wählen");
                if (selObj.selectedObjects.Count != 0)
                {
                    doSel = false;
                }
                else
                {
                    enableButtons();
                    selObj.selectedObjects.Clear();
                    doSel = false;
                    return;
                }
            }

            try
            {
                dOff = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Thickens the picked faces by the typed value in millimetres, converted to
                // centimetres, outward in the positive direction, and joins the result to the
                // body.
                _oPt_Temp.ComponentDefinition.Features.ThickenFeatures.Add(selObj.selectedObjects, dOff / 10, PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kJoinOperation, false, false, false);
            }
            catch
            {
                MessageBox.Show("Die Operation konnte nicht durchgeführt werden", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Repeats in the same way as btnSelectFace_Click until a pick comes back empty.
            btnSelectThick_Click(null, null);
        }

        /// <summary>
        /// Runs while a pick is pending, so that no other command can start on the same part.
        /// grpSimple itself stays enabled.
        /// </summary>
        private void disableButtons()
        {
            btnDeletFaces.Visible = false;
            btnSelectFace.Enabled = false;
            btnSelectRegion.Enabled = false;
            btnSelectThick.Enabled = false;
            btnNext.Enabled = false;
            grpIF.Enabled = false;
        }

        private void enableButtons()
        {
            btnDeletFaces.Visible = true;
            btnSelectFace.Enabled = true;
            btnSelectRegion.Enabled = true;
            btnSelectThick.Enabled = true;
            btnNext.Enabled = true;
            grpIF.Enabled = true;
        }

        private void btnLogo_New_Click(object sender, EventArgs e)
        {
            // The .ide path is posted as a private file-name event before the insert command is
            // executed, so the command opens with that file already chosen.
            _oApp.CommandManager.PostPrivateEvent(PrivateEventTypeEnum.kFileNameEvent, sPathIF + @"\" + cmbLogos.Text);
            ControlDefinition oCom = _oApp.CommandManager.ControlDefinitions["PartiFeatureInsertCmd"];
            oCom.Execute();
        }

        /// <summary>
        /// The counterpart is opened invisibly and is not saved here; its iFeatures all get the
        /// same appearance.
        /// </summary>
        private void colorIF()
        {
            // The logo colour is applied to the _OBREREN counterpart of the current part, which
            // is opened invisibly by swapping the file suffix.
            PartDocument oPt = (PartDocument)_oApp.Documents.Open(_oPt_Temp.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt"), false);
            PartComponentDefinition oPCD = oPt.ComponentDefinition;
            Asset oAp = createColor(oPt, "OBREREN_Blue");
            for (int i = 1; i <= oPCD.Features.iFeatures.Count; i++)
                oPCD.Features.iFeatures[i].Appearance = oAp;
        }

        /// <summary>
        /// Reuses an asset whose display name is the active appearance name followed by sName.
        /// Otherwise it duplicates the active appearance under that name with newlines removed and
        /// sets its diffuse colour to pure blue (0, 0, 255).
        /// </summary>
        private Asset createColor(PartDocument oD, string sName)
        {
            Asset oAn = null;
            for (int i = 1; i <= oD.Assets.Count; i++)
            {
                if (oD.Assets[i].DisplayName == oD.ActiveAppearance.Name + sName)
                {
                    oAn = oD.Assets[i];
                    break;
                }
            }
            if (oAn == null)
            {
                oAn = oD.ActiveAppearance.Duplicate(oD.ActiveAppearance.Name.Replace("\n", "") + sName);
                ((ColorAssetValue)oAn["generic_diffuse"]).Value = _oApp.TransientObjects.CreateColor(Convert.ToByte(0), Convert.ToByte(0), Convert.ToByte(255), 1.0);
            }
            return oAn;
        }

        /// <summary>
        /// Treats the shell with the widest X extent as the outer skin and collects every face of
        /// all other shells. For example, with shells 50.0 and 30.0 wide, the faces of the 30.0
        /// shell are collected. Widths are compared after rounding to 4 decimals, so a shell that
        /// ties with the widest is kept as well.
        /// </summary>
        private void HighlightFaces(SurfaceBody oBody)
        {
            _oPt_Temp.SelectSet.Clear();
            oColl.Clear();
            double dMax = 0;
            foreach (FaceShell oShell in oBody.FaceShells)
            {
                if (dMax < (oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X))
                    dMax = oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X;
                Debug.Print(Convert.ToString(oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X));
            }
            foreach (FaceShell oShellD in oBody.FaceShells)
            {
                if (Math.Round(dMax, 4) != Math.Round((oShellD.RangeBox.MaxPoint.X - oShellD.RangeBox.MinPoint.X), 4))
                {
                    foreach (Face oFace in oShellD.Faces)
                    {
                        oColl.Add(oFace);
                        lblFaces.Text = "Anzahl Flächen zum löschen: " + oColl.Count.ToString();
                        _oPt_Temp.SelectSet.Select(oFace);
                        // Repaints the form after each face so that the counter label updates
                        // while the collection grows.
                        this.Refresh();
                    }
                }
            }
        }

        private void btnDeletFaces_Click(object sender, EventArgs e)
        {
            enableButtons();
            // A fresh collection on every click, so that faces from an earlier run are not counted
            // again.
            oColl = _oApp.TransientObjects.CreateFaceCollection(null);
            lblFaces.Text = "Anzahl Flächen zum löschen: ";
            Cursor.Current = Cursors.WaitCursor;
            HighlightFaces(_oPt_Temp.ComponentDefinition.SurfaceBodies[1]);
            // Wireframe lets the selected inner faces be seen through the outer skin while the
            // user decides.
            _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kWireframeRendering;
            _oPt_Temp.Views[1].Update();
            if (_oPt_Temp.SelectSet.Count == 0)
            {
                DialogResult bResult = MessageBox.Show("Es sind keine Flächen zum Löschen gefunden worden - ist das korrekt und wollen Sie zum nächsten Schritt wechseln ?", "Keine Flächen zum Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (bResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // Yes confirms that the part needs no deletion; it falls through to the save
                    // below without adding a feature.
                    _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_Temp.Views[1].Update();
                }
                else
                {
                    _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_Temp.Views[1].Update();
                    return;
                }
            }
            else
            {
                DialogResult bResult = MessageBox.Show("Sollen die vorselektierten Flächen gelöscht werden ?", "Flächen löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (bResult == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // Deletes all collected faces in one feature. Inventor rejects this when
                        // an opening remains, and the catch reports that case.
                        _oPt_Temp.ComponentDefinition.Features.DeleteFaceFeatures.Add(oColl, false);
                    }
                    catch
                    {
                        MessageBox.Show("Flächen konnten nicht gelöscht werden - noch Öffnungen vorhanden ?\n\nErzeugen sie manuell ein 'Fläche löschen' Feature und die Problembereiche werden Ihnen angezeigt");
                        _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                        _oPt_Temp.Views[1].Update();
                        return;
                    }
                }
                else
                {
                    _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_Temp.Views[1].Update();
                    return;
                }
                _oPt_Temp.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                _oPt_Temp.Views[1].Update();
            }
            // Reached only when no faces were found and the user accepted that, or after a
            // successful deletion.
            _oPt_Temp.Save();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            DialogResult bResult = MessageBox.Show("Sind Sie sicher, dass für alle " + iNumIPTs.ToString() + " Elemente die Vereinfachung abgeschlossen ist?", "OBREREN Shell Assy", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (bResult == System.Windows.Forms.DialogResult.No)
                return;

            // The current part is saved if it was changed, as when another part is chosen, and
            // then all open documents are closed before the renaming.
            if (_oPt_Temp != null && _oPt_Temp.Dirty) _oPt_Temp.Save();
            // Closes every open document without saving; the current part was already saved above
            // if it had changes.
            _oApp.Documents.CloseAll(false);

            mySettings = new Properties.Settings();

            // Each part is opened, saved under the name with the suffix swapped, recoloured and
            // saved again under that new name. A path without the suffix is left unchanged by
            // Replace.
            for (int iCnt = 0; iCnt < sListNames.Count; iCnt++)
            {
                PartDocument oPart = (PartDocument)_oApp.Documents.Open(sListNames[iCnt], true);
                oPart.DisplayName = oPart.DisplayName.Replace("_OBREREN", "_DIN4003");
                oPart.SaveAs(sListNames[iCnt].Replace("_OBREREN.ipt", "_DIN4003.ipt"), false);
                setGroundColor(oPart);
                oPart.Save();
                oPart.Close(true);
            }
            // Set before Close so that FormClosing shows the main form again instead of closing
            // it.
            _bShowMainWindow = true;
            this.Close();
        }

        /// <summary>
        /// sGroundColor is read as fields separated by ';', and fields 1 to 3 are red, green and
        /// blue. For example, "X;128;64;0" gives the colour (128, 64, 0). The whole string is the
        /// appearance's display name. Fewer than four fields, or a value above 255, makes this
        /// throw.
        /// </summary>
        private void setGroundColor(PartDocument oD)
        {
            // Removes per-feature overrides, such as the blue applied to logo iFeatures, so that
            // the ground colour set below shows on the whole part.
            oD.ComponentDefinition.ClearAppearanceOverrides();
            string sColorNameInLibrary = mySettings.sGroundColor;
            string[] sColorParts = sColorNameInLibrary.Split(Convert.ToChar(";"));
            Byte br = Convert.ToByte(sColorParts[1]);
            Byte bg = Convert.ToByte(sColorParts[2]);
            Byte bb = Convert.ToByte(sColorParts[3]);

            Assets oAs = oD.Assets;
            Asset oAsset = null;
            for (int i = 1; i <= oAs.Count; i++)
            {
                if (oAs[i].DisplayName == sColorNameInLibrary)
                {
                    oAsset = oAs[i];
                    break;
                }
            }

            if (oAsset == null)
            {
                // Creates a generic appearance named after the whole setting string, with "_" in
                // front of the internal name, and colours it the first time it is needed in a
                // part.
                oAsset = oAs.Add(AssetTypeEnum.kAssetTypeAppearance, "Generic", "_" + sColorNameInLibrary, sColorNameInLibrary);
                ((ColorAssetValue)oAsset["generic_diffuse"]).Value = _oApp.TransientObjects.CreateColor(br, bg, bb, 1.0);
            }
            oD.ActiveAppearance = oAsset;
        }
    }
}
