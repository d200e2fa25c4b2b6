/*
 * Turns the visible parts of an Inventor assembly into derived single-body parts saved as
 * OBREREN_<AIMD>_<n>_OBREREN.ipt. In the existing-structure mode btnSave builds one helper
 * assembly per visible, unsuppressed top-level occurrence from the Norm.iam template. It saves
 * that helper as OBREREN_n.iam, has createDerivedParts derive a part from it, then deletes it. In
 * the new-structure mode the user builds helpers by hand (btnNewAssy, then btnSelInstance or
 * btnAllVisivble, then btnSaveTempAssy), and btnSave later derives a part from each numbered file.
 * The handlers share oHAssy, iNumHAssies, sPathOut, dLoop (hole patching set by btnLoop) and the
 * chosen base color.
 */
using Inventor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ShellPart
{
	public class frmAssyStructure : Form
	{
		Inventor.Application _oApp;
		/// <summary>
		/// Used only to create identity matrices that receive a copied occurrence placement.
		/// </summary>
		TransientGeometry _oTG;
		private GroupBox grpStructure;
		private RadioButton radNewAssy;
		private RadioButton radAsUsual;
		private GroupBox grpNewAssy;
		private Button btnSave;
		private Button btnSelInstance;
		private ImageList imageList1;
		private Button btnNewAssy;
		private Button btnSaveTempAssy;
		private Button btnShowNewAssy;
		private Button btnAllVisivble;
		private Label lblProgress;
		private GroupBox grpHoles;
		private Button btnLoop;
		private Label lblLoop;
		private GroupBox grpColor;
		private Label label1;
		private ComboBox cmbBaseColors;
		/// <summary>
		/// Receives the chosen base color line in createDerivedParts and is saved there.
		/// </summary>
		private ShellPart.Properties.Settings mySettings = new ShellPart.Properties.Settings();//für Remember Settings

		/// <summary>
		/// Index for SetWindowLong; setting it in Load makes the Inventor main frame the owner of
		/// this window so it stays in front of Inventor.
		/// </summary>
		public static readonly int GWL_HWNDPARENT = -8;
		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		AssemblyDocument _oDoc = null;
		AssemblyComponentDefinition _oCD = null;

		/// <summary>
		/// Helper assembly being filled; it is set to null after each save and close, so the add
		/// handlers need btnNewAssy (or the btnSave loop) to run first.
		/// </summary>
		AssemblyDocument oHAssy = null;
		AssemblyComponentDefinition oHACD = null;

		string _sAppPath = "";
		string sPathOut = "";

		/// <summary>
		/// Also the file suffix: in the new-structure mode it counts btnNewAssy clicks, and in the
		/// existing-structure mode btnSave resets it and counts processed occurrences.
		/// </summary>
		int iNumHAssies = 0;

		clsSelect oSelect = null;
		bool _bShowMainWindow = false;
		string _sAIMD = "";

		/// <summary>
		/// Loop flag for the pick loops; other handlers and FormClosing clear it to stop a running
		/// selection.
		/// </summary>
		bool doSel = true;

		/// <summary>
		/// Loop length picked by btnLoop in internal length units; 0 means no hole patching.
		/// </summary>
		double dLoop = 0;


		/// <summary>
		/// Full lines of BaseColors.txt, index-aligned with cmbBaseColors items so SelectedIndex
		/// can pick the line.
		/// </summary>
		List<string> sListBaseColors = null;

		System.Windows.Forms.Form _fMain = null;

		private System.ComponentModel.IContainer components = null;

		//==============================
		public frmAssyStructure()
		//==============================
		{
			InitializeComponent();
		}

		//====================================================================================================================================
		public frmAssyStructure(Inventor.Application oApp, AssemblyDocument oDoc, System.Windows.Forms.Form fMain, string sAIMD)
		//====================================================================================================================================
		{
			// _oDoc must be a valid assembly because its component definition is read here.
			InitializeComponent();

			_oApp = oApp;
			_oDoc = oDoc;
			_oCD = _oDoc.ComponentDefinition;
			_sAIMD = sAIMD;
			_oTG = _oApp.TransientGeometry;

			_fMain = fMain;
			// The calling form stays hidden while this form is open; FormClosing decides whether
			// it comes back.
			_fMain.Visible = false;
		}

		//==========================================================
		private void frmAssyStructure_Load(object sender, EventArgs e)
		//==========================================================
		{
			// The preview opens as a modal dialog before the rest of Load runs; any failure while
			// getting it is swallowed.
			try
			{

				var images = new[] {
					clsOBREREN.cEWSsolid.GetHelpPic(OBREREN.MediaManagement.MMShared.tool.solid.clsDefinition.SolidSTEP.Union),
				};
				for (int i = 0; i < 1; i++)
					showPreview(images[i]);
			}
			catch { }

			// Directory of the running add-in assembly; the template and color file paths are
			// built from it.
			_sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

			// Without the color file the form closes at once, and FormClosing then closes the main
			// form because _bShowMainWindow is still false.
			if (!fillColors())
			{
				this.Close();
				return;
			}

			IntPtr ptr = SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);

			this.Top = _oApp.ActiveView.Top; 
			// Places the form 100 pixels left of the active view's left edge.
			this.Left = _oApp.ActiveView.Left - 100;

			chkAssy();

			clsInventorPath iPath = new clsInventorPath();
			// The workspace path, _sAIMD and a backslash are concatenated directly, so every
			// helper and result file lands in that folder.
			sPathOut = iPath._getWorkspace((Document)_oDoc) + _sAIMD + "\\";

			// Needs at least one color line; if the file starts with a blank line the combo is
			// empty and index 0 throws.
			cmbBaseColors.SelectedIndex = 0;
		}

		//=========================================================================================
		private void frmAssyStructure_FormClosing(object sender, FormClosingEventArgs e)
		//=========================================================================================
		{
			// The main form is shown again only after btnSave set _bShowMainWindow; any other
			// close also closes it.
			doSel = false;
			if (_bShowMainWindow) _fMain.Visible = true; else _fMain.Close();
		}

		//==============================================
		private void showPreview(System.Drawing.Image iImg)
		//==============================================
		{
			// The image is disposed after the dialog closes, so callers must not reuse it.
			if (iImg != null)
			{
				using (frmPreview oFrmPreview = new frmPreview(iImg)) oFrmPreview.ShowDialog();
				iImg.Dispose();
			}
		}

		//==========================
		private void chkAssy()
		//==========================
		{
			// A visible, unsuppressed part at the top level forces the new-structure mode, because
			// the existing-structure path only copies sub-occurrences and a top-level part has
			// none to copy. Inventor collections are 1-based.
			for (int i = 1; i <= _oCD.Occurrences.Count; i++)
			{
				if (_oCD.Occurrences[i].DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
				{
					if (_oCD.Occurrences[i].Visible && !_oCD.Occurrences[i].Suppressed)
					{
						radNewAssy.Checked = true;
						radAsUsual.Enabled = false;
						return;
					}
				}
			}
		}

		//================================
		private bool fillColors()
		//================================
		{
			// Each line up to the first blank one is kept whole, and its first ';' field is shown;
			// for example "A;B" shows "A" and stores "A;B".
			sListBaseColors = new List<string>();

			if (System.IO.File.Exists(_sAppPath + "\\OBREREN_Shell\\BaseColors.txt"))
			{
				System.IO.StreamReader sReader = System.IO.File.OpenText(_sAppPath + "\\OBREREN_Shell\\BaseColors.txt");

				while (!sReader.EndOfStream)
				{
					string sLine = sReader.ReadLine();
					// Reading stops at the first blank line, so any lines after it are ignored.
					if (sLine.Trim() == "") break;
					sListBaseColors.Add(sLine);

					string[] sHelp = sLine.Split(Convert.ToChar(";"));
					cmbBaseColors.Items.Add(sHelp[0]);
				}
				sReader.Close();
				sReader = null;
			}
			else
			{
				MessageBox.Show("Die Datei \n\n" + _sAppPath + "\\OBREREN_Shell\\BaseColors.txt" + "\n\n konnte nicht gefunden werden", "Error: Colors", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		//===============================================
		private void radAsUsual_CheckedChanged(object sender, EventArgs e)
		//===============================================
		{
			if (radAsUsual.Checked)
			{
				grpNewAssy.Enabled = false;
				btnSave.Enabled = true;
			}
		}

		//===============================================
		private void radNewAssy_CheckedChanged(object sender, EventArgs e)
		//===============================================
		{
			if (radNewAssy.Checked)
			{
				grpNewAssy.Enabled = true;
				btnSave.Enabled = false;
			}
		}

		//==========================================================
		private void btnNewAssy_Click(object sender, EventArgs e)
		//==========================================================
		{
			// Opens a visible helper from the template, hides its work features and counts it,
			// then reactivates the original so picks come from there.
			btnSave.Enabled = false;
			btnShowNewAssy.Enabled = false;
			btnSelInstance.Enabled = true;
			btnNewAssy.Enabled = false;
			btnAllVisivble.Enabled = true;

			oHAssy = (AssemblyDocument)_oApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.iam", true);
			oHAssy.ObjectVisibility.AllWorkFeatures = false;
			oHACD = oHAssy.ComponentDefinition;
			iNumHAssies += 1;
			_oDoc.Activate();
		}

		//======================================================
		private void btnSelInstance_Click(object sender, EventArgs e)
		//======================================================
		{
			btnSelInstance.Enabled = false;
			doSel = true;

			ComponentOccurrence oOc = null;

			// Each pick adds the picked leaf's file to the helper at the leaf's placement and
			// hides the original. The handler then calls itself for the next pick, and an empty
			// pick ends the chain and re-enables the buttons.
			oSelect = new clsSelect(_oApp);

			while (doSel)
			{
				oSelect.Pick(SelectionFilterEnum.kAssemblyLeafOccurrenceFilter, true, "Komponente für neues Assembly wählen");

				if (oSelect.selectedObjects.Count != 0)
				{
					oOc = (ComponentOccurrence)oSelect.selectedObjects[1];
					doSel = false;
					oSelect.selectedObjects.Clear();
				}
				else
				{
					btnSelInstance.Enabled = true;
					btnAllVisivble.Enabled = true;
					btnSaveTempAssy.Enabled = true;
					btnShowNewAssy.Enabled = true;
					doSel = false;
					return;
				}
			}
			// An identity matrix transformed by the occurrence's placement gives the same position
			// in the helper.
			Matrix oMx = _oTG.CreateMatrix();

			oMx.TransformBy(oOc.Transformation);
			oHAssy.ComponentDefinition.Occurrences.Add(oOc.ReferencedDocumentDescriptor.FullDocumentName, oMx);
			// Hiding the original keeps it from being picked again and shows what still remains.
			oOc.Visible = false;
			btnSelInstance_Click(null, null);
		}

		//=======================================================
		private void btnShowNewAssy_Click(object sender, EventArgs e)
		//=======================================================
		{
			doSel = false;
			try
			{
				// oSelect is null if no pick has been started yet, hence the empty catch.
				oSelect._bStillSelecting = false;
			}
			catch { }

			// The button caption doubles as the toggle state between the helper view and the
			// original view.
			if (btnShowNewAssy.Text == "Neues Assembly anzeigen")
			{
				btnNewAssy.Enabled = false;
				btnSelInstance.Enabled = false;
				btnSaveTempAssy.Enabled = false;
				btnAllVisivble.Enabled = false;
				oHAssy.Activate();
				btnShowNewAssy.Text = "Original Assembly anzeigen";
			}
			else
			{
				btnNewAssy.Enabled = false;
				btnSelInstance.Enabled = true;
				btnSaveTempAssy.Enabled = true;
				btnAllVisivble.Enabled = true;
				_oDoc.Activate();
				btnShowNewAssy.Text = "Neues Assembly anzeigen";
			}
		}

		//========================================================
		private void btnSaveTempAssy_Click(object sender, EventArgs e)
		//========================================================
		{
			doSel = false;
			try
			{
				oSelect._bStillSelecting = false;
			}
			catch { }

			_oApp.SilentOperation = true;
			// The name OBREREN_<iNumHAssies>.iam must match the name btnSave reads back in its
			// manual loop. SilentOperation suppresses Inventor prompts while saving and closing.
			oHAssy.SaveAs(sPathOut + "OBREREN_" + Convert.ToString(iNumHAssies) + ".iam", false);
			oHAssy.Close(true);
			oHAssy = null;
			_oApp.SilentOperation = false;

			btnNewAssy.Enabled = true;
			btnSave.Enabled = true;
			btnShowNewAssy.Enabled = false;
			btnSelInstance.Enabled = false;
			btnSaveTempAssy.Enabled = false;
			btnAllVisivble.Enabled = false;
		}

		//======================================================
		private void btnAllVisivble_Click(object sender, EventArgs e)
		//======================================================
		{
			// Collects every visible top-level occurrence: leaves are copied and hidden, and
			// occurrences with sub-occurrences are handled recursively by AddAllVisibleSub.
			for (int i = 1; i <= _oCD.Occurrences.Count; i++)
			{
				if (_oCD.Occurrences[i].Visible)
				{
					if (_oCD.Occurrences[i].SubOccurrences.Count == 0)
					{
						ComponentOccurrence oOc = _oCD.Occurrences[i];
						Matrix oMx = _oTG.CreateMatrix();

						oMx.TransformBy(oOc.Transformation);
						oHAssy.ComponentDefinition.Occurrences.Add(oOc.ReferencedDocumentDescriptor.FullDocumentName, oMx);
						oOc.Visible = false;
					}
					else
					{
						AddAllVisibleSub(_oCD.Occurrences[i]);
					}
				}
			}
			btnShowNewAssy.Enabled = false;
			btnSelInstance.Enabled = false;
			btnAllVisivble.Enabled = false;
			btnSave.Enabled = false;
			// The net result leaves only the show-toggle and the finish button enabled.
			btnShowNewAssy.Enabled = true;
			btnSaveTempAssy.Enabled = true;
		}

		//=============================================================
		private void AddAllVisibleSub(ComponentOccurrence oSubOcc)
		//=============================================================
		{
			// An invisible subassembly is skipped together with everything below it.
			for (int i = 1; i <= oSubOcc.SubOccurrences.Count; i++)
			{
				if (oSubOcc.SubOccurrences[i].Visible)
				{
					if (oSubOcc.SubOccurrences[i].SubOccurrences.Count == 0)
					{
						ComponentOccurrence oOc = oSubOcc.SubOccurrences[i];
						Matrix oMx = _oTG.CreateMatrix();

						oMx.TransformBy(oOc.Transformation);
						oHAssy.ComponentDefinition.Occurrences.Add(oOc.ReferencedDocumentDescriptor.FullDocumentName, oMx);
						oOc.Visible = false;
					}
					else
					{
						AddAllVisibleSub(oSubOcc.SubOccurrences[i]);
					}
				}
			}
		}

		//===========================================
		private void btnSave_Click(object sender, EventArgs e)
		//===========================================
		{
			Cursor.Current = Cursors.WaitCursor;
			grpStructure.Enabled = false;
			grpNewAssy.Enabled = false;
			grpHoles.Enabled = false;
			btnSave.Enabled = false;
			lblProgress.Text = "Neue Baugruppe wird vorbereitet...";
			// The work runs on the UI thread, so Refresh is needed for the label to paint before
			// the long operation.
			this.Refresh();

			_oApp.SilentOperation = true;

			if (radAsUsual.Checked)
			{
				// Numbering follows this counter, not the occurrence index. For example, with
				// top-level occurrences 1 and 3 visible and 2 hidden, the helpers are OBREREN_1
				// and OBREREN_2.
				iNumHAssies = 0;

				for (int i = 1; i <= _oCD.Occurrences.Count; i++)
				{
					if (_oCD.Occurrences[i].Visible && !_oCD.Occurrences[i].Suppressed)
					{
						iNumHAssies += 1;
						lblProgress.Text = "Baugruppe " + Convert.ToString(iNumHAssies) + " wird vorbereitet...";
						this.Refresh();

						// The helper opens invisibly here, unlike the manual mode.
						oHAssy = (AssemblyDocument)_oApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.iam", false);
						addOccs(_oCD.Occurrences[i]);
						oHAssy.SaveAs(sPathOut + "OBREREN_" + Convert.ToString(iNumHAssies) + ".iam", false);
						oHAssy.Close(true);
						oHAssy = null;

						createDerivedParts(iNumHAssies);

						// The helper is deleted only after createDerivedParts has saved a part
						// that no longer links to it.
						System.IO.File.Delete(sPathOut + "OBREREN_" + Convert.ToString(iNumHAssies) + ".iam");
					}
				}
			}
			else
			{
				// In the manual mode iNumHAssies counts the helper assemblies started with
				// btnNewAssy. Each one is expected to have been saved as OBREREN_i.iam by
				// btnSaveTempAssy before this runs.
				for (int i = 1; i <= iNumHAssies; i++)
				{
					lblProgress.Text = "Baugruppe " + Convert.ToString(i) + " wird vorbereitet...";
					this.Refresh();

					createDerivedParts(i);

					System.IO.File.Delete(sPathOut + "OBREREN_" + Convert.ToString(i) + ".iam");
				}
			}
			_oApp.SilentOperation = false;
			Cursor.Current = Cursors.Default;
			_bShowMainWindow = true;
			this.Close();
		}

		//======================================================
		private void addOccs(ComponentOccurrence oOc)
		//======================================================
		{
			// Copies visible, unsuppressed parts directly below the occurrence at their own
			// Transformation and recurses into subassemblies; other document types are ignored.
			foreach (ComponentOccurrence oLKO in oOc.SubOccurrences)
			{
				if (oLKO.Visible && !oLKO.Suppressed)
				{
					if (oLKO.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
					{
						dynamic oLKD = oLKO.Definition.Document;
						oHAssy.ComponentDefinition.Occurrences.Add(oLKD.FullFileName, oLKO.Transformation);
					}
					if (oLKO.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
					{
						addSubOccs(oLKO);
					}
				}
			}
		}

		//=====================================================
		private void addSubOccs(ComponentOccurrence oSubOc)
		//=====================================================
		{
			// Applies the same visibility, suppression and type rules as addOccs at every deeper
			// level.
			foreach (ComponentOccurrence oLKO in oSubOc.SubOccurrences)
			{
				if (oLKO.Visible && !oLKO.Suppressed)
				{
					if (oLKO.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
					{
						dynamic oLKD = oLKO.Definition.Document;
						oHAssy.ComponentDefinition.Occurrences.Add(oLKD.FullFileName, oLKO.Transformation);
					}
					if (oLKO.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
					{
						addSubOccs(oLKO);
					}
				}
			}
		}

		//============================================
		private void createDerivedParts(int iNum)
		//============================================
		{
			// Derives the helper into a new part as a single body with seams, without sketches or
			// work features and with the source colors. Holes are patched up to dLoop when it is
			// positive and not patched otherwise.
			PartDocument oHPart = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.ipt", false);

			DerivedAssemblyDefinition oDAD = oHPart.ComponentDefinition.ReferenceComponents.DerivedAssemblyComponents.CreateDefinition(sPathOut + "OBREREN_" + Convert.ToString(iNum) + ".iam");
			oDAD.DeriveStyle = DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
			oDAD.ReducedMemoryMode = true;
			oDAD.UseColorOverridesFromSource = true;
			oDAD.IncludeAllTopLevelSketches = DerivedComponentOptionEnum.kDerivedExcludeAll;
			oDAD.IncludeAllTopLevelWorkFeatures = DerivedComponentOptionEnum.kDerivedExcludeAll;
			oDAD.IndependentSolidsOnFailedBoolean = true;
			if (dLoop > 0) oDAD.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchRange, 0, dLoop);
			else oDAD.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchNone, 0, 0);

			DerivedAssemblyComponent oDAC = oHPart.ComponentDefinition.ReferenceComponents.DerivedAssemblyComponents.Add(oDAD);
			// Breaking the link lets the temporary OBREREN_n.iam be deleted right after this
			// returns without leaving the part pointing at a missing file.
			oDAC.SuppressLinkToFile = true;

			oHPart.DisplayName = "OBREREN_" + _sAIMD + "_" + Convert.ToString(iNum);

			// Stores the full color line of the current combo selection; cmbBaseColors needs a
			// valid selection here.
			mySettings.sGroundColor = sListBaseColors[cmbBaseColors.SelectedIndex];
			mySettings.Save();

			oHPart.DisplayName = "OBREREN_" + _sAIMD + "_" + Convert.ToString(iNum) + "_OBREREN"; 

			// Example: with _sAIMD "A" and iNum 2 the part is saved as OBREREN_A_2_OBREREN.ipt in
			// sPathOut and then closed.
			oHPart.SaveAs(sPathOut + "OBREREN_" + _sAIMD + "_" + Convert.ToString(iNum) + "_OBREREN.ipt", false);
			oHPart.Close(true);
			oHPart = null;
		}

		//===========================================
		private void btnLoop_Click(object sender, EventArgs e)
		//===========================================
		{
			btnSave.Enabled = false;
			doSel = true;
			// Each click starts over from 0, so an empty pick clears any earlier loop length.
			dLoop = 0.0;
			lblLoop.Text = "L = 0";
			clsSelect oSel = new clsSelect(_oApp);
			while (doSel)
			{
				// A single edge gives a circumference if its geometry is a circle or an arc,
				// otherwise the straight distance between its end vertices. Several edges are
				// measured as one loop by MeasureTools.
				oSel.Pick(SelectionFilterEnum.kPartEdgeFilter, false, "Kanten wählen");
				if (oSel.selectedObjects.Count == 0)
				{
					btnSave.Enabled = true;
					lblLoop.Text = "L = 0";
					this.Refresh();
					doSel = false;
					return;
				}
				if (oSel.selectedObjects.Count == 1)
				{
					Edge oEdge = (Edge)oSel.selectedObjects[1];
					try
					{
						Circle oCirc = (Circle)oEdge.Geometry;
						// Each cast that does not match throws and is skipped, so only a matching
						// curve type sets dLoop.
						dLoop = oCirc.Radius * 2.0 * Math.PI;
					}
					catch { }
					try
					{
						Arc2d oArc = (Arc2d)oEdge.Geometry;
						dLoop = oArc.Radius * 2.0 * Math.PI;
					}
					catch { }
					try
					{
						Arc3d oArc = (Arc3d)oEdge.Geometry;
						dLoop = oArc.Radius * 2.0 * Math.PI;
					}
					catch { }

					if (dLoop == 0)
					{
						dLoop = oEdge.StartVertex.Point.DistanceTo(oEdge.StopVertex.Point);
					}
					dLoop = Math.Round(dLoop, 4);
					doSel = false;
				}
				else
				{
					try
					{
						// If measuring fails dLoop stays 0, which turns hole patching off.
						dLoop = _oApp.MeasureTools.GetLoopLength(oSel.selectedObjects);
						dLoop = Math.Round(dLoop, 4);
					}
					catch { }
					doSel = false;
				}
			}
			// Inventor lengths are in centimetres, so ×10 shows millimetres; radius 1.5 gives
			// 9.4248 and the label "L = 94.248".
			lblLoop.Text = "L = " + Math.Round(dLoop * 10.0, 3).ToString();
			btnSave.Enabled = true;
		}

		// -------------------------------------------------
		// Dispose the form
		// -------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: grpNewAssy and its buttons start disabled, radAsUsual starts checked,
		/// and the Load, FormClosing and click handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssyStructure));
			this.grpStructure = new System.Windows.Forms.GroupBox();
			this.radNewAssy = new System.Windows.Forms.RadioButton();
			this.radAsUsual = new System.Windows.Forms.RadioButton();
			this.grpNewAssy = new System.Windows.Forms.GroupBox();
			this.btnAllVisivble = new System.Windows.Forms.Button();
			this.btnSaveTempAssy = new System.Windows.Forms.Button();
			this.btnShowNewAssy = new System.Windows.Forms.Button();
			this.btnSelInstance = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnNewAssy = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.lblProgress = new System.Windows.Forms.Label();
			this.grpHoles = new System.Windows.Forms.GroupBox();
			this.lblLoop = new System.Windows.Forms.Label();
			this.btnLoop = new System.Windows.Forms.Button();
			this.grpColor = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbBaseColors = new System.Windows.Forms.ComboBox();
			this.grpStructure.SuspendLayout();
			this.grpNewAssy.SuspendLayout();
			this.grpHoles.SuspendLayout();
			this.grpColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpStructure
			// 
			this.grpStructure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpStructure.Controls.Add(this.radNewAssy);
			this.grpStructure.Controls.Add(this.radAsUsual);
			this.grpStructure.Location = new System.Drawing.Point(5, 5);
			this.grpStructure.Name = "grpStructure";
			this.grpStructure.Size = new System.Drawing.Size(217, 78);
			this.grpStructure.TabIndex = 9;
			this.grpStructure.TabStop = false;
			this.grpStructure.Text = "Assembly Struktur";
			// 
			// radNewAssy
			// 
			this.radNewAssy.Location = new System.Drawing.Point(11, 47);
			this.radNewAssy.Name = "radNewAssy";
			this.radNewAssy.Size = new System.Drawing.Size(195, 24);
			this.radNewAssy.TabIndex = 6;
			this.radNewAssy.Text = "neue Assemblystruktur erzeugen";
			this.radNewAssy.UseVisualStyleBackColor = true;
			this.radNewAssy.CheckedChanged += new System.EventHandler(this.radNewAssy_CheckedChanged);
			// 
			// radAsUsual
			// 
			this.radAsUsual.Checked = true;
			this.radAsUsual.Location = new System.Drawing.Point(11, 17);
			this.radAsUsual.Name = "radAsUsual";
			this.radAsUsual.Size = new System.Drawing.Size(195, 24);
			this.radAsUsual.TabIndex = 5;
			this.radAsUsual.TabStop = true;
			this.radAsUsual.Text = "bestehende Assemblystruktur ";
			this.radAsUsual.UseVisualStyleBackColor = true;
			this.radAsUsual.CheckedChanged += new System.EventHandler(this.radAsUsual_CheckedChanged);
			// 
			// grpNewAssy
			// 
			this.grpNewAssy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpNewAssy.Controls.Add(this.btnAllVisivble);
			this.grpNewAssy.Controls.Add(this.btnSaveTempAssy);
			this.grpNewAssy.Controls.Add(this.btnShowNewAssy);
			this.grpNewAssy.Controls.Add(this.btnSelInstance);
			this.grpNewAssy.Controls.Add(this.btnNewAssy);
			this.grpNewAssy.Enabled = false;
			this.grpNewAssy.Location = new System.Drawing.Point(6, 166);
			this.grpNewAssy.Margin = new System.Windows.Forms.Padding(2);
			this.grpNewAssy.Name = "grpNewAssy";
			this.grpNewAssy.Size = new System.Drawing.Size(217, 184);
			this.grpNewAssy.TabIndex = 10;
			this.grpNewAssy.TabStop = false;
			this.grpNewAssy.Text = "Neue Assembly Struktur erzeugen";
			// 
			// btnAllVisivble
			// 
			this.btnAllVisivble.Enabled = false;
			this.btnAllVisivble.Location = new System.Drawing.Point(136, 24);
			this.btnAllVisivble.Name = "btnAllVisivble";
			this.btnAllVisivble.Size = new System.Drawing.Size(69, 42);
			this.btnAllVisivble.TabIndex = 20;
			this.btnAllVisivble.Text = "Alles sichtbare";
			this.btnAllVisivble.UseVisualStyleBackColor = true;
			this.btnAllVisivble.Click += new System.EventHandler(this.btnAllVisivble_Click);
			// 
			// btnSaveTempAssy
			// 
			this.btnSaveTempAssy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveTempAssy.Enabled = false;
			this.btnSaveTempAssy.Location = new System.Drawing.Point(107, 136);
			this.btnSaveTempAssy.Name = "btnSaveTempAssy";
			this.btnSaveTempAssy.Size = new System.Drawing.Size(99, 42);
			this.btnSaveTempAssy.TabIndex = 19;
			this.btnSaveTempAssy.Text = "Assembly abschliessen";
			this.btnSaveTempAssy.UseVisualStyleBackColor = true;
			this.btnSaveTempAssy.Click += new System.EventHandler(this.btnSaveTempAssy_Click);
			// 
			// btnShowNewAssy
			// 
			this.btnShowNewAssy.Enabled = false;
			this.btnShowNewAssy.Location = new System.Drawing.Point(13, 80);
			this.btnShowNewAssy.Name = "btnShowNewAssy";
			this.btnShowNewAssy.Size = new System.Drawing.Size(128, 42);
			this.btnShowNewAssy.TabIndex = 18;
			this.btnShowNewAssy.Text = "Neues Assembly anzeigen";
			this.btnShowNewAssy.UseVisualStyleBackColor = true;
			this.btnShowNewAssy.Click += new System.EventHandler(this.btnShowNewAssy_Click);
			// 
			// btnSelInstance
			// 
			this.btnSelInstance.Enabled = false;
			this.btnSelInstance.ImageIndex = 7;
			this.btnSelInstance.ImageList = this.imageList1;
			this.btnSelInstance.Location = new System.Drawing.Point(75, 24);
			this.btnSelInstance.Name = "btnSelInstance";
			this.btnSelInstance.Size = new System.Drawing.Size(42, 42);
			this.btnSelInstance.TabIndex = 17;
			this.btnSelInstance.UseVisualStyleBackColor = true;
			this.btnSelInstance.Click += new System.EventHandler(this.btnSelInstance_Click);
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
			this.imageList1.Images.SetKeyName(6, "Assembly_32x32.bmp");
			this.imageList1.Images.SetKeyName(7, "SelectI_32x32.bmp");
			// 
			// btnNewAssy
			// 
			this.btnNewAssy.ImageIndex = 6;
			this.btnNewAssy.ImageList = this.imageList1;
			this.btnNewAssy.Location = new System.Drawing.Point(13, 24);
			this.btnNewAssy.Name = "btnNewAssy";
			this.btnNewAssy.Size = new System.Drawing.Size(42, 42);
			this.btnNewAssy.TabIndex = 16;
			this.btnNewAssy.UseVisualStyleBackColor = true;
			this.btnNewAssy.Click += new System.EventHandler(this.btnNewAssy_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(140, 447);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(82, 32);
			this.btnSave.TabIndex = 14;
			this.btnSave.Text = "Weiter";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblProgress
			// 
			this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblProgress.AutoSize = true;
			this.lblProgress.Location = new System.Drawing.Point(18, 424);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(11, 13);
			this.lblProgress.TabIndex = 15;
			this.lblProgress.Text = "-";
			// 
			// grpHoles
			// 
			this.grpHoles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpHoles.Controls.Add(this.lblLoop);
			this.grpHoles.Controls.Add(this.btnLoop);
			this.grpHoles.Location = new System.Drawing.Point(4, 89);
			this.grpHoles.Name = "grpHoles";
			this.grpHoles.Padding = new System.Windows.Forms.Padding(2);
			this.grpHoles.Size = new System.Drawing.Size(217, 72);
			this.grpHoles.TabIndex = 25;
			this.grpHoles.TabStop = false;
			this.grpHoles.Text = "Öffnungen schliessen (Optional)";
			// 
			// lblLoop
			// 
			this.lblLoop.AutoSize = true;
			this.lblLoop.Location = new System.Drawing.Point(20, 35);
			this.lblLoop.Name = "lblLoop";
			this.lblLoop.Size = new System.Drawing.Size(32, 13);
			this.lblLoop.TabIndex = 9;
			this.lblLoop.Text = "L = 0";
			// 
			// btnLoop
			// 
			this.btnLoop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoop.Location = new System.Drawing.Point(100, 21);
			this.btnLoop.Name = "btnLoop";
			this.btnLoop.Size = new System.Drawing.Size(105, 40);
			this.btnLoop.TabIndex = 8;
			this.btnLoop.Text = "Kontur wählen";
			this.btnLoop.UseVisualStyleBackColor = true;
			this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
			// 
			// grpColor
			// 
			this.grpColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpColor.Controls.Add(this.label1);
			this.grpColor.Controls.Add(this.cmbBaseColors);
			this.grpColor.Location = new System.Drawing.Point(5, 355);
			this.grpColor.Name = "grpColor";
			this.grpColor.Size = new System.Drawing.Size(217, 56);
			this.grpColor.TabIndex = 26;
			this.grpColor.TabStop = false;
			this.grpColor.Text = "Grundfarbe wählen";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Grundfarbe:";
			// 
			// cmbBaseColors
			// 
			this.cmbBaseColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBaseColors.FormattingEnabled = true;
			this.cmbBaseColors.Location = new System.Drawing.Point(105, 20);
			this.cmbBaseColors.Name = "cmbBaseColors";
			this.cmbBaseColors.Size = new System.Drawing.Size(105, 21);
			this.cmbBaseColors.TabIndex = 10;
			// 
			// frmAssyStructure
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(227, 484);
			this.Controls.Add(this.grpColor);
			this.Controls.Add(this.grpHoles);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.grpNewAssy);
			this.Controls.Add(this.grpStructure);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAssyStructure";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.ShowInTaskbar = false;
			this.Text = "Assembly Struktur";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAssyStructure_FormClosing);
			this.Load += new System.EventHandler(this.frmAssyStructure_Load);
			this.grpStructure.ResumeLayout(false);
			this.grpNewAssy.ResumeLayout(false);
			this.grpHoles.ResumeLayout(false);
			this.grpHoles.PerformLayout();
			this.grpColor.ResumeLayout(false);
			this.grpColor.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
