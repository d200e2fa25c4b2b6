// The add-in's own declarations of the Inventor host API it calls: commands, ribbon, interaction and event sources with their handler delegates.
// Only the members the add-in uses are declared.

namespace Inventor
{
    public interface CommandManager
    {
        void StopActiveCommand();
        ControlDefinitions ControlDefinitions { get; }
        void StartCommand(CommandIDEnum CommandID);
        void PostPrivateEvent(PrivateEventTypeEnum EventType, object Data);
        /// <summary>
        /// Each call makes a new InteractionEvents: the caller sets filters and handlers on its
        /// SelectEvents and KeyboardEvents, then calls Start, and Stop ends it; OnTerminate reports
        /// the end.
        /// </summary>
        InteractionEvents CreateInteractionEvents();
        UserInputEvents UserInputEvents { get; }
    }
    public interface ControlDefinitions
    {
        ControlDefinition this[object Index] { get; }
        /// <summary>
        /// ClientId and both icons are typed object, and every other argument is a string or an
        /// enum; the returned ButtonDefinition raises OnExecute when it is used.
        /// </summary>
        ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId, string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, ButtonDisplayEnum ButtonDisplay);
    }
    public interface ControlDefinition { void Execute(); }
    public interface ButtonDefinition : ControlDefinition
    {
        /// <summary>
        /// OnExecute is how a button's use reaches the add-in; in the stub,
        /// ControlDefinition.Execute on the button is what raises it.
        /// </summary>
        event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        bool Enabled { get; set; }
    }
    public interface CommandBar { CommandBarControls Controls { get; } }
    public interface CommandBarControls
    {
        CommandBarControl this[object Index] { get; }
        CommandBarControl AddButton(ButtonDefinition ButtonDefinition, object Before);
    }
    public interface CommandBarControl { }
    public interface UserInterfaceManager
    {
        Ribbons Ribbons { get; }
        UserInterfaceEvents UserInterfaceEvents { get; }
    }
    public interface Ribbons { Ribbon this[object Index] { get; } }
    public interface Ribbon { RibbonTabs RibbonTabs { get; } }
    public interface RibbonTabs { RibbonTab this[object Index] { get; } }
    public interface RibbonTab { RibbonPanels RibbonPanels { get; } }
    /// <summary>
    /// The last two parameters are optional, so a panel can be added with only its display name,
    /// internal name and ClientId.
    /// </summary>
    public interface RibbonPanels { RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName = "", bool InsertBeforeTargetPanel = false); }
    public interface RibbonPanel
    {
        CommandControls CommandControls { get; }
        void Delete();
    }
    /// <summary>
    /// Every parameter after the button definition is optional.
    /// </summary>
    public interface CommandControls { CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = true, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false); }
    public interface CommandControl { }
    public interface InteractionEvents
    {
        SelectEvents SelectEvents { get; }
        KeyboardEvents KeyboardEvents { get; }
        string StatusBarText { get; set; }
        void Start();
        void Stop();
        event InteractionEventsSink_OnTerminateEventHandler OnTerminate;
    }
    public interface SelectEvents
    {
        void AddSelectionFilter(SelectionFilterEnum Filter);
        /// <summary>
        /// SingleSelectEnabled can be read and written; in the stub it decides whether choosing an
        /// entity a second time unselects it.
        /// </summary>
        bool SingleSelectEnabled { get; set; }
        event SelectEventsSink_OnSelectEventHandler OnSelect;
        event SelectEventsSink_OnUnSelectEventHandler OnUnSelect;
    }
    public interface KeyboardEvents { event KeyboardEventsSink_OnKeyUpEventHandler OnKeyUp; }
    public interface UserInputEvents { event UserInputEventsSink_OnContextMenuEventHandler OnContextMenu; }
    public interface UserInterfaceEvents
    {
        event UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
    }
    public interface ApplicationEvents
    {
        event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        event ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocument;
    }
    public interface ModelingEvents { event ModelingEventsSink_OnNewFeatureEventHandler OnNewFeature; }
    /// <summary>
    /// C# requires every handler to assign HandlingCode before it returns, because it is an out
    /// parameter; BeforeOrAfter tells the phase, and the stub raises kBefore and then kAfter for
    /// document activation and for new features.
    /// </summary>
    public delegate void ApplicationEventsSink_OnActivateDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnTerminateDocumentEventHandler(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ModelingEventsSink_OnNewFeatureEventHandler(_Document DocumentObject, PartFeature Feature, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>
    /// OnSelect and OnUnSelect share one parameter list: the affected entities as an
    /// ObjectsEnumerator, the device, the model and view positions, and the view.
    /// </summary>
    public delegate void SelectEventsSink_OnSelectEventHandler(ObjectsEnumerator JustSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void SelectEventsSink_OnUnSelectEventHandler(ObjectsEnumerator UnSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void UserInputEventsSink_OnContextMenuEventHandler(SelectionDeviceEnum SelectionDevice, NameValueMap AdditionalInfo, CommandBar CommandBar);
    public delegate void UserInterfaceEventsSink_OnResetEnvironmentsEventHandler(ObjectsEnumerator Environments, NameValueMap Context);
    public delegate void UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(NameValueMap Context);
}
