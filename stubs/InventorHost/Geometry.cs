using System;

namespace InventorHost
{
    public class HostPoint : Inventor.Point
    {
        public HostPoint(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Inventor.Point Copy() { throw new NotImplementedException(); }
        public void TranslateBy(Inventor.Vector Vector) { throw new NotImplementedException(); }
        public Inventor.Vector VectorTo(Inventor.Point Point) { throw new NotImplementedException(); }
        public double DistanceTo(Inventor.Point Point) { throw new NotImplementedException(); }
    }

    public class HostPoint2d : Inventor.Point2d
    {
        public double X, Y;
        public HostPoint2d(double x, double y) { X = x; Y = y; }
        public double DistanceTo(Inventor.Point2d Point) { throw new NotImplementedException(); }
    }

    public class HostVector : Inventor.Vector
    {
        public HostVector(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public void ScaleBy(double Scale) { throw new NotImplementedException(); }
        public void TransformBy(Inventor.Matrix Matrix) { throw new NotImplementedException(); }
        public void Normalize() { throw new NotImplementedException(); }
    }

    public class HostUnitVector : Inventor.UnitVector
    {
        public HostUnitVector(double x, double y, double z) { throw new NotImplementedException(); } // normalizes
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double AngleTo(Inventor.UnitVector Argument) { throw new NotImplementedException(); }
        public Inventor.Vector AsVector() { throw new NotImplementedException(); }
    }

    public class HostMatrix : Inventor.Matrix
    {
        public double[,] Cell = new double[4, 4]; // p' = Cell * p (column vectors), translation in Cell[0..2, 3]
        public HostMatrix() { throw new NotImplementedException(); } // identity
        public HostPoint Apply(Inventor.Point p) { throw new NotImplementedException(); }
        public HostVector ApplyToVector(double x, double y, double z) { throw new NotImplementedException(); } // rotation part only
        public HostMatrix Inverse() { throw new NotImplementedException(); }
        public static HostMatrix Product(HostMatrix a, HostMatrix b) { throw new NotImplementedException(); } // a * b
        public Inventor.Vector Translation { get; set; }
        public void TransformBy(Inventor.Matrix Matrix) { throw new NotImplementedException(); }
        public void SetToRotation(double Angle, Inventor.Vector Axis, Inventor.Point Center) { throw new NotImplementedException(); }
        public void SetTranslation(Inventor.Vector Translation, bool ResetRotation) { throw new NotImplementedException(); }
        public void PreMultiplyBy(Inventor.Matrix Matrix) { throw new NotImplementedException(); }
        public void SetToRotateTo(Inventor.Vector From, Inventor.Vector To, object Axis) { throw new NotImplementedException(); }
    }

    public class HostLine : Inventor.Line
    {
        public HostLine(Inventor.Point root, double dx, double dy, double dz) { throw new NotImplementedException(); }
        public Inventor.UnitVector Direction { get; set; }
        public Inventor.CurveEvaluator Evaluator { get; set; }
        public void GetLineData(ref double[] RootPoint, ref double[] Direction) { throw new NotImplementedException(); }
    }

    public class HostLineSegment : Inventor.LineSegment
    {
        public HostLineSegment(Inventor.Point start, Inventor.Point end) { throw new NotImplementedException(); }
        public Inventor.Point StartPoint { get; set; }
        public Inventor.Point EndPoint { get; set; }
        public Inventor.UnitVector Direction { get; set; }
    }

    public class HostPlane : Inventor.Plane
    {
        public HostPlane(Inventor.Point root, double nx, double ny, double nz) { throw new NotImplementedException(); }
        public HostPoint RootPoint;
        public Inventor.UnitVector Normal { get; set; }
        public Inventor.Point IntersectWithLine(object Line, double Tolerance) { throw new NotImplementedException(); }
    }

    public class HostCylinder : Inventor.Cylinder
    {
        public HostCylinder(Inventor.Point basePoint, double ax, double ay, double az, double radius) { throw new NotImplementedException(); }
        public double Radius;
        public Inventor.Point BasePoint { get; set; }
        public Inventor.UnitVector AxisVector { get; set; }
    }

    public class HostCone : Inventor.Cone
    {
        public HostCone(Inventor.Point basePoint, double ax, double ay, double az, double radius, double halfAngle) { throw new NotImplementedException(); }
        public double Radius, HalfAngle;
        public Inventor.Point BasePoint { get; set; }
        public Inventor.UnitVector AxisVector { get; set; }
    }

    public class HostCircle : Inventor.Circle
    {
        public HostCircle(Inventor.Point center, double nx, double ny, double nz, double radius) { throw new NotImplementedException(); }
        public double Radius { get; set; }
    }

    public class HostArc3d : Inventor.Arc3d
    {
        public HostArc3d(Inventor.Point center, double nx, double ny, double nz, double radius, double sweepAngle) { throw new NotImplementedException(); }
        public double Radius { get; set; }
        public double SweepAngle { get; set; }
    }

    public class HostBox : Inventor.Box
    {
        public HostBox(Inventor.Point min, Inventor.Point max) { throw new NotImplementedException(); }
        public Inventor.Point MinPoint { get; set; }
        public Inventor.Point MaxPoint { get; set; }
    }

    public class HostCurveEvaluator : Inventor.CurveEvaluator
    {
        public Inventor.Box RangeBox { get; set; }
    }

    public class HostTransientGeometry : Inventor.TransientGeometry
    {
        public Inventor.Matrix CreateMatrix() { throw new NotImplementedException(); }
        public Inventor.Point CreatePoint(double XCoord, double YCoord, double ZCoord) { throw new NotImplementedException(); }
        public Inventor.UnitVector CreateUnitVector(double XCoord, double YCoord, double ZCoord) { throw new NotImplementedException(); }
        public Inventor.Vector CreateVector(double XCoord, double YCoord, double ZCoord) { throw new NotImplementedException(); }
        public Inventor.Line CreateLine(Inventor.Point RootPoint, Inventor.Vector Direction) { throw new NotImplementedException(); }
    }

    public class HostMeasureTools : Inventor.MeasureTools
    {
        public double GetMinimumDistance(object EntityOne, object EntityTwo, Inventor.InferredTypeEnum EntityOneInferredType, Inventor.InferredTypeEnum EntityTwoInferredType, ref object Context) { throw new NotImplementedException(); }
        public double GetLoopLength(object Curves) { throw new NotImplementedException(); }
    }

    public class HostTransientObjects : Inventor.TransientObjects
    {
        public Inventor.ObjectCollection CreateObjectCollection(object ObjectsEnumerator) { throw new NotImplementedException(); }
        public Inventor.Color CreateColor(byte Red, byte Green, byte Blue, double Opacity) { throw new NotImplementedException(); }
        public Inventor.FaceCollection CreateFaceCollection(object ObjectsEnumerator) { throw new NotImplementedException(); }
        public Inventor.DataMedium CreateDataMedium() { throw new NotImplementedException(); }
        public Inventor.TranslationContext CreateTranslationContext() { throw new NotImplementedException(); }
        public Inventor.NameValueMap CreateNameValueMap() { throw new NotImplementedException(); }
    }

    public class HostObjectCollection : Inventor.ObjectCollection
    {
        public System.Collections.Generic.List<object> Items = new System.Collections.Generic.List<object>();
        public HostObjectCollection() { }
        public HostObjectCollection(System.Collections.IEnumerable items) { throw new NotImplementedException(); }
        public int Count { get; set; }
        public object this[int Index] { get { throw new NotImplementedException(); } }
        public void Add(object Object) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public void Remove(int Index) { throw new NotImplementedException(); }
        public void RemoveByObject(object Object) { throw new NotImplementedException(); }
    }

    public class HostObjectsEnumerator : Inventor.ObjectsEnumerator
    {
        public System.Collections.Generic.List<object> Items = new System.Collections.Generic.List<object>();
        public HostObjectsEnumerator(System.Collections.IEnumerable items) { throw new NotImplementedException(); }
        public int Count { get; set; }
        public object this[int Index] { get { throw new NotImplementedException(); } }
    }

    public class HostFaceCollection : Inventor.FaceCollection
    {
        public System.Collections.Generic.List<object> Items = new System.Collections.Generic.List<object>();
        public HostFaceCollection(System.Collections.IEnumerable items) { throw new NotImplementedException(); }
        public int Count { get; set; }
        public void Add(object Object) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class HostNameValueMap : Inventor.NameValueMap
    {
        public void Add(string Name, object Value) { throw new NotImplementedException(); }
    }

    public class HostColor : Inventor.Color
    {
        public HostColor(byte r, byte g, byte b, double opacity) { Red = r; Green = g; Blue = b; }
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
    }

    public class HostDataMedium : Inventor.DataMedium
    {
        public string FileName { get; set; }
    }

    public class HostTranslationContext : Inventor.TranslationContext
    {
        public Inventor.IOMechanismEnum Type { get; set; }
    }
}
