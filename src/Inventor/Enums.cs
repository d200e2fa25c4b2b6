// The add-in's own declarations of the Inventor host API it calls: enumerations (values are the host's).
// Only the members the add-in uses are declared.

namespace Inventor
{
    public enum CommandIDEnum { kCreateExtrudeCommand }
    public enum CommandTypesEnum { kNonShapeEditCmdType = 32 }
    public enum CurveTypeEnum
    {
        kBSplineCurve = 5128,
        kCircleCurve = 5124,
        kCircularArcCurve = 5125,
        kEllipseFullCurve = 5126,
        kEllipticalArcCurve = 5127,
        kLineCurve = 5122,
        kLineSegmentCurve = 5123,
        kPolylineCurve = 5129,
        kUnknownCurve = 5121,
    }
    /// <summary>
    /// These two values are what the Include... setters of the derived definitions and
    /// DerivedAssemblyOccurrence.InclusionOption accept.
    /// </summary>
    public enum DerivedComponentOptionEnum { kDerivedExcludeAll = 27138, kDerivedIncludeAll = 27137 }
    public enum DerivedComponentStyleEnum { kDeriveAsSingleBodyNoSeams = 80642, kDeriveAsSingleBodyWithSeams = 80641 }
    public enum DerivedGeometryRemovalEnum { kDerivedRemovePartsAndFaces = 88579 }
    public enum DerivedHolePatchEnum { kDerivedPatchNone = 88321, kDerivedPatchRange = 88323 }
    public enum DisplayModeEnum { kMonochromeRendering = 8713, kShadedRendering = 8708, kWireframeRendering = 8706 }
    /// <summary>
    /// Documents.Add takes one of these to choose what to create, and
    /// ComponentOccurrence.DefinitionDocumentType reports one back.
    /// </summary>
    public enum DocumentTypeEnum { kPartDocumentObject = 12290, kAssemblyDocumentObject = 12291 }
    /// <summary>
    /// PartFeature.Type and iFeatureInput.Type return these values, so code can tell an iFeature or
    /// a sketch-plane input apart by comparing against them.
    /// </summary>
    public enum ObjectTypeEnum { kiFeatureObject = 83998208, kiFeatureSketchPlaneInputObject = 83944704, kiFeaturesObject = 83997952 }
    public enum PartFeatureExtentDirectionEnum { kPositiveExtentDirection = 20993, kNegativeExtentDirection = 20994 }
    public enum PartFeatureOperationEnum { kJoinOperation = 20481 }
    public enum PrivateEventTypeEnum { kFileNameEvent = 6657 }
    /// <summary>
    /// Because the enum has no members, the only value code can name without a cast is default,
    /// which is what the stub passes when it raises select events.
    /// </summary>
    public enum SelectionDeviceEnum { }
    public enum SelectionFilterEnum
    {
        kAllPlanarEntities = 18432,
        kAllPointEntities = 18434,
        kAssemblyLeafOccurrenceFilter = 16643,
        kPartEdgeFilter = 15873,
        kPartFaceCylindricalFilter = 15879,
        kPartFaceFilter = 15877,
        kPartFacePlanarFilter = 15878,
        kPartFaceConicalFilter = 15880,
    }
    /// <summary>
    /// This enum is empty as well; the stub's key-up event passes default for it.
    /// </summary>
    public enum ShiftStateEnum { }
    public enum SurfaceTypeEnum { kConeSurface = 5893, kCylinderSurface = 5891 }
    public enum ValueTypeEnum { kStringType = 14595 }
}
