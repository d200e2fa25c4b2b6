/*
 * Creates an offset work plane from a planar face or work plane that the user picks. In a part
 * document the plane goes into the active part; in an assembly it goes into the part behind the
 * picked face's occurrence. The constructor hides the calling form, and FormClosing shows it
 * again. On load the form shows an optional help picture, decides between part and assembly by
 * casting the active document, and makes Inventor's main window its owner. Each click of the
 * select button reads a millimetre distance, runs one pick through clsSelect and adds the plane.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using OBREREN.MediaManagement.MMShared.tool.solid;
using Inventor;
using System.Runtime.InteropServices;
using ShellPart;
using System.Drawing;
using stdole;

namespace ShellPart
{
	public partial class frmPlane : Form
	{
		#region Deklarationen
		private Inventor.Application _oApp;
		/// <summary>
		/// On the normal load path only one of these two is set. btnSel_Click takes the part path
		/// when _oPtDoc is non-null.
		/// </summary>
		private Inventor.PartDocument _oPtDoc = null;
		private Inventor.AssemblyDocument _oAssyDoc = null;
		private Inventor.TransientGeometry _oTG = null;
		
		private string _sAppPath = "";
		
		/// <summary>
		/// Called with GWL_HWNDPARENT (-8) to make Inventor's main frame the owner of this form, so
		/// the tool window stays above Inventor.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		public static extern System.IntPtr SetWindowLong(System.IntPtr hWnd, 
		                                                 Int32 nIndex, int dwNewLong);
		/// <summary>
		/// Kept in a field so FormClosing can clear its _bStillSelecting flag while a pick is still
		/// running. doSel controls the selection loops.
		/// </summary>
		private clsSelect oSelect = null;
		private bool doSel = false;
		#endregion
		
		/// <summary>
		/// Builds only the controls. _oApp and fShellAct stay null, so Load and FormClosing need
		/// the other constructor.
		/// </summary>
		public frmPlane()
		{
			InitializeComponent();
		}
		
		
		Form fShellAct = null;
		public frmPlane(Inventor.Application oInvApp, Form fForm)
		{
			InitializeComponent();
			
			_oApp = oInvApp;
			fShellAct = fForm;
			fShellAct.Visible = false;
		}
		private void frmPlane_Load(object sender, EventArgs e)
		{
			
			try {
				// The help picture is optional. A null result or any error skips the preview,
				// which is modal and must be closed before the rest of Load runs.
				System.Drawing.Image img = OBREREN.MediaManagement.MMShared.clsOBREREN.cEWSsolid.GetHelpPic(clsDefinition.SolidSTEP.plane);
				
				if (img!=null) {
					frmPreview fPreview = new frmPreview(img);
					fPreview.ShowDialog();
				}
			} catch {
				
			}
			
			_oTG = _oApp.TransientGeometry;

			try {
				
				// For a part document this cast throws, and the catch then treats the active
				// document as a part.
				_oAssyDoc = (AssemblyDocument)_oApp.ActiveDocument;
			} catch {
				_oPtDoc = (Inventor.PartDocument)_oApp.ActiveDocument;
				
			}
			
			IntPtr result = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND
				                          );
			
			// Places the form at the top-left corner of the active view.
			this.Top = _oApp.ActiveView.Top;
			this.Left = _oApp.ActiveView.Left;
			_sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";
			
			
		}

        public static readonly int GWL_HWNDPARENT = -8;

        /// <summary>
        /// Shows the hidden caller again, ends any pick or command still running, then drops the
        /// application reference.
        /// </summary>
        private void frmPlane_FormClosing(object sender, FormClosingEventArgs e)
		{
            fShellAct.Visible = true;
			try {
				oSelect._bStillSelecting = false;
			} catch {
				
			}
				_oApp.CommandManager.StopActiveCommand();
			_oApp = null;			
		

		}
		
		private void btnSel_Click(object sender, EventArgs e)
		{
			double dDist = 0.0;
			
			try {
				dDist = (Convert.ToDouble(txtDist.Text)/10.0);//mm in cm
			} catch  {
				MessageBox.Show("Der eingegebene Wert ist ungültig - keine Zahl", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		
			if (_oPtDoc != null) {
				addPlanePart(dDist);
			} else {
				addPlaneAssy(dDist);
			}
			_oApp.ActiveView.Update();
			
		}
		
		/// <summary>
		/// The loop runs a single pick, because every branch sets doSel to false. The first item
		/// (the collection is 1-based) is tried as a Face, then as a WorkPlane. If nothing was
		/// picked or neither cast works, no plane is made.
		/// </summary>
		private void addPlanePart(double dDist)
			{
				doSel = true;
				Inventor.Face oFace = null;
				Inventor.WorkPlane oWPlane = null;
				
				oSelect = new clsSelect(_oApp);
				while (doSel) {
					oSelect.Pick(SelectionFilterEnum.kAllPlanarEntities, true, "Planare Fläche oder Ebene für Arbeitsebene wählen");
					
					if (oSelect.selectedObjects.Count != 0) {
						
						try {
							oFace = (Inventor.Face)oSelect.selectedObjects[1];
						} catch {}
	
						if (oFace==null) {
							try {
								oWPlane = (Inventor.WorkPlane)oSelect.selectedObjects[1];
							} catch {}
						}
	
						if ((oFace == null) & (oWPlane == null)) {
							doSel = false;
							return;
						} else {
							doSel = false;
							oSelect.selectedObjects.Clear();
							
						}
					} else {
						doSel = false;
						return;
					}
				}
				
				//build workplane to the face offset from the displayed surface
				
				WorkPlane oPlane=null;
				
				if (oFace != null) {
					oPlane = _oPtDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(oFace, dDist, false);
				} else {
					oPlane = _oPtDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(oWPlane, dDist, false);
				}
				
				oPlane.Visible = true;
				// Setting the document's user work plane visibility as well keeps the new plane
				// visible when user work planes are switched off.
				_oPtDoc.ObjectVisibility.UserWorkPlanes = true;
			}
		
		/// <summary>
		/// Only planar part faces can be picked here, and they arrive as FaceProxy objects in
		/// assembly space. The plane is built in the part document of the face's occurrence, from
		/// the proxy's native face, so it belongs to that part rather than to the assembly.
		/// </summary>
		private void addPlaneAssy(double dDist) {
			doSel = true;
			Inventor.FaceProxy oFace = null;
			Inventor.WorkPlane oWPlane = null;
			
			oSelect = new clsSelect(_oApp);
			while (doSel) {
				oSelect.Pick(SelectionFilterEnum.kPartFacePlanarFilter, true, "Planare Fläche für Arbeitsebene wählen");
				
				if (oSelect.selectedObjects.Count != 0) {
					
					try {
						oFace = (Inventor.FaceProxy)oSelect.selectedObjects[1];
					} catch {}

					if (oFace==null) {
						try {
							oWPlane = (Inventor.WorkPlane)oSelect.selectedObjects[1];
						} catch {}
					}

					if ((oFace == null) & (oWPlane == null)) {
						doSel = false;
						return;
					} else {
						doSel = false;
						oSelect.selectedObjects.Clear();
						
					}
				} else {
					doSel = false;
					return;
				}
			}

			//get the occurrence of the selected face
			ComponentOccurrence oOccurr = null;
			if (oFace != null) oOccurr = oFace.ContainingOccurrence;	
			

			PartDocument oPt = (PartDocument)oOccurr.Definition.Document;
			PartComponentDefinition oPtComponent = oPt.ComponentDefinition;
			
			Face oFaceNative = oFace.NativeObject;
			
			WorkPlane oPlane = null;

			try {
				
				// A failure while adding the plane is reported.
				oPlane = oPt.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(oFaceNative, dDist, false);
				oPlane.Visible = true;
				_oAssyDoc.ObjectVisibility.UserWorkPlanes = true;
			} catch {
				MessageBox.Show("Die Operation konnte nicht durchgeführt werden", "Error: Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		
		}

        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }	
	}	

}
