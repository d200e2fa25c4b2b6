/*
 * Hosts the dialog an Inventor add-in uses to set coordinate systems, colour faces of the active
 * part and export it to neutral formats. The constructor takes the Inventor session and hides the
 * calling form, which FormClosing shows again. Load reads the helper text files from the
 * OBREREN_Shell folder beside the assembly and fills both colour lists. A base colour has to be
 * chosen before a face colour, and a face colour before faces can be picked. Export runs
 * btnSaveAs_Click, then writeCatalog, moveFiles and openStep, which closes the form. The fields
 * bR, bG and bB pass the colour parsed last from the pickers to the attribute writer.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Inventor;
using Ionic.Zip;
using System.Diagnostics;
using OBREREN.MediaManagement.MMShared.tool.solid;
using File = System.IO.File;
using Path = System.IO.Path;
using Point = Inventor.Point;

namespace ShellPart
{
    public partial class frmCSW : Form
    {
        /// <summary>
        /// Index that SetWindowLong uses to set a window's owner; Load uses it to make Inventor's
        /// main frame own this form.
        /// </summary>
        public static readonly int GWL_HWNDPARENT = -8;
        /// <summary>
        /// Win32 SetWindowLong from user32.dll; it returns the previous value stored at the given
        /// index.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]

        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Keeps lblFolder between sessions: LoadUserSettings reads it and SaveUserSettings writes
        /// it on close.
        /// </summary>
        ShellPart.Properties.Settings mySettings = new ShellPart.Properties.Settings();

        Inventor.Application _oApp;
        Inventor.AssemblyDocument _oDoc = null;
        Inventor.AssemblyComponentDefinition _oCD = null;
        /// <summary>
        /// The part that was active when the form loaded; colouring, coordinate systems and every
        /// export read from it.
        /// </summary>
        Inventor.PartDocument _oPt_DIN4003 = null;
        Inventor.PartComponentDefinition _oCD_DIN4003 = null;
        /// <summary>
        /// Part created from the Norm.ipt template in btnSaveAs_Click; writeCatalog exports it as
        /// STEP, SAT, STL and OBJ.
        /// </summary>
        Inventor.PartDocument oD_EWS = null;
        /// <summary>
        /// The first three lines of Pfade.txt, in this order, are read by getDirectories.
        /// </summary>
        string sPathCopy = "";
        string sPathIF = "";
        string sPathPictures = "";
        /// <summary>
        /// Whole lines of Colors.txt, kept at the same index as the names in cmbColors, so
        /// SelectedIndex picks the matching line.
        /// </summary>
        List<string> sListColors = null;
        List<string> sListBaseColors = null;
        /// <summary>
        /// RGB of the colour parsed last; it is written by the base colour handler, createColor and
        /// createAsset, and read by craetColorAttribute and createAssetIF.
        /// </summary>
        private byte bR;
        private byte bG;
        private byte bB;
        private Asset oApperance = null;
        private List<Asset> oListAssets = null;
        private string _sAppPath = "";
        private string _sAIMD = "";
        private TransientGeometry _oTG;
        private Form _fMain = null;
        /// <summary>
        /// Keeps the pick loops going; FormClosing clears it so a running loop stops.
        /// </summary>
        private bool doSel = false;
        private double dLoop = 0.0;
        /// <summary>
        /// 1 stores the exports through clsOBREREN.cEWSsolid, 3 copies the zips to the folder in
        /// lblFolder; with any other value the export button does nothing.
        /// </summary>
        private int _iOutputType = 0;
        /// <summary>
        /// STEP path set by writeCatalog and opened for a visual check once the export is done.
        /// </summary>
        private string sStepToOpen = "";
        private List<string> sListPartners = null;
        private string sEWSorg = "";
        private string sDINorg = "";
        /// <summary>
        /// Files gathered for the OBJ archive; writeCatalog deletes them after zipping.
        /// </summary>
        private List<string> sListZipNames = null;
        /// <summary>
        /// Passed to every database call; it becomes "EWS" once an export finds iFeatures and stays
        /// so for later exports from this form.
        /// </summary>
        private string sTheme = "NEUTRAL";

        /// <summary>
        /// Sets up the controls only; every Inventor reference stays unset.
        /// </summary>
        public frmCSW()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the Inventor session and the calling form, which is hidden here and shown again in
        /// FormClosing.
        /// </summary>
        public frmCSW(Inventor.Application oApp, Inventor.AssemblyDocument oDoc, Form fMain, string sAIMD, int iOutputType)
        {
            this.InitializeComponent();
            _oApp = oApp;
            _oDoc = oDoc;
            _oCD = _oDoc.ComponentDefinition;
            _sAIMD = sAIMD;
            _iOutputType = iOutputType;
            _oTG = _oApp.TransientGeometry;
            _fMain = fMain;
            _fMain.Visible = false;
        }

        /// <summary>
        /// Runs in a fixed order: help pictures, owner window, active part, position, settings,
        /// helper files, then which groups are enabled.
        /// </summary>
        private void frmCSW_Load(object sender, EventArgs e)
        {
            // Up to three help pictures; any one that fails to load ends the whole preview step
            // silently through the empty catch.
            Image[] _oImg = new Image[3];

            try
            {
                _oImg[0] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.Norm);
                _oImg[1] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.STEP);
                _oImg[2] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.NormSTEP);
                // Each picture opens its own modal preview, one after another; showPreview skips
                // nulls.
                for (int q = 0; q < 3; q++) showPreview(_oImg[q]);
            }
            catch
            {

            }
            //Öffnen von Hilfsdateien mit Pfaden der Unteranwendungen
            _sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Makes Inventor's main frame own this form, so it stays above Inventor and is
            // minimised with it.
            IntPtr x = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
            // The cast throws if the active document is not a part.
            _oPt_DIN4003 = (PartDocument) _oApp.ActiveDocument;
            _oCD_DIN4003 = _oPt_DIN4003.ComponentDefinition;

            // Places the form at the top of the active view and 100 pixels left of it.
            this.Top = _oApp.ActiveView.Top;
            this.Left = _oApp.ActiveView.Left - 100;

            // The settings are loaded first, so a close because a helper text file is missing saves
            // them back unchanged.
            LoadUserSettings();
            // If any helper file is missing, the form closes at once and neither partners nor
            // group states are set.
            if (!getDirectories())
            {
                this.Close();
            }
            else
            {
                getPartners();
                // Type 1 keeps the release folder group disabled, so the export needs no folder.
                if (_iOutputType == 1)
                {
                    this.grpFreigabe.Enabled = false;
                    this.grpUCS.Enabled = true;
                    this.grpColors.Enabled = true;
                }
                // Type 3 also enables the folder group; choosing a folder enables the export
                // button again after an export has disabled it.
                if (_iOutputType == 3)
                {
                    this.grpFreigabe.Enabled = true;
                    this.grpUCS.Enabled = true;
                    this.grpColors.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stops any pick loop, stores the chosen folder and shows the calling form again.
        /// </summary>
        private void frmCSW_FormClosing(object sender, FormClosingEventArgs e)
        {
            doSel = false;
            SaveUserSettings();
            _fMain.Visible = true;
        }

        /// <summary>
        /// The preview is modal, so Load waits until the user closes each picture.
        /// </summary>
        private void showPreview(Image iImg)
        {
            if (iImg != null)
            {
                frmPreview f = new frmPreview(iImg);
                f.ShowDialog();
            }

        }

        /// <summary>
        /// Reads Pfade.txt, Colors.txt and BaseColors.txt in order and returns false at the first
        /// missing one, with a message naming it; lists and combo items filled before that stay as
        /// they are.
        /// </summary>
        private bool getDirectories()
        {
            //Öffnen der Hilfsdatei mit Pfadeinagben für die Unteranwendungen
            StreamReader SR;
            // ReadLine returns null past the end, so a file with fewer than three lines leaves the
            // later paths null.
            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\Pfade.txt"))
            {
                SR = File.OpenText(_sAppPath + "\\OBREREN_Shell\\Pfade.txt");
                sPathCopy = SR.ReadLine();
                sPathIF = SR.ReadLine();
                sPathPictures = SR.ReadLine();
                SR.Close();
                SR = null;
            }
            else
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Pfade.txt\n\n konnte nicht gefunden werden", "Error: iFeatures", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Read Colors
            sListColors = new List<string>();
            oListAssets = new List<Asset>();
            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\Colors.txt"))
            {
                SR = File.OpenText(_sAppPath + "\\OBREREN_Shell\\Colors.txt");
                // Each line looks like "Red;255;0;0": field 0 is shown in the combo box, fields 1
                // to 3 are parsed as RGB later.
                while(!SR.EndOfStream)
                {
                    string sLine = SR.ReadLine();
                    // The first blank line ends the list; lines after it are ignored.
                    if (sLine.Trim() == "")
                    {
                        break;
                    }
                    sListColors.Add(sLine);
                    string[] sFields = sLine.Split(Convert.ToChar(";"));
                    // A line with no ";" still adds its text as a name, but parsing its RGB later
                    // fails on the missing fields.
                    cmbColors.Items.Add(sFields[0]);
                }
                SR.Close();
                SR = null;
            }
            else
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Colors.txt\n\n konnte nicht gefunden werden", "Error: Colors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // No face colour is selected at start; cmbColors stays disabled until a base colour is
            // chosen.
            cmbColors.SelectedIndex = -1;
            //Basisfarben setzen
            sListBaseColors = new List<string>();
            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\BaseColors.txt"))
            {
                SR = File.OpenText(_sAppPath + "\\OBREREN_Shell\\BaseColors.txt");
                // Same format and blank-line rule as Colors.txt; the base colour handler parses
                // fields 1 to 3.
                while (!SR.EndOfStream)
                {
                    string sLine = SR.ReadLine();
                    if (sLine.Trim() == "")
                    {
                        break;
                    }
                    sListBaseColors.Add(sLine);
                    string[] sFields = sLine.Split(Convert.ToChar(";"));
                    cmbBaseColors.Items.Add(sFields[0]);
                }
                SR.Close();
                SR = null;
            }
            else
            {
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\BaseColors.txt\n\n konnte nicht gefunden werden", "Error: Colors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        //Pfade für alle Partner lesen, müssen in firmeninterner Hilfsdatei stehen
        private void getPartners()
        {
            // A missing PfadePartner.txt leaves the list empty and shows no message.
            sListPartners = new List<string>();

            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\PfadePartner.txt"))
            {
                StreamReader SR = File.OpenText(_sAppPath + "\\OBREREN_Shell\\PfadePartner.txt");
                while (!SR.EndOfStream)
                {
                    string sLine = SR.ReadLine();
                    if (sLine.Trim() == "")
                    {
                        break;
                    }
                    // Lines starting with "#" are skipped, and the first blank line ends reading.
                    if (!sLine.StartsWith("#")) sListPartners.Add(sLine);
                }
                SR.Close();
            }
        }

        //Ebene im aktuellen UCS verschieben
        private void btnPlane_1_Click(object sender, EventArgs e)
        {
            // Opened modeless with this form passed in, so both stay usable at once.
            frmPlane frmS_Plane = new frmPlane(_oApp, this);
            frmS_Plane.Show();
        }

        //Neues UCS im ausgewählten Bezugssystem erstellen
        private void btnCSW_Click(object sender, EventArgs e)
        {
            // Modeless like the plane dialog; it receives the session and this form.
            frmiUCS frmS_CSW = new frmiUCS(_oApp, this);
            frmS_CSW.Show();
        }

        //Einzelne Elemente auswählen und aufsummieren
        private void btnLoop_Click(object sender, EventArgs e)
        {
            // Sums edge lengths over repeated picks until a pick returns nothing; dLoop starts
            // again from zero on each click.
            doSel = true;
            dLoop = 0;
            clsSelect oColEG = new clsSelect(_oApp);
            while (doSel)
            {
                // selectedObjects is read from index 1 to Count, so it is used as a 1-based
                // collection.
                oColEG.Pick(SelectionFilterEnum.kPartEdgeFilter, false, "Kanten wählen");
                if (oColEG.selectedObjects.Count == 0)
                {
                    doSel = false;
                    return;
                }
                else
                {
                    for (int i = 1; i <= oColEG.selectedObjects.Count; i++)
                    {
                        try
                        {
                            // Picks that are not edges fail the cast and are skipped by the empty
                            // catch.
                            Edge oE = (Edge)oColEG.selectedObjects[i];
                            dLoop = dLoop + getLoopLenght(oE);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        //Länge ermitteln (nicht ganz richtig bei einigen Splines)
        private double getLoopLenght(Edge oE)
        {
            // Curve types with no formula below (splines, ellipses, polylines, unknown) give 0.
            double d = 0;

            if (oE.GeometryType == CurveTypeEnum.kBSplineCurve)
            {
            }
            else if (oE.GeometryType == CurveTypeEnum.kCircleCurve)
            {
                Circle oC = (Circle)oE.Geometry;
                // Full circle: 2·π·r, so radius 5 gives 31.4159 after rounding.
                d = oC.Radius * 2 * Math.PI;
            }
            else if (oE.GeometryType == CurveTypeEnum.kCircularArcCurve)
            {
                Arc3d oAr = (Arc3d)oE.Geometry;
                // Arc length is radius times sweep angle in radians: radius 2 and sweep π/2 give
                // 3.1416.
                d = oAr.Radius * oAr.SweepAngle;
            }
            else if (oE.GeometryType == CurveTypeEnum.kEllipseFullCurve)
            {
            }
            else if (oE.GeometryType == CurveTypeEnum.kEllipticalArcCurve)
            {
            }
            else if (oE.GeometryType == CurveTypeEnum.kLineCurve)
            {
                Line oL = (Line)oE.Geometry;
                // Uses the diagonal of the curve's range box, from its minimum to its maximum
                // point.
                d = oL.Evaluator.RangeBox.MinPoint.DistanceTo(oL.Evaluator.RangeBox.MaxPoint);
            }
            else if (oE.GeometryType == CurveTypeEnum.kLineSegmentCurve)
            {
                LineSegment oL = (LineSegment)oE.Geometry;
                d = oL.StartPoint.DistanceTo(oL.EndPoint);
            }
            else if (oE.GeometryType == CurveTypeEnum.kPolylineCurve)
            {
            }
            else if (oE.GeometryType == CurveTypeEnum.kUnknownCurve)
            {

            }
            else
            {
                d = 0;
            }
          
            // Rounded to four decimals, so each edge adds at most four decimal places to dLoop.
            return Math.Round(d,4);
        }

        //Flächen wählen, die mit spez. Farbe eingefärbt werden sollen (in AttributeSets schreiben)
        private void btnNoCut_Click(object sender, EventArgs e)
        {
            // One click takes one pick: after a non-empty pick doSel is set false, so the loop
            // ends.
            Face _oFace = null;
            clsSelect oColEG = new clsSelect(_oApp);
            doSel = true;
            while (doSel)
            {
                oColEG.Pick(SelectionFilterEnum.kPartFaceFilter, false, "Flächen wählen");
                if (oColEG.selectedObjects.Count == 0)
                {
                    doSel = false;
                    return;
                }
                else
                {
                    for (int i = 1; i <= oColEG.selectedObjects.Count; i++)
                    {
                        _oFace = (Face)oColEG.selectedObjects[i];
                        // The suffix is the index of the chosen colour, so with index 2 a face
                        // showing "Blue" gets an asset named "Blue__2".
                        oApperance = createAsset(_oFace, cmbColors.SelectedIndex.ToString());
                        _oFace.Appearance = oApperance;
                        // Runs after the appearance is set, so the stored name is the new asset's
                        // display name and the RGB is the one createAsset just parsed.
                        craetColorAttribute(_oFace, oApperance.DisplayName);
                    }
                    doSel = false;
                    oColEG.selectedObjects.Clear();
                }
            }
        }

        //Attribute für Farben auf Fläche schreiben
        private void craetColorAttribute(Face oF, string sColName)
        {
            // Deletes every attribute set on the face, counting down so the 1-based indices still
            // in use do not shift.
            for (int i = oF.AttributeSets.Count; i > 0; i--) oF.AttributeSets[i].Delete();
            // adjustColor later finds coloured faces by this set name and reads ColorName to look
            // up the asset.
            AttributeSet oAS = oF.AttributeSets.Add("EWS_ColorOverride",false);
            oAS.Add("ColorName",ValueTypeEnum.kStringType,sColName);
            // bR, bG and bB hold the colour parsed last, by createAsset for the face's colour.
            oAS.Add("ColorR", ValueTypeEnum.kStringType, bR.ToString());
            oAS.Add("ColorB", ValueTypeEnum.kStringType, bB.ToString());
            oAS.Add("ColorG", ValueTypeEnum.kStringType, bG.ToString());
        }

        //Grundfarbe setzen
        private void cmbBaseColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Removes all appearance overrides of the part, so faces coloured before lose their
            // colour when the base colour changes.
            _oPt_DIN4003.ComponentDefinition.ClearAppearanceOverrides(Type.Missing);
            //Color setzen und auf die Teile-Ebene kopieren
            string sColor = cmbBaseColors.Text;
            // Convert.ToByte throws for fields outside 0 to 255 or not numeric.
            string[] sFields = sListBaseColors[cmbBaseColors.SelectedIndex].Split(Convert.ToChar(";"));
            bR = Convert.ToByte(sFields[1]);
            bG = Convert.ToByte(sFields[2]);
            bB = Convert.ToByte(sFields[3]);

            Inventor.Assets oA = _oPt_DIN4003.Assets;
            Inventor.Asset oAsset = null;
            // An asset whose display name equals the colour name is reused rather than created
            // again.
            for (int i = 1; i <= oA.Count; i++)
            {
                if (oA[i].DisplayName == sColor)
                {
                    oAsset = oA[i];
                    break;
                }
            }

            if (oAsset == null)
            {
                // New generic appearance named "_" plus the colour, shown under the colour name
                // itself, so the lookup above finds it next time.
                oAsset = oA.Add(Inventor.AssetTypeEnum.kAssetTypeAppearance, "Generic", "_" + sColor, sColor);
                Inventor.ColorAssetValue oColorAsset = (Inventor.ColorAssetValue)oAsset["generic_diffuse"];
                // Sets the diffuse colour with opacity 1.0.
                oColorAsset.Value = _oApp.TransientObjects.CreateColor(bR, bG, bB, 1.0);
            }

            // The chosen colour becomes the part's appearance, which createColor uses as its
            // template.
            _oPt_DIN4003.ActiveAppearance = oAsset;
            // Face colours become available only from here on.
            cmbColors.Enabled = true;
        }

        //Neue Farbe anwenden (erstellen) und auf cmb-Index speichern (sonst neue Farben erstellen undn evtl. überschreiben)
        private void cmbColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no selection, so nothing is created and face picking stays off.
            if (cmbColors.SelectedIndex > -1)
            {
                //Estellung der neuen Farben auf die ACTIVITEN Appearances bezogen
                createColor(cmbColors.SelectedIndex.ToString());
                // Face picking is enabled once a face colour exists.
                btnNoCut.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the part-level asset for the chosen colour from the active appearance: with
        /// active "Blue" and index 3, the name searched for is "Blue3".
        /// </summary>
        private Asset createColor(string sName)
        {
            Asset oAsset = null;
            for (int i = 1; i <= _oPt_DIN4003.Assets.Count; i++)
            {
                // The lookup compares with the name as it stands, while a new asset is named with
                // line feeds removed.
                if (_oPt_DIN4003.Assets[i].DisplayName == _oPt_DIN4003.ActiveAppearance.Name + sName)
                {
                    oAsset = _oPt_DIN4003.Assets[i];
                    break;
                }
            }
            if (oAsset == null)
            {
                // Only a new asset reads the RGB from Colors.txt; when the asset already exists,
                // bR, bG and bB keep their earlier values.
                oAsset = _oPt_DIN4003.ActiveAppearance.Duplicate(_oPt_DIN4003.ActiveAppearance.Name.Replace("\n","") + sName);
                TransientObjects oTO = _oApp.TransientObjects;
                ColorAssetValue oColorAsset = (ColorAssetValue)oAsset["generic_diffuse"];
                string[] sFields = sListColors[cmbColors.SelectedIndex].Split(Convert.ToChar(";"));
                bR = Convert.ToByte(sFields[1]);
                bG = Convert.ToByte(sFields[2]);
                bB = Convert.ToByte(sFields[3]);
                oColorAsset.Value = oTO.CreateColor(bR, bG, bB, 1.0);
            }
            return oAsset;
        }

        /// <summary>
        /// Returns the asset for one face: the face's current appearance name, "__" and the colour
        /// index, e.g. "Blue__3"; it is created only if missing.
        /// </summary>
        private Asset createAsset(Inventor.Face oF, string sName)
        {
            Asset oAsset = null;
            // The colour's RGB is read for every face, so the attribute gets this colour's values
            // even when its asset already exists.
            string[] sFields = sListColors[cmbColors.SelectedIndex].Split(Convert.ToChar(";"));
            bR = Convert.ToByte(sFields[1]);
            bG = Convert.ToByte(sFields[2]);
            bB = Convert.ToByte(sFields[3]);
            // Debug.Print writes every asset name to the debug output on each face.
            for (int i = 1; i <= _oPt_DIN4003.Assets.Count; i++)
            {
                Debug.Print(_oPt_DIN4003.Assets[i].Name);
                if (_oPt_DIN4003.Assets[i].DisplayName == oF.Appearance.Name + "__" + sName)
                {
                    oAsset = _oPt_DIN4003.Assets[i];
                    break;
                }
            }
            if (oAsset == null)
            {
                // Duplicates the face's current appearance, so a face's other appearance settings
                // carry over and only the diffuse colour changes.
                oAsset = oF.Appearance.Duplicate(oF.Appearance.Name.Replace("\n", "") + "__" + sName);
                TransientObjects oTO = _oApp.TransientObjects;
                ColorAssetValue oColorAsset = (ColorAssetValue)oAsset["generic_diffuse"];
                oColorAsset.Value = oTO.CreateColor(bR, bG, bB, 1.0);
            }
            return oAsset;
        }

        //Neutralformate erstellen
        private void btnSaveAs_Click(object sender, EventArgs e)
        {

            // Starts a fresh list for this export; writeCatalog fills it with the OBJ files.
            sListZipNames = new List<string>();
            if (_iOutputType == 1 || _iOutputType == 3)
            {
                // Stays disabled after the export; btnFolder_Click turns it on again.
                this.btnSaveAs.Enabled = false;
                // Any iFeature in the part switches the database theme from "NEUTRAL" to "EWS".
                if (_oPt_DIN4003.ComponentDefinition.Features.iFeatures.Count > 0) sTheme = "EWS";
                Cursor.Current = Cursors.WaitCursor;
                this.lblProgress.Text = "Neutralformate werden vorbereitet";
                this.Refresh();
                // Suppresses Inventor dialogs during the export; it is turned off again after the
                // if block.
                _oApp.SilentOperation = true;
                // The template must exist in the OBREREN_Shell folder beside the assembly.
                oD_EWS = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject,  _sAppPath + "\\OBREREN_Shell\\Norm.ipt", true);
                
                Matrix oMatrix = _oTG.CreateMatrix();
                // Rotates the derived body by pi about the negative Y axis through work point 1 of
                // the Norm.ipt template, so the exported geometry is turned 180 degrees relative
                // to the _OBREREN source part.
                oMatrix.SetToRotation(Math.PI, _oTG.CreateVector(0, -1, 0), oD_EWS.ComponentDefinition.WorkPoints[1].Point);

                // The derived source is the sibling _OBREREN.ipt, found by replacing the _DIN4003.ipt
                // suffix; if the active file does not end in _DIN4003.ipt the path is unchanged
                // and the part derives from itself.
                DerivedPartTransformDef oDef = oD_EWS.ComponentDefinition.ReferenceComponents.DerivedPartComponents.CreateTransformDef(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt"));
                oDef.SetTransformation(oMatrix, false);
                // The derived body comes in as one solid with seams between faces from different
                // solids.
                oDef.DeriveStyle = DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
                oDef.ReducedMemoryMode = true;
                // Colour overrides of the source are taken over, so face colours set on _OBREREN
                // reach the exports.
                oDef.UseColorOverridesFromSource = true;

                // Clears every selection, then includes all solids, so only solid bodies are
                // derived.
                oDef.ExcludeAll();
                oDef.IncludeAllSolids = DerivedComponentOptionEnum.kDerivedIncludeAll;
                DerivedPartComponent oDerPrt = oD_EWS.ComponentDefinition.ReferenceComponents.DerivedPartComponents.Add((DerivedPartDefinition)oDef);
                // Breaking the link keeps the new document from updating from or locking the _OBREREN
                // file once it is closed.
                oDerPrt.SuppressLinkToFile = true;

                // Both documents get the same display name built from _sAIMD, e.g. "EWS_" followed
                // by that value.
                oD_EWS.DisplayName = "EWS_" + _sAIMD;
                _oPt_DIN4003.DisplayName = "EWS_" + _sAIMD;
                // The path is kept before CloseAll, because the document object cannot be used
                // after all documents are closed.
                string sPathFull = _oPt_DIN4003.FullFileName;
                // Writes the STEP, SAT, STL, OBJ and zip files and, for type 1, stores them in the
                // database.
                writeCatalog();
                _oApp.Documents.CloseAll(false);
                // Half-second pause after closing all documents, before the files are copied.
                System.Threading.Thread.Sleep(500);
                // Only release mode copies the zips into the chosen folder (moveFiles).
                moveFiles(sPathFull);
                this.lblProgress.Text = "Daten-Erzeugung abgeschlossen";
                this.Refresh();
                Cursor.Current = Cursors.Default;
                // Opens the STEP for checking; openStep then closes this form.
                openStep(sStepToOpen);
            }
            _oApp.SilentOperation = false;
        }

        /// <summary>
        /// Copies every .zip in the part's folder, not only this part's, to the folder in
        /// lblFolder, overwriting files of the same name.
        /// </summary>
        private void moveFiles(string sPath)
        {
            FileInfo oF = new FileInfo(sPath);
            DirectoryInfo oD = new DirectoryInfo(oF.DirectoryName);
            if (_iOutputType == 3)
            {
                foreach (FileInfo oFile in oD.GetFiles())
                {
                    // lblFolder.Text ends in a backslash (set by btnFolder_Click), so the file
                    // name is appended directly.
                    if (oFile.Name.EndsWith(".zip")) oFile.CopyTo(this.lblFolder.Text + oFile.Name, true);
                }
            }
            this.lblProgress.Text = "Daten-Erzeugung abgeschlossen";
            this.Refresh();
            oD = null;
        }

        /// <summary>
        /// Saves the part, writes the temporary STEP and its coordinate systems, exports the
        /// derived part to STEP, SAT, STL and OBJ, zips everything and, for type 1, hands the zips
        /// and pictures to the database.
        /// </summary>
        private void writeCatalog()
        {
            Cursor.Current = Cursors.WaitCursor;
            _oPt_DIN4003.DisplayName = "EWS_" + _sAIMD;
            // Saves the part under its own name first, so the zipped .ipt holds the current state.
            _oPt_DIN4003.Save();

            //Temporäre Datei schreiben
            lblProgress.Text = "STEP-Dateien werden erstellt";
            this.Refresh();
            // E.g. C:\p\A_DIN4003.ipt gives C:\p\A.stp, the file openStep shows later.
            sStepToOpen = _oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stp");
            // Passing true saves a copy, so the document stays at its .ipt path; the temporary
            // file is A_DIN4003_tmp.stp.
            _oPt_DIN4003.SaveAs(_oPt_DIN4003.FullFileName.Replace(".ipt", "_tmp.stp"), true);
            System.Threading.Thread.Sleep(1000);
            // UCS triads are turned on before the coordinate systems are read.
            _oPt_DIN4003.ObjectVisibility.UCSTriads = true;
            clsCSW oCSW = new clsCSW();
            // clsCSW gets the session and the part, then the path of the temporary STEP file.
            oCSW._getCSW(_oApp, _oPt_DIN4003);
            oCSW._writeUCS(_oPt_DIN4003.FullFileName.Replace(".ipt", "_tmp.stp"));
            System.Threading.Thread.Sleep(1000);
            // The temporary STEP is deleted after a one-second wait.
            System.IO.File.Delete(_oPt_DIN4003.FullFileName.Replace(".ipt", "_tmp.stp"));
            // The derived, rotated part is exported, not the part itself.
            oD_EWS.SaveAs(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stp"), true);

            Cursor.Current = Cursors.WaitCursor;
            this.lblProgress.Text = "SAT-Datei wird erstellt";
            this.Refresh();
            oD_EWS.SaveAs(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".sat"), true);
            Cursor.Current = Cursors.WaitCursor;
            this.lblProgress.Text = "STL-Datei wird erstellt";
            this.Refresh();

            // The STL export uses the add-in with this class id.
            TranslatorAddIn oTra = (TranslatorAddIn)_oApp.ApplicationAddIns["{533E9A98-FC3B-11D4-8E7E-0010B541CD80}"];
            try
            {
                // If activation fails, only a message is shown and the export goes on.
                oTra.Activate();
            }
            catch
            {
                MessageBox.Show("STL Translator reagiert nicht");
            }
            DataMedium oMedium = _oApp.TransientObjects.CreateDataMedium();
            oMedium.FileName = _oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stl");
            TranslationContext oContext = _oApp.TransientObjects.CreateTranslationContext();
            oContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;
            NameValueMap oOptions = _oApp.TransientObjects.CreateNameValueMap();
            // Options handed to the STL translator, with colours exported.
            oOptions.Add("ExportColor", true);
            oOptions.Add("ExportUnits", 5);
            // Up to three attempts; exceptions are ignored and a retry runs only if the file still
            // does not exist.
            try
            {
                oTra.SaveCopyAs(oD_EWS, oContext, oOptions, oMedium);
            }
            catch
            {
            }
            if (!File.Exists(oMedium.FileName))
            {
                try
                {
                    oTra.SaveCopyAs(oD_EWS, oContext, oOptions, oMedium);
                }
                catch
                {
                }

            }
            if (!File.Exists(oMedium.FileName))
            {
                try
                {
                    oTra.SaveCopyAs(oD_EWS, oContext, oOptions, oMedium);
                }
                catch
                {
                }

            }
            string path = Path.GetDirectoryName(_oPt_DIN4003.FullFileName);
            string fileName = _oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".obj");
            // clsOBJ receives the folder with a trailing backslash.
            if (!path.EndsWith("\\")) path += "\\";

            Cursor.Current = Cursors.WaitCursor;
            this.lblProgress.Text = "OBJ-Datei wird erstellt";
            this.Refresh();
            clsOBJ oO = new clsOBJ();
            // Writes the OBJ of the derived part into the part's folder.
            oO._createOBJ(_oApp, oD_EWS, path, fileName);
            DirectoryInfo oDir = new DirectoryInfo(path);
            // Collects this part's .obj and .mtl from the folder into one archive; they are deleted
            // after zipping.
            foreach (FileInfo oF in oDir.GetFiles())
            {
                if (Path.GetFileNameWithoutExtension(oF.Name) == Path.GetFileNameWithoutExtension(fileName) && (oF.Name.EndsWith(".obj") || oF.Name.EndsWith(".mtl"))) sListZipNames.Add(oF.FullName);
            }
            // Archive named after the OBJ plus ".zip", e.g. A.obj.zip, holding both files at its
            // root.
            createMultiZIP(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".obj"));

            lblProgress.Text = "zip-Dateien werden erstellt";
            this.Refresh();
            // Each call writes its file plus ".zip" beside it, e.g. A.sat gives A.sat.zip; a
            // missing source file leaves no zip.
            createZips(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_DIN4003.stp"));
            createZips(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stp"));
            createZips(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".sat"));
            createZips(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stl"));
            // The part itself, giving A_DIN4003.ipt.zip.
            createZips(_oPt_DIN4003.FullFileName);
            createZips(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt"));
            // The loose .obj and .mtl are deleted once archived.
            for (int i = 0; i < sListZipNames.Count; i++) File.Delete(sListZipNames[i]);
           
            lblProgress.Text = "Dateien werden in DB gespeichert";
            this.Refresh();


            // Only type 1 stores files in the database.
            if (_iOutputType == 1)
            {
                try
                {
                    // Bitmaps are expected next to the part as _S_1, _S_2, _G_1 and _G_2.
                    clsOBREREN.cEWSsolid.AddPictureColor_L(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_S_1.bmp"), sTheme);
                    clsOBREREN.cEWSsolid.AddPictureColor_R(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_S_2.bmp"), sTheme);
                    clsOBREREN.cEWSsolid.AddPictureGray_L(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_G_1.bmp"), sTheme);
                    clsOBREREN.cEWSsolid.AddPictureGray_R(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_G_2.bmp"), sTheme);
                    clsOBREREN.cEWSsolid.AddSTEP(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stp" + ".zip"), sTheme);
                    clsOBREREN.cEWSsolid.AddSTEP4003(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_DIN4003.stp" + ".zip"), sTheme);
                    clsOBREREN.cEWSsolid.AddSAT(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".sat" + ".zip"), sTheme);
                    // A failed STL upload is ignored, so the remaining uploads still run.
                    try
                    {
                        clsOBREREN.cEWSsolid.AddSTL(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".stl" + ".zip"), sTheme);
                    }
                    catch
                    {
                    }
                    clsOBREREN.cEWSsolid.AddViewing_OBJ_Solid(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", ".obj" + ".zip"), sTheme);
                    clsOBREREN.cEWSsolid.AddTemplateSolid4003(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_DIN4003.ipt.zip"), sTheme);
                    clsOBREREN.cEWSsolid.AddTemplateSolid(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt.zip"), sTheme);
                }
                catch (Exception ex)
                {
                    // Any other failing upload skips the ones after it and shows this message.
                    MessageBox.Show("Dateien konnten nicht in der DB gespeichert werden\n\n" + ex.Message, "Error: DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Keeps the paths of the part and its _OBREREN sibling.
            sDINorg = _oPt_DIN4003.FullFileName;
            sEWSorg = _oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt");
        }

        /// <summary>
        /// Swaps each iFeature of the part for one loaded from sCustPath plus sCustName plus "_"
        /// plus its size plus ".ide", placed on the same face with the same origin and axis, then
        /// suppresses the old one.
        /// </summary>
        private void changeIFeature(PartDocument oD, string sCustPath, string sCustName, bool bChangeColor)
        {
            PartComponentDefinition oCDEFF = oD.ComponentDefinition;
            foreach (iFeature oF in oCDEFF.Features.iFeatures)
            {
                // Name and size come from the feature name, e.g. "Slot_40:1" gives "Slot" and
                // "40".
                string sName = getIFname(oF);
                string sSize = getIFsize(oF);
                // Only the first sketch of the feature is used to find its face, origin and
                // direction.
                PlanarSketch oSketch = (PlanarSketch)oF.Sketches[1];
                UnitVector oPlaneNormal = oSketch.PlanarEntityGeometry.Normal;
                Face oFace = (Face)oSketch.PlanarEntity;
                Point oOriPoint = oSketch.OriginPointGeometry;

                //Erstelle Neues iFeature und ersetze das alte
                iFeatureDefinition oiFeatDef = oCDEFF.Features.iFeatures.CreateiFeatureDefinition(sCustPath + sCustName + "_" + sSize + ".ide");
                // Every sketch-plane input of the new definition is bound to the face of the old
                // sketch.
                foreach (iFeatureInput oInput in oiFeatDef.iFeatureInputs)
                {
                    if (oInput.Type == ObjectTypeEnum.kiFeatureSketchPlaneInputObject)
                    {
                        iFeatureSketchPlaneInput oSPI = (iFeatureSketchPlaneInput)oInput;
                        oSPI.PlaneInput = oFace;
                    }
                }

                iFeature oFnew = oCDEFF.Features.iFeatures.Add(oiFeatDef);
                // With bChangeColor the new feature gets a "_Temp_" colour from the current bR, bG
                // and bB.
                if (bChangeColor) createAssetIF(oD, oFnew, sCustName);
                PlanarSketch oSketchNew = (PlanarSketch)oFnew.Sketches[1];
                // Fixed work point at the old sketch origin, so the new sketch starts where the
                // old one did.
                WorkPoint oWpOrigin = oCDEFF.WorkPoints.AddFixed(oOriPoint, false);
                oSketchNew.OriginPoint = oWpOrigin;
                Matrix oMatrix = oSketch.SketchToModelTransform;
                // A second point one unit along the old sketch's first line gives the axis its
                // direction.
                Point oWpPoint = _oTG.CreatePoint(oOriPoint.X, oOriPoint.Y, oOriPoint.Z);
                oWpPoint.TranslateBy(oSketch.SketchLines[1].Geometry3d.Direction.AsVector());
                WorkPoint oWp = oCDEFF.WorkPoints.AddFixed(oWpPoint,false);
                WorkAxis oAxisFix = oCDEFF.WorkAxes.AddByTwoPoints(oWpOrigin, oWp, false);
                // The helper points and axis are hidden, leaving only the new feature visible.
                oWpOrigin.Visible = false;
                oWp.Visible = false;
                oAxisFix.Visible = false;
                // The X axis of the new sketch follows the first line of the old sketch.
                oSketchNew.AxisEntity = oSketch.SketchLines[1];
                oSketchNew.AxisIsX = true;
                
                // The old feature is suppressed, not deleted.
                oF.Suppressed = true;
                // Moving the end-of-part marker to the top and back to the bottom makes the part
                // evaluate its features again.
                oCDEFF.SetEndOfPartToTopOrBottom(true);
                oCDEFF.SetEndOfPartToTopOrBottom(false);
                // Without a colour change, the colours stored on the faces are applied again.
                if (!bChangeColor) adjustColor(oD);
            }
        }

        /// <summary>
        /// Gives each face carrying an EWS_ColorOverride set the asset named in its ColorName,
        /// skipping faces created by an iFeature.
        /// </summary>
        private void adjustColor(PartDocument oD)
        {
            PartComponentDefinition oCDEFF = oD.ComponentDefinition;
            foreach (SurfaceBody oB in oCDEFF.SurfaceBodies)
            {
                Asset oA = null;
                foreach (Face oF in oB.Faces)
                {
                    if (oF.AttributeSets.get_NameIsUsed("EWS_ColorOverride"))
                    {
                        if (oF.CreatedByFeature.Type != ObjectTypeEnum.kiFeatureObject)
                        {
                            // Looks the asset up by the stored name in the document's asset
                            // collection.
                            oA = oD.Assets[oF.AttributeSets["EWS_ColorOverride"]["ColorName"].Value.ToString()];
                            oF.Appearance = oA;
                        }
                    }
                }
            }
            
        }

        //iFeature-Infos aus dem Namen lesen
        private string getIFname(iFeature oIF)
        {
            // Part of the name before ":" split on "_"; field 0 is the name.
            string[] s = oIF.Name.Split(Convert.ToChar(":"));
            string[] s2 = s[0].Split(Convert.ToChar("_"));
            return s2[0];
        }

        private string getIFsize(iFeature oIF)
        {
            // Field 1 is the size; a name without "_" throws IndexOutOfRangeException here.
            string[] s = oIF.Name.Split(Convert.ToChar(":"));
            string[] s2 = s[0].Split(Convert.ToChar("_"));
            return s2[1];
        }


        //iFeature einfärben (kann zum überschreiben der einzelnen Bleche verwendet werden, falls erwünscht)
        private void createAssetIF(PartDocument oD, iFeature oF, string sName)
        {
            // Same pattern as createAsset, with "_Temp_" and the given name as suffix and the
            // colour last held in bR, bG and bB.
            Asset oAsset = null;
            for (int i = 1; i <= oD.Assets.Count; i++)
            {
                Debug.Print(oD.Assets[i].Name);
                if (oD.Assets[i].DisplayName == oF.Appearance.Name + "_Temp_" + sName)
                {
                    oAsset = oD.Assets[i];
                    break;
                }
            }
            if (oAsset == null)
            {
                oAsset = oF.Appearance.Duplicate(oF.Appearance.Name.Replace("\n", "") + "_Temp_" + sName);
                TransientObjects oTO = _oApp.TransientObjects;
                ColorAssetValue oColorAsset = (ColorAssetValue)oAsset["generic_diffuse"];
                oColorAsset.Value = oTO.CreateColor(bR, bG, bB, 1.0);
            }
            // The appearance is set on the whole feature, not on single faces.
            oF.Appearance = oAsset;
        }

        /// <summary>
        /// Opens the exported STEP in wireframe, isometric and zoomed to fit, then closes this form
        /// after the message.
        /// </summary>
        private void openStep(string sName)
        {
            PartDocument oD = (PartDocument)_oApp.Documents.Open(sName, true);
            oD.Views[1].DisplayMode = DisplayModeEnum.kWireframeRendering;
            oD.Views[1].Update();
            ControlDefinition oCD = _oApp.CommandManager.ControlDefinitions["AppIsometricViewCmd"];
            oCD.Execute();
            oCD = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
            oCD.Execute();
            MessageBox.Show("STEP Datei zur Kontrolle geöffnet... diese Datei NICHT speichern...", "ShellPart", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closing fires FormClosing, which stores the settings and shows the calling form.
            Close();
        }

        //Einzelne Zip-Dateien erstellen für EWS-Backup
        private void createZips(string sFileName)
        {
            // Writes sFileName plus ".zip" holding only that file, at the archive root because of
            // the empty folder name.
            ZipFile oZ;
            try
            {
                // Any existing archive is removed first; every error, including a missing source
                // file, is swallowed.
                File.Delete(sFileName + ".zip");
                oZ = new ZipFile(sFileName + ".zip");
                oZ.AddFile(sFileName, "");
                oZ.Save();
            }
            catch
            {
            }

        }

        //Zip-Dateien für OBJ-File erstellen
        private void createMultiZIP(string sFileName)
        {
            // Unlike createZips there is no catch, so a failure here stops writeCatalog and the
            // rest of the export.
            ZipFile oZ;
            // An archive from an earlier run is removed first; ZipFile would read it and adding the
            // same entries again throws.
            File.Delete(sFileName + ".zip");
            oZ = new ZipFile(sFileName + ".zip");

            // Every gathered file goes to the archive root.
            for (int i = 0; i < sListZipNames.Count; i++) oZ.AddFile(sListZipNames[i], "");
            oZ.Save();
            oZ = null;
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves the folder and the export button as they were.
            if (dlgFolder.ShowDialog() != DialogResult.OK) return;
            // The trailing backslash lets moveFiles append file names directly.
            lblFolder.Text = dlgFolder.SelectedPath + "\\";
            // Enables the export again once a folder is chosen.
            btnSaveAs.Enabled = true;

        }

        private void LoadUserSettings()
        {
            // Restores the last folder; FormClosing writes it back.
            lblFolder.Text = mySettings.lblFolder;
        }

        private void SaveUserSettings()
        {

            mySettings.lblFolder = lblFolder.Text;
            // Save stores the settings so the next session starts with this folder.
            mySettings.Save();
        }

    }
}
