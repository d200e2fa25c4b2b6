using System;

namespace InventorHost
{
    public class HostApplication : Inventor.Application
    {
        public Inventor.SoftwareVersion SoftwareVersion { get; set; }
        public Inventor.CommandManager CommandManager { get; set; }
        public Inventor.MeasureTools MeasureTools { get; set; }
        public Inventor.Documents Documents { get; set; }
        public bool SilentOperation { get; set; }
        public Inventor.TransientObjects TransientObjects { get; set; }
        public Inventor.TransientGeometry TransientGeometry { get; set; }
        public int MainFrameHWND { get; set; }
        public Inventor.View ActiveView { get; set; }
        public Inventor.ApplicationAddIns ApplicationAddIns { get; set; }
        public Inventor._Document ActiveDocument { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public Inventor.TransactionManager TransactionManager { get; set; }
        public Inventor.ColorScheme ActiveColorScheme { get; set; }
        public Inventor.DisplayOptions DisplayOptions { get; set; }
        public Inventor.ColorSchemes ColorSchemes { get; set; }
        public Inventor.GeneralOptions GeneralOptions { get; set; }
        public Inventor.HardwareOptions HardwareOptions { get; set; }
        public Inventor.UserInterfaceManager UserInterfaceManager { get; set; }
        public Inventor.ApplicationEvents ApplicationEvents { get; set; }
        public Inventor.ModelingEvents ModelingEvents { get; set; }
    }

    public class HostApplicationAddInSite : Inventor.ApplicationAddInSite
    {
        public Inventor.Application Application { get; set; }
    }

    public class HostSoftwareVersion : Inventor.SoftwareVersion
    {
        public int Major { get; set; }
    }

    public class HostApplicationAddIns : Inventor.ApplicationAddIns
    {
        public Inventor.ApplicationAddIn this[object Index] { get { throw new NotImplementedException(); } }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostApplicationAddIn : Inventor.ApplicationAddIn
    {
        public string ClientId { get; set; }
        public bool Activated { get; set; }
        public void Activate() { throw new NotImplementedException(); }
        public void Deactivate() { throw new NotImplementedException(); }
    }

    public class HostTranslatorAddIn : Inventor.TranslatorAddIn
    {
        public void SaveCopyAs(object SourceObject, Inventor.TranslationContext Context, Inventor.NameValueMap Options, Inventor.DataMedium TargetData) { throw new NotImplementedException(); }
        public string ClientId { get; set; }
        public bool Activated { get; set; }
        public void Activate() { throw new NotImplementedException(); }
        public void Deactivate() { throw new NotImplementedException(); }
    }

    public class HostCommandManager : Inventor.CommandManager
    {
        public Inventor.ControlDefinitions ControlDefinitions { get; set; }
        public Inventor.UserInputEvents UserInputEvents { get; set; }
        public void StopActiveCommand() { throw new NotImplementedException(); }
        public void StartCommand(Inventor.CommandIDEnum CommandID) { throw new NotImplementedException(); }
        public void PostPrivateEvent(Inventor.PrivateEventTypeEnum EventType, object Data) { throw new NotImplementedException(); }
        public Inventor.InteractionEvents CreateInteractionEvents() { throw new NotImplementedException(); }
    }

    public class HostControlDefinitions : Inventor.ControlDefinitions
    {
        public Inventor.ControlDefinition this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, Inventor.CommandTypesEnum Classification, object ClientId, string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, Inventor.ButtonDisplayEnum ButtonDisplay) { throw new NotImplementedException(); }
    }

    public class HostControlDefinition : Inventor.ControlDefinition
    {
        public void Execute() { throw new NotImplementedException(); }
    }

    public class HostButtonDefinition : Inventor.ButtonDefinition
    {
        public bool Enabled { get; set; }
        public event Inventor.ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        public void Execute() { throw new NotImplementedException(); }
    }

    public class HostUserInterfaceManager : Inventor.UserInterfaceManager
    {
        public Inventor.Ribbons Ribbons { get; set; }
        public Inventor.UserInterfaceEvents UserInterfaceEvents { get; set; }
    }

    public class HostRibbons : Inventor.Ribbons
    {
        public Inventor.Ribbon this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostRibbon : Inventor.Ribbon
    {
        public Inventor.RibbonTabs RibbonTabs { get; set; }
    }

    public class HostRibbonTabs : Inventor.RibbonTabs
    {
        public Inventor.RibbonTab this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostRibbonTab : Inventor.RibbonTab
    {
        public Inventor.RibbonPanels RibbonPanels { get; set; }
    }

    public class HostRibbonPanels : Inventor.RibbonPanels
    {
        public Inventor.RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName, bool InsertBeforeTargetPanel) { throw new NotImplementedException(); }
    }

    public class HostRibbonPanel : Inventor.RibbonPanel
    {
        public Inventor.CommandControls CommandControls { get; set; }
        public void Delete() { throw new NotImplementedException(); }
    }

    public class HostCommandControls : Inventor.CommandControls
    {
        public Inventor.CommandControl AddButton(Inventor.ButtonDefinition ButtonDefinition, bool UseLargeIcon, bool ShowText, string TargetControlInternalName, bool InsertBeforeTargetControl) { throw new NotImplementedException(); }
    }

    public class HostCommandControl : Inventor.CommandControl
    {
    }

    public class HostCommandBar : Inventor.CommandBar
    {
        public Inventor.CommandBarControls Controls { get; set; }
    }

    public class HostCommandBarControls : Inventor.CommandBarControls
    {
        public Inventor.CommandBarControl this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.CommandBarControl AddButton(Inventor.ButtonDefinition ButtonDefinition, object Before) { throw new NotImplementedException(); }
    }

    public class HostCommandBarControl : Inventor.CommandBarControl
    {
    }

    public class HostApplicationEvents : Inventor.ApplicationEvents
    {
        public event Inventor.ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        public event Inventor.ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocument;
    }

    public class HostUserInterfaceEvents : Inventor.UserInterfaceEvents
    {
        public event Inventor.UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        public event Inventor.UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
    }

    public class HostModelingEvents : Inventor.ModelingEvents
    {
        public event Inventor.ModelingEventsSink_OnNewFeatureEventHandler OnNewFeature;
    }

    public class HostInteractionEvents : Inventor.InteractionEvents
    {
        public Inventor.SelectEvents SelectEvents { get; set; }
        public Inventor.KeyboardEvents KeyboardEvents { get; set; }
        public string StatusBarText { get; set; }
        public event Inventor.InteractionEventsSink_OnTerminateEventHandler OnTerminate;
        public void Start() { throw new NotImplementedException(); }
        public void Stop() { throw new NotImplementedException(); }
    }

    public class HostSelectEvents : Inventor.SelectEvents
    {
        public bool SingleSelectEnabled { get; set; }
        public event Inventor.SelectEventsSink_OnSelectEventHandler OnSelect;
        public event Inventor.SelectEventsSink_OnUnSelectEventHandler OnUnSelect;
        public void AddSelectionFilter(Inventor.SelectionFilterEnum Filter) { throw new NotImplementedException(); }
    }

    public class HostKeyboardEvents : Inventor.KeyboardEvents
    {
        public event Inventor.KeyboardEventsSink_OnKeyUpEventHandler OnKeyUp;
    }

    public class HostUserInputEvents : Inventor.UserInputEvents
    {
        public event Inventor.UserInputEventsSink_OnContextMenuEventHandler OnContextMenu;
    }

    public class HostTransactionManager : Inventor.TransactionManager
    {
        public Inventor.Transaction StartTransaction(Inventor._Document Document, string DisplayName) { throw new NotImplementedException(); }
    }

    public class HostTransaction : Inventor.Transaction
    {
        public void End() { throw new NotImplementedException(); }
    }

    public class HostColorSchemes : Inventor.ColorSchemes
    {
        public Inventor.ColorScheme this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.BackgroundTypeEnum BackgroundType { get; set; }
    }

    public class HostColorScheme : Inventor.ColorScheme
    {
        public string Name { get; set; }
        public void Activate() { throw new NotImplementedException(); }
    }

    public class HostDisplayOptions : Inventor.DisplayOptions
    {
        public double ViewTransitionTime { get; set; }
    }

    public class HostGeneralOptions : Inventor.GeneralOptions
    {
        public bool Show3DIndicator { get; set; }
        public Inventor.ObjectTypeEnum Type { get; set; }
    }

    public class HostHardwareOptions : Inventor.HardwareOptions
    {
        public Inventor.GraphicsSettingTypeEnum GraphicsSettingType { get; set; }
    }
}
