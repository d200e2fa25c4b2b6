using System;

namespace InventorHost
{
    public class HostPartFeatures : Inventor.PartFeatures
    {
        public Inventor.iFeatures iFeatures { get; set; }
        public Inventor.ExtrudeFeatures ExtrudeFeatures { get; set; }
        public Inventor.ThickenFeatures ThickenFeatures { get; set; }
        public Inventor.DeleteFaceFeatures DeleteFaceFeatures { get; set; }
        public Inventor.CombineFeatures CombineFeatures { get; set; }
    }

    public class HostPartFeature : Inventor.PartFeature, Inventor.ExtrudeFeature, Inventor.ThickenFeature, Inventor.DeleteFaceFeature
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
    }

    public class HostExtrudeFeatures : Inventor.ExtrudeFeatures
    {
        public Inventor.ExtrudeFeature AddByDistanceExtent(Inventor.Profile Profile, object Distance, Inventor.PartFeatureExtentDirectionEnum ExtentDirection, Inventor.PartFeatureOperationEnum Operation, object TaperAngle) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostThickenFeatures : Inventor.ThickenFeatures
    {
        public Inventor.ThickenFeature Add(object Faces, object Distance, Inventor.PartFeatureExtentDirectionEnum ExtentDirection, Inventor.PartFeatureOperationEnum Operation, bool AutomaticFaceChain, bool CreateVerticalSurfaces, bool AutomaticBlending) { throw new NotImplementedException(); }
    }

    public class HostDeleteFaceFeatures : Inventor.DeleteFaceFeatures
    {
        public Inventor.DeleteFaceFeature Add(object FacesToDelete, bool Heal) { throw new NotImplementedException(); }
    }

    public class HostCombineFeatures : Inventor.CombineFeatures
    {
        public int Count { get; set; }
    }

    public class HostiFeatures : Inventor.iFeatures
    {
        public int Count { get; set; }
        public Inventor.iFeature this[object Index] { get { throw new NotImplementedException(); } }
        public Inventor.iFeatureDefinition CreateiFeatureDefinition(string FullFileName) { throw new NotImplementedException(); }
        public Inventor.iFeature Add(Inventor.iFeatureDefinition Definition) { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostiFeature : Inventor.iFeature, Inventor.PartFeature
    {
        public Inventor.Asset Appearance { get; set; }
        public string Name { get; set; }
        public Inventor.SketchesEnumerator Sketches { get; set; }
        public bool Suppressed { get; set; }
        public Inventor.ObjectTypeEnum Type { get; set; }
    }

    public class HostiFeatureDefinition : Inventor.iFeatureDefinition
    {
        public Inventor.iFeatureInputs iFeatureInputs { get; set; }
    }

    public class HostiFeatureInputs : Inventor.iFeatureInputs
    {
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostiFeatureInput : Inventor.iFeatureInput, Inventor.iFeatureSketchPlaneInput
    {
        public Inventor.ObjectTypeEnum Type { get; set; }
        public object PlaneInput { get; set; }
    }

    public class HostPlanarSketches : Inventor.PlanarSketches
    {
        public Inventor.PlanarSketch Add(object PlanarEntity, bool UseFaceEdges) { throw new NotImplementedException(); }
    }

    public class HostPlanarSketch : Inventor.PlanarSketch
    {
        public object AxisEntity { get; set; }
        public bool AxisIsX { get; set; }
        public bool NaturalAxisDirection { get; set; }
        public object OriginPoint { get; set; }
        public Inventor.Point OriginPointGeometry { get; set; }
        public object PlanarEntity { get; set; }
        public Inventor.Plane PlanarEntityGeometry { get; set; }
        public Inventor.Profiles Profiles { get; set; }
        public Inventor.SketchLines SketchLines { get; set; }
        public Inventor.Matrix SketchToModelTransform { get; set; }
        public void Delete() { throw new NotImplementedException(); }
    }

    public class HostSketchesEnumerator : Inventor.SketchesEnumerator
    {
        public Inventor.Sketch this[int Index] { get { throw new NotImplementedException(); } }
    }

    public class HostSketchLines : Inventor.SketchLines
    {
        public Inventor.SketchLine this[int Index] { get { throw new NotImplementedException(); } }
    }

    public class HostSketchLine : Inventor.SketchLine
    {
        public Inventor.LineSegment Geometry3d { get; set; }
        public Inventor.SketchPoint EndSketchPoint { get; set; }
    }

    public class HostSketchPoint : Inventor.SketchPoint
    {
        public Inventor.Point2d Geometry { get; set; }
        public Inventor.Point Geometry3d { get; set; }
    }

    public class HostSketchPoint3D : Inventor.SketchPoint3D
    {
        public Inventor.Point Geometry { get; set; }
    }

    public class HostProfiles : Inventor.Profiles
    {
        public Inventor.Profile AddForSolid(bool Combine, object Curves, object Reserved) { throw new NotImplementedException(); }
    }

    public class HostProfile : Inventor.Profile
    {
        public int Count { get; set; }
        public Inventor.ProfilePath this[int Index] { get { throw new NotImplementedException(); } }
    }

    public class HostProfilePath : Inventor.ProfilePath
    {
        public bool AddsMaterial { get; set; }
    }

    public class HostReferenceComponents : Inventor.ReferenceComponents
    {
        public Inventor.DerivedAssemblyComponents DerivedAssemblyComponents { get; set; }
        public Inventor.DerivedPartComponents DerivedPartComponents { get; set; }
    }

    public class HostDerivedAssemblyComponents : Inventor.DerivedAssemblyComponents
    {
        public Inventor.DerivedAssemblyDefinition CreateDefinition(string FullDocumentName) { throw new NotImplementedException(); }
        public Inventor.DerivedAssemblyComponent Add(Inventor.DerivedAssemblyDefinition Definition) { throw new NotImplementedException(); }
    }

    public class HostDerivedAssemblyComponent : Inventor.DerivedAssemblyComponent
    {
        public bool SuppressLinkToFile { get; set; }
        public void BreakLinkToFile() { throw new NotImplementedException(); }
    }

    public class HostDerivedAssemblyDefinition : Inventor.DerivedAssemblyDefinition
    {
        public Inventor.DerivedComponentStyleEnum DeriveStyle { get; set; }
        public bool ReducedMemoryMode { get; set; }
        public bool UseColorOverridesFromSource { get; set; }
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelSketches { get; set; }
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelWorkFeatures { get; set; }
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLeveliMateDefinitions { get; set; }
        public Inventor.DerivedComponentOptionEnum IncludeAllTopLevelParameters { get; set; }
        public bool IndependentSolidsOnFailedBoolean { get; set; }
        public bool RemoveInternalVoids { get; set; }
        public Inventor.DerivedAssemblyOccurrences Occurrences { get; set; }
        public void SetHolePatchingOptions(Inventor.DerivedHolePatchEnum HolePatchType, double MinimumPerimeter, double MaximumPerimeter, object Reserved) { throw new NotImplementedException(); }
        public void SetRemoveByVisibilityOptions(Inventor.DerivedGeometryRemovalEnum GeometryToRemove, int VisibilityPercentage, object IgnoreSurfaceFeatures) { throw new NotImplementedException(); }
    }

    public class HostDerivedAssemblyOccurrences : Inventor.DerivedAssemblyOccurrences
    {
        public int Count { get; set; }
        public Inventor.DerivedAssemblyOccurrence this[object Index] { get { throw new NotImplementedException(); } }
    }

    public class HostDerivedAssemblyOccurrence : Inventor.DerivedAssemblyOccurrence
    {
        public Inventor.DerivedComponentOptionEnum InclusionOption { get; set; }
    }

    public class HostDerivedPartComponents : Inventor.DerivedPartComponents
    {
        public Inventor.DerivedPartTransformDef CreateTransformDef(string FullFileName) { throw new NotImplementedException(); }
        public Inventor.DerivedPartComponent Add(Inventor.DerivedPartDefinition Definition) { throw new NotImplementedException(); }
    }

    public class HostDerivedPartComponent : Inventor.DerivedPartComponent
    {
        public bool SuppressLinkToFile { get; set; }
    }

    public class HostDerivedPartTransformDef : Inventor.DerivedPartTransformDef
    {
        public Inventor.DerivedComponentStyleEnum DeriveStyle { get; set; }
        public bool ReducedMemoryMode { get; set; }
        public bool UseColorOverridesFromSource { get; set; }
        public Inventor.DerivedComponentOptionEnum IncludeAllSolids { get; set; }
        public void SetTransformation(Inventor.Matrix Transform, bool Mirror) { throw new NotImplementedException(); }
        public void ExcludeAll() { throw new NotImplementedException(); }
    }
}
