using System;

namespace InventorHost
{
    public class HostPartDocument : Inventor.PartDocument, Inventor.Document
    {
        public Inventor.PartComponentDefinition ComponentDefinition { get; set; }
        public string DisplayName { get; set; }
        public string FullFileName { get; set; }
        public bool Dirty { get; set; }
        public Inventor.ObjectVisibility ObjectVisibility { get; set; }
        public Inventor.Assets Assets { get; set; }
        public Inventor.Asset ActiveAppearance { get; set; }
        public Inventor.SelectSet SelectSet { get; set; }
        public Inventor.Views Views { get; set; }
        public void SaveAs(string FileName, bool SaveCopyAs) { throw new NotImplementedException(); }
        public void Close(bool SkipSave) { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
        public void ReleaseReference() { throw new NotImplementedException(); }
        public string FullDocumentName { get; set; }
    }

    public class HostAssemblyDocument : Inventor.AssemblyDocument, Inventor.Document
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public string DisplayName { get; set; }
        public string FullFileName { get; set; }
        public Inventor.Views Views { get; set; }
        public Inventor.PropertySets PropertySets { get; set; }
        public Inventor.AssemblyComponentDefinition ComponentDefinition { get; set; }
        public Inventor.LightingStyle ActiveLightingStyle { get; set; }
        public Inventor.LightingStyles LightingStyles { get; set; }
        public Inventor.ObjectVisibility ObjectVisibility { get; set; }
        public Inventor.DisplaySettings DisplaySettings { get; set; }
        public void Activate() { throw new NotImplementedException(); }
        public void Close(bool SkipSave) { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
        public void SaveAs(string FileName, bool SaveCopyAs) { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
        public string FullDocumentName { get; set; }
    }

    public class HostDocuments : Inventor.Documents
    {
        public int Count { get; set; }
        public Inventor._Document this[int Index] { get { throw new NotImplementedException(); } }
        public Inventor._Document Open(string FullDocumentName, bool OpenVisible) { throw new NotImplementedException(); }
        public Inventor._Document Add(Inventor.DocumentTypeEnum DocumentType, string TemplateFileName, bool CreateVisible) { throw new NotImplementedException(); }
        public void CloseAll(bool UnreferencedOnly) { throw new NotImplementedException(); }
    }

    public class HostDocumentDescriptor : Inventor.DocumentDescriptor
    {
        public string FullDocumentName { get; set; }
        public object ReferencedDocument { get; set; }
    }

    public class HostPartComponentDefinition : Inventor.PartComponentDefinition, Inventor.ComponentDefinition
    {
        public Inventor.UserCoordinateSystems UserCoordinateSystems { get; set; }
        public Inventor.PartFeatures Features { get; set; }
        public Inventor.ReferenceComponents ReferenceComponents { get; set; }
        public Inventor.SurfaceBodies SurfaceBodies { get; set; }
        public Inventor.WorkAxes WorkAxes { get; set; }
        public Inventor.WorkPoints WorkPoints { get; set; }
        public Inventor.WorkPlanes WorkPlanes { get; set; }
        public Inventor.WorkSurfaces WorkSurfaces { get; set; }
        public Inventor.PlanarSketches Sketches { get; set; }
        public void SetEndOfPartToTopOrBottom(bool SetToTop) { throw new NotImplementedException(); }
        public void ClearAppearanceOverrides(object ObjectsToClear) { throw new NotImplementedException(); }
        public object Document { get; set; }
    }

    public class HostAssemblyComponentDefinition : Inventor.AssemblyComponentDefinition, Inventor.ComponentDefinition
    {
        public Inventor.ComponentOccurrences Occurrences { get; set; }
        public Inventor.WorkPoints WorkPoints { get; set; }
        public Inventor.VisibleOccurrenceFinder CreateVisibleOccurrenceFinder(bool Visible, double PercentageVisible, bool Compact) { throw new NotImplementedException(); }
        public object Document { get; set; }
    }

    public class HostComponentOccurrence : Inventor.ComponentOccurrence
    {
        public Inventor.ComponentDefinition Definition { get; set; }
        public Inventor.DocumentTypeEnum DefinitionDocumentType { get; set; }
        public Inventor.DocumentDescriptor ReferencedDocumentDescriptor { get; set; }
        public Inventor.ComponentOccurrencesEnumerator SubOccurrences { get; set; }
        public bool Suppressed { get; set; }
        public Inventor.Matrix Transformation { get; set; }
        public bool Visible { get; set; }
        public string Name { get; set; }
        public void Replace(string FileName, bool ReplaceAll) { throw new NotImplementedException(); }
        public void SetTransformWithoutConstraints(Inventor.Matrix Matrix) { throw new NotImplementedException(); }
    }

    public class HostComponentOccurrences : Inventor.ComponentOccurrences
    {
        public int Count { get; set; }
        public Inventor.ComponentOccurrence this[int Index] { get { throw new NotImplementedException(); } }
        public Inventor.ComponentOccurrence Add(string FullDocumentName, Inventor.Matrix Position) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostComponentOccurrencesEnumerator : Inventor.ComponentOccurrencesEnumerator
    {
        public int Count { get; set; }
        public Inventor.ComponentOccurrence this[int Index] { get { throw new NotImplementedException(); } }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostVisibleOccurrenceFinder : Inventor.VisibleOccurrenceFinder
    {
        public Inventor.ComponentOccurrencesEnumerator FoundOccurrences { get; set; }
    }

    public class HostPropertySets : Inventor.PropertySets
    {
        public Inventor.PropertySet this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostPropertySet : Inventor.PropertySet
    {
        public Inventor.Property this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostProperty : Inventor.Property
    {
        public object Value { get; set; }
    }

    public class HostSurfaceBodies : Inventor.SurfaceBodies
    {
        public int Count { get; set; }
        public Inventor.SurfaceBody this[int Index] { get { throw new NotImplementedException(); } }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostSurfaceBody : Inventor.SurfaceBody
    {
        public Inventor.Faces Faces { get; set; }
        public Inventor.FaceShells FaceShells { get; set; }
    }

    public class HostFaceShells : Inventor.FaceShells
    {
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostFaceShell : Inventor.FaceShell
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Faces Faces { get; set; }
        public Inventor.Box RangeBox { get; set; }
    }

    public class HostFaces : Inventor.Faces
    {
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostFace : Inventor.Face
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.PartFeature CreatedByFeature { get; set; }
        public Inventor.SurfaceTypeEnum SurfaceType { get; set; }
        public object Geometry { get; set; }
        public Inventor.AttributeSets AttributeSets { get; set; }
        public Inventor.Asset Appearance { get; set; }
        public void CalculateFacets(double Tolerance, out int VertexCount, out int FacetCount, out double[] VertexCoordinates, out double[] NormalVectors, out int[] VertexIndices) { throw new NotImplementedException(); }
    }

    public class HostFaceProxy : Inventor.FaceProxy, Inventor.Face
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Face NativeObject { get; set; }
        public Inventor.ComponentOccurrence ContainingOccurrence { get; set; }
        public Inventor.PartFeature CreatedByFeature { get; set; }
        public Inventor.SurfaceTypeEnum SurfaceType { get; set; }
        public object Geometry { get; set; }
        public Inventor.AttributeSets AttributeSets { get; set; }
        public Inventor.Asset Appearance { get; set; }
        public void CalculateFacets(double Tolerance, out int VertexCount, out int FacetCount, out double[] VertexCoordinates, out double[] NormalVectors, out int[] VertexIndices) { throw new NotImplementedException(); }
    }

    public class HostEdge : Inventor.Edge
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Vertex StartVertex { get; set; }
        public Inventor.Vertex StopVertex { get; set; }
        public Inventor.CurveTypeEnum GeometryType { get; set; }
        public object Geometry { get; set; }
    }

    public class HostVertex : Inventor.Vertex
    {
        public Inventor.Point Point { get; set; }
    }

    public class HostVertexProxy : Inventor.VertexProxy, Inventor.Vertex
    {
        public Inventor.Point Point { get; set; }
    }

    public class HostWorkPlanes : Inventor.WorkPlanes
    {
        public Inventor.WorkPlane AddByPlaneAndOffset(object Plane, object Offset, bool Construction) { throw new NotImplementedException(); }
    }

    public class HostWorkPlane : Inventor.WorkPlane
    {
        public Inventor.Plane Plane { get; set; }
        public bool Visible { get; set; }
    }

    public class HostWorkPoints : Inventor.WorkPoints
    {
        public Inventor.WorkPoint this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.WorkPoint AddFixed(Inventor.Point Point, bool Construction) { throw new NotImplementedException(); }
    }

    public class HostWorkPoint : Inventor.WorkPoint
    {
        public Inventor.Point Point { get; set; }
        public bool Visible { get; set; }
    }

    public class HostWorkAxes : Inventor.WorkAxes
    {
        public Inventor.WorkAxis AddByTwoPoints(object Point1, object Point2, bool Construction) { throw new NotImplementedException(); }
    }

    public class HostWorkAxis : Inventor.WorkAxis
    {
        public Inventor.Line Line { get; set; }
        public bool Visible { get; set; }
    }

    public class HostWorkSurfaces : Inventor.WorkSurfaces
    {
        public int Count { get; set; }
        public Inventor.WorkSurface this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostWorkSurface : Inventor.WorkSurface
    {
        public Inventor.SurfaceBodies SurfaceBodies { get; set; }
    }

    public class HostUserCoordinateSystems : Inventor.UserCoordinateSystems
    {
        public Inventor.UserCoordinateSystemDefinition CreateDefinition() { throw new NotImplementedException(); }
        public Inventor.UserCoordinateSystem Add(Inventor.UserCoordinateSystemDefinition Definition) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostUserCoordinateSystem : Inventor.UserCoordinateSystem
    {
        public Inventor.AttributeSets AttributeSets { get; set; }
        public Inventor.WorkPoint Origin { get; set; }
        public Inventor.WorkAxis XAxis { get; set; }
        public Inventor.WorkAxis YAxis { get; set; }
        public Inventor.WorkAxis ZAxis { get; set; }
        public Inventor.WorkPlane XYPlane { get; set; }
        public Inventor.WorkPlane XZPlane { get; set; }
        public Inventor.WorkPlane YZPlane { get; set; }
        public bool Visible { get; set; }
        public string Name { get; set; }
        public Inventor.Matrix Transformation { get; set; }
    }

    public class HostUserCoordinateSystemDefinition : Inventor.UserCoordinateSystemDefinition
    {
        public Inventor.Matrix Transformation { get; set; }
    }

    public class HostAttributeSets : Inventor.AttributeSets
    {
        public int Count { get; set; }
        public Inventor.AttributeSet this[object Index] { get { throw new NotImplementedException(); } }
        public bool get_NameIsUsed(string AttributeSetName) { throw new NotImplementedException(); }
        public Inventor.AttributeSet Add(string AttributeSetName, bool CopyWithOwner) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostAttributeSet : Inventor.AttributeSet
    {
        public string Name { get; set; }
        public Inventor.Attribute this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.Attribute Add(string AttributeName, Inventor.ValueTypeEnum ValueType, object Value) { throw new NotImplementedException(); }
        public void Delete() { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostAttribute : Inventor.Attribute
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public object Value { get; set; }
    }

    public class HostAssets : Inventor.Assets
    {
        public int Count { get; set; }
        public Inventor.Asset this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.Asset Add(Inventor.AssetTypeEnum AssetType, string LocalType, object Reserved, object DisplayName) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostAsset : Inventor.Asset
    {
        public Inventor.AssetValue this[object Index] { get { throw new NotImplementedException(); } }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        public Inventor.Asset Duplicate(object NewDisplayName) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostColorAssetValue : Inventor.ColorAssetValue, Inventor.AssetValue
    {
        public Inventor.Color Value { get; set; }
    }

    public class HostObjectVisibility : Inventor.ObjectVisibility
    {
        public bool AllWorkFeatures { get; set; }
        public bool SketchDimensions { get; set; }
        public bool Sketches { get; set; }
        public bool Sketches3D { get; set; }
        public bool UCSTriads { get; set; }
        public bool UserWorkAxes { get; set; }
        public bool UserWorkPlanes { get; set; }
        public bool UserWorkPoints { get; set; }
        public bool WeldmentSymbols { get; set; }
    }

    public class HostViews : Inventor.Views
    {
        public Inventor.View this[int Index] { get { throw new NotImplementedException(); } }
    }

    public class HostView : Inventor.View
    {
        public int Top { get; set; }
        public int Left { get; set; }
        public Inventor.Camera Camera { get; set; }
        public Inventor.DisplayModeEnum DisplayMode { get; set; }
        public bool ShowGroundReflections { get; set; }
        public bool ShowGroundShadows { get; set; }
        public void GoHome() { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
        public void SetCurrentAsTop() { throw new NotImplementedException(); }
        public void Fit(bool DoUpdate) { throw new NotImplementedException(); }
        public void ResetFront() { throw new NotImplementedException(); }
        public void SetCurrentAsHome(bool FitToView) { throw new NotImplementedException(); }
        public void SaveAsBitmap(string FullFileName, int Width, int Height) { throw new NotImplementedException(); }
    }

    public class HostCamera : Inventor.Camera
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public Inventor.Point Eye { get; set; }
        public Inventor.Point Target { get; set; }
        public Inventor.UnitVector UpVector { get; set; }
        public void Apply() { throw new NotImplementedException(); }
    }

    public class HostSelectSet : Inventor.SelectSet
    {
        public int Count { get; set; }
        public void Clear() { throw new NotImplementedException(); }
        public void Select(object Entity) { throw new NotImplementedException(); }
    }

    public class HostDisplaySettings : Inventor.DisplaySettings
    {
        public Inventor.GroundPlaneSettings GroundPlaneSettings { get; set; }
    }

    public class HostGroundPlaneSettings : Inventor.GroundPlaneSettings
    {
        public bool AutoResize { get; set; }
        public bool DisplayGridLines { get; set; }
    }

    public class HostLightingStyles : Inventor.LightingStyles
    {
        public Inventor.LightingStyle this[object Index] { get { throw new NotImplementedException(); } }
        public int Count { get; set; }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostLightingStyle : Inventor.LightingStyle
    {
        public string Name { get; set; }
    }
}
