// The add-in's own declarations of the Inventor host API it calls: documents, component definitions, occurrences, derived components, work features, views.
// Only the members the add-in uses are declared.
using System.Runtime.InteropServices;

namespace Inventor
{
    /// <summary>
    /// The shared base of the document types offers only Save, so values typed _Document, such as
    /// those from the Documents indexer, Open and Add, are cast to PartDocument or Document to
    /// reach names, definitions and views.
    /// </summary>
    public interface _Document { void Save(); }
    public interface Document : _Document
    {
        string FullDocumentName { get; }
        string FullFileName { get; }
    }
    /// <summary>
    /// PartDocument extends _Document rather than Document, so a part document cannot be used as a
    /// Document through these declarations and carries its own FullFileName.
    /// </summary>
    public interface PartDocument : _Document
    {
        PartComponentDefinition ComponentDefinition { get; }
        string DisplayName { get; set; }
        string FullFileName { get; }
        void SaveAs(string FileName, bool SaveCopyAs);
        void Close(bool SkipSave);
        /// <summary>
        /// The new modifier hides the inherited _Document.Save with the same signature: a call
        /// through a PartDocument reference binds here, one through _Document binds to the base
        /// member, and an implementing class can serve both with one public Save.
        /// </summary>
        new void Save();
        bool Dirty { get; }
        ObjectVisibility ObjectVisibility { get; }
        Assets Assets { get; }
        Asset ActiveAppearance { get; set; }
        SelectSet SelectSet { get; }
        Views Views { get; }
        void ReleaseReference();
    }
    public interface Documents
    {
        int Count { get; }
        _Document this[int Index] { get; }
        _Document Open(string FullDocumentName, bool OpenVisible);
        _Document Add(DocumentTypeEnum DocumentType, string TemplateFileName, bool CreateVisible);
        void CloseAll(bool UnreferencedOnly);
    }
    public interface DocumentDescriptor
    {
        string FullDocumentName { get; }
        /// <summary>
        /// ReferencedDocument is dynamic, so member access on it is bound only when the line runs;
        /// a misspelt or absent member then throws a RuntimeBinderException instead of failing to
        /// compile.
        /// </summary>
        dynamic ReferencedDocument { get; }
    }
    public interface PropertySets { PropertySet this[object Index] { get; } }
    public interface PropertySet { Property this[object Index] { get; } }
    public interface Property { object Value { get; } }
    /// <summary>
    /// Document comes back as object and must be cast to the right document interface before it is
    /// used.
    /// </summary>
    public interface ComponentDefinition { object Document { get; } }
    public interface PartComponentDefinition
    {
        UserCoordinateSystems UserCoordinateSystems { get; }
        PartFeatures Features { get; }
        ReferenceComponents ReferenceComponents { get; }
        void SetEndOfPartToTopOrBottom(bool SetToTop);
        SurfaceBodies SurfaceBodies { get; }
        WorkAxes WorkAxes { get; }
        WorkPoints WorkPoints { get; }
        WorkPlanes WorkPlanes { get; }
        WorkSurfaces WorkSurfaces { get; }
        PlanarSketches Sketches { get; }
        void ClearAppearanceOverrides([Optional] object ObjectsToClear);
    }
    public interface AssemblyComponentDefinition
    {
        ComponentOccurrences Occurrences { get; }
        VisibleOccurrenceFinder CreateVisibleOccurrenceFinder(bool Visible, double PercentageVisible, bool Compact);
        WorkPoints WorkPoints { get; }
    }
    /// <summary>
    /// Transformation is read-only here, so an occurrence is repositioned through
    /// SetTransformWithoutConstraints; Name can be written but not read, while Visible can be both.
    /// </summary>
    public interface ComponentOccurrence
    {
        ComponentDefinition Definition { get; }
        DocumentTypeEnum DefinitionDocumentType { get; }
        DocumentDescriptor ReferencedDocumentDescriptor { get; }
        /// <summary>
        /// SubOccurrences decides what counts as a leaf: the stub's kAssemblyLeafOccurrenceFilter
        /// accepts an occurrence whose SubOccurrences is null or has Count 0.
        /// </summary>
        ComponentOccurrencesEnumerator SubOccurrences { get; }
        bool Suppressed { get; }
        Matrix Transformation { get; }
        bool Visible { get; set; }
        string Name { set; }
        void Replace(string FileName, bool ReplaceAll);
        void SetTransformWithoutConstraints(Matrix Matrix);
    }
    public interface ComponentOccurrences : System.Collections.IEnumerable
    {
        int Count { get; }
        ComponentOccurrence this[int Index] { get; }
        /// <summary>
        /// Add places the file named by FullDocumentName into the assembly at Position and returns
        /// the new occurrence.
        /// </summary>
        ComponentOccurrence Add(string FullDocumentName, Matrix Position);
    }
    public interface ComponentOccurrencesEnumerator : System.Collections.IEnumerable
    {
        int Count { get; }
        ComponentOccurrence this[int Index] { get; }
    }
    public interface VisibleOccurrenceFinder { ComponentOccurrencesEnumerator FoundOccurrences { get; } }
    /// <summary>
    /// Every visibility switch is set-only, so a caller that changes one cannot read its previous
    /// state to restore it afterwards.
    /// </summary>
    public interface ObjectVisibility
    {
        bool AllWorkFeatures { set; }
        bool SketchDimensions { set; }
        bool Sketches { set; }
        bool Sketches3D { set; }
        bool UCSTriads { set; }
        bool UserWorkAxes { set; }
        bool UserWorkPlanes { set; }
        bool UserWorkPoints { set; }
        bool WeldmentSymbols { set; }
    }
    public interface DisplaySettings { GroundPlaneSettings GroundPlaneSettings { get; } }
    public interface SelectSet
    {
        int Count { get; }
        void Clear();
        void Select(object Entity);
    }
    /// <summary>
    /// DisplayMode and the two ground switches are set-only as well; SaveAsBitmap writes the view
    /// to the named file at the given width and height.
    /// </summary>
    public interface View
    {
        int Top { get; }
        int Left { get; }
        void GoHome();
        void Update();
        Camera Camera { get; }
        void SetCurrentAsTop();
        void Fit(bool DoUpdate);
        void ResetFront();
        void SetCurrentAsHome(bool FitToView);
        void SaveAsBitmap(string FullFileName, int Width, int Height);
        DisplayModeEnum DisplayMode { set; }
        bool ShowGroundReflections { set; }
        bool ShowGroundShadows { set; }
    }
    public interface Views { View this[int Index] { get; } }
    public interface ReferenceComponents
    {
        DerivedAssemblyComponents DerivedAssemblyComponents { get; }
        DerivedPartComponents DerivedPartComponents { get; }
    }
    /// <summary>
    /// Deriving an assembly takes two steps: CreateDefinition builds a definition from the source
    /// document name, and Add turns it into a component. The returned component offers only link
    /// control, so every option (the setters and the two Set...Options methods) has to be applied
    /// to the definition before Add.
    /// </summary>
    public interface DerivedAssemblyComponents
    {
        DerivedAssemblyDefinition CreateDefinition(string FullDocumentName);
        DerivedAssemblyComponent Add(DerivedAssemblyDefinition Definition);
    }
    public interface DerivedAssemblyComponent
    {
        bool SuppressLinkToFile { set; }
        void BreakLinkToFile();
    }
    public interface DerivedAssemblyDefinition
    {
        DerivedComponentStyleEnum DeriveStyle { set; }
        bool ReducedMemoryMode { set; }
        bool UseColorOverridesFromSource { set; }
        DerivedComponentOptionEnum IncludeAllTopLevelSketches { set; }
        DerivedComponentOptionEnum IncludeAllTopLevelWorkFeatures { set; }
        DerivedComponentOptionEnum IncludeAllTopLeveliMateDefinitions { set; }
        DerivedComponentOptionEnum IncludeAllTopLevelParameters { set; }
        bool IndependentSolidsOnFailedBoolean { set; }
        bool RemoveInternalVoids { set; }
        DerivedAssemblyOccurrences Occurrences { get; }
        void SetHolePatchingOptions(DerivedHolePatchEnum HolePatchType, double MinimumPerimeter, double MaximumPerimeter, [Optional] object Reserved);
        void SetRemoveByVisibilityOptions(DerivedGeometryRemovalEnum GeometryToRemove, int VisibilityPercentage, [Optional] object IgnoreSurfaceFeatures);
    }
    public interface DerivedAssemblyOccurrences
    {
        int Count { get; }
        /// <summary>
        /// The occurrences of a derived definition are indexed by object, and each one's
        /// InclusionOption takes the include-all or exclude-all value of
        /// DerivedComponentOptionEnum.
        /// </summary>
        DerivedAssemblyOccurrence this[object Index] { get; }
    }
    public interface DerivedAssemblyOccurrence { DerivedComponentOptionEnum InclusionOption { set; } }
    /// <summary>
    /// CreateTransformDef returns a DerivedPartTransformDef, which extends the empty
    /// DerivedPartDefinition, so it can be passed straight to Add once it is configured.
    /// </summary>
    public interface DerivedPartComponents
    {
        DerivedPartTransformDef CreateTransformDef(string FullFileName);
        DerivedPartComponent Add(DerivedPartDefinition Definition);
    }
    public interface DerivedPartComponent { bool SuppressLinkToFile { set; } }
    public interface DerivedPartDefinition { }
    public interface DerivedPartTransformDef : DerivedPartDefinition
    {
        /// <summary>
        /// Mirror is a flag passed with the matrix; like the other options, it is set on the
        /// definition before Add.
        /// </summary>
        void SetTransformation(Matrix Transform, bool Mirror);
        DerivedComponentStyleEnum DeriveStyle { set; }
        bool ReducedMemoryMode { set; }
        bool UseColorOverridesFromSource { set; }
        void ExcludeAll();
        DerivedComponentOptionEnum IncludeAllSolids { set; }
    }
    /// <summary>
    /// A coordinate system is made with CreateDefinition, then by setting the definition's
    /// write-only Transformation, then Add; the resulting system's Transformation can afterwards be
    /// read and rewritten.
    /// </summary>
    public interface UserCoordinateSystems : System.Collections.IEnumerable
    {
        UserCoordinateSystemDefinition CreateDefinition();
        UserCoordinateSystem Add(UserCoordinateSystemDefinition Definition);
    }
    public interface UserCoordinateSystem
    {
        AttributeSets AttributeSets { get; }
        WorkPoint Origin { get; }
        WorkAxis XAxis { get; }
        WorkAxis YAxis { get; }
        WorkAxis ZAxis { get; }
        WorkPlane XYPlane { get; }
        WorkPlane XZPlane { get; }
        WorkPlane YZPlane { get; }
        bool Visible { get; set; }
        string Name { get; set; }
        Matrix Transformation { get; set; }
    }
    public interface UserCoordinateSystemDefinition { Matrix Transformation { set; } }
    /// <summary>
    /// Both points are typed object, so a caller may pass any point entity the host accepts;
    /// Construction is passed along as a flag.
    /// </summary>
    public interface WorkAxes { WorkAxis AddByTwoPoints(object Point1, object Point2, bool Construction); }
    public interface WorkAxis
    {
        Line Line { get; }
        bool Visible { set; }
    }
    /// <summary>
    /// Offset is typed object rather than double.
    /// </summary>
    public interface WorkPlanes { WorkPlane AddByPlaneAndOffset(object Plane, object Offset, bool Construction); }
    public interface WorkPlane
    {
        Plane Plane { get; }
        bool Visible { set; }
    }
    public interface WorkPoints
    {
        WorkPoint this[object Index] { get; }
        /// <summary>
        /// AddFixed takes a transient Point, such as one made with TransientGeometry.CreatePoint,
        /// and returns the new work point.
        /// </summary>
        WorkPoint AddFixed(Point Point, bool Construction);
    }
    public interface WorkPoint
    {
        Point Point { get; }
        bool Visible { set; }
    }
    public interface WorkSurfaces
    {
        int Count { get; }
        WorkSurface this[object Index] { get; }
    }
    /// <summary>
    /// A work surface gives its bodies as SurfaceBodies, the same collection type a part definition
    /// returns.
    /// </summary>
    public interface WorkSurface { SurfaceBodies SurfaceBodies { get; } }
}
