// The add-in's own declarations of the Inventor host API it calls: part features, iFeatures and sketches.
// Only the members the add-in uses are declared.

namespace Inventor
{
    public interface PartFeatures
    {
        iFeatures iFeatures { get; }
        ExtrudeFeatures ExtrudeFeatures { get; }
        ThickenFeatures ThickenFeatures { get; }
        DeleteFaceFeatures DeleteFaceFeatures { get; }
        CombineFeatures CombineFeatures { get; }
    }
    public interface PartFeature { ObjectTypeEnum Type { get; } }
    public interface CombineFeatures { int Count { get; } }
    public interface ExtrudeFeature { }
    /// <summary>
    /// Faces and Distance are typed object; the three trailing flags default to false, so a call
    /// may give only the first four arguments.
    /// </summary>
    public interface ThickenFeatures { ThickenFeature Add(object Faces, object Distance, PartFeatureExtentDirectionEnum ExtentDirection, PartFeatureOperationEnum Operation, bool AutomaticFaceChain = false, bool CreateVerticalSurfaces = false, bool AutomaticBlending = false); }
    public interface ThickenFeature { }
    public interface DeleteFaceFeatures { DeleteFaceFeature Add(object FacesToDelete, bool Heal); }
    public interface DeleteFaceFeature { }
    /// <summary>
    /// An iFeature is placed in three steps: CreateiFeatureDefinition from a file name, then
    /// filling its iFeatureInputs, then Add. The collection can also be enumerated or indexed by
    /// object.
    /// </summary>
    public interface iFeatures : System.Collections.IEnumerable
    {
        int Count { get; }
        iFeature this[object Index] { get; }
        iFeatureDefinition CreateiFeatureDefinition(string FullFileName);
        iFeature Add(iFeatureDefinition Definition);
    }
    public interface iFeature
    {
        Asset Appearance { get; set; }
        string Name { get; }
        SketchesEnumerator Sketches { get; }
        bool Suppressed { set; }
    }
    public interface iFeatureDefinition { iFeatureInputs iFeatureInputs { get; } }
    /// <summary>
    /// Inputs enumerate as plain objects, and iFeatureSketchPlaneInput does not extend
    /// iFeatureInput. A caller therefore compares Type with kiFeatureSketchPlaneInputObject and
    /// then casts at run time before it can set PlaneInput.
    /// </summary>
    public interface iFeatureInputs : System.Collections.IEnumerable { }
    public interface iFeatureInput { ObjectTypeEnum Type { get; } }
    public interface iFeatureSketchPlaneInput { object PlaneInput { set; } }
    public interface PlanarSketches { PlanarSketch Add(object PlanarEntity, bool UseFaceEdges); }
    public interface Sketch { }
    public interface PlanarSketch : Sketch
    {
        object AxisEntity { set; }
        bool AxisIsX { set; }
        void Delete();
        bool NaturalAxisDirection { set; }
        object OriginPoint { set; }
        Point OriginPointGeometry { get; }
        /// <summary>
        /// PlanarEntity is dynamic, so the members used on it are bound only at run time;
        /// PlanarEntityGeometry is the typed Plane member.
        /// </summary>
        dynamic PlanarEntity { get; }
        Plane PlanarEntityGeometry { get; }
        Profiles Profiles { get; }
        SketchLines SketchLines { get; }
        Matrix SketchToModelTransform { get; }
    }
    /// <summary>
    /// Sketches come back as the empty Sketch base and must be cast to PlanarSketch before any
    /// member can be used.
    /// </summary>
    public interface SketchesEnumerator { Sketch this[int Index] { get; } }
    public interface SketchLines { SketchLine this[int Index] { get; } }
    public interface SketchLine
    {
        LineSegment Geometry3d { get; }
        SketchPoint EndSketchPoint { get; }
    }
    public interface SketchPoint
    {
        Point2d Geometry { get; }
        Point Geometry3d { get; }
    }
    public interface SketchPoint3D { Point Geometry { get; } }
    public interface Profiles { Profile AddForSolid(bool Combine, object Curves, object Reserved); }
    public interface Profile
    {
        int Count { get; }
        ProfilePath this[int Index] { get; }
    }
    public interface ProfilePath { bool AddsMaterial { get; set; } }
}
