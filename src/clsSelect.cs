/*
 * Runs a blocking interactive selection in Inventor and collects what the user picks. Pick creates
 * a fresh InteractionEvents, adds the filters and handlers, then pumps Windows messages until a
 * handler clears _bStillSelecting. The handlers run during that pumping and add entries to or
 * remove them from the shared _selectedObjects collection. Afterwards Pick stops the interaction
 * and detaches its handlers, so one instance can serve later picks, one at a time.
 */
using System;
using System.Runtime.InteropServices;

namespace ShellPart
{
    class clsSelect
    {
        private Inventor.Application _oApp;
        private Inventor.ObjectCollection _selectedObjects;
        internal Inventor.ObjectCollection selectedObjects
        {
            get
            {
                return _selectedObjects;
            }
        }
        /// <summary>
        /// Internal, so other code in the assembly can end a running pick by setting it false.
        /// </summary>
        internal bool _bStillSelecting = true;
        private bool _bSingle = false;
        private Inventor.CommandBarControl oBT = null;
        private Inventor.InteractionEvents m_interactionEvents;
        private Inventor.InteractionEventsSink_OnTerminateEventHandler m_interaction_OnTerminate_Delegate;
        private Inventor.UserInputEvents m_UserInputEvents;
        private Inventor.UserInputEventsSink_OnContextMenuEventHandler m_UserInputEvents_OnContextMenu_Delegate;
        private Inventor.SelectEvents m_Select;
        private Inventor.SelectEventsSink_OnSelectEventHandler m_Select_OnSelect_Delegate;
        private Inventor.SelectEventsSink_OnUnSelectEventHandler m_Select_OnUnSelect_Delegate;
        private bool bIsWindow = false;

        [DllImport("user32.dll")]
        internal static extern int SetForegroundWindow(IntPtr hwnd);

        internal clsSelect(Inventor.Application oApp)
        {
            _oApp = oApp;
            // One collection is created here and reused by every pick; Pick clears it at the
            // start.
            _selectedObjects = oApp.TransientObjects.CreateObjectCollection(null);
        }

        internal void Pick(Inventor.SelectionFilterEnum oFilter, bool bSingle, string sPrompt)
        {
            Pick(new Inventor.SelectionFilterEnum[] { oFilter }, bSingle, sPrompt);
        }

        /// <summary>
        /// Runs one interactive pick and returns when it ends; selectedObjects then holds the
        /// picks, and stays empty when the pick was cancelled.
        /// </summary>
        internal void Pick(Inventor.SelectionFilterEnum[] oFilters, bool bSingle, string sPrompt)
        {
            _bSingle = bSingle;
            _bStillSelecting = true;
            _selectedObjects.Clear();

            // A new interaction is built for every pick, and the reference is dropped again once
            // the pick ends.
            m_interactionEvents = _oApp.CommandManager.CreateInteractionEvents();
            m_interactionEvents.StatusBarText = sPrompt;
            m_Select = m_interactionEvents.SelectEvents;
            foreach (Inventor.SelectionFilterEnum oFilter in oFilters)
                m_Select.AddSelectionFilter(oFilter);
            m_Select.SingleSelectEnabled = bSingle;

            m_Select_OnSelect_Delegate = new Inventor.SelectEventsSink_OnSelectEventHandler(SelectEvents_OnSelect);
            m_Select.OnSelect += m_Select_OnSelect_Delegate;
            m_Select_OnUnSelect_Delegate = new Inventor.SelectEventsSink_OnUnSelectEventHandler(SelectEvents_OnUnSelect);
            m_Select.OnUnSelect += m_Select_OnUnSelect_Delegate;
            m_interaction_OnTerminate_Delegate = new Inventor.InteractionEventsSink_OnTerminateEventHandler(InteractionEvents_OnTerminate);
            m_interactionEvents.OnTerminate += m_interaction_OnTerminate_Delegate;
            Inventor.KeyboardEvents oKeyEvents = m_interactionEvents.KeyboardEvents;
            oKeyEvents.OnKeyUp += oKeyEvents_OnKeyUp;
            m_UserInputEvents = _oApp.CommandManager.UserInputEvents;
            m_UserInputEvents_OnContextMenu_Delegate = new Inventor.UserInputEventsSink_OnContextMenuEventHandler(UserInputEvents_OnContextMenu);
            m_UserInputEvents.OnContextMenu += m_UserInputEvents_OnContextMenu_Delegate;

            // The pick happens in the main window, so it comes to the front.
            SetForegroundWindow(new IntPtr(_oApp.MainFrameHWND));
            m_interactionEvents.Start();
            // Pick blocks its caller here; the selection, key and terminate handlers fire on this
            // same thread during DoEvents and are what end the loop.
            while (_bStillSelecting)
                System.Windows.Forms.Application.DoEvents();
            m_interactionEvents.Stop();

            // Handlers are removed in case the same instance is picked with again; the context
            // menu handler may already have been removed by the terminate handler.
            m_Select.OnSelect -= m_Select_OnSelect_Delegate;
            m_Select.OnUnSelect -= m_Select_OnUnSelect_Delegate;
            m_interactionEvents.OnTerminate -= m_interaction_OnTerminate_Delegate;
            oKeyEvents.OnKeyUp -= oKeyEvents_OnKeyUp;
            m_UserInputEvents.OnContextMenu -= m_UserInputEvents_OnContextMenu_Delegate;
            m_interactionEvents = null;
        }

        internal void oKeyEvents_OnKeyUp(int Key, Inventor.ShiftStateEnum ShiftKeys)
        {
            // Escape clears the picks but leaves selection running.
            if (Key == (int)System.Windows.Forms.Keys.Escape) selectedObjects.Clear(); // ESC
        }

        /// <summary>
        /// Fires when Inventor ends the interaction, for example on cancel. Errors from removing
        /// the context menu handler are swallowed.
        /// </summary>
        private void InteractionEvents_OnTerminate()
        {
            _bStillSelecting = false;

            try
            {
                m_UserInputEvents.OnContextMenu -= m_UserInputEvents_OnContextMenu_Delegate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// In the non-window branch only the first entity of the event is added, because Inventor
        /// collections are indexed from 1. In single mode the first pick ends selection; otherwise
        /// it runs until termination.
        /// </summary>
        private void SelectEvents_OnSelect(Inventor.ObjectsEnumerator justSelectedEntities, Inventor.SelectionDeviceEnum selectionDevice,
                                           Inventor.Point ModelPosition, Inventor.Point2d viewPosition, Inventor.View view)
        {
            if (bIsWindow)
            {
                for (int i = 1; i <= justSelectedEntities.Count; i++)
                {
                    _selectedObjects.Add(justSelectedEntities[i]);
                }
                _bStillSelecting = false;
            }
            else
            {
                _selectedObjects.Add(justSelectedEntities[1]);
                if (_bSingle)
                    _bStillSelecting = false;
            }
        }

        private void SelectEvents_OnUnSelect(Inventor.ObjectsEnumerator UnSelectedEntities, Inventor.SelectionDeviceEnum selectionDevice,
                                           Inventor.Point PointMmodelPosition, Inventor.Point2d viewPosition, Inventor.View view)
        {
            // An object that is not in the collection makes RemoveByObject throw, and that error
            // is ignored so the other entities are still removed.
            for (int i = 1; i <= UnSelectedEntities.Count; i++)
            {
                try
                {
                    _selectedObjects.RemoveByObject(UnSelectedEntities[i]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Makes sure the context menu shown during a pick contains the AppContinueCmd button.
        /// </summary>
        private void UserInputEvents_OnContextMenu(Inventor.SelectionDeviceEnum SelectionDevice, Inventor.NameValueMap AdditionalInfo, Inventor.CommandBar CommandBar)
        {
            try
            {
                // The indexer throws when the control is missing, which sends control to the catch
                // that adds it.
                oBT = CommandBar.Controls["AppContinueCmd"];
            }
            catch
            {
                // The button is added at position 1 of the menu, built from the existing control
                // definition of the same name.
                oBT = CommandBar.Controls.AddButton((Inventor.ButtonDefinition)_oApp.CommandManager.ControlDefinitions["AppContinueCmd"], 1);
            }
        }
    }
}
