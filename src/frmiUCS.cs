/*
 * Creates a user coordinate system (UCS) in the active Inventor part, from either a planar face or
 * work plane plus a cylindrical or conical shaft face, or from an origin point plus two points
 * that give the Z direction. The workflow runs step by step through hidden buttons: each selection
 * handler runs a pick loop through clsSelect, stores its result in fields such as oPlane or
 * oPt_UCS, and shows the button for the next step. After a UCS is added, getUCS_Name numbers it
 * under the prefix chosen in the combo box, using the attribute sets that getAllUCS collects. The
 * rotate and flip buttons then change the transformation of the UCS held in oUCS. Load reads the
 * prefixes from a text file beside the assembly and ties the window to Inventor's main frame, and
 * the calling form stays hidden until this one closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

using Inventor;
using Define = OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition;

namespace ShellPart
{
    /// <summary>
    /// Dialog to Create iUCS Workplane to orient shafts from round or square surfaces
    /// 
    /// </summary>
    public partial class frmiUCS : Form
    {
        #region Externe Deklarationen

        /// <summary>
        /// With GWL_HWNDPARENT (-8), this call sets the owner of a top-level window; Load uses it
        /// to make Inventor's main frame own this form, so the form stays above it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        public static readonly int GWL_HWNDPARENT = -8;
        #endregion

        #region globale Variablen - Deklaration
        /// <summary>
        /// Set by the second constructor and released to null in FormClosing.
        /// </summary>
        private Inventor.Application _oApp = null;
        /// <summary>
        /// The part document, its definition and the transient geometry factory are all taken in
        /// Load, so they are valid only after Load has run.
        /// </summary>
        private Inventor.PartDocument _oDoc = null;
        private Inventor.PartComponentDefinition _oCD = null;
        private Inventor.TransientGeometry _oTG = null;
        /// <summary>
        /// The folder of the executing assembly, ending in a backslash.
        /// </summary>
        private String _sAppPath = "";
        
        /// <summary>
        /// A new instance is created for every pick step, and FormClosing stops its selection
        /// through _bStillSelecting.
        /// </summary>
        private clsSelect oSelect = null;               // Klasse zur Komponentenselektion
        private Boolean doSel = false;                  // Schalter für die Objektselektion
        /// <summary>
        /// Set by the face step and read by the shaft step; it keeps its value between runs, so a
        /// later shaft pick can reuse an earlier plane.
        /// </summary>
        private Inventor.Plane oPlane = null;
        private Inventor.Face oFaceShaft = null;
        private Vector oVect = null;
        /// <summary>
        /// Scratch matrix: each selection step sets it to null, and each UCS creation, rotation or
        /// flip builds it new.
        /// </summary>
        private Matrix oMat = null;
        /// <summary>
        /// The UCS most recently created by either workflow; rotate, flip and the attribute code in
        /// getUCS_Name all act on it, so it must be set before they run.
        /// </summary>
        private UserCoordinateSystem oUCS = null;
        private Point oPt_UCS = null;
        /// <summary>
        /// Holds the single picked entity of the current point step; getPoint reads only item 1.
        /// </summary>
        private ObjectCollection oObj = null;
        private Point oPt_Vect_1 = null;
        private Point oPt_Vect_2 = null;
        private Vector oVect_Z = null;
        private Form fShellAct = null;                  // Anzeigen des Shell Dialogs abwschalten beim Aufruf dieses Form

        private List<String> sListUCS = null;
        private List<UserCoordinateSystem> oListUCS = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public frmiUCS()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Construktor
        /// </summary>
        /// <param name="oInvApp"></param>
        public frmiUCS(Inventor.Application oInvApp, Form fForm)
        {
            // The passed form is hidden at once and shown again in FormClosing, so fForm must not
            // be null.
            InitializeComponent();
            _oApp = oInvApp;
            fShellAct = fForm;
            fShellAct.Visible = false;
        }

        private void frmiUCS_Load(object sender, EventArgs e)
        {
            IntPtr WindowHandle;

            // A failure while fetching or showing the help picture is swallowed, so loading
            // continues; the preview is modal, so the rest of Load runs only after it is closed.
            try
            {
                System.Drawing.Image img = clsOBREREN.cEWSsolid.GetHelpPic(Define.SolidSTEP.CreateWorkPlane);
                if (img != null)
                {
                    frmPreview f = new frmPreview(img);
                    f.ShowDialog();
                }
            }
            catch
            { }

            _oTG = _oApp.TransientGeometry;
            // The active document must be a part: the "as" cast gives null for any other document
            // type, and the next line then throws.
            _oDoc = _oApp.ActiveDocument as Inventor.PartDocument;
            _oCD = _oDoc.ComponentDefinition;

            _oDoc.ObjectVisibility.UCSTriads = true;

            // Makes Inventor's main window the owner of this form; the previous owner handle that
            // comes back is stored in WindowHandle.
            WindowHandle = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
            // Places the form at the top-left corner of the active Inventor view.
            this.Top = _oApp.ActiveView.Top;
            this.Left = _oApp.ActiveView.Left;

            _sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

            // Must come after _sAppPath is set, because fillCombo builds its file path from that
            // value.
            fillCombo();
        }


        /// <summary>
        /// Undoes what Load and the pick loops set up: it turns the triads on, shows the calling
        /// form again, stops any pick that is still running and ends the active Inventor command.
        /// </summary>
        private void frmiUCS_FormClosing(object sender, FormClosingEventArgs e)
        {
            _oDoc.ObjectVisibility.UCSTriads = true;
            fShellAct.Visible = true;
            try
            {
                // oSelect is still null if no selection step was used; the empty catch absorbs
                // that case.
                oSelect._bStillSelecting = false;
            }
            catch
            { }
            _oApp.CommandManager.StopActiveCommand();
            _oApp = null;
        }

        /// <summary>
        /// Reads the prefix list one line at a time and stops at the end of the file or at the
        /// first blank line; for lines "Shaft", "Hub", "", "X" the combo gets Shaft and Hub only.
        /// If the file is missing, the combo stays empty and nothing is selected.
        /// </summary>
        private void fillCombo()
        {
            sListUCS = new List<String>();

            if (File.Exists(_sAppPath + "\\OBREREN_Shell\\UCS.txt"))
            {
                StreamReader rTxt1 = File.OpenText(_sAppPath + "\\OBREREN_Shell\\UCS.txt");

                while (rTxt1.EndOfStream == false)
                {
                    String sLine = rTxt1.ReadLine();
                    if (sLine.Trim() == "") break;         // Abbrechen wenn eine Leerzeile erreicht wird

                    sListUCS.Add(sLine);
                    cmbUCS.Items.Add(sLine);
                }
                rTxt1.Close();
                rTxt1 = null;
            }
            // Setting the index raises SelectedIndexChanged, which hides the step buttons.
            if (cmbUCS.Items.Count > 0)
                cmbUCS.SelectedIndex = 0;
        }

        /// <summary>
        /// Starts the round-shaft workflow again: only face selection is shown, and the later step
        /// and manipulation controls are hidden.
        /// </summary>
        private void btnUCS_Click(object sender, EventArgs e)
        {
            btnSelFace.Visible = true;
            btnFlip.Visible = false;

            btnSelShaft.Visible = false;
            txtAngle.Visible = false;
            btnRotate.Visible = false;
        }

        private void btnSelFace_Click(object sender, EventArgs e)
        {
            oMat = null;
            doSel = true;
            Face oFace = null;
            WorkPlane oWkPln = null;

            // Runs a pick loop. An empty selection, for example after cancelling, hides the shaft
            // button and leaves the handler.
            oSelect = new clsSelect(_oApp);

            while (doSel)
            {
                oSelect.Pick(SelectionFilterEnum.kAllPlanarEntities, true, "Planare Fläche oder Ebene für CSW wählen");

                if (oSelect.selectedObjects.Count != 0)
                {
                    try
                    {
                        // selectedObjects is indexed from 1. If the pick is a work plane, the Face
                        // cast throws, oFace stays null and the WorkPlane cast is tried next; if
                        // both casts fail, doSel stays true and the user is asked to pick again.
                        oFace = (Face)oSelect.selectedObjects[1];
                        doSel = false;
                        oSelect.selectedObjects.Clear();
                        btnSelShaft.Visible = true;
                    }
                    catch
                    { }
                    if (oFace == null)
                    {
                        try
                        {
                            oWkPln = (WorkPlane)oSelect.selectedObjects[1];
                            doSel = false;
                            oSelect.selectedObjects.Clear();
                            btnSelShaft.Visible = true;
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    btnSelShaft.Visible = false;
                    doSel = false;
                    return;
                }
            }
            // Both are null only if no pick was resolved to a face or work plane.
            if ((oFace == null) && (oWkPln == null)) return;

            oVect = _oTG.CreateVector(0, 0, 0);

            // The planar filter lets through only planar entities, so the face geometry is cast to
            // Plane directly.
            if (oFace != null)
            {
                oPlane = (Inventor.Plane)oFace.Geometry;
            }
            else
                oPlane = oWkPln.Plane;

            // Each component of the normal is rounded to 6 decimals before normalizing, so
            // 0.70710678 becomes 0.707107.
            oVect.X = Math.Round(oPlane.Normal.X, 6);
            oVect.Y = Math.Round(oPlane.Normal.Y, 6);
            oVect.Z = Math.Round(oPlane.Normal.Z, 6);

            oVect.Normalize();
            btnSelShaft.Visible = true;
        }

        private void btnSelShaft_Click(object sender, EventArgs e)
        {
            oMat = null;
            doSel = true;
            oFaceShaft = null;

            oSelect = new clsSelect(_oApp);

            while (doSel)
            {
                // Only cylindrical or conical faces can be picked, since both of these surface
                // types provide a base point and an axis.
                SelectionFilterEnum[] myFilter = new SelectionFilterEnum[2];

                myFilter[0] = SelectionFilterEnum.kPartFaceCylindricalFilter;
                myFilter[1] = SelectionFilterEnum.kPartFaceConicalFilter;

                oSelect.Pick(myFilter, true, "Zylindrische oder konische Fläche für CSW wählen");

                if (oSelect.selectedObjects.Count != 0)     // keine Selektion für ESC möglich!!
                {
                    oFaceShaft = (Face)oSelect.selectedObjects[1];
                    doSel = false;
                    oSelect.selectedObjects.Clear();
                }
                else
                {
                    doSel = false;
                    return;
                }
            }

            // Needs a plane from an earlier face step; without one the handler ends silently after
            // the pick.
            if ((oPlane != null) && (oFaceShaft != null))
            {
                Line myLine = null;


                // The shaft axis is built as a line from the surface's base point along its axis
                // vector. For any other surface type myLine stays null, and the failure that
                // follows is caught by the outer catch.
                if (oFaceShaft.SurfaceType == SurfaceTypeEnum.kCylinderSurface)
                {
                    Cylinder myCyl = (Cylinder)oFaceShaft.Geometry;
                    myLine = _oTG.CreateLine(myCyl.BasePoint, myCyl.AxisVector.AsVector());
                }

                if (oFaceShaft.SurfaceType == SurfaceTypeEnum.kConeSurface)
                {
                    Cone myCone = (Cone)oFaceShaft.Geometry;
                    myLine = _oTG.CreateLine(myCone.BasePoint, myCone.AxisVector.AsVector());
                }

                try     // Check ob die Rundung auf einer Seite der Platte ist
                {
                    // The point where the shaft axis meets the plane becomes the UCS origin. If no
                    // point comes back, for example when the axis is parallel to the plane, the
                    // code that follows fails and the outer catch returns without a message.
                    Point oPt = oPlane.IntersectWithLine(myLine);

                    oMat = _oTG.CreateMatrix();                         // Gesamtmatrix um die Achsen zu verdrehen

                    Vector oPVect = _oTG.CreateVector(oPt.X, oPt.Y, oPt.Z);     // PositionsRotationsMatrix

                    // The UCS is first added with the identity transform, then named, then turned
                    // and moved with a second transformation.
                    UserCoordinateSystemDefinition oUCSDef = _oCD.UserCoordinateSystems.CreateDefinition();

                    oUCSDef.Transformation = oMat;      // StartPosition Einheitsmatrix setzen

                    try
                    {
                        oUCS = _oCD.UserCoordinateSystems.Add(oUCSDef);

                        // oUCS must be assigned before this call, because getUCS_Name writes its
                        // attributes to the oUCS field and not to its parameter.
                        getUCS_Name(oUCS, cmbUCS.Text);                         // Namen des iUCS bestimmen und mit Attribut füllen

                        // Ausblenden der iUCS-Achsen
                        oUCS.XAxis.Visible = false;
                        // Hides every axis and plane of the new UCS, leaving only the triad.
                        oUCS.YAxis.Visible = false;
                        oUCS.ZAxis.Visible = false;
                        oUCS.XYPlane.Visible = false;
                        oUCS.XZPlane.Visible = false;
                        oUCS.YZPlane.Visible = false;

                        btnSelFace.Visible = false;
                        btnSelShaft.Visible = false;

                        Vector oZ = oPlane.Normal.AsVector();

                        // The translation is still the identity's zero vector, so oVZ is just the
                        // plane normal; a normal of (0,0,-1) turns the UCS Z (0,0,1) by 180
                        // degrees.
                        Point oOriginPt = _oTG.CreatePoint(oUCS.Transformation.Translation.X, oUCS.Transformation.Translation.Y, oUCS.Transformation.Translation.Z);
                        Point oPt2 = oOriginPt.Copy();
                        oPt2.TranslateBy(oPlane.Normal.AsVector());

                        Vector oVZ = oOriginPt.VectorTo(oPt2);

                        // Rotates the current UCS Z direction onto the plane normal.
                        oMat.SetToRotateTo(oUCS.ZAxis.Line.Direction.AsVector(), oVZ);

                        // The translation is set after SetToRotateTo, so the origin ends up at the
                        // intersection point oPt.
                        oMat.SetTranslation(oPVect);

                        oUCS.Transformation = oMat;
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("UCS konnte nicht erstellt werden... bitte wiederholen...", "Error: UCS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                catch
                {
                    return;
                }
                // On success the selection buttons are hidden and the angle box, rotate and flip
                // are shown.
                btnSelFace.Visible = false;
                btnSelShaft.Visible = false;

                // für die Manipulation
                txtAngle.Visible = true;
                btnRotate.Visible = true;
                btnFlip.Visible = true;
            }
        }

        /// <summary>
        /// setzen des Namens abhängig von der Dialog Einstellung
        /// prüfen ob Workplaneattribut schon besteht
        /// alle existierenden Workplanes des Inventor Dokumentes prüfen
        /// </summary>
        /// <param name="oUCSact"></param>
        /// <param name="sPre"></param>
        private void getUCS_Name(UserCoordinateSystem oUCSact, String sPre)
        {
            // Number choice: i starts at 1 and moves past the trailing "_n" of each UCS already
            // tagged with this prefix. With Sh_1 and Sh_3: 1 equals i, so i=2; 3 is greater than
            // 2, so i=4. A trailing part that is not a number throws out of this method, and the
            // caller's catch handles it.
            getAllUCS(sPre);

            Int16 i = 1;

            for (Int16 j = 0; j < oListUCS.Count; j++)
            {
                String[] s = oListUCS[j].Name.Split((Convert.ToChar("_")));
                Int16 iAct = Convert.ToInt16(s[s.Length - 1]);

                if (iAct == i) i++;
                if (iAct > i) i = (Int16)(iAct + 1);
            }

            Boolean bNameOK = false;
            // If setting the name throws, for example on a UCS whose name clashes but has no
            // attribute, i goes up and the name is tried again.
            while (!bNameOK)
            {
                try
                {
                    oUCSact.Name = sPre + "_" + i.ToString();
                    bNameOK = true;
                }
                catch
                {
                    i++;
                    bNameOK = false;
                }
            }

            // The new UCS has no attribute sets yet, so index 1 is the set just added. The prefix
            // and number are stored as strings, and getAllUCS later reads the Name value back.
            oUCS.AttributeSets.Add("OBREREN_CSW", false);
            oUCS.AttributeSets[1].Add("Name", ValueTypeEnum.kStringType, cmbUCS.Text);
            oUCS.AttributeSets[1].Add("Number", ValueTypeEnum.kStringType, i.ToString());
        }

        private void getAllUCS(String sPrefix)
        {
            oListUCS = new List<UserCoordinateSystem>();

            foreach (UserCoordinateSystem oUCSExisting in _oCD.UserCoordinateSystems)
            {
                try
                {
                    if (oUCSExisting.AttributeSets.Count > 0)
                    {
                        // Only the first attribute set's Name value is compared with the prefix, and
                        // UCS objects whose attribute access throws are skipped. The result feeds
                        // the numbering in getUCS_Name.
                        if (oUCSExisting.AttributeSets[1]["Name"].Value.ToString() == sPrefix)
                            oListUCS.Add(oUCSExisting);

                    }
                }
                catch
                { }
            }
        }
        private void btnRotate_Click(object sender, EventArgs e)
        {
            rotateUCZ_Z(txtAngle.Text);
        }
        private void btnFlip_Click(object sender, EventArgs e)
        {
            flipZ();
        }

        private void rotateUCZ_Z(String sAngle)
        {
            Double dAngle = 0;
            try
            {
                dAngle = Convert.ToDouble(sAngle);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The rotation is applied to the current transformation and written back, so rotations
            // add up; 90 entered four times gives a full turn.
            Matrix oMat_R = oUCS.Transformation;

            // oMat is reused as scratch space and made new here, since each selection step resets
            // it. Degrees are converted to radians, for example 90 / 180 * PI = PI/2, and the
            // rotation is about the current UCS Z axis through its origin.
            oMat = _oTG.CreateMatrix();
            oMat.SetToRotation(dAngle / 180 * Math.PI, oUCS.ZAxis.Line.Direction.AsVector(), oUCS.Origin.Point);
            oMat_R.TransformBy(oMat);

            oUCS.Transformation = oMat_R;
        }

        /// <summary>
        /// Turns the UCS 180 degrees about its own X axis through its origin, which reverses Z and
        /// Y and keeps X; flipping twice gives back the start.
        /// </summary>
        private void flipZ()
        {
            Matrix oMat_R = oUCS.Transformation;

            oMat = _oTG.CreateMatrix();
            oMat.SetToRotation(Math.PI, oUCS.XAxis.Line.Direction.AsVector(), oUCS.Origin.Point);

            oMat_R.TransformBy(oMat);
            oUCS.Transformation = oMat_R;
        }

        /// <summary>
        /// Starts the point workflow again and hides the Z step and the manipulation controls.
        /// </summary>
        private void btnUCS_2_Click(object sender, EventArgs e)
        {
            btnPoint.Visible = true;
            btnFlip2.Visible = false;

            btnZ.Visible = false;
            txtRotZ.Visible = false;
            btnRotZ.Visible = false;
        }

        /// <summary>
        /// Picks the origin, then uses getPoint to turn the picked entity into coordinates.
        /// </summary>
        private void btnPoint_Click(object sender, EventArgs e)
        {
            oMat = null;
            doSel = true;
            oPt_UCS = null;

            oSelect = new clsSelect(_oApp);
            oObj = _oApp.TransientObjects.CreateObjectCollection();

            while (doSel)
            {
                oSelect.Pick(SelectionFilterEnum.kAllPointEntities, true, "Ursprungspunkt für CSW wählen");

                if (oSelect.selectedObjects.Count != 0)
                {
                    oObj.Add(oSelect.selectedObjects[1]);

                    doSel = false;
                    oSelect.selectedObjects.Clear();

                    // Z selection is shown as soon as something is picked, and hidden again below
                    // if getPoint cannot resolve a point.
                    btnZ.Visible = true;
                }
                else
                {
                    btnZ.Visible = false;
                    doSel = false;
                    return;
                }
            }
            oPt_UCS = getPoint();

            if (oPt_UCS == null)
            {
                System.Windows.Forms.MessageBox.Show("Falsches Element gewählt... bitte wiederholen...", "Error: Selektion", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                btnZ.Visible = false;
                doSel = false;
            }
        }

        /// <summary>
        /// Picks two points one after another; oObj is created new before each pick, so getPoint
        /// always reads the latest pick.
        /// </summary>
        private void btnZ_Click(object sender, EventArgs e)
        {
            oMat = null;
            doSel = true;

            oSelect = new clsSelect(_oApp);
            oObj = _oApp.TransientObjects.CreateObjectCollection();

            while (doSel)
            {
                oSelect.Pick(SelectionFilterEnum.kAllPointEntities, true, "1. Punkt für Z+ Achse wählen");

                if (oSelect.selectedObjects.Count != 0)
                {
                    oObj.Add(oSelect.selectedObjects[1]);

                    doSel = false;
                    oSelect.selectedObjects.Clear();
                }
                else
                {
                    doSel = false;
                    return;
                }
            }
            oPt_Vect_1 = getPoint();

            if (oPt_Vect_1 == null)
            {
                System.Windows.Forms.MessageBox.Show("Falsches Element 1 gewählt... bitte wiederholen...", "Error: Selektion", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                doSel = false;
            }
            else
            {
                oObj.Clear();

                doSel = true;
                oSelect = new clsSelect(_oApp);
                oObj = _oApp.TransientObjects.CreateObjectCollection();

                while (doSel)
                {
                    oSelect.Pick(SelectionFilterEnum.kAllPointEntities, true, "2. Punkt für Z+ Achse wählen");

                    if (oSelect.selectedObjects.Count != 0)
                    {
                        oObj.Add(oSelect.selectedObjects[1]);

                        doSel = false;
                        oSelect.selectedObjects.Clear();
                    }
                    else
                    {
                        doSel = false;
                        return;
                    }
                }
                oPt_Vect_2 = getPoint();

                if (oPt_Vect_2 == null)
                {
                    System.Windows.Forms.MessageBox.Show("Falsches Element 2 gewählt... bitte wiederholen...", "Error: Selektion", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    doSel = false;
                }
                else
                {
                    btnRotZ.Visible = true;
                    txtRotZ.Visible = true;
                    btnFlip2.Visible = true;

                    // The Z direction runs from point 1 to point 2: (0,0,0) to (0,0,10) gives
                    // (0,0,10), so the rotation from global Z is the identity.
                    oVect_Z = oPt_Vect_1.VectorTo(oPt_Vect_2);

                    try
                    {
                        oMat = _oTG.CreateMatrix();
                        Vector oZP = _oTG.CreateVector(0, 0, 1);                    // Vektor Z+ global

                        // The global Z is rotated onto the picked direction, and the origin from
                        // btnPoint is applied as the translation.
                        oMat.SetToRotateTo(oZP, oVect_Z);                           // Matrix mit Vecor oVect erstellen

                        Vector oPVect = _oTG.CreateVector(oPt_UCS.X, oPt_UCS.Y, oPt_UCS.Z);        // PositionsRotationsMatrix

                        oMat.SetTranslation(oPVect);

                        UserCoordinateSystemDefinition oUCSDef = _oCD.UserCoordinateSystems.CreateDefinition();
                        oUCSDef.Transformation = oMat;

                        // Unlike the round workflow, this one leaves the axes and planes of the
                        // new UCS visible.
                        oUCS = _oCD.UserCoordinateSystems.Add(oUCSDef);

                        getUCS_Name(oUCS, cmbUCS.Text);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("UCS konnte nicht erstellt werden... bitte wiederholen...", "Error: UCS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        btnRotZ.Visible = false;
                        txtRotZ.Visible = false;
                        btnFlip2.Visible = false;
                        return;
                    }
                    // The point and Z buttons are hidden only after the UCS has been created and
                    // named.
                    btnZ.Visible = false;
                    btnPoint.Visible = false;
                }
            }
        }

        private void btnRotZ_Click(object sender, EventArgs e)
        {
            rotateUCZ_Z(txtRotZ.Text);
        }

        /// <summary>
        /// Tries the supported point types in order. A failed "as" cast gives null, so the member
        /// access throws and the next type is tried. A sketch point uses its 3D model geometry. If
        /// no type matches, or oObj is empty, the result is null.
        /// </summary>
        private Point getPoint()
        {
            Point oPt = null;
            try
            {
                Vertex oVertex = oObj[1] as Vertex;
                oPt = oVertex.Point;
                return oPt;
            }
            catch { }

            try
            {
                VertexProxy oVertex = oObj[1] as VertexProxy;
                oPt = oVertex.Point;
                return oPt;
            }
            catch { }

            try
            {
                WorkPoint oVertex = oObj[1] as WorkPoint;
                oPt = oVertex.Point;
                return oPt;
            }
            catch { }

            try
            {
                SketchPoint oVertex = oObj[1] as SketchPoint;
                oPt = oVertex.Geometry3d;
                return oPt;
            }
            catch { }

            try
            {
                SketchPoint3D oVertex = oObj[1] as SketchPoint3D;
                oPt = oVertex.Geometry;
                return oPt;
            }
            catch { }

            return null;
        }

        private void btnFlip2_Click(object sender, EventArgs e)
        {
            flipZ();
        }

        /// <summary>
        /// Changing the prefix hides the selection step buttons, so "neues UCS setzen" must be
        /// pressed again. The rotate and flip controls keep their current visibility.
        /// </summary>
        private void cmbUCS_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSelFace.Visible = false;
            btnSelShaft.Visible = false;
            btnZ.Visible = false;
            btnPoint.Visible = false;
        }
    }
}
