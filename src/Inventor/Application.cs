// The add-in's own declarations of the Inventor host API it calls: the application object, add-in plumbing, transient objects, options and tools.
// Only the members the add-in uses are declared.
using System.Runtime.InteropServices;

namespace Inventor
{
    /// <summary>
    /// The root object: every other declared service is reached from it, and clsAddIns walks its
    /// ApplicationAddIns to switch the other add-ins off and back on.
    /// </summary>
    public interface Application
    {
        SoftwareVersion SoftwareVersion { get; }
        CommandManager CommandManager { get; }
        MeasureTools MeasureTools { get; }
        Documents Documents { get; }
        /// <summary>
        /// SilentOperation can only be written through this declaration, so code that turns it on
        /// cannot read the earlier value and must keep track of what it set in order to restore it.
        /// </summary>
        bool SilentOperation { set; }
        TransientObjects TransientObjects { get; }
        TransientGeometry TransientGeometry { get; }
        int MainFrameHWND { get; }
        View ActiveView { get; }
        ApplicationAddIns ApplicationAddIns { get; }
        /// <summary>
        /// ActiveDocument is typed as the bare _Document, which offers only Save, so callers cast
        /// it to PartDocument or Document first; the cast throws at run time when the active
        /// document is of another kind.
        /// </summary>
        _Document ActiveDocument { get; }
        int Top { get; }
        int Left { get; }
        TransactionManager TransactionManager { get; }
        ColorScheme ActiveColorScheme { get; }
        DisplayOptions DisplayOptions { get; }
        ColorSchemes ColorSchemes { get; }
        GeneralOptions GeneralOptions { get; }
        HardwareOptions HardwareOptions { get; }
        UserInterfaceManager UserInterfaceManager { get; }
        ApplicationEvents ApplicationEvents { get; }
        ModelingEvents ModelingEvents { get; }
    }
    public interface ApplicationAddIn
    {
        /// <summary>
        /// ClientId is the key clsAddIns writes to its XML file and later hands back to the
        /// ApplicationAddIns indexer to find the same add-in again.
        /// </summary>
        string ClientId { get; }
        bool Activated { get; }
        void Activate();
        void Deactivate();
    }
    /// <summary>
    /// The object-typed index lets a caller pass a ClientId string, as clsAddIns does; enumeration
    /// yields plain objects, which the foreach in clsAddIns casts to ApplicationAddIn one by one.
    /// </summary>
    public interface ApplicationAddIns : System.Collections.IEnumerable { ApplicationAddIn this[object Index] { get; } }
    public interface ApplicationAddInServer
    {
        /// <summary>
        /// The add-in gets the Application only through AddInSiteObject.Application, so anything
        /// that needs the host can run only once Activate has been called.
        /// </summary>
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
        void ExecuteCommand(int CommandID);
        object Automation { get; }
    }
    public interface ApplicationAddInSite { Application Application { get; } }
    public interface SoftwareVersion { int Major { get; } }
    /// <summary>
    /// A translator found among the add-ins can be cast to this to export a copy; its context,
    /// options map and target medium are made with TransientObjects' Create methods, and
    /// TargetData.FileName names the output.
    /// </summary>
    public interface TranslatorAddIn : ApplicationAddIn { void SaveCopyAs(object SourceObject, TranslationContext Context, NameValueMap Options, DataMedium TargetData); }
    public interface TranslationContext { IOMechanismEnum Type { set; } }
    public interface DataMedium { string FileName { get; set; } }
    public interface NameValueMap { void Add(string Name, object Value); }
    /// <summary>
    /// The changeable list (Add, Clear, Remove by position or by object); ObjectsEnumerator below
    /// is its read-only counterpart with only Count and the int index.
    /// </summary>
    public interface ObjectCollection
    {
        int Count { get; }
        object this[int Index] { get; }
        void Add(object Object);
        void Clear();
        void Remove(int Index);
        void RemoveByObject(object Object);
    }
    public interface ObjectsEnumerator
    {
        int Count { get; }
        object this[int Index] { get; }
    }
    public interface TransientObjects
    {
        ObjectCollection CreateObjectCollection([Optional] object ObjectsEnumerator);
        Color CreateColor(byte Red, byte Green, byte Blue, double Opacity);
        FaceCollection CreateFaceCollection(object ObjectsEnumerator);
        DataMedium CreateDataMedium();
        TranslationContext CreateTranslationContext();
        NameValueMap CreateNameValueMap();
    }
    public interface TransientGeometry
    {
        Matrix CreateMatrix();
        Point CreatePoint(double XCoord, double YCoord, double ZCoord);
        UnitVector CreateUnitVector(double XCoord, double YCoord, double ZCoord);
        Vector CreateVector(double XCoord, double YCoord, double ZCoord);
        Line CreateLine(Point RootPoint, Vector Direction);
    }
    public interface TransactionManager { Transaction StartTransaction(_Document Document, string DisplayName); }
    public interface Transaction { void End(); }
    public interface MeasureTools
    {
        double GetMinimumDistance(object EntityOne, object EntityTwo, InferredTypeEnum EntityOneInferredType, InferredTypeEnum EntityTwoInferredType, ref object Context);
        double GetLoopLength(object Curves);
    }
    public interface ColorScheme
    {
        string Name { get; }
        void Activate();
    }
    public interface ColorSchemes
    {
        ColorScheme this[object Index] { get; }
        BackgroundTypeEnum BackgroundType { get; set; }
    }
    /// <summary>
    /// ViewTransitionTime can be read as well as written, so a caller can keep the old time, change
    /// it and put it back.
    /// </summary>
    public interface DisplayOptions { double ViewTransitionTime { get; set; } }
    public interface Color
    {
        byte Red { get; }
        byte Green { get; }
        byte Blue { get; }
    }
    public interface AssetValue { }
    public interface ColorAssetValue { Color Value { get; set; } }
}
