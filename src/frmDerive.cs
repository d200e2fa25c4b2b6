/*
 * Runs a step-by-step Inventor dialog that turns an assembly into a simplified single-body part
 * and then a coloured copy of it. On load it shows help pictures, reads folder paths from a
 * settings file, lists the iFeature files and makes Inventor's main window the owner of the form.
 * The user may first pick a contour whose length sets the largest opening to patch. btnNext_Click
 * hides the parts named in a list, derives the assembly into a new part and saves it. After that,
 * the face, thicken, extrude and logo buttons edit that part, and btnDeletFaces_Click removes the
 * inner faces, saves the part plus a copy, colours the copy's iFeatures and closes, and the
 * closing handler then shows or closes the hidden main form.
 */
using Inventor;
using OBREREN.MediaManagement.MMShared.tool.solid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ShellPart
{
    /// <summary>
    /// Holds the state of one run: the source assembly, the part derived from it and the paths read
    /// at load. The handlers depend on the order in which the controls are enabled, because the
    /// face, thicken, logo and delete steps all work on _oPt_DIN4003, which only btnNext_Click
    /// creates.
    /// </summary>
    public class frmDerive : Form
    {
        #region Declaration
        //for Inventor
        private Inventor.Application _oApp;
        private Inventor.TransientGeometry _oTG;

        //for documents
        private AssemblyDocument _oDoc = null;
        /// <summary>
        /// Definition of the source assembly; hideRoot walks its top-level occurrences.
        /// </summary>
        private AssemblyComponentDefinition _oCD = null;

        //the new file for the DIN4003
        private PartDocument _oPt_DIN4003 = null;
        /// <summary>
        /// Part built from the template in btnNext_Click that holds the derived body; it stays null
        /// until that step succeeds.
        /// </summary>
        private PartComponentDefinition _oCD_DIN4003 = null;

        //variables depending on the application, directory etc.
        private string _sAppPath = "";
        /// <summary>
        /// These three are filled from the first three lines of Pfade.txt by getDirectories, in
        /// this order; sPathIF is the folder searched for .ide files and the folder of the file
        /// posted by btnLogo_New_Click.
        /// </summary>
        private string sPathCopy = "";
        private string sPathIF = "";
        private string sPathPictures = "";
        /// <summary>
        /// Goes into the name of the workspace subfolder, the saved file names and the part's
        /// display name.
        /// </summary>
        private string _sAIMD = "";//name of the AIMD

        //General
        private bool doSel = true;//flag for the accepted selection
        /// <summary>
        /// Contour length in API units (centimetres), rounded to four places; zero means no contour
        /// was measured, and btnNext_Click then turns hole patching off.
        /// </summary>
        private double dLoop = 0;//length of the selected loop

        //for faces in OBREREN-file
        private FaceCollection oColl = null;

        /// <summary>
        /// Lower-cased file names from ExcludeParts.txt, compared with getName of each occurrence's
        /// document.
        /// </summary>
        private List<string> sListFiles = null;

        //the calling main window
        private Form _fMain = null;
        /// <summary>
        /// Set to true once the derived part exists; FormClosing then shows the main form again
        /// instead of closing it.
        /// </summary>
        private bool _bShowMainWindow = false;
        #endregion Declaration
        /// <summary>
        /// Win32 index that makes SetWindowLong change a window's owner.
        /// </summary>
        public static readonly int GWL_HWNDPARENT = -8;

        /// <summary>
        /// Used in Load to make Inventor's main frame the owner of this form, so the form stays
        /// above Inventor and moves with its z-order.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong); 

        #region init
        /// <summary>
        /// Leaves every Inventor field null, so the working handlers need the other constructor.
        /// </summary>
        public frmDerive()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the Inventor context and hides the calling form at once; FormClosing later shows
        /// it again or closes it, depending on _bShowMainWindow.
        /// </summary>
        public frmDerive(Inventor.Application oApp, AssemblyDocument oDoc, Form fMain, String sAIMD)
        {
            InitializeComponent();

            _oApp = oApp;
            _oDoc = oDoc;
            _oCD = _oDoc.ComponentDefinition;

            _sAIMD = sAIMD;

            //for basic calculation
            _oTG = _oApp.TransientGeometry;

            _fMain = fMain;
            _fMain.Visible = false;
        }

        //load the form defaults
        private void frmDerive_Load(object sender, EventArgs e)
        {
            //show help pictures
            Image[] iImages = new Image[3];
            // Each help image is shown in its own modal preview, one after another. If any fetch
            // throws, all previews are skipped and loading goes on.
            try
            {
                iImages[0] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.Step4);
                iImages[1] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.Step5);
                iImages[2] = clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.Step6);

                for (int i = 0; i < 3; i++)
                    showPreview(iImages[i]);
            }
            catch { }
            
            // The settings files live in a subfolder of the folder that holds this assembly.
            _sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            //get all necessary directories
            if( !getDirectories())
            {
                // Without the paths file the form closes during Load, and because _bShowMainWindow
                // is still false, FormClosing closes the main form too.
                this.Close();
            }
            else
            {
                //get all iFeatures
                getIF();

                //all further window should be movable
                IntPtr R;
                R = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);

                // Places the form at the top of Inventor's active view, 100 pixels to the left of
                // it.
                this.Top = _oApp.ActiveView.Top;
                this.Left = _oApp.ActiveView.Left - 100;
            }
        }

        /// <summary>
        /// The main form comes back only after btnNext_Click or btnDeletFaces_Click has set the
        /// flag. Any other way of closing, including a cancel, closes the main form.
        /// </summary>
        private void frmDerive_FormClosing(object sender, FormClosingEventArgs e)
        {
            //if the derived part was created
            if (_bShowMainWindow)
                _fMain.Visible = true;
            else
                _fMain.Close();//cancel pressed
        }
        #endregion init

        #region General
        /// <summary>
        /// Opens one modal window per image and blocks until the user closes it; null images are
        /// skipped.
        /// </summary>
        private void showPreview(Image iImg)
        {
            if (iImg != null)
            {
                frmPreview oClient = new frmPreview(iImg);
                oClient.ShowDialog();
            }
        }
        
        //get all iFeatures
        private void getIF()
        {
            // Adds only the file names, not full paths, of the .ide files at the top level of
            // sPathIF. A missing or unreadable folder leaves the list empty.
            DirectoryInfo oDir = new DirectoryInfo(sPathIF);
            try
            {
                foreach (FileInfo file in oDir.GetFiles("*.ide", SearchOption.TopDirectoryOnly))
                {
                    cmbLogos.Items.Add(file.Name);
                }
            }
            catch { };
            oDir = null;
            try
            {
                // Selects the first entry. On an empty list the exception is swallowed, so
                // cmbLogos.Text stays empty.
                cmbLogos.SelectedIndex = 0;
            }
            catch { };
        }

        //check if directories are available and set the variable
        private bool getDirectories()
        {
            // Reads the three path lines in a fixed order; a file with fewer lines leaves the
            // remaining paths null, because ReadLine returns null at the end of the stream.
            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\Pfade.txt"))
            {
                StreamReader sr = File.OpenText(_sAppPath + "\\OBREREN_Shell\\Pfade.txt");
                sPathCopy = sr.ReadLine();
                sPathIF = sr.ReadLine();
                sPathPictures = sr.ReadLine();
                sr.Close();
                sr = null;
            }
            else
            {
                // The message shows the full path that was looked for, and returning false makes
                // Load close the form.
                MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\Pfade.txt" + "\n\n konnte nicht gefunden werden", "Error: iFeatures", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion General

        //get loop
        private void btnLoop_Click(object sender, EventArgs e)
        {
            // Next stays disabled while picking, so the derive step cannot start with a
            // half-measured length.
            btnNext.Enabled = false;

            doSel = true;
            dLoop = 0;
            lblLoop.Text = "L = 0";
            //so lange wiederholen bis Kontur gewählt wird
            clsSelect oSelect = new clsSelect(_oApp);
            // The loop ends on the first pick, whether it is empty, one edge or several edges.
            while (doSel)
            {
                oSelect.Pick(SelectionFilterEnum.kPartEdgeFilter, false, "Kanten wählen");
                // An empty pick, such as a cancel, resets the display and leaves dLoop at 0, which
                // turns off patching in the next step.
                if (oSelect.selectedObjects.Count == 0)
                {
                    btnNext.Enabled = true;
                    lblLoop.Text = "L = 0";
                    this.Refresh();
                    doSel = false;
                    return;
                }
                else if(oSelect.selectedObjects.Count == 1)//an edge - select edge - i.e. circle
                {
                    // Inventor collections start at 1, so index 1 is the single picked edge.
                    Edge oEdge = (Edge)oSelect.selectedObjects[1];
                    // Casts to Circle, Arc2d and Arc3d are tried in turn, and a cast that fails
                    // throws and is ignored. The full circumference 2πr is taken even for an arc,
                    // so an arc of radius 0.5 gives 3.1416.
                    try
                    {
                        dynamic oCircle = (Circle)oEdge.Geometry;
                        dLoop = oCircle.Radius*2*Math.PI;
                    }
                    catch{}
                    try
                    {
                        dynamic oCircle = (Arc2d)oEdge.Geometry;
                        dLoop = oCircle.Radius * 2 * Math.PI;
                    }
                    catch { }
                    try
                    {
                        dynamic oCircle = (Arc3d)oEdge.Geometry;
                        dLoop = oCircle.Radius * 2 * Math.PI;
                    }
                    catch { }
                    // If none of the casts matched, dLoop is still 0 and the edge is measured as
                    // the straight distance between its start and end vertices.
                    if (dLoop == 0)//line
                    {
                        dLoop = oEdge.StartVertex.Point.DistanceTo(oEdge.StopVertex.Point);
                    }
                    // Rounded so that tiny measuring noise does not change the patch range.
                    dLoop = Math.Round(dLoop,4);
                    System.Diagnostics.Debug.Print(dLoop.ToString());
                    doSel = false;
                    
                }
                else
                {
                    // Several edges are measured as one loop. If the measurement throws, dLoop
                    // stays 0.
                    try
                    {
                        dLoop = _oApp.MeasureTools.GetLoopLength(oSelect.selectedObjects);
                        dLoop = Math.Round(dLoop,4);
                    }
                    catch { }
                    doSel = false;
                }
            }
            // Multiplying by 10 shows millimetres from centimetres, so dLoop 3.1416 is shown as "L
            // = 31.416".
            lblLoop.Text = "L = " + Math.Round(dLoop*10,3).ToString();
            btnNext.Enabled = true;
        }

        //hide unnecessary parts
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Silent mode suppresses Inventor prompts during the derive and the save; both the
            // failure path and the success path switch it off again.
            _oApp.SilentOperation = true;

            //hide stuff
            hideParts();
            
            //create a new part to be DIN4003-file
            _oPt_DIN4003 = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.ipt", true);

            //hide all work geometries in the new document
            _oPt_DIN4003.ObjectVisibility.AllWorkFeatures = false;
            // The part was created from the template and then opened. Hiding its work features
            // keeps the derived body the only visible geometry.
            _oCD_DIN4003 = _oPt_DIN4003.ComponentDefinition;

            //add a derviedAssemblyDocument
            DerivedAssemblyDefinition oDerive_Simple;
            // The derive reads the assembly from its file on disk, given by FullFileName.
            oDerive_Simple = _oCD_DIN4003.ReferenceComponents.DerivedAssemblyComponents.CreateDefinition(_oDoc.FullFileName);
            // Removing by visibility drops the occurrences that hideParts just hid, so hideParts
            // must run before this definition is added.
            oDerive_Simple.SetRemoveByVisibilityOptions(DerivedGeometryRemovalEnum.kDerivedRemovePartsAndFaces, 0);
            oDerive_Simple.DeriveStyle = DerivedComponentStyleEnum.kDeriveAsSingleBodyNoSeams;
            // Work features, sketches, iMates and parameters of the assembly are all left out, so
            // only the solid comes across.
            oDerive_Simple.IncludeAllTopLevelWorkFeatures = DerivedComponentOptionEnum.kDerivedExcludeAll;
            oDerive_Simple.IncludeAllTopLevelSketches = DerivedComponentOptionEnum.kDerivedExcludeAll;
            oDerive_Simple.IncludeAllTopLeveliMateDefinitions = DerivedComponentOptionEnum.kDerivedExcludeAll;
            oDerive_Simple.IncludeAllTopLevelParameters = DerivedComponentOptionEnum.kDerivedExcludeAll;
            oDerive_Simple.RemoveInternalVoids = true;
            oDerive_Simple.ReducedMemoryMode = true;
            
            //set holes if loop length is zero - no hole to be removed
            if (dLoop == 0)
            {
                // With no measured contour, no openings are patched.
                oDerive_Simple.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchNone, 0.0, 0.0);
            }
            else
            {
                // Openings within the range 0 to dLoop are patched. For example, with dLoop 3.1416
                // a hole whose contour is up to that length is closed.
                oDerive_Simple.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchRange, 0.0, dLoop);
            }
            //set color
            oDerive_Simple.UseColorOverridesFromSource = true;

            try
            {
                DerivedAssemblyComponent oDerive_Simple_DAC = _oCD_DIN4003.ReferenceComponents.DerivedAssemblyComponents.Add(oDerive_Simple);
                // Breaking the link makes the part independent of the assembly, so later edits to
                // the assembly no longer change it. If adding the derived component throws, the
                // empty part is closed unsaved and the step stops.
                oDerive_Simple_DAC.BreakLinkToFile();
            }
            catch (Exception ex)
            {
                _oPt_DIN4003.Close(true);
                // Silent mode is reset here as well, because this path returns before the normal
                // reset.
                _oApp.SilentOperation = false;
                MessageBox.Show("Die Ableitung der Baugruppe ist fehlgeschlagen\n\n" + ex.Message, "Error: Ableitung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _oPt_DIN4003.ReleaseReference();//sonst gibt es Probleme bei der Baugruppe !!
            //save it in the workspace directory
            clsInventorPath oPath = new clsInventorPath();
            // The file goes into a subfolder named after _sAIMD, inside the assembly's workspace.
            // Its name ends in _DIN4003.ipt, which btnDeletFaces_Click and colorIF later replace
            // to build the name of the copy.
            string sWorkspace = oPath._getWorkspace((Document)_oDoc);
            // The false argument means this is a real save-as and not a copy, so the open document
            // is now tied to this file and the later Save writes to it.
            _oPt_DIN4003.SaveAs(sWorkspace + _sAIMD + "\\" + "OBREREN_" + _sAIMD + "_DIN4003.ipt", false);

            //hide all work geometry
            _oPt_DIN4003.ObjectVisibility.AllWorkFeatures = false;
            _oApp.ActiveView.GoHome();
            _oApp.SilentOperation = false;

            // Moves the form from the derive step to the simplify step; grpIF is enabled here but
            // the designer sets it to not visible.
            grpHoles.Enabled = false;
            btnNext.Enabled = false;
            grpSimple.Enabled = true;
            grpIF.Enabled = true;
            btnDeletFaces.Enabled = true;
            lblFaces.Enabled = true;
            //so the MainForm is shown at the end
            _bShowMainWindow = true;
        }

        //hide the parts that are defined in the txt-file
        private void hideParts()
        {
            // Builds a new list on each call. Reading stops at the first blank line, so any names
            // after it are ignored.
            sListFiles = new List<string>();
            _sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\ExcludeParts.txt"))
            {
                StreamReader sr = File.OpenText(_sAppPath + "\\OBREREN_Shell\\ExcludeParts.txt");
                while (!sr.EndOfStream)
                {
                    string sLine = sr.ReadLine();
                    if (sLine.Trim() == "")
                    {
                        break;
                    }
                    sListFiles.Add(sLine.ToLower());
                }
                sr.Close();
                sr = null;
            }
            // The assembly tree is walked only when at least one name was read.
            if (sListFiles.Count > 0) hideRoot();
        }

        //try top of file to hide parts
        private void hideRoot()
        {
            // Visits top-level occurrences, starting at 1. A match hides the occurrence whether it
            // is a part or a subassembly, and only unmatched subassemblies are searched further
            // through hideSub; any error skips that occurrence only.
            for (int i = 1; i <= _oCD.Occurrences.Count; i++)
            {
                try
                {
                    Document oDoc = (Document)_oCD.Occurrences[i].Definition.Document;
                    if (_oCD.Occurrences[i].SubOccurrences.Count == 0)
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName))) _oCD.Occurrences[i].Visible = false;
                    }
                    else
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName))) _oCD.Occurrences[i].Visible = false;
                        else
                            hideSub(_oCD.Occurrences[i]);
                    }
                }
                catch { }
            }
        }

        //try to hide all sub subassemblies
        private void hideSub(ComponentOccurrence oSubOcc)
        {
            // Applies the same rule one level down, recursively. Once a subassembly is hidden, its
            // children are not visited.
            for (int j = 1; j <= oSubOcc.SubOccurrences.Count; j++)
            {
                try
                {
                    Document oDoc = (Document)oSubOcc.SubOccurrences[j].Definition.Document;
                    if (oSubOcc.SubOccurrences[j].SubOccurrences.Count == 0)
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName))) oSubOcc.SubOccurrences[j].Visible = false;
                    }
                    else
                    {
                        if (sListFiles.Contains(getName(oDoc.FullFileName))) oSubOcc.SubOccurrences[j].Visible = false;
                        else
                            hideSub(oSubOcc.SubOccurrences[j]);
                    }
                }
                catch { }
            }
        }

        //get name of full file name
        private string getName(string sFullName)
        {
            // Returns the text after the last backslash in lower case, for example
            // "C:\\A\\Bolt.IPT" becomes "bolt.ipt"; a path with no backslash is returned whole.
            string sName = "";
            string[] sSplit = sFullName.Split(Convert.ToChar("\\"));
            sName = sSplit[sSplit.Length - 1];
            return sName.ToLower();
        }

        #region buttonClick for selection
        //select Face (planar) offset and let it grow
        private void btnSelectFace_Click(object sender, EventArgs e)
        {
            //check if value is ok
            double dNumber = 0;
            try
            {
                dNumber = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Buttons stay disabled while picking, so no other step can start on the part.
            disableButtons();
            doSel = true;
            Face oFace = null;
            clsSelect oSelect = new clsSelect(_oApp);
            while (doSel)
            {
                // Only planar faces can be picked; an empty pick, such as Esc, re-enables the
                // buttons and ends the chain of repeated picks.
                oSelect.Pick(SelectionFilterEnum.kPartFacePlanarFilter, true, "Planare Fläche zum verschliessen wählen");
                if (oSelect.selectedObjects.Count != 0)
                {
                    try
                    {
                        // If the picked object cannot be used as a Face, the exception is ignored
                        // and the loop asks again.
                        dynamic oPlanar = oSelect.selectedObjects[1];
                        oFace = (Face)oPlanar;
                        doSel = false;
                        oSelect.selectedObjects.Clear();
                    }
                    catch { }
                }
                else
                {
                    enableButtons();
                    doSel = false;
                    return;
                }
            }

            //check if value is ok
            try
            {
                // Parsed again because the text box could be edited while the pick was running.
                dNumber = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                enableButtons();
                return;
            }

            // The true argument projects the face's edges into the new sketch, and AddForSolid
            // builds the profile from them.
            PlanarSketch oPlaneSketch = _oPt_DIN4003.ComponentDefinition.Sketches.Add(oFace,true);
            Profile oPRF = oPlaneSketch.Profiles.AddForSolid(true, null, null);

            //check if it adds material
            for (int i = 1; i <= oPRF.Count; i++)
            {
                // Each profile path is forced to add material, so the join extrusion fills the
                // area instead of cutting it.
                if(!oPRF[i].AddsMaterial) oPRF[i].AddsMaterial = true;
            }

            try
            {
                // The typed value is divided by 10 to give centimetres, so 5 extrudes 0.5 cm
                // against the sketch normal and joins the result to the body.
                _oPt_DIN4003.ComponentDefinition.Features.ExtrudeFeatures.AddByDistanceExtent(oPRF, dNumber/10, PartFeatureExtentDirectionEnum.kNegativeExtentDirection, PartFeatureOperationEnum.kJoinOperation);
            }
            catch
            {
                // If the extrusion fails, the sketch is deleted so no unused sketch stays in the
                // part.
                oPlaneSketch.Delete();
                MessageBox.Show("Die Operation konnte nicht durchgeführt werden","Error: Eingabe",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            // Calls itself so the user can pick the next face; the chain ends when a pick comes
            // back empty.
            btnSelectFace_Click(null,null);
        }

        //call extrude dialog for user to define directly
        private void btnSelectRegion_Click(object sender, EventArgs e)
        {
            // Only picks the face and makes the sketch; the user sets the extrusion in Inventor's
            // own dialog.
            disableButtons();
            doSel = true;
            Face oFace = null;

            clsSelect oSelect = new clsSelect(_oApp);
            while (doSel)
            {
                oSelect.Pick(SelectionFilterEnum.kPartFacePlanarFilter, true, "Planare Fläche für Extrusionsdialog wählen");
                if (oSelect.selectedObjects.Count != 0)
                {
                    try
                    {
                        dynamic oPlanar = oSelect.selectedObjects[1];
                        oFace = (Face)oPlanar;
                        doSel = false;
                        oSelect.selectedObjects.Clear();
                    }
                    catch { }
                }
                else
                {
                    enableButtons();
                    doSel = false;
                    return;
                }
            }
            // The sketch has the face edges projected into it, so the extrude command has a
            // profile ready.
            PlanarSketch oPlaneSketch = _oPt_DIN4003.ComponentDefinition.Sketches.Add(oFace, true);
            //now call extrude command
            _oApp.CommandManager.StartCommand(CommandIDEnum.kCreateExtrudeCommand);
            // The buttons are re-enabled right after the command starts, without waiting for the
            // dialog to finish.
            enableButtons();
        }

        //thicken a planar face
        private void btnSelectThick_Click(object sender, EventArgs e)
        {
            //check if value is ok
            double dNumber = 0;
            try
            {
                dNumber = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            disableButtons();
            doSel = true;
            clsSelect oSelect = new clsSelect(_oApp);
            while (doSel)
            {
                // Any face may be picked here, not only planar ones.
                oSelect.Pick(SelectionFilterEnum.kPartFaceFilter, true, "Fläche zum aufdicken wählen");
                if (oSelect.selectedObjects.Count != 0)
                {
                    // The accepted faces stay in oSelect.selectedObjects and are passed straight
                    // to ThickenFeatures.
                    doSel = false;
                }
                else
                {
                    enableButtons();
                    oSelect.selectedObjects.Clear();
                    doSel = false;
                    return;
                }
            }

            //check if value is ok
            try
            {
                dNumber = Convert.ToDouble(txtDistance.Text);
            }
            catch
            {
                MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                enableButtons();
                return;
            }
            try 
	        {	        
		        // Thickens by the typed value divided by 10, in the positive direction, and joins
		        // the result to the body.
		        _oPt_DIN4003.ComponentDefinition.Features.ThickenFeatures.Add(oSelect.selectedObjects,dNumber/10,PartFeatureExtentDirectionEnum.kPositiveExtentDirection,PartFeatureOperationEnum.kJoinOperation);
	        }
	        catch
	        {		
		        MessageBox.Show("Die Operation konnte nicht durchgeführt werden","Error: Eingabe",MessageBoxButtons.OK,MessageBoxIcon.Error);
	        }
            // Repeats until a pick comes back empty, like the face handler.
            btnSelectThick_Click(null,null);
        }

        //dis- and enable button
        private void disableButtons()
        {
            // Hides the delete button and disables the other edit controls while a pick runs;
            // enableButtons undoes exactly these changes.
            btnDeletFaces.Visible = false;
            btnSelectFace.Enabled = false;
            btnSelectRegion.Enabled = false;
            btnSelectThick.Enabled = false;
            grpIF.Enabled = false;
        }

        private void enableButtons()
        {
            btnDeletFaces.Visible = true;
            btnSelectFace.Enabled = true;
            btnSelectRegion.Enabled = true;
            btnSelectThick.Enabled = true;
            grpIF.Enabled = true;
        }
        #endregion buttonClick for selection

        //load logo by iFeature
        private void btnLogo_New_Click(object sender, EventArgs e)
        {
            // Posting the file name first gives the chosen .ide path to the insert command that
            // runs next, so these two calls must stay in this order.
            _oApp.CommandManager.PostPrivateEvent(PrivateEventTypeEnum.kFileNameEvent, sPathIF + "\\" + cmbLogos.Text);
            ControlDefinition oControl_new = _oApp.CommandManager.ControlDefinitions["PartiFeatureInsertCmd"];
            oControl_new.Execute();
        }

        //delete the loops - almost based on inventor logo
        private void btnDeletFaces_Click(object sender, EventArgs e)
        {
            // Builds a new face collection for HighlightFaces to fill before the search runs.
            enableButtons();
            oColl = _oApp.TransientObjects.CreateFaceCollection(null);
            lblFaces.Text = "Anzahl Flächen zum löschen: ";
            
            //try to find those holes for faces deletion
            Cursor.Current = Cursors.WaitCursor;
            // Only the first solid body of the part is searched.
            HighlightFaces(_oPt_DIN4003.ComponentDefinition.SurfaceBodies[1]);
            
            //set to wireframe mode
            _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kWireframeRendering;
            _oPt_DIN4003.Views[1].Update();

            // If nothing was found and the user answers Yes, the flow goes on to saving; No
            // returns with the form still open.
            if (_oPt_DIN4003.SelectSet.Count == 0)
            {
                // keine flächen gefunden
                DialogResult oResult = MessageBox.Show("Es sind keine Flächen zum Löschen gefunden worden - ist das korrekt und wollen Sie zum nächsten Schritt wechseln ?", "Keine Flächen zum Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (oResult == DialogResult.Yes)
                {
                    _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_DIN4003.Views[1].Update();
                }
                else
                {
                    _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_DIN4003.Views[1].Update();
                    return;
                }
            }
            else
            {
                // The faces that were found are selected in the view, so the user can check them
                // before confirming.
                DialogResult oResult = MessageBox.Show("Sollen die vorselektierten Flächen gelöscht werden ?", "Flächen löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (oResult == DialogResult.Yes)
                {
                    try
                    {
                        _oPt_DIN4003.ComponentDefinition.Features.DeleteFaceFeatures.Add(oColl, false);
                    }
                    catch
                    {
                        // If deleting fails, the form stays open and shading is restored, so the
                        // user can fix the openings and try again.
                        MessageBox.Show("Flächen konnten nicht gelöscht werden - noch Öffnungen vorhanden ?\n\nErzeugen sie manuell ein 'Fläche löschen' Feature und die Problembereiche werden Ihnen angezeigt");
                        _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                        _oPt_DIN4003.Views[1].Update();
                        return;
                    }
                }
                else
                {
                    _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                    _oPt_DIN4003.Views[1].Update();
                    return;
                }
                //get back to shaded mode
                _oPt_DIN4003.Views[1].DisplayMode = DisplayModeEnum.kShadedRendering;
                _oPt_DIN4003.Views[1].Update();
            }

            //change name
            _oPt_DIN4003.DisplayName = "OBREREN_" + _sAIMD;
            // The DIN4003 file is saved first. The same document is then saved as a copy under the
            // OBREREN name, so the DIN4003 file stays without the blue color that colorIF applies
            // to the copy only.
            _oPt_DIN4003.Save();

            //save as OBREREN file
            _oPt_DIN4003.SaveAs(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt"), true);

            //color        
            colorIF();

            //so MainForm is shown
            _bShowMainWindow = true;

            // The flag is set before closing so that FormClosing shows the main form again.
            this.Close();
        }

       //color the IF as full blue
        private void colorIF()
        {
            // Opens the saved copy without showing it, gives every iFeature the blue appearance,
            // then saves and closes it. The copy's name comes from replacing the _DIN4003.ipt
            // suffix.
            PartDocument oDoc = (PartDocument)_oApp.Documents.Open(_oPt_DIN4003.FullFileName.Replace("_DIN4003.ipt", "_OBREREN.ipt"),false);
            PartComponentDefinition oPartCompDef = oDoc.ComponentDefinition;
            Asset oBlueColor = createColor(oDoc,"OBREREN_Blue");
            //go through all iFeatures
            for (int i = 1; i <= oPartCompDef.Features.iFeatures.Count; i++)
                oPartCompDef.Features.iFeatures[i].Appearance = oBlueColor;
            oDoc.Save();
            oDoc.Close(true);
            oDoc = null;
        }

        /// <summary>
        /// Looks for an asset named after the active appearance, with newlines removed, followed by
        /// sName. If there is none, it duplicates the active appearance under that name and sets
        /// its diffuse colour to pure blue (0, 0, 255); an existing asset is reused.
        /// </summary>
        private Asset createColor(PartDocument oD,string sName)
        {
            Asset oColor = null;
            //look if already available
            for (int i = 1; i <= oD.Assets.Count; i++)
            {
                if (oD.Assets[i].DisplayName == oD.ActiveAppearance.Name.Replace("\n","") + sName)
                {
                    oColor = oD.Assets[i];
                    break;
                }
            }
            if (oColor == null)
            {
                //duplictae active
                oColor = oD.ActiveAppearance.Duplicate(oD.ActiveAppearance.Name.Replace("\n","") + sName);
                ((ColorAssetValue)oColor["generic_diffuse"]).Value = _oApp.TransientObjects.CreateColor(Convert.ToByte(0), Convert.ToByte(0), Convert.ToByte(255), 1);
            }
            return oColor;
        }
        

        //find all faces of the largest diameter that have a smaller distance between min and max
        private void HighlightFaces(SurfaceBody oBody)
        {
            //clear selection set and collection first
            _oPt_DIN4003.SelectSet.Clear();
            // Clears the selection and the collection so that results from an earlier search are
            // not counted again.
            oColl.Clear();

            //find largest diameter
            double dLargest = 0;
            // Finds the widest shell, measured only along the X extent of each shell's range box.
            foreach (FaceShell oShell in oBody.FaceShells)
            {
                if (dLargest < (oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X))
                    dLargest = (oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X);
                System.Diagnostics.Debug.Print(Convert.ToString(oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X));
            }

            //search for all faces which are smaller and select those
            foreach (FaceShell oShell in oBody.FaceShells)
            {
                //there could be inaccuracies in the length measurement --> round both values to for digits
                if (Math.Round(dLargest,4) != Math.Round((oShell.RangeBox.MaxPoint.X - oShell.RangeBox.MinPoint.X),4))
                {
                    // Every face of each shell whose rounded X width differs from the largest is
                    // collected and selected. For example, widths 12.00004 and 12.0 both round to
                    // 12.0 and are kept, while a shell of width 3.5 is selected.
                    foreach (Face oFace in oShell.Faces)
                    {
                        oColl.Add(oFace);

                        // Updating the count and refreshing for each face shows progress while the
                        // search runs.
                        lblFaces.Text = "Anzahl Flächen zum löschen: " + oColl.Count.ToString();
                        _oPt_DIN4003.SelectSet.Select(oFace);
                        this.Refresh();
                    }
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDerive));
            this.grpIF = new System.Windows.Forms.GroupBox();
            this.btnLogo_New = new System.Windows.Forms.Button();
            this.cmbLogos = new System.Windows.Forms.ComboBox();
            this.grpSimple = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.btnSelectThick = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelectRegion = new System.Windows.Forms.Button();
            this.btnSelectFace = new System.Windows.Forms.Button();
            this.grpHoles = new System.Windows.Forms.GroupBox();
            this.lblLoop = new System.Windows.Forms.Label();
            this.btnLoop = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblFaces = new System.Windows.Forms.Label();
            this.btnDeletFaces = new System.Windows.Forms.Button();
            this.grpIF.SuspendLayout();
            this.grpSimple.SuspendLayout();
            this.grpHoles.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpIF
            // 
            this.grpIF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpIF.Controls.Add(this.btnLogo_New);
            this.grpIF.Controls.Add(this.cmbLogos);
            this.grpIF.Enabled = false;
            this.grpIF.Location = new System.Drawing.Point(5, 258);
            this.grpIF.Name = "grpIF";
            this.grpIF.Padding = new System.Windows.Forms.Padding(2);
            this.grpIF.Size = new System.Drawing.Size(217, 64);
            this.grpIF.TabIndex = 15;
            this.grpIF.TabStop = false;
            this.grpIF.Text = "OBREREN Logo";
            this.grpIF.Visible = false;
            // 
            // btnLogo_New
            // 
            this.btnLogo_New.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogo_New.Location = new System.Drawing.Point(117, 19);
            this.btnLogo_New.Name = "btnLogo_New";
            this.btnLogo_New.Size = new System.Drawing.Size(91, 32);
            this.btnLogo_New.TabIndex = 3;
            this.btnLogo_New.Text = "Logo setzen";
            this.btnLogo_New.UseVisualStyleBackColor = true;
            this.btnLogo_New.Click += new System.EventHandler(this.btnLogo_New_Click);
            // 
            // cmbLogos
            // 
            this.cmbLogos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogos.FormattingEnabled = true;
            this.cmbLogos.Location = new System.Drawing.Point(15, 26);
            this.cmbLogos.Name = "cmbLogos";
            this.cmbLogos.Size = new System.Drawing.Size(89, 21);
            this.cmbLogos.TabIndex = 2;
            // 
            // grpSimple
            // 
            this.grpSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSimple.Controls.Add(this.label1);
            this.grpSimple.Controls.Add(this.txtDistance);
            this.grpSimple.Controls.Add(this.btnSelectThick);
            this.grpSimple.Controls.Add(this.btnSelectRegion);
            this.grpSimple.Controls.Add(this.btnSelectFace);
            this.grpSimple.Enabled = false;
            this.grpSimple.Location = new System.Drawing.Point(5, 143);
            this.grpSimple.Name = "grpSimple";
            this.grpSimple.Size = new System.Drawing.Size(216, 109);
            this.grpSimple.TabIndex = 16;
            this.grpSimple.TabStop = false;
            this.grpSimple.Text = "Geometrie vereinfachen";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Abstand:";
            // 
            // txtDistance
            // 
            this.txtDistance.Location = new System.Drawing.Point(85, 78);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(45, 21);
            this.txtDistance.TabIndex = 14;
            this.txtDistance.Text = "1";
            this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectThick
            // 
            this.btnSelectThick.ImageIndex = 3;
            this.btnSelectThick.ImageList = this.imageList1;
            this.btnSelectThick.Location = new System.Drawing.Point(154, 23);
            this.btnSelectThick.Name = "btnSelectThick";
            this.btnSelectThick.Size = new System.Drawing.Size(42, 42);
            this.btnSelectThick.TabIndex = 13;
            this.btnSelectThick.UseVisualStyleBackColor = true;
            this.btnSelectThick.Click += new System.EventHandler(this.btnSelectThick_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "SelectF_32x32.bmp");
            this.imageList1.Images.SetKeyName(1, "SelectP_32x32.bmp");
            this.imageList1.Images.SetKeyName(2, "SelectS_32x32.bmp");
            this.imageList1.Images.SetKeyName(3, "SelectT_32x32.bmp");
            this.imageList1.Images.SetKeyName(4, "SelectR_32x32.bmp");
            this.imageList1.Images.SetKeyName(5, "Workplane_32x32.bmp");
            // 
            // btnSelectRegion
            // 
            this.btnSelectRegion.ImageIndex = 4;
            this.btnSelectRegion.ImageList = this.imageList1;
            this.btnSelectRegion.Location = new System.Drawing.Point(85, 23);
            this.btnSelectRegion.Name = "btnSelectRegion";
            this.btnSelectRegion.Size = new System.Drawing.Size(42, 42);
            this.btnSelectRegion.TabIndex = 12;
            this.btnSelectRegion.UseVisualStyleBackColor = true;
            this.btnSelectRegion.Click += new System.EventHandler(this.btnSelectRegion_Click);
            // 
            // btnSelectFace
            // 
            this.btnSelectFace.ImageIndex = 0;
            this.btnSelectFace.ImageList = this.imageList1;
            this.btnSelectFace.Location = new System.Drawing.Point(19, 23);
            this.btnSelectFace.Name = "btnSelectFace";
            this.btnSelectFace.Size = new System.Drawing.Size(42, 42);
            this.btnSelectFace.TabIndex = 11;
            this.btnSelectFace.UseVisualStyleBackColor = true;
            this.btnSelectFace.Click += new System.EventHandler(this.btnSelectFace_Click);
            // 
            // grpHoles
            // 
            this.grpHoles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpHoles.Controls.Add(this.lblLoop);
            this.grpHoles.Controls.Add(this.btnLoop);
            this.grpHoles.Location = new System.Drawing.Point(5, 5);
            this.grpHoles.Name = "grpHoles";
            this.grpHoles.Padding = new System.Windows.Forms.Padding(2);
            this.grpHoles.Size = new System.Drawing.Size(216, 72);
            this.grpHoles.TabIndex = 23;
            this.grpHoles.TabStop = false;
            this.grpHoles.Text = "Öffnungen schliessen (Optional)";
            // 
            // lblLoop
            // 
            this.lblLoop.AutoSize = true;
            this.lblLoop.Location = new System.Drawing.Point(16, 34);
            this.lblLoop.Name = "lblLoop";
            this.lblLoop.Size = new System.Drawing.Size(32, 13);
            this.lblLoop.TabIndex = 10;
            this.lblLoop.Text = "L = 0";
            // 
            // btnLoop
            // 
            this.btnLoop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoop.Location = new System.Drawing.Point(101, 20);
            this.btnLoop.Name = "btnLoop";
            this.btnLoop.Size = new System.Drawing.Size(105, 40);
            this.btnLoop.TabIndex = 8;
            this.btnLoop.Text = "Kontur wählen";
            this.btnLoop.UseVisualStyleBackColor = true;
            this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(152, 83);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(69, 40);
            this.btnNext.TabIndex = 24;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblFaces
            // 
            this.lblFaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFaces.AutoSize = true;
            this.lblFaces.Location = new System.Drawing.Point(21, 266);
            this.lblFaces.Name = "lblFaces";
            this.lblFaces.Size = new System.Drawing.Size(153, 13);
            this.lblFaces.TabIndex = 26;
            this.lblFaces.Text = "Anzahl Flächen zum löschen: 0";
            // 
            // btnDeletFaces
            // 
            this.btnDeletFaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeletFaces.Enabled = false;
            this.btnDeletFaces.Location = new System.Drawing.Point(74, 292);
            this.btnDeletFaces.Name = "btnDeletFaces";
            this.btnDeletFaces.Size = new System.Drawing.Size(148, 42);
            this.btnDeletFaces.TabIndex = 25;
            this.btnDeletFaces.Text = "Innere Flächen löschen";
            this.btnDeletFaces.UseVisualStyleBackColor = true;
            this.btnDeletFaces.Click += new System.EventHandler(this.btnDeletFaces_Click);
            // 
            // frmDerive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(227, 339);
            this.Controls.Add(this.lblFaces);
            this.Controls.Add(this.btnDeletFaces);
            this.Controls.Add(this.grpHoles);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.grpSimple);
            this.Controls.Add(this.grpIF);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDerive";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "Geometrien vereinfachen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDerive_FormClosing);
            this.Load += new System.EventHandler(this.frmDerive_Load);
            this.grpIF.ResumeLayout(false);
            this.grpSimple.ResumeLayout(false);
            this.grpSimple.PerformLayout();
            this.grpHoles.ResumeLayout(false);
            this.grpHoles.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Control fields created by InitializeComponent. btnNext_Click switches grpHoles, btnNext,
        /// grpSimple, grpIF, btnDeletFaces and lblFaces to move from the derive step to the
        /// simplify step.
        /// </summary>
        private System.Windows.Forms.GroupBox grpIF;
        private System.Windows.Forms.Button btnLogo_New;
        private System.Windows.Forms.ComboBox cmbLogos;
        private System.Windows.Forms.GroupBox grpSimple;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its default text is "1". The face and thicken handlers parse it and divide it by 10.
        /// </summary>
        private System.Windows.Forms.TextBox txtDistance;
        private System.Windows.Forms.Button btnSelectThick;
        private System.Windows.Forms.Button btnSelectRegion;
        private System.Windows.Forms.Button btnSelectFace;
        private System.Windows.Forms.GroupBox grpHoles;
        private System.Windows.Forms.Button btnLoop;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblFaces;
        private System.Windows.Forms.Button btnDeletFaces;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Shows the contour length in millimetres, as set by btnLoop_Click.
        /// </summary>
        private System.Windows.Forms.Label lblLoop;

        #endregion
    }
}
