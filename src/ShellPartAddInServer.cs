/*
 * Registers an Inventor add-in that puts two buttons on a new panel of the Assembly ribbon's
 * add-ins tab, and opens a part form or an assembly form when a button is clicked. Activate must
 * run first. It stores the application object, the assembly's folder, the settings XML path and
 * the add-in GUID, which the buttons, the panel and the forms share, and it subscribes to document
 * and interface events. Each button handler checks the host version, stops the running command,
 * disables its own button and shows a modeless form that receives that button and the GUID. The
 * document event handlers enable the first button again, and Deactivate removes the panel and
 * drops the application reference.
 */
using System;
using System.Windows.Forms;

using OBREREN.MediaManagement.MMShared;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Drawing;
using Application = Inventor.Application;

namespace ShellPart
{
    [GuidAttribute("7829695e-0728-4aa3-b6b9-3879bcc218d5")]
    public partial class ShellPartAddInServer : Inventor.ApplicationAddInServer
    {
        // Inventor application object.
        private Inventor.Application _oApp;
        /// <summary>
        /// Button that opens the shell-part form. Its two icon images below are created in
        /// Activate.
        /// </summary>
        Inventor.ButtonDefinition cmdBtn1;
        System.Drawing.Image imgBtn1_S;
        System.Drawing.Image imgBtn1_L;

        /// <summary>
        /// Button that opens the shell-assembly form, with its own pair of icon images.
        /// </summary>
        Inventor.ButtonDefinition cmdBtn2;
        System.Drawing.Image imgBtn2_S;
        System.Drawing.Image imgBtn2_L;

        /// <summary>
        /// The event source objects and the delegates subscribed to them are held in fields, so
        /// they stay referenced for as long as the add-in is active.
        /// </summary>
        private Inventor.ApplicationEvents oAppEvents;
        private Inventor.UserInterfaceEvents oUIevents;

        private Inventor.UserInterfaceEventsSink_OnResetEnvironmentsEventHandler UserInterfaceEventsSink_OnResetEnvironmentsEventDelegate;
        private Inventor.UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate;


        public ShellPartAddInServer()
        {
        }

        private Inventor.ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocumentEvent = null;
        private Inventor.ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocumentEvent = null;

        /// <summary>
        /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture. The
        /// private constructor passes a null class id and is never called from outside, so only the
        /// static Convert is used.
        /// </summary>
        public sealed class ImageToPictureConverter : AxHost
        {


            private ImageToPictureConverter() :
                base((string)null)
            {
            }


            /// <summary>
            /// Wraps a System.Drawing image as an OLE IPictureDisp, the icon type that
            /// AddButtonDefinition takes.
            /// </summary>
            public static stdole.IPictureDisp
                Convert(System.Drawing.Image image)
            {
                return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
            }
        }

        /// <summary>
        /// Called by Inventor when the add-in loads. firstTime is not read, so the panel and both
        /// buttons are created on every load.
        /// </summary>
        public void Activate(Inventor.ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            _oApp = addInSiteObject.Application;

            // The forms build the same paths from the assembly's location.
            _sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The settings XML sits next to the DLL with the same base name, e.g.
            // ...\ShellPart.dll becomes ...\ShellPart.xml. Replace changes every ".dll" in the
            // path, not only the extension.
            sXmlPathAndName = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace(".dll", ".xml");
            // Reads this class's own GuidAttribute and wraps it in braces. Both buttons and the
            // ribbon panel are registered under that client id.
            sAddInGUID = "{" + ((GuidAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(GuidAttribute))).Value + "}";

            // The icons are blank bitmaps in the small (16x16) and large (32x32) sizes, so the
            // buttons get pictures of the expected dimensions.
            imgBtn1_S = new Bitmap(16, 16);
            imgBtn1_L = new Bitmap(32, 32);
            imgBtn2_S = new Bitmap(16, 16);
            imgBtn2_L = new Bitmap(32, 32);
            stdole.IPictureDisp oIcon1_S = null, oIcon1_L = null, oIcon2_S = null, oIcon2_L = null;
            try {
                oIcon1_S = ImageToPictureConverter.Convert(imgBtn1_S);
                oIcon1_L = ImageToPictureConverter.Convert(imgBtn1_L);
                oIcon2_S = ImageToPictureConverter.Convert(imgBtn2_S);
                oIcon2_L = ImageToPictureConverter.Convert(imgBtn2_L);
            } catch (NotImplementedException) {
                // A runtime without OLE pictures gets buttons without icons.
            }

            Inventor.ControlDefinitions oCtrlDefs = _oApp.CommandManager.ControlDefinitions;
            // The internal names must be unique among all control definitions. Both buttons are
            // non-shape-edit commands and always show their text.
            cmdBtn1 = oCtrlDefs.AddButtonDefinition("ShellPart", "OBREREN_ShellPart", Inventor.CommandTypesEnum.kNonShapeEditCmdType, sAddInGUID,
                "Shell-Part erzeugen", "Shell-Part erzeugen", oIcon1_S, oIcon1_L, Inventor.ButtonDisplayEnum.kAlwaysDisplayText);
            cmdBtn1.OnExecute += cmdBtn1_OnExecute;
            cmdBtn2 = oCtrlDefs.AddButtonDefinition("ShellAssy", "OBREREN_ShellAssy", Inventor.CommandTypesEnum.kNonShapeEditCmdType, sAddInGUID,
                "Shell-Assembly erzeugen", "Shell-Assembly erzeugen", oIcon2_S, oIcon2_L, Inventor.ButtonDisplayEnum.kAlwaysDisplayText);
            cmdBtn2.OnExecute += cmdBtn2_OnExecute;

            // A single panel is added, on the add-ins tab of the Assembly ribbon only. The buttons
            // therefore appear only in that environment.
            oRibbonPanel = _oApp.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_AddInsTab"].RibbonPanels.Add("OBREREN Shell", "OBREREN_ShellPanel", sAddInGUID);
            oRibbonPanel.CommandControls.AddButton(cmdBtn1, true);
            oRibbonPanel.CommandControls.AddButton(cmdBtn2, true);

            oAppEvents = _oApp.ApplicationEvents;
            OnActivateDocumentEvent = new Inventor.ApplicationEventsSink_OnActivateDocumentEventHandler(OnActivateDocumentEventHandler);
            oAppEvents.OnActivateDocument += OnActivateDocumentEvent;
            OnTerminateDocumentEvent = new Inventor.ApplicationEventsSink_OnTerminateDocumentEventHandler(OnTerminateDocumentEventHandler);
            oAppEvents.OnTerminateDocument += OnTerminateDocumentEvent;

            oUIevents = _oApp.UserInterfaceManager.UserInterfaceEvents;
            UserInterfaceEventsSink_OnResetEnvironmentsEventDelegate = new Inventor.UserInterfaceEventsSink_OnResetEnvironmentsEventHandler(UserInterfaceEvents_OnResetEnvironments);
            oUIevents.OnResetEnvironments += UserInterfaceEventsSink_OnResetEnvironmentsEventDelegate;
            UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate = new Inventor.UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(UserInterfaceEvents_OnResetRibbonInterface);
            oUIevents.OnResetRibbonInterface += UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate;
        }

        /// <summary>
        /// The last form opened by each button. Each new click replaces the reference with a fresh
        /// form.
        /// </summary>
        frmShellPart frmShParts = null;
        frmShellAssy frmShAssy = null;

        string _sAppPath = "";
        string sXmlPathAndName = "";
        string sAddInGUID = "";
        Inventor.RibbonPanel oRibbonPanel = null;
        /// <summary>
        /// Called by Inventor on unload. Deleting the panel is wrapped in a catch, so a panel that
        /// is already gone does not stop the rest of the shutdown.
        /// </summary>
        public void Deactivate()
        {
            oUIevents = null;
            try {
                oRibbonPanel.Delete();
            } catch {

            }


            // The field is cleared before the forced collection, so the runtime wrapper of the
            // application object can be finalized and release its COM reference.
            _oApp = null;

            // This is important!
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }


        public void ExecuteCommand(int commandID)
        {
            // Not used at this time.
        }

        public object Automation
        {
            // This property is provided to allow the AddIn to expose an API 
            // of its own to other programs. Typically, this  would be done by
            // implementing the AddIn's API interface in a class and returning 
            // that class object through this property.

            get { return null; }
        }

        /// <summary>
        /// Subscribed in Activate but empty, so interface resets do not rebuild the panel.
        /// </summary>
        private void UserInterfaceEvents_OnResetEnvironments(Inventor.ObjectsEnumerator environments, Inventor.NameValueMap context)
        {

        }

        private void UserInterfaceEvents_OnResetRibbonInterface(Inventor.NameValueMap context)
        {

        }

        /// <summary>
        /// Only the kAfter notification touches the button, and any error while enabling it is
        /// swallowed. Every path sets the out parameter to kEventHandled; on the kAfter path the
        /// finally assigns it even if the inner block throws.
        /// </summary>
        private void OnActivateDocumentEventHandler(Inventor._Document oDocument, Inventor.EventTimingEnum oTiming, Inventor.NameValueMap oValueMap, out Inventor.HandlingCodeEnum oHandling)
        {
            if (oTiming == Inventor.EventTimingEnum.kAfter) {
                try {
                    try {
                        cmdBtn1.Enabled = true;
                    } catch {
                    }
                } finally {
                    oHandling = Inventor.HandlingCodeEnum.kEventHandled;
                }
            } else oHandling = Inventor.HandlingCodeEnum.kEventHandled;
        }

        /// <summary>
        /// Works like the activation handler: once a document has closed, the first button is
        /// enabled again. The second button is not touched here.
        /// </summary>
        private void OnTerminateDocumentEventHandler(Inventor._Document oDocument, string sFullDocName, Inventor.EventTimingEnum oTiming, Inventor.NameValueMap oValueMap, out Inventor.HandlingCodeEnum oHandling)
        {

            if (oTiming == Inventor.EventTimingEnum.kAfter) {
                try {
                    try {
                        cmdBtn1.Enabled = true;
                    } catch {
                    }
                } finally {
                    oHandling = Inventor.HandlingCodeEnum.kEventHandled;
                }
            } else oHandling = Inventor.HandlingCodeEnum.kEventHandled;
        }
        /// <summary>
        /// Hosts whose major version is below 26 are refused with a message. Otherwise the handler
        /// ends whatever command Inventor is running, creates a new part form with the application,
        /// this button and the GUID, disables the button and shows the form without blocking. Any
        /// exception is shown as a warning instead of propagating into Inventor.
        /// </summary>
        private void cmdBtn1_OnExecute(Inventor.NameValueMap Context)
        {
            try {

                if (_oApp.SoftwareVersion.Major < 26) {
                    MessageBox.Show("Diese Applikation ist nicht mit dieser Inventor Version kompatibel", "Error: Versionskonflikt", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                _oApp.CommandManager.StopActiveCommand();
                System.Windows.Forms.Application.EnableVisualStyles();
                frmShParts = new frmShellPart(_oApp, cmdBtn1, sAddInGUID);
                cmdBtn1.Enabled = false;
                frmShParts.Show();

			} catch (Exception e) {

				MessageBox.Show("An unexpected error occurred:\r" +
				e.Message, "OBREREN Shell Part AddIn",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);


			}	//Catch

        }

		/// <summary>
		/// Same steps as the first handler, but it opens the assembly form and disables the second
		/// button.
		/// </summary>
		private void cmdBtn2_OnExecute(Inventor.NameValueMap Context)
        {
            try {

                if (_oApp.SoftwareVersion.Major < 26) {
                    MessageBox.Show("Diese Applikation ist nicht mit dieser Inventor Version kompatibel", "Error: Versionskonflikt", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                _oApp.CommandManager.StopActiveCommand();
                System.Windows.Forms.Application.EnableVisualStyles();
                frmShAssy = new frmShellAssy(_oApp, cmdBtn2, sAddInGUID);
                cmdBtn2.Enabled = false;
                frmShAssy.Show();

			} catch (Exception e) {

				MessageBox.Show("An unexpected error occurred:\r" +
				e.Message, "OBREREN Shell Assy AddIn",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);


			}	//Catch

        }
	}

}
