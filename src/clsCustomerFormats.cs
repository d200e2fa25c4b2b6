/*
 * Exports one customer's assembly into zipped STEP, SAT and OBJ files in two passes over a pair of
 * assemblies. The first pass derives each occurrence of the _OBREREN assembly into its own
 * temporary part, saves it as STEP, has clsOBJ write OBJ/MTL for it, then saves the whole assembly
 * as STEP and SAT. The second pass opens the matching _DIN4003 assembly, collects
 * coordinate-system lines per part through clsCSW, and has clsCSW write them into the assembly
 * STEP. The instance fields sListSTEP, sListToDelete and sListZipNamesOBJ are filled by the
 * per-part methods and drained by the zip methods, so _proceedCustomer must run them in its order.
 */
using Inventor;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;


namespace ShellPart
{
    /// <summary>
    /// Builds a customer export package in two passes: the OBREREN assembly gives per-part STEP,
    /// OBJ and the assembly STEP/SAT, the DIN4003 assembly gives STEP and SAT carrying part
    /// coordinate systems.
    /// </summary>
    class clsCustomerFormats
    {
        #region Variablen
        private Inventor.Application _oApp = null;

        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Form frmMain;

        private Byte bR = 255;
        private Byte bG = 0;
        private Byte bB = 0;

        private List<string> sListAllUCS = null;
        private List<string> sListSTEP = null;
        private clsCSW cCSW = null;

        private string _sPrjPath = "";
        private string _sAppPath = "";
        private string _sAIMD = "";
        private string _sCustName = "";

        private List<string> sListToDelete = null;
        private List<string> sListZipNamesOBJ = null;
        #endregion
        #region Main
        /// <summary>
        /// The DIN4003 assembly path is derived by swapping the suffix, so sAssyOBREREN must end
        /// in "_OBREREN.iam" or both passes open the same file.
        /// </summary>
        internal void _proceedCustomer(Inventor.Application oApp, string sCustName, string sAssyOBREREN, string sAIMD, string sPrjPath, System.Windows.Forms.Label lblText, Form fMain)
        {
            lblProgress = lblText;
            frmMain = fMain;

            string sAssyDIN = sAssyOBREREN.Replace("_OBREREN.iam", "_DIN4003.iam");

            _oApp = oApp;
            // Dialogs are suppressed for the whole run and switched back on at the end of the
            // method.
            _oApp.SilentOperation = true;
            // Folder of the running program; createOBRERENParts loads its part template from the
            // OBREREN_Shell subfolder here.
            _sAppPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _sAIMD = sAIMD;
            _sCustName = sCustName;

            sListSTEP = new List<string>();
            sListZipNamesOBJ = new List<string>();
            AssemblyDocument oAD;
            oAD = (AssemblyDocument)_oApp.Documents.Open(sAssyOBREREN, true);
            _sPrjPath = sPrjPath;

            lblProgress.Text = _sCustName + " obj werden erstellt";
            frmMain.Refresh();


            sListToDelete = new List<string>();
            // Occurrences are 1-based, and the same index i selects the one occurrence kept in the
            // derived part.
            for (int i = 1; i <= oAD.ComponentDefinition.Occurrences.Count; i++)
                createOBRERENParts(oAD, i);

            lblProgress.Text = _sCustName + " step und sat werden erstellt";
            frmMain.Refresh();

            // SaveAs with true writes a copy, so FullFileName still ends in .iam and the later
            // Replace calls on it still work.
            oAD.SaveAs(oAD.FullFileName.Replace(".iam", ".stp"), true);
            oAD.SaveAs(oAD.FullFileName.Replace(".iam", ".sat"), true);

            // sListSTEP now holds the per-part STEP paths, packed into one archive named
            // "<assembly>_PARTS.stp.zip".
            createMultiZIP(oAD.FullFileName.Replace(".iam", "_PARTS.stp"));
            createZips(oAD.FullFileName.Replace(".iam", ".stp"));
            createZips(oAD.FullFileName.Replace(".iam", ".sat"));

            oAD.Close(true);
            oAD = null;
            // The intermediate _EWSobj.ipt parts are removed only after the assembly is closed; a
            // file that can't be deleted is left in place.
            for (int i=0;i<sListToDelete.Count;i++)
            {
                try
                {
                    System.IO.File.Delete(sListToDelete[i]);
                }
                catch
                { }
            }

            // Emptied so the second pass zips only the DIN4003 part STEP paths.
            sListSTEP.Clear();

            sListAllUCS = new List<string>();
            oAD = (AssemblyDocument)_oApp.Documents.Open(sAssyDIN, true);

            // Each occurrence must reference a part document, or the cast to PartDocument throws.
            foreach (ComponentOccurrence oC in oAD.ComponentDefinition.Occurrences)
            {                
                PartDocument oD = (PartDocument)oC.Definition.Document;
                createPartStepDIN(oD);
            }

            oAD.SaveAs(oAD.FullFileName.Replace(".iam", "_tmp.stp"), true);
            // cCSW is the instance left by the last createPartStepDIN call, so at least one
            // occurrence is needed here; it gets the temporary assembly STEP and all collected
            // part coordinate-system lines.
            cCSW._writeAssy(oAD.FullFileName.Replace(".iam", "_tmp.stp"), sListAllUCS);

            oAD.SaveAs(oAD.FullFileName.Replace(".iam", ".sat"), true);

            Thread.Sleep(500);
            lblProgress.Text = _sCustName + " Assy-step wird erstellt";
            frmMain.Refresh();

            // Packs the .stp paths recorded by createPartStepDIN for every DIN4003 part.
            createMultiZIP(oAD.FullFileName.Replace(".iam", "_PARTS.stp"));

            createZips(oAD.FullFileName.Replace(".iam", ".sat"));
            createZips(oAD.FullFileName.Replace(".iam", ".stp"));

            try
            {
                // The temporary assembly STEP was only needed as input for _writeAssy.
                System.IO.File.Delete(oAD.FullFileName.Replace(".iam", "_tmp.stp"));
            }
            catch
            { }
            oAD.Close(true);
            oAD = null;
            _oApp.SilentOperation = false;
        }
        #endregion
        #region Create OBREREN-Parts
        private void createOBRERENParts(AssemblyDocument oAD, int iNum)
        {
            // Output folder: project path plus the AIMD subfolder, ending in a backslash so file
            // names can be appended.
            string sPath = _sPrjPath + "\\" + _sAIMD + "\\";

            lblProgress.Text = "Kunden Einzelteil STEP wird erstellt";
            lblProgress.Refresh();

            /// alles ausser das Teil via Filter unterdrücken...
            PartDocument oPD = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject, _sAppPath + "\\OBREREN_Shell\\Norm.ipt",true);

            PartComponentDefinition _oCD = oPD.ComponentDefinition;
            // The derived part references the opened OBREREN assembly by its file name.
            DerivedAssemblyDefinition oDefDef = _oCD.ReferenceComponents.DerivedAssemblyComponents.CreateDefinition(oAD.FullFileName);
            oDefDef.DeriveStyle = DerivedComponentStyleEnum.kDeriveAsSingleBodyWithSeams;
            oDefDef.ReducedMemoryMode = true;
            oDefDef.UseColorOverridesFromSource = true;
            
            oDefDef.IncludeAllTopLevelSketches = DerivedComponentOptionEnum.kDerivedExcludeAll;
            oDefDef.IncludeAllTopLevelWorkFeatures = DerivedComponentOptionEnum.kDerivedExcludeAll;
            
            // Every occurrence is excluded first; one that can't be set is skipped silently.
            for (int ii = 1; ii <= oDefDef.Occurrences.Count; ii++)
            {
                try
                {
                    oDefDef.Occurrences[ii].InclusionOption = DerivedComponentOptionEnum.kDerivedExcludeAll;                
                }
                catch
                {
                }
            }

            // Only occurrence iNum stays, so the part holds just that one component merged into a
            // single body.
            oDefDef.Occurrences[iNum].InclusionOption = DerivedComponentOptionEnum.kDerivedIncludeAll;
            oDefDef.IndependentSolidsOnFailedBoolean = true;

            oDefDef.SetHolePatchingOptions(DerivedHolePatchEnum.kDerivedPatchNone, 0.0, 0.0);
            
            DerivedAssemblyComponent oDAC;
            oDAC = _oCD.ReferenceComponents.DerivedAssemblyComponents.Add(oDefDef);
            // The derived part's link to the assembly file is suppressed.
            oDAC.SuppressLinkToFile = true;

            oPD.DisplayName = _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN";

            // Saved under its own name (not a copy), so the document now is the _EWSobj.ipt, which
            // is queued for deletion after the pass.
            oPD.SaveAs(sPath + _sCustName + "_" + _sAIMD  + "_" + iNum.ToString() + "_EWSobj.ipt", false);
            sListToDelete.Add(sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_EWSobj.ipt");

            // For customer "Cust", AIMD "X100" and iNum 3 this copy is
            // "<sPath>Cust_X100_3_OBREREN.stp".
            oPD.SaveAs(sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.stp", true);
            sListSTEP.Add(sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.stp");

            lblProgress.Text = "OBJ-Datei wird erstellt";
            lblProgress.Refresh();
            clsOBJ cForOBJ = new clsOBJ();
            // sPath also serves clsOBJ as the folder for its intermediate 000.3dtxt file.
            cForOBJ._createOBJ(_oApp,
                                oPD,
                                sPath,
                                sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.obj");


            sListZipNamesOBJ.Add(sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.obj");
            sListZipNamesOBJ.Add(sPath + _sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.mtl");

            // The list is replaced here, so the two entries added just above are discarded; the
            // zip takes this part's .obj and .mtl found in the folder.
            sListZipNamesOBJ = new List<string>();
            DirectoryInfo dInfo = new DirectoryInfo(sPath);
            foreach (FileInfo fInfo in dInfo.GetFiles())
            {
                // The dot after "_OBREREN" keeps part 1 from picking up files of part 10, since
                // "Cust_X100_10_OBREREN.obj" does not start with "Cust_X100_1_OBREREN.".
                if (fInfo.Name.StartsWith(_sCustName + "_" + _sAIMD + "_" + iNum.ToString() + "_OBREREN.") && (fInfo.Name.EndsWith(".obj") || fInfo.Name.EndsWith(".mtl")))
                    sListZipNamesOBJ.Add(fInfo.FullName);
            }
            // The archive name has no part number, so every part adds its files to the same zip,
            // and the source OBJ/MTL files are deleted after zipping.
            createMultiZIPOBJ(sPath + _sCustName + "_" + _sAIMD + "_OBREREN.obj");

            oPD.Close(true);
            oPD = null;
        }
        private void createMultiZIPOBJ(string sFileName)
        {
            // An existing archive is read; UpdateFile replaces an entry of an earlier run.
            using (ZipFile ZipStep = new ZipFile(sFileName + ".zip"))
            {
                for (int i = 0; i < sListZipNamesOBJ.Count; i++)
                    ZipStep.UpdateFile(sListZipNamesOBJ[i], "");
                ZipStep.Save();
            }
            // Sources are deleted only after Save, so a file leaves the folder once it is in the
            // archive.
            for (int i = 0; i < sListZipNamesOBJ.Count; i++)
                System.IO.File.Delete(sListZipNamesOBJ[i]);
        }
        #endregion
        #region create PartStepDIN
        private void createPartStepDIN(PartDocument oD)
        {            
            // For "C:\P\Door_DIN4003.ipt" the temporary STEP is "C:\P\Door_DIN4003_tmp.stp".
            string sSTP = oD.FullFileName.Replace(".ipt", "_tmp.stp");
            oD.SaveAs(sSTP, true);

            Thread.Sleep(500);

            oD.ObjectVisibility.UCSTriads = true;

            cCSW = new clsCSW();
            // clsCSW reads the part's coordinate systems and writes them into the temporary STEP;
            // its _sListLines are read just below.
            cCSW._getCSW(_oApp, oD);

            cCSW._writeUCS(sSTP);

            // Parent marker for the following lines: "Door_DIN4003_tmp.stp" plus "_DIN4003.ipt"
            // loses its extension to "Door_DIN4003_tmp.stp_DIN4003", both "_DIN4003" go, then
            // "_tmp.stp", giving "=COORDINATE_SYSTEM_PARENT:'Door';".
            sListAllUCS.Add("=COORDINATE_SYSTEM_PARENT:'" + System.IO.Path.GetFileNameWithoutExtension(sSTP + "_DIN4003.ipt").Replace("_DIN4003", "").Replace("_tmp.stp", "") + "';");

            for (int i = 0; i < cCSW._sListLines.Count; i++)
            {               
                sListAllUCS.Add(cCSW._sListLines[i]);
            }
            Thread.Sleep(500);

            try
            {
                System.IO.File.Delete(sSTP);
            }
            catch
            { }           

            // Records the part's .stp path beside the .ipt for the later parts archive.
            sListSTEP.Add(oD.FullFileName.Replace(".ipt", ".stp"));
        }
        #endregion
        #region Methoden

        private void createZips(string sFileName)
        {
            // An archive of an earlier run is removed, so the new one is made fresh.
            System.IO.File.Delete(sFileName + ".zip");
            using (ZipFile ZipStep = new ZipFile(sFileName + ".zip"))
            {
                ZipStep.AddFile(sFileName, "");         
                ZipStep.Save();
            }
        }

        private void createMultiZIP(string sFileName)
        {
            // File.Delete does not throw for a missing file, so a first run starts here too; each
            // entry goes to the archive root.
            System.IO.File.Delete(sFileName + ".zip");
            using (ZipFile ZipStep = new ZipFile(sFileName + ".zip"))
            {
                for (int i = 0; i < sListSTEP.Count; i++)
                    ZipStep.AddFile(sListSTEP[i], "");
                ZipStep.Save();
            }
        }
        #endregion
    }
}
