// Part of the plain stand-in for the CAD host: the application object, commands, ribbon, events, picks,
// transactions, colour schemes and options, the add-ins list and the version.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace InventorHost
{
    public class HostApplication : Inventor.Application
    {
        public const string AddInTypeName = "ShellPart.ShellPartAddInServer, ShellPart";
        public static HostApplication Current;

        public MainWindow MainWindow;
        public Inventor.ApplicationAddInServer AddIn;  // the loaded add-in, until Shutdown
        public string LastStatus = "";
        public List<string> Log = new List<string>();  // every Status line, oldest first

        public HostApplication()
        {
            Current = this;
            Documents.ActiveChanged += d => { if (MainWindow != null) MainWindow.UpdateButtons(); if (d != null) ApplicationEvents.FireActivate((Inventor._Document)d); };
            Documents.Closed += (d, name) => ApplicationEvents.FireTerminate((Inventor._Document)d, name);
            Type server = Type.GetType(AddInTypeName, true);
            var guid = (GuidAttribute)Attribute.GetCustomAttribute(server, typeof(GuidAttribute));
            ApplicationAddIns.Items.Add(new HostApplicationAddIn("{" + guid.Value + "}", "ShellPart"));
            ApplicationAddIns.Items.Add(new HostTranslatorAddIn("{533E9A98-FC3B-11D4-8E7E-0010B541CD80}", "STL-Übersetzer"));
            ApplicationAddIns.Items.Add(new HostApplicationAddIn("{6A2B1F7C-3E1D-4B8A-9C55-2F0E7D4A1B93}", "Stand-in Beispiel"));
        }

        // Shows a line in the main window's status line; plain host commands are recorded this way.
        public void Status(string text)
        {
            LastStatus = text;
            Log.Add(text);
            if (MainWindow != null) MainWindow.UpdateStatus();
        }

        // What closing the main window does: the add-in is deactivated once.
        public void Shutdown()
        {
            var addIn = AddIn;
            AddIn = null;
            if (addIn != null) addIn.Deactivate();
        }

        /// <summary>
        /// Major is fixed at 26 in this stub, where Inventor reports the major version of the
        /// running release.
        /// </summary>
        public HostSoftwareVersion SoftwareVersion { get; } = new HostSoftwareVersion { Major = 26 };
        Inventor.SoftwareVersion Inventor.Application.SoftwareVersion { get { return SoftwareVersion; } }
        public HostCommandManager CommandManager { get; } = new HostCommandManager();
        Inventor.CommandManager Inventor.Application.CommandManager { get { return CommandManager; } }
        public HostDocuments Documents { get; } = new HostDocuments();
        Inventor.Documents Inventor.Application.Documents { get { return Documents; } }
        public HostApplicationAddIns ApplicationAddIns { get; } = new HostApplicationAddIns();
        Inventor.ApplicationAddIns Inventor.Application.ApplicationAddIns { get { return ApplicationAddIns; } }
        public HostColorSchemes ColorSchemes { get; } = new HostColorSchemes();
        Inventor.ColorSchemes Inventor.Application.ColorSchemes { get { return ColorSchemes; } }
        public HostApplicationEvents ApplicationEvents { get; } = new HostApplicationEvents();
        Inventor.ApplicationEvents Inventor.Application.ApplicationEvents { get { return ApplicationEvents; } }
        public HostModelingEvents ModelingEvents { get; } = new HostModelingEvents();
        Inventor.ModelingEvents Inventor.Application.ModelingEvents { get { return ModelingEvents; } }
        public HostUserInterfaceManager UserInterfaceManager { get; } = new HostUserInterfaceManager();
        Inventor.UserInterfaceManager Inventor.Application.UserInterfaceManager { get { return UserInterfaceManager; } }

        public Inventor.MeasureTools MeasureTools { get; } = new HostMeasureTools();
        /// <summary>
        /// This stub only stores the flag, whereas Inventor suppresses its dialogs and prompts
        /// while SilentOperation is true.
        /// </summary>
        public bool SilentOperation { get; set; }
        public Inventor.TransientObjects TransientObjects { get; } = new HostTransientObjects();
        public Inventor.TransientGeometry TransientGeometry { get; } = new HostTransientGeometry();
        /// <summary>
        /// Gives 0 when there is no main window, and otherwise the window handle cut down to int.
        /// </summary>
        public int MainFrameHWND { get { return MainWindow == null ? 0 : unchecked((int)MainWindow.Handle.ToInt64()); } }
        public Inventor.View ActiveView { get { return Documents.ActiveView; } }
        public Inventor._Document ActiveDocument { get { return Documents.Active; } }
        public int Top { get { return MainWindow == null ? 0 : MainWindow.Top; } }
        public int Left { get { return MainWindow == null ? 0 : MainWindow.Left; } }
        public Inventor.TransactionManager TransactionManager { get; } = new HostTransactionManager();
        public Inventor.ColorScheme ActiveColorScheme { get { return ColorSchemes.Active; } }
        public Inventor.DisplayOptions DisplayOptions { get; } = new HostDisplayOptions();
        public Inventor.GeneralOptions GeneralOptions { get; } = new HostGeneralOptions { Show3DIndicator = true };
        public Inventor.HardwareOptions HardwareOptions { get; } = new HostHardwareOptions();
    }

    public class HostApplicationAddInSite : Inventor.ApplicationAddInSite
    {
        public HostApplicationAddInSite(Inventor.Application app) { Application = app; }
        public Inventor.Application Application { get; set; }
    }

    public class HostSoftwareVersion : Inventor.SoftwareVersion
    {
        public int Major { get; set; }
    }

    public class HostApplicationAddIns : Inventor.ApplicationAddIns
    {
        public List<HostApplicationAddIn> Items = new List<HostApplicationAddIn>();
        // 1-based number or ClientId (case-insensitive)
        public Inventor.ApplicationAddIn this[object Index]
        {
            get
            {
                if (Index is int) return Items[(int)Index - 1];
                var found = Items.FirstOrDefault(a => string.Equals(a.ClientId, Index as string, StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new ArgumentException("Kein Add-In " + Index);
                return found;
            }
        }
        public System.Collections.IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostApplicationAddIn : Inventor.ApplicationAddIn
    {
        public string Name;
        public HostApplicationAddIn(string clientId, string name) { ClientId = clientId; Name = name; Activated = true; }
        public string ClientId { get; set; }
        public bool Activated { get; set; }
        /// <summary>
        /// Activate and Deactivate here only flip Activated and write a status line, whereas
        /// Inventor loads or unloads the add-in.
        /// </summary>
        public void Activate() { Activated = true; HostApplication.Current.Status("Add-In " + Name + " aktiviert"); }
        public void Deactivate() { Activated = false; HostApplication.Current.Status("Add-In " + Name + " deaktiviert"); }
        public override string ToString() { return Name + " " + ClientId; }
    }

    public class HostTranslatorAddIn : HostApplicationAddIn, Inventor.TranslatorAddIn
    {
        public HostTranslatorAddIn(string clientId, string name) : base(clientId, name) { }
        /// <summary>
        /// Context and Options are ignored, and the copy is written through HostExport.SaveCopy;
        /// Inventor's translators read their export settings from the Options map.
        /// </summary>
        public void SaveCopyAs(object SourceObject, Inventor.TranslationContext Context, Inventor.NameValueMap Options, Inventor.DataMedium TargetData)
        {
            HostExport.SaveCopy(SourceObject, TargetData.FileName);
        }
    }

    public class HostCommandManager : Inventor.CommandManager
    {
        public HostInteractionEvents Active;  // the running interaction (pick), or null
        public object LastPrivateEventData;
        public HostControlDefinitions ControlDefinitions { get; } = new HostControlDefinitions();
        Inventor.ControlDefinitions Inventor.CommandManager.ControlDefinitions { get { return ControlDefinitions; } }
        public Inventor.UserInputEvents UserInputEvents { get; } = new HostUserInputEvents();

        // Ends the running interaction: it stops and raises OnTerminate.
        public void Terminate()
        {
            var ie = Active;
            if (ie == null) return;
            ie.Stop();
            ie.FireTerminate();
        }

        public void StopActiveCommand() { Terminate(); }
        /// <summary>
        /// This stub only writes a status line, whereas Inventor runs the command.
        /// </summary>
        public void StartCommand(Inventor.CommandIDEnum CommandID) { HostApplication.Current.Status("Befehl " + CommandID); }
        public void PostPrivateEvent(Inventor.PrivateEventTypeEnum EventType, object Data)
        {
            // The data is only stored and shown in the status line, whereas Inventor delivers it
            // to the running command.
            LastPrivateEventData = Data;
            HostApplication.Current.Status("Ereignis " + EventType + ": " + Data);
        }
        public Inventor.InteractionEvents CreateInteractionEvents() { return new HostInteractionEvents(this); }
    }

    public class HostControlDefinitions : Inventor.ControlDefinitions
    {
        public List<Inventor.ControlDefinition> Items = new List<Inventor.ControlDefinition>();

        // 1-based number or internal name; an unknown name is a host command (see HostControlDefinition).
        public Inventor.ControlDefinition this[object Index]
        {
            get
            {
                if (Index is int) return Items[(int)Index - 1];
                string name = (string)Index;
                var def = Items.FirstOrDefault(d => Name(d) == name);
                if (def != null) return def;
                // An unknown internal name produces a new definition here instead of the error
                // Inventor raises; the AppContinueCmd button made here ends the running pick.
                if (name == "AppContinueCmd")
                {
                    var cont = new HostButtonDefinition("Fertig", name);
                    cont.OnExecute += context => HostApplication.Current.CommandManager.Terminate();
                    def = cont;
                }
                else def = new HostControlDefinition(name);
                Items.Add(def);
                return def;
            }
        }

        static string Name(Inventor.ControlDefinition d)
        {
            var b = d as HostButtonDefinition;
            return b != null ? b.InternalName : ((HostControlDefinition)d).InternalName;
        }

        /// <summary>
        /// Classification, ClientId, the icons and ButtonDisplay are ignored, and a repeated
        /// InternalName is simply added again, whereas Inventor refuses an internal name already in
        /// use.
        /// </summary>
        public Inventor.ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, Inventor.CommandTypesEnum Classification, object ClientId, string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, Inventor.ButtonDisplayEnum ButtonDisplay)
        {
            var def = new HostButtonDefinition(DisplayName, InternalName) { DescriptionText = DescriptionText, ToolTipText = ToolTipText };
            Items.Add(def);
            return def;
        }
    }

    // A command of the host itself: runs the action registered under its name, else it is only recorded.
    public class HostControlDefinition : Inventor.ControlDefinition
    {
        public static Dictionary<string, Action> Commands = new Dictionary<string, Action>();
        public string InternalName;
        public HostControlDefinition(string internalName) { InternalName = internalName; }
        public void Execute()
        {
            Action run;
            if (Commands.TryGetValue(InternalName, out run)) run();
            else HostApplication.Current.Status("Befehl " + InternalName);
        }
        public override string ToString() { return InternalName; }
    }

    public class HostButtonDefinition : Inventor.ButtonDefinition
    {
        public string DisplayName, InternalName, DescriptionText, ToolTipText;
        bool enabled = true;
        public HostButtonDefinition(string displayName, string internalName) { DisplayName = displayName; InternalName = internalName; }
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                var app = HostApplication.Current;
                if (app != null && app.MainWindow != null) app.MainWindow.UpdateButtons();
            }
        }
        public event Inventor.ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        public void Execute() { if (OnExecute != null) OnExecute(new HostNameValueMap()); }
        public override string ToString() { return InternalName; }
    }

    public class HostUserInterfaceManager : Inventor.UserInterfaceManager
    {
        public List<HostRibbonPanel> Panels = new List<HostRibbonPanel>();  // of all ribbons and tabs, as the main window shows them
        readonly Dictionary<string, HostRibbon> ribbons = new Dictionary<string, HostRibbon>();
        public Inventor.Ribbons Ribbons { get { return new HostRibbons(ribbons); } }
        public Inventor.UserInterfaceEvents UserInterfaceEvents { get; } = new HostUserInterfaceEvents();

        public static void Changed()
        {
            var app = HostApplication.Current;
            if (app != null && app.MainWindow != null) app.MainWindow.RefreshButtons();
        }
    }

    public class HostRibbons : Inventor.Ribbons
    {
        readonly Dictionary<string, HostRibbon> ribbons;
        public HostRibbons(Dictionary<string, HostRibbon> ribbons) { this.ribbons = ribbons; }
        // Ribbons and tabs exist for any name asked for.
        public Inventor.Ribbon this[object Index]
        {
            get
            {
                string name = Index.ToString();
                HostRibbon r;
                if (!ribbons.TryGetValue(name, out r)) ribbons[name] = r = new HostRibbon(name);
                return r;
            }
        }
    }

    public class HostRibbon : Inventor.Ribbon
    {
        public string Name;
        public HostRibbon(string name) { Name = name; RibbonTabs = new HostRibbonTabs(name); }
        public Inventor.RibbonTabs RibbonTabs { get; }
    }

    public class HostRibbonTabs : Inventor.RibbonTabs
    {
        readonly Dictionary<string, HostRibbonTab> tabs = new Dictionary<string, HostRibbonTab>();
        readonly string ribbon;
        public HostRibbonTabs(string ribbon) { this.ribbon = ribbon; }
        public Inventor.RibbonTab this[object Index]
        {
            get
            {
                string name = Index.ToString();
                HostRibbonTab t;
                if (!tabs.TryGetValue(name, out t)) tabs[name] = t = new HostRibbonTab { Name = name, RibbonPanels = new HostRibbonPanels { Ribbon = ribbon } };
                return t;
            }
        }
    }

    public class HostRibbonTab : Inventor.RibbonTab
    {
        public string Name;
        public Inventor.RibbonPanels RibbonPanels { get; set; }
    }

    public class HostRibbonPanels : Inventor.RibbonPanels
    {
        public string Ribbon;
        /// <summary>
        /// ClientId and both target-panel arguments are ignored, so a panel is always appended at
        /// the end instead of being placed beside the named panel as in Inventor.
        /// </summary>
        public Inventor.RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName, bool InsertBeforeTargetPanel)
        {
            var panel = new HostRibbonPanel { DisplayName = DisplayName, InternalName = InternalName, Ribbon = Ribbon };
            HostApplication.Current.UserInterfaceManager.Panels.Add(panel);
            HostUserInterfaceManager.Changed();
            return panel;
        }
    }

    public class HostRibbonPanel : Inventor.RibbonPanel
    {
        public string DisplayName, InternalName, Ribbon;  // Ribbon: the ribbon it is on ("Assembly", "Part", "ZeroDoc")
        public HostCommandControls CommandControls { get; } = new HostCommandControls();
        Inventor.CommandControls Inventor.RibbonPanel.CommandControls { get { return CommandControls; } }
        public void Delete()
        {
            HostApplication.Current.UserInterfaceManager.Panels.Remove(this);
            HostUserInterfaceManager.Changed();
        }
    }

    public class HostCommandControls : Inventor.CommandControls
    {
        public List<HostButtonDefinition> Buttons = new List<HostButtonDefinition>();
        /// <summary>
        /// The icon, text and target arguments are ignored: the button is always appended, and the
        /// returned control is empty.
        /// </summary>
        public Inventor.CommandControl AddButton(Inventor.ButtonDefinition ButtonDefinition, bool UseLargeIcon, bool ShowText, string TargetControlInternalName, bool InsertBeforeTargetControl)
        {
            Buttons.Add((HostButtonDefinition)ButtonDefinition);
            HostUserInterfaceManager.Changed();
            return new HostCommandControl();
        }
    }

    public class HostCommandControl : Inventor.CommandControl
    {
    }

    // Context menus: nothing raises OnContextMenu here, so these only keep the buttons added.
    public class HostCommandBar : Inventor.CommandBar
    {
        public Inventor.CommandBarControls Controls { get; } = new HostCommandBarControls();
    }

    public class HostCommandBarControls : Inventor.CommandBarControls
    {
        public List<HostCommandBarControl> Items = new List<HostCommandBarControl>();
        public Inventor.CommandBarControl this[object Index]
        {
            get
            {
                if (Index is int) return Items[(int)Index - 1];
                var found = Items.FirstOrDefault(c => c.Definition.InternalName == (string)Index);
                if (found == null) throw new ArgumentException("Kein Eintrag " + Index);
                return found;
            }
        }
        public Inventor.CommandBarControl AddButton(Inventor.ButtonDefinition ButtonDefinition, object Before)
        {
            var c = new HostCommandBarControl { Definition = (HostButtonDefinition)ButtonDefinition };
            int at = Before is int ? Math.Min(Math.Max((int)Before - 1, 0), Items.Count) : Items.Count;
            Items.Insert(at, c);
            return c;
        }
    }

    public class HostCommandBarControl : Inventor.CommandBarControl
    {
        public HostButtonDefinition Definition;
    }

    public class HostApplicationEvents : Inventor.ApplicationEvents
    {
        public event Inventor.ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        public event Inventor.ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocument;

        public void FireActivate(Inventor._Document doc)
        {
            Inventor.HandlingCodeEnum handling;
            if (OnActivateDocument == null) return;
            OnActivateDocument(doc, Inventor.EventTimingEnum.kBefore, new HostNameValueMap(), out handling);
            OnActivateDocument(doc, Inventor.EventTimingEnum.kAfter, new HostNameValueMap(), out handling);
        }

        // Raised once the document is closed, so only the kAfter phase.
        public void FireTerminate(Inventor._Document doc, string fullDocumentName)
        {
            Inventor.HandlingCodeEnum handling;
            if (OnTerminateDocument != null)
                OnTerminateDocument(doc, fullDocumentName, Inventor.EventTimingEnum.kAfter, new HostNameValueMap(), out handling);
        }
    }

#pragma warning disable 67 // events the stand-in never raises
    // Nothing in the stand-in resets the environments or the ribbon, so these are never raised.
    public class HostUserInterfaceEvents : Inventor.UserInterfaceEvents
    {
        public event Inventor.UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        public event Inventor.UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
    }

    public class HostModelingEvents : Inventor.ModelingEvents
    {
        public event Inventor.ModelingEventsSink_OnNewFeatureEventHandler OnNewFeature;

        // Called by the feature code when it has made a feature.
        public void Fire(Inventor._Document doc, Inventor.PartFeature feature)
        {
            Inventor.HandlingCodeEnum handling;
            if (OnNewFeature == null) return;
            OnNewFeature(doc, feature, Inventor.EventTimingEnum.kBefore, new HostNameValueMap(), out handling);
            OnNewFeature(doc, feature, Inventor.EventTimingEnum.kAfter, new HostNameValueMap(), out handling);
        }
    }

    // A pick: while it runs the main window lists the active document's entities that pass the filters.
    public class HostInteractionEvents : Inventor.InteractionEvents
    {
        readonly HostCommandManager manager;
        string statusBarText;
        public HostInteractionEvents(HostCommandManager manager) { this.manager = manager; }

        public HostSelectEvents SelectEvents { get; } = new HostSelectEvents();
        Inventor.SelectEvents Inventor.InteractionEvents.SelectEvents { get { return SelectEvents; } }
        public HostKeyboardEvents KeyboardEvents { get; } = new HostKeyboardEvents();
        Inventor.KeyboardEvents Inventor.InteractionEvents.KeyboardEvents { get { return KeyboardEvents; } }
        public string StatusBarText
        {
            get { return statusBarText; }
            set { statusBarText = value; if (manager.Active == this) HostApplication.Current.MainWindow.UpdateStatus(); }
        }
        public event Inventor.InteractionEventsSink_OnTerminateEventHandler OnTerminate;

        public void Start()
        {
            if (manager.Active != null && manager.Active != this) manager.Terminate();
            SelectEvents.Picked.Clear();
            manager.Active = this;
            HostApplication.Current.MainWindow.ShowPick(this);
        }

        public void Stop()
        {
            if (manager.Active != this) return;
            manager.Active = null;
            HostApplication.Current.MainWindow.HidePick();
        }

        public void FireTerminate() { if (OnTerminate != null) OnTerminate(); }
    }

    public class HostSelectEvents : Inventor.SelectEvents
    {
        public List<Inventor.SelectionFilterEnum> Filters = new List<Inventor.SelectionFilterEnum>();
        public List<object> Picked = new List<object>();  // chosen in this pick
        public bool SingleSelectEnabled { get; set; }
        public event Inventor.SelectEventsSink_OnSelectEventHandler OnSelect;
        public event Inventor.SelectEventsSink_OnUnSelectEventHandler OnUnSelect;
        public void AddSelectionFilter(Inventor.SelectionFilterEnum Filter) { Filters.Add(Filter); }

        // With no filter everything passes; with several, any may pass.
        public bool Passes(object entity) { return Filters.Count == 0 || Filters.Any(f => Passes(f, entity)); }

        public static bool Passes(Inventor.SelectionFilterEnum filter, object e)
        {
            var face = e as Inventor.Face;
            object geometry = face != null ? face.Geometry : null;
            switch (filter)
            {
                case Inventor.SelectionFilterEnum.kPartFaceFilter: return face != null;
                case Inventor.SelectionFilterEnum.kPartFacePlanarFilter: return geometry is Inventor.Plane;
                case Inventor.SelectionFilterEnum.kPartFaceCylindricalFilter: return geometry is Inventor.Cylinder;
                case Inventor.SelectionFilterEnum.kPartFaceConicalFilter: return geometry is Inventor.Cone;
                case Inventor.SelectionFilterEnum.kAllPlanarEntities: return geometry is Inventor.Plane || e is Inventor.WorkPlane;
                case Inventor.SelectionFilterEnum.kAllPointEntities:
                    return e is Inventor.WorkPoint || e is Inventor.Vertex || e is Inventor.VertexProxy || e is Inventor.SketchPoint;
                case Inventor.SelectionFilterEnum.kPartEdgeFilter: return e is Inventor.Edge;
                case Inventor.SelectionFilterEnum.kAssemblyLeafOccurrenceFilter:
                    var occ = e as Inventor.ComponentOccurrence;
                    return occ != null && (occ.SubOccurrences == null || occ.SubOccurrences.Count == 0);
            }
            return false;
        }

        // Choosing an entity selects it; in a multiple pick choosing it again unselects it.
        public void Choose(object entity)
        {
            var app = HostApplication.Current;
            var chosen = new HostObjectsEnumerator(new[] { entity });
            var device = default(Inventor.SelectionDeviceEnum);
            var model = PositionOf(entity);
            var view = new HostPoint2d(0, 0);  // there is no graphics window to click in
            if (!SingleSelectEnabled && Picked.Contains(entity))
            {
                Picked.Remove(entity);
                if (OnUnSelect != null) OnUnSelect(chosen, device, model, view, app.ActiveView);
                return;
            }
            Picked.Add(entity);
            if (OnSelect != null) OnSelect(chosen, device, model, view, app.ActiveView);
        }

        // The model position of a pick: the point of a point entity, else the origin.
        static HostPoint PositionOf(object e)
        {
            Inventor.Point p = null;
            if (e is Inventor.WorkPoint) p = ((Inventor.WorkPoint)e).Point;
            else if (e is Inventor.Vertex) p = ((Inventor.Vertex)e).Point;
            else if (e is Inventor.VertexProxy) p = ((Inventor.VertexProxy)e).Point;
            else if (e is Inventor.SketchPoint) p = ((Inventor.SketchPoint)e).Geometry3d;
            return p == null ? new HostPoint(0, 0, 0) : new HostPoint(p.X, p.Y, p.Z);
        }
    }

    public class HostKeyboardEvents : Inventor.KeyboardEvents
    {
        public event Inventor.KeyboardEventsSink_OnKeyUpEventHandler OnKeyUp;
        public void FireKeyUp(int key) { if (OnKeyUp != null) OnKeyUp(key, default(Inventor.ShiftStateEnum)); }
    }

    // Nothing opens a context menu in the stand-in, so OnContextMenu is never raised.
    public class HostUserInputEvents : Inventor.UserInputEvents
    {
        public event Inventor.UserInputEventsSink_OnContextMenuEventHandler OnContextMenu;
    }
#pragma warning restore 67

    public class HostTransactionManager : Inventor.TransactionManager
    {
        /// <summary>
        /// The Document argument is ignored.
        /// </summary>
        public Inventor.Transaction StartTransaction(Inventor._Document Document, string DisplayName)
        {
            HostApplication.Current.Status("Transaktion " + DisplayName + " begonnen");
            return new HostTransaction { DisplayName = DisplayName };
        }
    }

    public class HostTransaction : Inventor.Transaction
    {
        public string DisplayName;
        /// <summary>
        /// End only writes a status line here, whereas Inventor closes the transaction so that its
        /// changes undo as one step.
        /// </summary>
        public void End() { HostApplication.Current.Status("Transaktion " + DisplayName + " beendet"); }
    }

    public class HostColorSchemes : Inventor.ColorSchemes
    {
        public List<HostColorScheme> Items = new List<HostColorScheme>();
        public HostColorScheme Active;
        public HostColorSchemes()
        {
            foreach (var name in new[] { "Standard", "Hell", "Dunkel", "Himmel", "Werkstatt", "Hochkontrast", "Präsentation", "Nacht" })
                Items.Add(new HostColorScheme { Name = name, Schemes = this });
            Active = Items[0];
        }
        // 1-based number or name
        public Inventor.ColorScheme this[object Index]
        {
            get
            {
                if (Index is int) return Items[(int)Index - 1];
                var found = Items.FirstOrDefault(s => s.Name == (string)Index);
                if (found == null) throw new ArgumentException("Kein Farbschema " + Index);
                return found;
            }
        }
        public Inventor.BackgroundTypeEnum BackgroundType { get; set; } = Inventor.BackgroundTypeEnum.kGradientBackgroundType;
    }

    public class HostColorScheme : Inventor.ColorScheme
    {
        public HostColorSchemes Schemes;
        public string Name { get; set; }
        /// <summary>
        /// Activate only marks this scheme as Active and writes a status line, whereas Inventor
        /// redraws with the scheme's colours.
        /// </summary>
        public void Activate() { Schemes.Active = this; HostApplication.Current.Status("Farbschema " + Name); }
        public override string ToString() { return Name; }
    }

    public class HostDisplayOptions : Inventor.DisplayOptions
    {
        /// <summary>
        /// This stub only stores the time, so no view transition is animated.
        /// </summary>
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
