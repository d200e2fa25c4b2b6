/*
 * Walks a user through preparing an Inventor assembly before its occurrences are exported as
 * bitmaps. The user first picks a planar face or work plane, then a cylindrical shaft face; the
 * assembly is then moved so the axis/plane intersection lands on the first work point and the
 * plane normal points along -Z. It can then be turned about Z or flipped. "Weiter" captures the
 * view settings, hides excluded parts, optionally renders four bitmaps into a freshly emptied
 * folder and restores the settings. After that, the visibility group can hide occurrences below a
 * chosen visibility percentage before the document is saved. The shared lists, the picked geometry
 * and the doUpdate flag carry state between these button handlers, so their enabling order
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Inventor;
using System.IO;
using System.Threading;
using System.Drawing;

namespace ShellPart
{
    public partial class frmPrepare : Form
    {
        /// <summary>
        /// Index passed to SetWindowLong to change a window's owner rather than a style bit.
        /// </summary>
        public static readonly int GWL_HWNDPARENT = -8;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern System.IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Assembly being prepared; every handler moves, hides or saves the occurrences of this
        /// document's component definition.
        /// </summary>
        private Inventor.AssemblyDocument _oDoc = null;
        private AssemblyComponentDefinition _oCD = null;
        private Inventor.Application _oApp;
        private Inventor.TransientGeometry _oTG;
        /// <summary>
        /// Occurrences this form hid in the last visibility update, kept so they can be shown again
        /// or swapped by the toggle.
        /// </summary>
        private List<ComponentOccurrence> oListOccsInv = null;
        /// <summary>
        /// Occurrences returned by the second visibility search, kept so the toggle can hide them
        /// while it shows the hidden ones.
        /// </summary>
        private List<ComponentOccurrence> oListOccsVis = null;
        /// <summary>
        /// Gate for chkToggle_CheckedChanged: only while true do checkbox changes touch occurrence
        /// visibility, so programmatic unchecks during a reset do not act on stale lists.
        /// </summary>
        private Boolean doUpdate = false;
        /// <summary>
        /// Exactly one of oFacePlanar and oWP_L is set after a successful first pick; moveParts
        /// takes the reference plane from whichever is not null.
        /// </summary>
        private Face oFacePlanar = null;
        private Face oFaceShaft = null;
        private WorkPlane oWP_L = null;
        private String _sAppPath = "";
        /// <summary>
        /// Read on closing: true only after btnSave, so the hidden main form is shown again;
        /// otherwise it is closed.
        /// </summary>
        private Boolean _bShowMainWindow = false;
        private Form _fMain = null;
        private String _sAIMD = "";
        /// <summary>
        /// Values captured by getSettings before prepareSettings changes them, so resetAll can put
        /// them back.
        /// </summary>
        private String sColShemeAct = "";
        private double dViewTransTime = 0.0;
        private Inventor.BackgroundTypeEnum oBachground;
        private Boolean b3DIndicator = false;
        /// <summary>
        /// Lower-cased file names read from the exclude list; an occurrence whose document file
        /// name matches is hidden before rendering.
        /// </summary>
        private List<String> sListFiles = null;
        /// <summary>
        /// When 1, btnNext renders and saves the bitmaps; any other value skips the rendering but
        /// still rotates the assembly.
        /// </summary>
        private int _iOutput = 1;




        /// <summary>
        /// Parameterless constructor only builds the controls; the handlers need the fields set by
        /// the other constructor.
        /// </summary>
        public frmPrepare()
        {
            InitializeComponent();
        }
        public frmPrepare(Inventor.Application oApp, Inventor.AssemblyDocument oDoc, Form fMain, String sAIMD, int iOutType)
        {
            InitializeComponent();
            _oApp = oApp;
            _oDoc = oDoc;
            // The component definition is cached once; all transformation and visibility code
            // works through it.
            _oCD = _oDoc.ComponentDefinition;
            _sAIMD = sAIMD;
            _iOutput = iOutType;
            _oTG = _oApp.TransientGeometry;

            _fMain = fMain;
            // The calling form stays hidden while this form is open and is shown or closed again
            // in frmPrepare_FormClosing.
            _fMain.Visible = false;
        }
        private void frmPrepare_Load(object sender, EventArgs e)
        {
            IntPtr erg;
            try 
            {
                // Shows two help pictures one after the other, each as a modal dialog; any
                // exception is swallowed so a missing picture does not stop the form from loading.
                Image[] iPix = new Image[2];
                iPix[0] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.eCenter);
                iPix[1] = clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.eZ);
                for (int s = 0; s < 2; s++)
                    showPreview(iPix[s]);
            }
            catch { };
            _sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Makes the Inventor main window the owner of this form so it stays above it; repeated
            // after rendering in btnNext.
            erg = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
            this.Top = _oApp.ActiveView.Top;
            // Places the form at the top of the active view and 100 pixels left of it.
            this.Left = _oApp.ActiveView.Left - 100;
            _oApp.ActiveView.Update();

            // The lists start empty, so a reset before the first update has nothing to restore.
            oListOccsInv = new List<ComponentOccurrence>();
            oListOccsVis = new List<ComponentOccurrence>();
        }
        private void frmPrepare_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_bShowMainWindow)
                _fMain.Visible = true;
            else
                _fMain.Close();
        }
        private void showPreview(Image iImg)
        {
            if (iImg != null)
            {
                frmPreview fPreview = new frmPreview(iImg);
                fPreview.ShowDialog();
            }
        }
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Clears doUpdate before unchecking the toggle so the unchecking does not flip
            // visibility of the old lists.
            btnSave.Enabled = false;
            doUpdate = false;
            chkToggle.Checked = false;

            // Groups all visibility changes of this update into one transaction named
            // "Visibility".
            Inventor.Transaction oTrans = _oApp.TransactionManager.StartTransaction((Inventor._Document)_oDoc, "Visibility");
            
            // Percent to fraction: the default 98 becomes 0.98; the control's minimum of 90 keeps
            // the fraction at or above 0.9.
            double dVisibility = Convert.ToDouble(numVisible.Value) / 100;
            // Restores everything hidden by the previous update and empties both lists, so updates
            // do not stack or add duplicates.
            this.allVisible();
            VisibleOccurrenceFinder oVisOccFind = _oCD.CreateVisibleOccurrenceFinder(false, dVisibility, false);
            for (int i = 1; i <= oVisOccFind.FoundOccurrences.Count; i++)
            {
                // Only part occurrences are hidden; assembly occurrences in the result are neither
                // hidden nor recorded.
                if (oVisOccFind.FoundOccurrences[i].DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    Inventor.PartComponentDefinition oPart = (Inventor.PartComponentDefinition)oVisOccFind.FoundOccurrences[i].Definition;
                    // Parts with any combine feature stay visible even when the finder returns
                    // them.
                    if (oPart.Features.CombineFeatures.Count == 0)
                    {
                        oVisOccFind.FoundOccurrences[i].Visible = false;
                        oListOccsInv.Add(oVisOccFind.FoundOccurrences[i]);
                    }
                }
            }

            // Second search with the first argument true; every result is only recorded so the
            // toggle can hide it later.
            VisibleOccurrenceFinder oVisOccFind1 = _oCD.CreateVisibleOccurrenceFinder(true, dVisibility, false);
            for (int i1 = 1; i1 <= oVisOccFind1.FoundOccurrences.Count; i1++)
            {
                oListOccsVis.Add(oVisOccFind1.FoundOccurrences[i1]);
            }
            oTrans.End();
            btnReset.Enabled = true;
            chkToggle.Enabled = true;
            // Enabled only after both lists are complete, so the toggle now swaps the recorded
            // occurrences.
            doUpdate = true;
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Shows every recorded occurrence again inside its own transaction and empties both lists;
        /// called by btnUpdate and btnReset.
        /// </summary>
        private void allVisible()
        {
            Inventor.Transaction oTrans = _oApp.TransactionManager.StartTransaction((Inventor._Document)_oDoc, "Visibility");
            for (int i = 0; i < oListOccsInv.Count; i++)
                oListOccsInv[i].Visible = true;
            for (int i = 0; i < oListOccsVis.Count; i++)
                oListOccsVis[i].Visible = true;
            oListOccsInv.Clear();
            oListOccsVis.Clear();
            oTrans.End();
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Cleared first so the uncheck below only changes controls and does not touch the now
            // empty lists.
            doUpdate = false;
            Inventor.Transaction oTrans = _oApp.TransactionManager.StartTransaction((Inventor._Document)_oDoc, "Visibility");

            allVisible();

            oTrans.End();
            chkToggle.Checked = false;
            chkToggle.Enabled = false;
        }
        /// <summary>
        /// Checked shows the occurrences hidden by the update and hides the recorded others, so the
        /// user can inspect what will be excluded; all other visibility controls are locked
        /// meanwhile.
        /// </summary>
        private void chkToggle_CheckedChanged(object sender, EventArgs e)
        {
            if (chkToggle.Checked)
            {
                btnUpdate.Enabled = false;
                btnReset.Enabled = false;
                btnSave.Enabled = false;
                numVisible.Enabled = false;
            }
            else
            {
                btnUpdate.Enabled = true;
                btnReset.Enabled = true;
                btnSave.Enabled = true;
                numVisible.Enabled = true;
            }
            // Skipped while doUpdate is false, which is the case whenever the lists do not match
            // the current visibility state.
            if (doUpdate)
            {
                Inventor.Transaction oTrans = _oApp.TransactionManager.StartTransaction((Inventor._Document)_oDoc, "Visibility");
                for (int i = 0; i < oListOccsInv.Count; i++)
                    oListOccsInv[i].Visible = (chkToggle.Checked);
                for (int i = 0; i < oListOccsVis.Count; i++)
                    oListOccsVis[i].Visible = (!chkToggle.Checked);

                oTrans.End();
            }

        }

        /// <summary>
        /// Changing the percentage invalidates the last result, so the toggle and reset are
        /// disabled until the next update.
        /// </summary>
        private void numVisible_ValueChanged(object sender, EventArgs e)
        {
            doUpdate = false;
            chkToggle.Checked = false;
            chkToggle.Enabled = false;
            btnReset.Enabled = false;
        }

        /// <summary>
        /// Asks for one planar face or work plane as the zero reference; each branch ends the loop
        /// after a single pick.
        /// </summary>
        private void btnSelFace_Click(object sender, EventArgs e)
        {
            Boolean doIt = true;
            oFacePlanar = null;
            oWP_L = null;
            clsSelect cSel = new clsSelect(_oApp);
            while (doIt)
            {
                cSel.Pick(SelectionFilterEnum.kAllPlanarEntities, true, "Planare Fläche oder Ebene für Nullpunkt wählen");
                if (cSel.selectedObjects.Count != 0)
                {
                    // A failed cast leaves oFacePlanar null, so the work plane cast is tried next.
                    try { oFacePlanar = (Face)cSel.selectedObjects[1]; }
                    catch { };
                    if (oFacePlanar == null)
                    {
                        try { oWP_L = (WorkPlane)cSel.selectedObjects[1]; }
                        catch { };
                    }
                    // Neither a face nor a work plane was picked: the shaft button is hidden so
                    // the second step cannot start without a reference.
                    if (oFacePlanar == null && oWP_L == null)
                    {
                        btnSelShaft.Visible = false;
                        doIt = false;
                        return;
                    }
                    else
                    {
                        doIt = false;
                        cSel.selectedObjects.Clear();
                        // The shaft pick is offered only after a valid reference exists.
                        btnSelShaft.Visible = true;
                    }
                }
                else
                {
                    btnSelShaft.Visible = false;
                    doIt = false;
                    return;
                }
            }
        }
        /// <summary>
        /// Second pick step; when a reference and a shaft face exist, it moves the assembly and
        /// switches the group from picking to rotating and flipping.
        /// </summary>
        private void btnSelShaft_Click(object sender, EventArgs e)
        {
            Boolean doIt = true;
            oFaceShaft = null;
            
            clsSelect cSel = new clsSelect(_oApp);
            while (doIt)
            {
                cSel.Pick(SelectionFilterEnum.kPartFaceCylindricalFilter, true, "Schaft-Fläche für Nullpunkt wählen");
                if (cSel.selectedObjects.Count != 0)
                {
                    oFaceShaft = (Face)cSel.selectedObjects[1];
                    doIt = false;
                    cSel.selectedObjects.Clear();
                }
                else
                {
                    doIt = false;
                    return;
                }
            }
            if (oFacePlanar != null || oWP_L != null)
            {
                if (oFaceShaft != null)
                {
                    // On success the pick buttons are hidden and the angle box, rotate and flip
                    // buttons appear.
                    if (moveParts())
                    {
                        btnRotate.Visible = true;
                        txtAngle.Visible = true;
                        btnSelFace.Visible = false;
                        btnSelShaft.Visible = false;
                        btnFlip.Visible = true;
                    }
                }
            }
            // Runs even when no reference plane was picked, so the home view and the enabled Next
            // button do not depend on the move.
            SetHomeView();
            grpVisibility.Enabled = false;
            btnNext.Enabled = true;
        }
        /// <summary>
        /// The view first looks down the Y axis with -Z up, and that is stored as Top. The camera is
        /// then set to a fixed oblique view, fitted, and stored as Front and Home, so later
        /// zoom-all commands and rendered bitmaps start from that camera.
        /// </summary>
        private void SetHomeView()
        {
            #region Home View
            // Setting Eye, Target and UpVector only changes the camera object; Apply makes the
            // active view take it.
            Camera oView = _oApp.ActiveView.Camera;
            Inventor.Point oEye = _oTG.CreatePoint(0, 100, 0);
            Inventor.Point oTarget = _oTG.CreatePoint(0, 0, 0);
            UnitVector oUpVector = _oTG.CreateUnitVector(0, 0, -1);
            oView.Eye = oEye;
            oView.Target = oTarget;
            oView.UpVector = oUpVector;
            oView.Apply();
            _oApp.ActiveView.SetCurrentAsTop();

            oEye = _oTG.CreatePoint(62.9570278977166, 41.2056938265573, 47.2570274924051);
            oTarget = _oTG.CreatePoint(15.7000004053116, -6.05133366584778, 0);
            oUpVector = _oTG.CreateUnitVector(-0.408248290463863, 0.816496580927726, -0.408248290463863);
            oView.Eye = oEye;
            oView.Target = oTarget;
            oView.UpVector = oUpVector;
            oView.Apply();
            _oApp.ActiveView.Fit(true);
            _oApp.ActiveView.ResetFront();
            _oApp.ActiveView.SetCurrentAsHome(true);
            ControlDefinition oCtrlDef;
            // Zoom-all is run by name through the command manager so the fitted view also covers
            // the moved occurrences.
            oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
            oCtrlDef.Execute();
            _oApp.ActiveView.Update();
            #endregion
        }
        /// <summary>
        /// Moves all top-level occurrences so the point where the shaft axis meets the reference
        /// plane lands on the first work point, then rotates them so the plane normal points along
        /// -Z.
        /// </summary>
        private Boolean moveParts()
        {
            Plane oPlaneRef = null;
            if (oFacePlanar != null)
                oPlaneRef = (Plane)oFacePlanar.Geometry;
            else
                oPlaneRef = oWP_L.Plane;
            Cylinder oCyl = (Cylinder)oFaceShaft.Geometry;

            // Infinite line through the cylinder base point along its axis; its intersection with
            // the reference plane becomes the new zero point.
            Line oPLine = _oTG.CreateLine(oCyl.BasePoint, oCyl.AxisVector.AsVector());

            Inventor.Point oPOrigo = oPlaneRef.IntersectWithLine(oPLine, 0.0001);
            Inventor.Vector oNormRef = oPlaneRef.Normal.AsVector();

            Inventor.Matrix oMatTrans = _oTG.CreateMatrix();

            // Vector from the first work point to the intersection, negated to move the
            // intersection onto the work point: work point (0,0,0) and intersection (2,3,5) give
            // (-2,-3,-5).
            Inventor.Vector oTransVect = _oCD.WorkPoints[1].Point.VectorTo(oPOrigo);
            oTransVect.ScaleBy(-1.0);
            oMatTrans.SetTranslation(oTransVect, false);

            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                // Pre-multiplying applies the shift in assembly space after the occurrence's
                // existing placement; SetTransformWithoutConstraints then places it without
                // constraint solving.
                oCompMat.PreMultiplyBy(oMatTrans);
                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
            Inventor.Matrix oMatOrient = _oTG.CreateMatrix();
            Inventor.Vector oCylVect = _oTG.CreateVector(0.0, 0.0, -1.0);

            // Rotation with no translation that turns the plane normal onto (0,0,-1); with a null
            // axis the rotation axis is derived from the two vectors.
            oMatOrient.SetToRotateTo(oNormRef, oCylVect, null);

            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                oCompMat.PreMultiplyBy(oMatOrient);
                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
            // Updates the document once after both passes, then fits the view to the moved parts.
            _oDoc.Update();

            _oApp.ActiveView.Fit(true);
            return true;
        }
        /// <summary>
        /// Turns every top-level occurrence about Z by the angle in the text box, in degrees.
        /// </summary>
        private void btnRotate_Click(object sender, EventArgs e)
        {
            Double dAngle = 0.0;

            try
            {
                dAngle = Convert.ToDouble(txtAngle.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Stop); return;
            }
            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                Inventor.Matrix oMatTrans = _oTG.CreateMatrix();
                Inventor.Matrix oMatRotate = _oTG.CreateMatrix();

                // Degrees to radians: 90 gives 90 / 180 * π = π/2, and rotating (1,0,0) by it
                // gives (0,1,0), from which SetToRotateTo builds the matrix applied below.
                oMatRotate.SetToRotation(dAngle / 180 * Math.PI, _oTG.CreateVector(0, 0, 1), _oTG.CreatePoint(0, 0, 0));
                Inventor.Vector oVectX = _oTG.CreateVector(1, 0, 0);
                oVectX.TransformBy(oMatRotate);
                oMatTrans.SetToRotateTo(_oTG.CreateVector(1, 0, 0), oVectX, _oTG.CreateVector(0, 0, -1));
                oCompMat.TransformBy(oMatTrans);

                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
        }
        /// <summary>
        /// Turns every top-level occurrence 180 degrees about the X axis through the origin, which
        /// swaps +Z and -Z.
        /// </summary>
        private void btnFlip_Click(object sender, EventArgs e)
        {
            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                Inventor.Matrix oMatTrans = _oTG.CreateMatrix();
                Inventor.Matrix oMatRotate = _oTG.CreateMatrix();

                // 180 / 180 is integer division giving 1, so the angle is exactly π.
                oMatRotate.SetToRotation(180 / 180*Math.PI, _oTG.CreateVector(1, 0, 0), _oTG.CreatePoint(0, 0, 0));
                oCompMat.TransformBy(oMatRotate);

                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
        }

        /// <summary>
        /// Second stage: saves settings, hides excluded parts, empties the output folder, renders
        /// and rotates, then unlocks the visibility group.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Silent operation suppresses Inventor dialogs while the view is rendered and the
            // assembly rotated.
            _oApp.SilentOperation = true;
            // Must run before prepareSettings so the original values are the ones restored by
            // resetAll.
            getSettings();
            hideParts();

            clsInventorPath _cIP = new clsInventorPath();
            String sAssyPath = _cIP._getWorkspace((Inventor.Document)_oDoc);

            System.Threading.Thread.Sleep(500);
            // The output folder is deleted with all its contents and created again, so older
            // images never survive a run.
            if (System.IO.Directory.Exists(sAssyPath + _sAIMD))
                System.IO.Directory.Delete(sAssyPath + _sAIMD, true);
            System.IO.Directory.CreateDirectory(sAssyPath + _sAIMD);

            // Common prefix for every image; the suffixes _S and _G with 1 or 2 name the four
            // bitmaps.
            String s2d3DPath = sAssyPath + _sAIMD + @"\OBREREN_" + _sAIMD;
            if (_iOutput == 1)
            {
                #region 3D
                prepareSettings();
                Boolean doGen = false;
                ControlDefinition oCtrlDef;
                oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
                oCtrlDef.Execute();
                Thread.Sleep(500);

                // Up to six attempts (s = 0 to 5) with a 250 ms pause after each failure; the loop
                // stops at the first saved bitmap.
                for (int s = 0; s <= 5; s++)
                {
                    try
                    {
                        _oApp.ActiveView.SaveAsBitmap(s2d3DPath + "_S_1.bmp", 2040, 1600);
                        doGen = true;
                    }
                    catch { doGen = false; Thread.Sleep(250); };
                    if (doGen)
                        break;
                }
                // After six failures the settings are restored, the document is closed with the
                // true argument, and closing this form also closes the main form because
                // _bShowMainWindow is false.
                if (!doGen)
                {
                    resetAll();
                    MessageBox.Show("Bildererzeugung hat versagt... Bitte nochmal beginnen... sorry...", "OBREREN ShellAssy", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    _oDoc.Close(true);
                    _bShowMainWindow = false;
                    Close();
                    return;
                }
                // Second image of the same view in monochrome, saved after another zoom-all and a
                // pause.
                _oApp.ActiveView.DisplayMode = DisplayModeEnum.kMonochromeRendering;
                oCtrlDef.Execute();
                Thread.Sleep(500);
                _oApp.ActiveView.SaveAsBitmap(s2d3DPath + "_G_1.bmp", 2040, 1600);
                #endregion
            }
            // Runs for every output type, so the assembly is turned about Y before the second pair
            // of images and even when no images are made.
            rotateY(90);

            if (_iOutput == 1)
            {
                #region 3D Output
                ControlDefinition oCtrlDef;
                oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
                oCtrlDef.Execute();
                Thread.Sleep(500);
                _oApp.ActiveView.SaveAsBitmap(s2d3DPath + "_G_2.bmp", 2040, 1600);

                // The shaded image is saved after the monochrome one, and resetAll then restores
                // the captured settings.
                _oApp.ActiveView.DisplayMode = DisplayModeEnum.kShadedRendering;
                _oApp.ActiveView.SaveAsBitmap(s2d3DPath + "_S_2.bmp", 2040, 1600);

                resetAll();
                #endregion
            }

            // Second 90 degree turn about Y, so in total the assembly ends 180 degrees about Y
            // from where rendering started.
            rotateY(90);
            _oApp.SilentOperation = false;

            btnNext.Enabled = false;
            grpReorder.Enabled = false;
            // From here only the visibility group and the save button are usable; the orientation
            // step is locked.
            grpVisibility.Enabled = true;
            btnSave.Enabled = true;

            IntPtr erg = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);

            this.Refresh();
        }

        /// <summary>
        /// Reads the exclude list next to the add-in assembly and hides matching occurrences; a
        /// missing or empty file hides nothing.
        /// </summary>
        private void hideParts()
        {
            #region HIDE export
            sListFiles = new List<String>();
            _sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (System.IO.File.Exists(_sAppPath + @"\OBREREN_Shell\ExcludeParts.txt"))
            {
                StreamReader oSR = System.IO.File.OpenText(_sAppPath + @"\OBREREN_Shell\ExcludeParts.txt");
                while (!oSR.EndOfStream)
                {
                    string line = oSR.ReadLine();
                    // Reading stops at the first blank line, so entries after it are ignored.
                    if (line.Trim() == "")
                    {
                        break;
                    }
                    // Only the case is normalised; spaces around a name stay part of it and take
                    // part in the comparison.
                    sListFiles.Add(line.ToLower());
                }
                oSR.Close();
                oSR = null;

            }
            if (sListFiles.Count > 0)
                hideRoot();

            #endregion
        }

        private void hideRoot()
        {
            // Walks the top-level occurrences; a matching subassembly is hidden as a whole,
            // otherwise its children are searched by hideSub.
            for (int c = 1; c <= _oCD.Occurrences.Count; c++)
            {
                try
                {
                    Inventor.Document oDoc = (Document)_oCD.Occurrences[c].Definition.Document;
                    if (_oCD.Occurrences[c].SubOccurrences.Count == 0)
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName)))
                            _oCD.Occurrences[c].Visible = false;
                    }
                    else
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName)))
                            _oCD.Occurrences[c].Visible = false;
                        else
                            hideSub(_oCD.Occurrences[c]);
                    }
                }
                catch { };
            }
        }
        /// <summary>
        /// Same rule as hideRoot one level down, recursing until a match is hidden or a leaf is
        /// reached.
        /// </summary>
        private void hideSub(ComponentOccurrence oSubOcc)
        {
            for (int c = 1; c <= oSubOcc.SubOccurrences.Count; c++)
            {
                try
                {
                    Inventor.Document oDoc = (Document)oSubOcc.SubOccurrences[c].Definition.Document;
                    if (oSubOcc.SubOccurrences[c].SubOccurrences.Count == 0)
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName)))
                            oSubOcc.SubOccurrences[c].Visible = false;
                    }
                    else
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName)))
                            oSubOcc.SubOccurrences[c].Visible = false;
                        else
                            hideSub(oSubOcc.SubOccurrences[c]);
                    }
                }
                catch { };
            }
        }
        /// <summary>
        /// Returns the lower-cased last segment after a backslash: "Lib\Bolts\M8.IPT" gives
        /// "m8.ipt"; a name without backslash is returned whole.
        /// </summary>
        private String getName(String sFullName)
        {
            String sName = "";
            Array sSplit = sFullName.Split(Convert.ToChar(@"\"));
            sName = (String)sSplit.GetValue(sSplit.Length - 1);
            return (sName.ToLower());
        }

        /// <summary>
        /// Captures the four application settings that prepareSettings changes and resetAll
        /// restores.
        /// </summary>
        private void getSettings()
        {
            sColShemeAct = _oApp.ActiveColorScheme.Name;
            dViewTransTime = _oApp.DisplayOptions.ViewTransitionTime;

            oBachground = _oApp.ColorSchemes.BackgroundType;
            b3DIndicator = _oApp.GeneralOptions.Show3DIndicator;

        }
        /// <summary>
        /// Sets up the view for rendering: work features, sketches and triads hidden, no view
        /// transition delay, a one-colour background, no 3D indicator, shaded quality graphics and
        /// ground effects.
        /// </summary>
        private void prepareSettings()
        {
            _oDoc.ObjectVisibility.AllWorkFeatures = false;
            _oDoc.ObjectVisibility.UserWorkPoints = false;
            _oDoc.ObjectVisibility.UserWorkAxes = false;
            _oDoc.ObjectVisibility.UserWorkPlanes = false;
            _oDoc.ObjectVisibility.SketchDimensions = false;
            _oDoc.ObjectVisibility.Sketches = false;
            _oDoc.ObjectVisibility.Sketches3D = false;
            _oDoc.ObjectVisibility.UCSTriads = false;
            _oDoc.ObjectVisibility.WeldmentSymbols = false;



            // A zero transition time makes camera changes and zoom-all take effect at once before
            // a bitmap is saved.
            _oApp.DisplayOptions.ViewTransitionTime = 0.0;
            
            _oApp.ColorSchemes.BackgroundType = BackgroundTypeEnum.kOneColorBackgroundType;
            _oApp.GeneralOptions.Show3DIndicator = false;
            
            _oApp.ColorSchemes[7].Activate();
            
            _oApp.ActiveView.DisplayMode = DisplayModeEnum.kShadedRendering;

            _oApp.HardwareOptions.GraphicsSettingType = GraphicsSettingTypeEnum.kQualityGraphicsSetting;
            _oApp.ActiveView.ShowGroundReflections = true;
            _oApp.ActiveView.ShowGroundShadows = true;

            _oDoc.DisplaySettings.GroundPlaneSettings.AutoResize = true;
            _oDoc.DisplaySettings.GroundPlaneSettings.DisplayGridLines = false;

            // Looks for a lighting style with this name only when it is not already active; if
            // none matches, the active style stays.
            if (_oDoc.ActiveLightingStyle.Name != "Zwei Leuchten")
            {
                for (int ls = 1; ls <= _oDoc.LightingStyles.Count; ls++)
                {
                    if (_oDoc.LightingStyles[ls].Name == "Zwei Leuchten")
                    {
                        _oDoc.ActiveLightingStyle = _oDoc.LightingStyles[ls];
                        break;
                    }
                }
            }
            ControlDefinition oCtrlDef;
            oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
            oCtrlDef.Execute();
        }
        /// <summary>
        /// Puts back the captured settings; ground reflections and shadows are switched off rather
        /// than restored, and errors are swallowed so a partly failed restore does not abort the
        /// caller.
        /// </summary>
        private void resetAll()
        {
            try
            {
                _oApp.DisplayOptions.ViewTransitionTime = dViewTransTime;
                _oApp.ColorSchemes.BackgroundType = oBachground;
                _oApp.GeneralOptions.Show3DIndicator = b3DIndicator;
                _oApp.ColorSchemes[sColShemeAct].Activate();
                _oApp.ActiveView.ShowGroundReflections = false;
                _oApp.ActiveView.ShowGroundShadows = false;
            }
            catch { }
        }
        /// <summary>
        /// Same rotation about Z as btnRotate_Click, followed by a zoom-all.
        /// </summary>
        private void rotateZ(double dAng)
        {
            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                Inventor.Matrix oMatTrans = _oTG.CreateMatrix();
                Inventor.Matrix oMatRotate = _oTG.CreateMatrix();

                oMatRotate.SetToRotation(dAng / 180 * Math.PI, _oTG.CreateVector(0, 0, 1), _oTG.CreatePoint(0, 0, 0));
                Inventor.Vector oVectX = _oTG.CreateVector(1, 0, 0);
                oVectX.TransformBy(oMatRotate);
                oMatTrans.SetToRotateTo(_oTG.CreateVector(1, 0, 0), oVectX, _oTG.CreateVector(0, 0, -1));
                oCompMat.TransformBy(oMatTrans);

                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
            ControlDefinition oCtrlDef;
            oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
            oCtrlDef.Execute();
        }
        /// <summary>
        /// Turns every top-level occurrence about Y by dAng degrees; for 90, rotating (1,0,0) about
        /// +Y gives (0,0,-1), from which SetToRotateTo builds the applied matrix; ends with a
        /// zoom-all.
        /// </summary>
        private void rotateY(double dAng)
        {
            for (int o2 = 1; o2 <= _oCD.Occurrences.Count; o2++)
            {
                Inventor.Matrix oCompMat = _oTG.CreateMatrix();

                oCompMat = _oCD.Occurrences[o2].Transformation;
                Inventor.Matrix oMatTrans = _oTG.CreateMatrix();
                Inventor.Matrix oMatRotate = _oTG.CreateMatrix();

                oMatRotate.SetToRotation(dAng / 180 * Math.PI, _oTG.CreateVector(0, 1, 0), _oTG.CreatePoint(0, 0, 0));
                Inventor.Vector oVectX = _oTG.CreateVector(1, 0, 0);
                oVectX.TransformBy(oMatRotate);
                oMatTrans.SetToRotateTo(_oTG.CreateVector(1, 0, 0), oVectX, _oTG.CreateVector(0, 0, -1));
                oCompMat.TransformBy(oMatTrans);

                _oCD.Occurrences[o2].SetTransformWithoutConstraints(oCompMat);
            }
            ControlDefinition oCtrlDef;
            oCtrlDef = _oApp.CommandManager.ControlDefinitions["AppZoomAllCmd"];
            oCtrlDef.Execute();
        }

        private void btnPlane_1_Click(object sender, EventArgs e)
        {
            // Opened without blocking, with this form passed so the other form can refer back to
            // it.
            frmPlane fPlane = new frmPlane(_oApp, this);
            fPlane.Show();
        }

        /// <summary>
        /// Saves the document and flags that the main form should be shown again when this form
        /// closes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            _oDoc.Save();
            _bShowMainWindow = true;
            this.Close();
        }
    }
}
