// The add-in's own declarations of the Inventor host API it calls: transient geometry, curves, surfaces and B-rep bodies.
// Only the members the add-in uses are declared.
using System.Runtime.InteropServices;

namespace Inventor
{
    /// <summary>
    /// TranslateBy returns nothing, so it moves the point it is called on; call Copy first when the
    /// original must stay where it is.
    /// </summary>
    public interface Point
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
        Point Copy();
        void TranslateBy(Vector Vector);
        Vector VectorTo(Point Point);
        double DistanceTo(Point Point);
    }
    public interface Point2d { double DistanceTo(Point2d Point); }
    /// <summary>
    /// Unlike UnitVector, X, Y and Z can be set here, and ScaleBy, TransformBy and Normalize return
    /// nothing, so they change this vector itself.
    /// </summary>
    public interface Vector
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
        void ScaleBy(double Scale);
        void TransformBy(Matrix Matrix);
        void Normalize();
    }
    /// <summary>
    /// This type is read-only; AsVector gives a Vector that can be scaled or transformed.
    /// </summary>
    public interface UnitVector
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
        double AngleTo(UnitVector Argument);
        Vector AsVector();
    }
    public interface Matrix
    {
        void TransformBy(Matrix Matrix);
        void SetToRotation(double Angle, Vector Axis, Point Center);
        /// <summary>
        /// ResetRotation defaults to false, so a call with only the translation passes false for
        /// it.
        /// </summary>
        void SetTranslation(Vector Translation, bool ResetRotation = false);
        void PreMultiplyBy(Matrix Matrix);
        /// <summary>
        /// Axis may be left out at the call.
        /// </summary>
        void SetToRotateTo(Vector From, Vector To, [Optional] object Axis);
        Vector Translation { get; }
    }
    public interface Plane
    {
        /// <summary>
        /// Line is typed object, and Tolerance defaults to 0 when it is left out.
        /// </summary>
        Point IntersectWithLine(object Line, double Tolerance = 0);
        UnitVector Normal { get; }
    }
    public interface LineSegment
    {
        Point StartPoint { get; }
        Point EndPoint { get; }
        UnitVector Direction { get; }
    }
    public interface Arc2d { double Radius { get; } }
    public interface Arc3d
    {
        double Radius { get; }
        double SweepAngle { get; }
    }
    public interface Cylinder
    {
        Point BasePoint { get; }
        UnitVector AxisVector { get; }
    }
    public interface Cone
    {
        Point BasePoint { get; }
        UnitVector AxisVector { get; }
    }
    public interface CurveEvaluator { Box RangeBox { get; } }
    public interface Vertex { Point Point { get; } }
    public interface VertexProxy { Point Point { get; } }
    public interface SurfaceBodies : System.Collections.IEnumerable
    {
        int Count { get; }
        SurfaceBody this[int Index] { get; }
    }
    public interface SurfaceBody
    {
        Faces Faces { get; }
        FaceShells FaceShells { get; }
    }
}
