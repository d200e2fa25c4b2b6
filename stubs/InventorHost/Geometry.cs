// Part of the plain stand-in for the CAD host: transient geometry (points, vectors, 4x4 matrices, lines, planes,
// curves, surfaces, boxes), measuring and the transient object collections. Lengths in cm, angles in radians.
using System;
using System.Collections;
using System.Collections.Generic;

namespace InventorHost
{
    public class HostPoint : Inventor.Point
    {
        public HostPoint(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Inventor.Point Copy() { return new HostPoint(X, Y, Z); }
        public void TranslateBy(Inventor.Vector Vector) { X += Vector.X; Y += Vector.Y; Z += Vector.Z; }
        public Inventor.Vector VectorTo(Inventor.Point Point) { return new HostVector(Point.X - X, Point.Y - Y, Point.Z - Z); }
        public double DistanceTo(Inventor.Point Point) { return Math.Sqrt(Sq(Point.X - X) + Sq(Point.Y - Y) + Sq(Point.Z - Z)); }
        static double Sq(double v) { return v * v; }
        public override string ToString() { return string.Format("({0:0.####}, {1:0.####}, {2:0.####})", X, Y, Z); }
    }

    public class HostPoint2d : Inventor.Point2d
    {
        public double X, Y;
        public HostPoint2d(double x, double y) { X = x; Y = y; }
        public double DistanceTo(Inventor.Point2d Point)
        {
            var p = (HostPoint2d)Point;
            return Math.Sqrt((p.X - X) * (p.X - X) + (p.Y - Y) * (p.Y - Y));
        }
    }

    public class HostVector : Inventor.Vector
    {
        public HostVector(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        public void ScaleBy(double Scale) { X *= Scale; Y *= Scale; Z *= Scale; }
        // a vector has no position: only the rotation part of the matrix acts on it
        public void TransformBy(Inventor.Matrix Matrix)
        {
            var v = ((HostMatrix)Matrix).ApplyToVector(X, Y, Z);
            X = v.X; Y = v.Y; Z = v.Z;
        }
        public void Normalize() { double l = Length; if (l > 0) ScaleBy(1.0 / l); }
        public override string ToString() { return string.Format("<{0:0.####}, {1:0.####}, {2:0.####}>", X, Y, Z); }
    }

    public class HostUnitVector : Inventor.UnitVector
    {
        public HostUnitVector(double x, double y, double z)
        {
            double l = Math.Sqrt(x * x + y * y + z * z);
            if (l > 0) { x /= l; y /= l; z /= l; }
            X = x; Y = y; Z = z;
        }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public double AngleTo(Inventor.UnitVector Argument)
        {
            double d = X * Argument.X + Y * Argument.Y + Z * Argument.Z;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, d)));
        }
        public Inventor.Vector AsVector() { return new HostVector(X, Y, Z); }
        public override string ToString() { return string.Format("<{0:0.####}, {1:0.####}, {2:0.####}>", X, Y, Z); }
    }

    public class HostMatrix : Inventor.Matrix
    {
        /// <summary>
        /// Cell here is a public 0-based array, so Cell[0, 3] is the X translation, whereas
        /// Inventor's Matrix.Cell(Row, Column) counts rows and columns from 1.
        /// </summary>
        public double[,] Cell = new double[4, 4]; // p' = Cell * p (column vectors), translation in Cell[0..2, 3]
        public HostMatrix() { for (int i = 0; i < 4; i++) Cell[i, i] = 1; } // identity
        // from 16 values, row by row (as the model files store them)
        public HostMatrix(double[] rowMajor) { for (int i = 0; i < 16; i++) Cell[i / 4, i % 4] = rowMajor[i]; }
        public HostMatrix Copy() { var m = new HostMatrix(); Array.Copy(Cell, m.Cell, 16); return m; }
        public HostPoint Apply(Inventor.Point p)
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = Cell[i, 0] * p.X + Cell[i, 1] * p.Y + Cell[i, 2] * p.Z + Cell[i, 3];
            return new HostPoint(r[0], r[1], r[2]);
        }
        public HostVector ApplyToVector(double x, double y, double z) // rotation part only
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = Cell[i, 0] * x + Cell[i, 1] * y + Cell[i, 2] * z;
            return new HostVector(r[0], r[1], r[2]);
        }
        // Gauss-Jordan with partial pivoting
        public HostMatrix Inverse()
        {
            double[,] a = (double[,])Cell.Clone();
            var inv = new HostMatrix();
            double[,] b = inv.Cell;
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-15) throw new InvalidOperationException("Matrix is singular");
                for (int k = 0; k < 4; k++)
                {
                    double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t;
                    t = b[c, k]; b[c, k] = b[p, k]; b[p, k] = t;
                }
                double d = a[c, c];
                for (int k = 0; k < 4; k++) { a[c, k] /= d; b[c, k] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c];
                    if (f == 0) continue;
                    for (int k = 0; k < 4; k++) { a[r, k] -= f * a[c, k]; b[r, k] -= f * b[c, k]; }
                }
            }
            return inv;
        }
        public static HostMatrix Product(HostMatrix a, HostMatrix b) // a * b
        {
            var m = new HostMatrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.Cell[i, k] * b.Cell[k, j];
                    m.Cell[i, j] = s;
                }
            return m;
        }
        public Inventor.Vector Translation { get { return new HostVector(Cell[0, 3], Cell[1, 3], Cell[2, 3]); } }
        // this = M * this (DESIGN.md: TransformBy and PreMultiplyBy both apply M after this matrix)
        public void TransformBy(Inventor.Matrix Matrix) { Cell = Product((HostMatrix)Matrix, this).Cell; }
        /// <summary>
        /// Inventor's TransformBy and PreMultiplyBy multiply this matrix and the argument in
        /// opposite orders, but in this stub both compute M * this, so code that relies on the two
        /// giving different results behaves differently here.
        /// </summary>
        public void PreMultiplyBy(Inventor.Matrix Matrix) { Cell = Product((HostMatrix)Matrix, this).Cell; }
        // rotation by Angle about the axis through Center (right-hand rule); replaces the whole matrix
        public void SetToRotation(double Angle, Inventor.Vector Axis, Inventor.Point Center)
        {
            var u = new HostUnitVector(Axis.X, Axis.Y, Axis.Z);
            SetRotationPart(Angle, u.X, u.Y, u.Z);
            var rc = ApplyToVector(Center.X, Center.Y, Center.Z);
            Cell[0, 3] = Center.X - rc.X; Cell[1, 3] = Center.Y - rc.Y; Cell[2, 3] = Center.Z - rc.Z;
        }
        public void SetTranslation(Inventor.Vector Translation, bool ResetRotation = false)
        {
            if (ResetRotation) for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) Cell[i, j] = i == j ? 1 : 0;
            Cell[0, 3] = Translation.X; Cell[1, 3] = Translation.Y; Cell[2, 3] = Translation.Z;
        }
        // the shortest rotation taking direction From to direction To (no translation); replaces the whole matrix.
        // Opposite directions turn by pi about Axis (its part perpendicular to From) or, without Axis, any perpendicular.
        public void SetToRotateTo(Inventor.Vector From, Inventor.Vector To, object Axis = null)
        {
            var f = new HostUnitVector(From.X, From.Y, From.Z);
            var t = new HostUnitVector(To.X, To.Y, To.Z);
            double cx = f.Y * t.Z - f.Z * t.Y, cy = f.Z * t.X - f.X * t.Z, cz = f.X * t.Y - f.Y * t.X;
            double s = Math.Sqrt(cx * cx + cy * cy + cz * cz), c = f.X * t.X + f.Y * t.Y + f.Z * t.Z;
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) Cell[i, j] = i == j ? 1 : 0;
            if (s > 1e-12) { SetRotationPart(Math.Atan2(s, c), cx / s, cy / s, cz / s); return; }
            if (c > 0) return; // same direction
            double ax = 0, ay = 0, az = 0;
            var given = Axis as Inventor.Vector;
            if (given != null)
            {
                double d = given.X * f.X + given.Y * f.Y + given.Z * f.Z;
                ax = given.X - d * f.X; ay = given.Y - d * f.Y; az = given.Z - d * f.Z;
            }
            if (Math.Sqrt(ax * ax + ay * ay + az * az) < 1e-12)
            {
                // cross From with the global axis it is least aligned with
                double[] e = Math.Abs(f.X) <= Math.Abs(f.Y) && Math.Abs(f.X) <= Math.Abs(f.Z) ? new double[] { 1, 0, 0 }
                    : Math.Abs(f.Y) <= Math.Abs(f.Z) ? new double[] { 0, 1, 0 } : new double[] { 0, 0, 1 };
                ax = f.Y * e[2] - f.Z * e[1]; ay = f.Z * e[0] - f.X * e[2]; az = f.X * e[1] - f.Y * e[0];
            }
            var u = new HostUnitVector(ax, ay, az);
            SetRotationPart(Math.PI, u.X, u.Y, u.Z);
        }
        // Rodrigues' formula into the upper 3x3 block; (x,y,z) is a unit axis
        void SetRotationPart(double angle, double x, double y, double z)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            Cell[0, 0] = t * x * x + c; Cell[0, 1] = t * x * y - s * z; Cell[0, 2] = t * x * z + s * y;
            Cell[1, 0] = t * x * y + s * z; Cell[1, 1] = t * y * y + c; Cell[1, 2] = t * y * z - s * x;
            Cell[2, 0] = t * x * z - s * y; Cell[2, 1] = t * y * z + s * x; Cell[2, 2] = t * z * z + c;
            Cell[3, 0] = Cell[3, 1] = Cell[3, 2] = 0; Cell[3, 3] = 1;
        }
        public override string ToString()
        {
            var rows = new string[3];
            for (int i = 0; i < 3; i++) rows[i] = string.Format("{0:0.####} {1:0.####} {2:0.####} {3:0.####}", Cell[i, 0], Cell[i, 1], Cell[i, 2], Cell[i, 3]);
            return "[" + string.Join("; ", rows) + "]";
        }
    }

    // An infinite line. Its evaluator's range box spans root .. root + the direction vector given at creation.
    public class HostLine : Inventor.Line
    {
        public HostPoint RootPoint;
        readonly HostVector span;
        public HostLine(Inventor.Point root, double dx, double dy, double dz)
        {
            RootPoint = new HostPoint(root.X, root.Y, root.Z);
            Direction = new HostUnitVector(dx, dy, dz);
            span = new HostVector(dx, dy, dz);
        }
        public Inventor.UnitVector Direction { get; set; }
        public Inventor.CurveEvaluator Evaluator
        {
            get
            {
                var end = new HostPoint(RootPoint.X + span.X, RootPoint.Y + span.Y, RootPoint.Z + span.Z);
                return new HostCurveEvaluator(RootPoint, end);
            }
        }
        public void GetLineData(ref double[] RootPoint, ref double[] Direction)
        {
            if (RootPoint == null || RootPoint.Length < 3) RootPoint = new double[3];
            if (Direction == null || Direction.Length < 3) Direction = new double[3];
            RootPoint[0] = this.RootPoint.X; RootPoint[1] = this.RootPoint.Y; RootPoint[2] = this.RootPoint.Z;
            Direction[0] = this.Direction.X; Direction[1] = this.Direction.Y; Direction[2] = this.Direction.Z;
        }
    }

    public class HostLineSegment : Inventor.LineSegment
    {
        public HostLineSegment(Inventor.Point start, Inventor.Point end)
        {
            StartPoint = new HostPoint(start.X, start.Y, start.Z);
            EndPoint = new HostPoint(end.X, end.Y, end.Z);
        }
        public Inventor.Point StartPoint { get; set; }
        public Inventor.Point EndPoint { get; set; }
        public Inventor.UnitVector Direction
        {
            get { return new HostUnitVector(EndPoint.X - StartPoint.X, EndPoint.Y - StartPoint.Y, EndPoint.Z - StartPoint.Z); }
        }
        public double Length { get { return StartPoint.DistanceTo(EndPoint); } }
    }

    public class HostPlane : Inventor.Plane
    {
        public HostPlane(Inventor.Point root, double nx, double ny, double nz)
        {
            RootPoint = new HostPoint(root.X, root.Y, root.Z);
            Normal = new HostUnitVector(nx, ny, nz);
        }
        public HostPoint RootPoint;
        public Inventor.UnitVector Normal { get; set; }
        // signed distance of a point from the plane, along Normal
        public double SignedDistance(Inventor.Point p)
        {
            return (p.X - RootPoint.X) * Normal.X + (p.Y - RootPoint.Y) * Normal.Y + (p.Z - RootPoint.Z) * Normal.Z;
        }
        // Line: any Inventor.Line (infinite), a LineSegment (only within the segment) or a WorkAxis (its line).
        // Null when the line is parallel to the plane or the segment does not reach it.
        public Inventor.Point IntersectWithLine(object Line, double Tolerance = 0)
        {
            if (Line is Inventor.WorkAxis) Line = ((Inventor.WorkAxis)Line).Line;
            double[] r, d;
            bool segment = false;
            double len = 0;
            var seg = Line as Inventor.LineSegment;
            if (seg != null)
            {
                var a = seg.StartPoint; var b = seg.EndPoint;
                r = new[] { a.X, a.Y, a.Z };
                d = new[] { b.X - a.X, b.Y - a.Y, b.Z - a.Z };
                len = Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
                if (len == 0) return null;
                for (int i = 0; i < 3; i++) d[i] /= len;
                segment = true;
            }
            else
            {
                r = new double[3]; d = new double[3];
                ((Inventor.Line)Line).GetLineData(ref r, ref d);
            }
            double nd = Normal.X * d[0] + Normal.Y * d[1] + Normal.Z * d[2];
            if (Math.Abs(nd) < 1e-12) return null;
            double t = -SignedDistance(new HostPoint(r[0], r[1], r[2])) / nd;
            if (segment && (t < -Tolerance || t > len + Tolerance)) return null;
            return new HostPoint(r[0] + t * d[0], r[1] + t * d[1], r[2] + t * d[2]);
        }
    }

    public class HostCylinder : Inventor.Cylinder
    {
        public HostCylinder(Inventor.Point basePoint, double ax, double ay, double az, double radius)
        {
            BasePoint = new HostPoint(basePoint.X, basePoint.Y, basePoint.Z);
            AxisVector = new HostUnitVector(ax, ay, az);
            Radius = radius;
        }
        public double Radius;
        public Inventor.Point BasePoint { get; set; }
        public Inventor.UnitVector AxisVector { get; set; }
    }

    public class HostCone : Inventor.Cone
    {
        public HostCone(Inventor.Point basePoint, double ax, double ay, double az, double radius, double halfAngle)
        {
            BasePoint = new HostPoint(basePoint.X, basePoint.Y, basePoint.Z);
            AxisVector = new HostUnitVector(ax, ay, az);
            Radius = radius; HalfAngle = halfAngle;
        }
        public double Radius, HalfAngle;
        public Inventor.Point BasePoint { get; set; }
        public Inventor.UnitVector AxisVector { get; set; }
    }

    public class HostCircle : Inventor.Circle
    {
        public HostPoint Center;
        public HostUnitVector Normal;
        public HostCircle(Inventor.Point center, double nx, double ny, double nz, double radius)
        {
            Center = new HostPoint(center.X, center.Y, center.Z);
            Normal = new HostUnitVector(nx, ny, nz);
            Radius = radius;
        }
        public double Radius { get; set; }
    }

    public class HostArc3d : Inventor.Arc3d
    {
        public HostPoint Center;
        public HostUnitVector Normal;
        public HostArc3d(Inventor.Point center, double nx, double ny, double nz, double radius, double sweepAngle)
        {
            Center = new HostPoint(center.X, center.Y, center.Z);
            Normal = new HostUnitVector(nx, ny, nz);
            Radius = radius; SweepAngle = sweepAngle;
        }
        public double Radius { get; set; }
        public double SweepAngle { get; set; }
    }

    public class HostBox : Inventor.Box
    {
        // the box of two corners: per coordinate the smaller value goes to MinPoint
        public HostBox(Inventor.Point min, Inventor.Point max)
        {
            MinPoint = new HostPoint(Math.Min(min.X, max.X), Math.Min(min.Y, max.Y), Math.Min(min.Z, max.Z));
            MaxPoint = new HostPoint(Math.Max(min.X, max.X), Math.Max(min.Y, max.Y), Math.Max(min.Z, max.Z));
        }
        public Inventor.Point MinPoint { get; set; }
        public Inventor.Point MaxPoint { get; set; }
    }

    public class HostCurveEvaluator : Inventor.CurveEvaluator
    {
        public HostCurveEvaluator(Inventor.Point min, Inventor.Point max) { RangeBox = new HostBox(min, max); }
        public Inventor.Box RangeBox { get; set; }
    }

    public class HostTransientGeometry : Inventor.TransientGeometry
    {
        public Inventor.Matrix CreateMatrix() { return new HostMatrix(); }
        public Inventor.Point CreatePoint(double XCoord, double YCoord, double ZCoord) { return new HostPoint(XCoord, YCoord, ZCoord); }
        public Inventor.UnitVector CreateUnitVector(double XCoord, double YCoord, double ZCoord) { return new HostUnitVector(XCoord, YCoord, ZCoord); }
        public Inventor.Vector CreateVector(double XCoord, double YCoord, double ZCoord) { return new HostVector(XCoord, YCoord, ZCoord); }
        public Inventor.Line CreateLine(Inventor.Point RootPoint, Inventor.Vector Direction) { return new HostLine(RootPoint, Direction.X, Direction.Y, Direction.Z); }
    }

    public class HostMeasureTools : Inventor.MeasureTools
    {
        // Supports point-point, point-plane (either order) and plane-plane (0 unless parallel).
        // Points: Point, WorkPoint, Vertex, VertexProxy; planes: Plane, WorkPlane, planar Face.
        public double GetMinimumDistance(object EntityOne, object EntityTwo, Inventor.InferredTypeEnum EntityOneInferredType, Inventor.InferredTypeEnum EntityTwoInferredType, ref object Context)
        {
            // The two inferred-type arguments and Context are ignored here. Inventor uses the
            // inferred types to measure to a derived point, line or plane of an entity, such as
            // the centre of a circular edge. This stub measures only from the listed points and
            // planes and throws ArgumentException for anything else.
            Inventor.Point p1 = AsPoint(EntityOne), p2 = AsPoint(EntityTwo);
            HostPlane e1 = p1 == null ? AsPlane(EntityOne) : null, e2 = p2 == null ? AsPlane(EntityTwo) : null;
            if (p1 != null && p2 != null) return p1.DistanceTo(p2);
            if (e1 != null && p2 != null) return Math.Abs(e1.SignedDistance(p2));
            if (p1 != null && e2 != null) return Math.Abs(e2.SignedDistance(p1));
            if (e1 != null && e2 != null)
            {
                var a = (HostUnitVector)e1.Normal;
                return a.AngleTo(e2.Normal) < 1e-9 || Math.PI - a.AngleTo(e2.Normal) < 1e-9 ? Math.Abs(e1.SignedDistance(e2.RootPoint)) : 0.0;
            }
            throw new ArgumentException("GetMinimumDistance: unsupported entities " + EntityOne + ", " + EntityTwo);
        }
        static Inventor.Point AsPoint(object o)
        {
            if (o is Inventor.Point) return (Inventor.Point)o;
            if (o is Inventor.WorkPoint) return ((Inventor.WorkPoint)o).Point;
            if (o is Inventor.Vertex) return ((Inventor.Vertex)o).Point;
            if (o is Inventor.VertexProxy) return ((Inventor.VertexProxy)o).Point;
            return null;
        }
        static HostPlane AsPlane(object o)
        {
            if (o is Inventor.WorkPlane) o = ((Inventor.WorkPlane)o).Plane;
            else if (o is Inventor.Face) o = ((Inventor.Face)o).Geometry;
            return o as HostPlane;
        }

        // sum of the lengths of the edges in the collection
        public double GetLoopLength(object Curves)
        {
            double sum = 0;
            foreach (object o in Enumerate(Curves)) sum += EdgeLength((Inventor.Edge)o);
            return sum;
        }
        public static double EdgeLength(Inventor.Edge e)
        {
            object g = e.Geometry;
            if (g is Inventor.LineSegment) { var s = (Inventor.LineSegment)g; return s.StartPoint.DistanceTo(s.EndPoint); }
            if (g is Inventor.Circle) return 2 * Math.PI * ((Inventor.Circle)g).Radius;
            if (g is Inventor.Arc3d) { var a = (Inventor.Arc3d)g; return a.Radius * a.SweepAngle; }
            // Edges that are not a line segment, circle or arc get only the straight distance
            // between their two vertices. Inventor measures along the curve itself, so a curved
            // edge of any other kind comes out shorter here than its true length.
            return e.StartVertex.Point.DistanceTo(e.StopVertex.Point);
        }
        // the items of an ObjectCollection, ObjectsEnumerator or any IEnumerable
        public static IEnumerable Enumerate(object items)
        {
            if (items is IEnumerable) return (IEnumerable)items;
            var list = new List<object>();
            if (items is Inventor.ObjectCollection) { var c = (Inventor.ObjectCollection)items; for (int i = 1; i <= c.Count; i++) list.Add(c[i]); }
            else if (items is Inventor.ObjectsEnumerator) { var c = (Inventor.ObjectsEnumerator)items; for (int i = 1; i <= c.Count; i++) list.Add(c[i]); }
            else if (items != null && !(items is System.Reflection.Missing)) list.Add(items);
            return list;
        }
    }

    public class HostTransientObjects : Inventor.TransientObjects
    {
        public Inventor.ObjectCollection CreateObjectCollection(object ObjectsEnumerator = null)
        {
            return new HostObjectCollection(HostMeasureTools.Enumerate(ObjectsEnumerator));
        }
        public Inventor.Color CreateColor(byte Red, byte Green, byte Blue, double Opacity) { return new HostColor(Red, Green, Blue, Opacity); }
        public Inventor.FaceCollection CreateFaceCollection(object ObjectsEnumerator) { return new HostFaceCollection(HostMeasureTools.Enumerate(ObjectsEnumerator)); }
        public Inventor.DataMedium CreateDataMedium() { return new HostDataMedium(); }
        public Inventor.TranslationContext CreateTranslationContext() { return new HostTranslationContext(); }
        public Inventor.NameValueMap CreateNameValueMap() { return new HostNameValueMap(); }
    }

    public class HostObjectCollection : Inventor.ObjectCollection, IEnumerable
    {
        public List<object> Items = new List<object>();
        public HostObjectCollection() { }
        public HostObjectCollection(IEnumerable items) { foreach (object o in items) Items.Add(o); }
        public int Count { get { return Items.Count; } }
        public object this[int Index] { get { return Items[Index - 1]; } }
        public void Add(object Object) { Items.Add(Object); }
        public void Clear() { Items.Clear(); }
        public void Remove(int Index) { Items.RemoveAt(Index - 1); }
        public void RemoveByObject(object Object) { Items.Remove(Object); }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostObjectsEnumerator : Inventor.ObjectsEnumerator, IEnumerable
    {
        public List<object> Items = new List<object>();
        public HostObjectsEnumerator(IEnumerable items) { foreach (object o in items) Items.Add(o); }
        public int Count { get { return Items.Count; } }
        public object this[int Index] { get { return Items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostFaceCollection : Inventor.FaceCollection
    {
        public List<object> Items = new List<object>();
        public HostFaceCollection(IEnumerable items) { foreach (object o in items) Items.Add(o); }
        public int Count { get { return Items.Count; } }
        public object this[int Index] { get { return Items[Index - 1]; } }
        public void Add(object Object) { Items.Add(Object); }
        public void Clear() { Items.Clear(); }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class HostNameValueMap : Inventor.NameValueMap
    {
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        public void Add(string Name, object Value) { Values[Name] = Value; }
    }

    public class HostColor : Inventor.Color
    {
        public HostColor(byte r, byte g, byte b, double opacity) { Red = r; Green = g; Blue = b; Opacity = opacity; }
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public double Opacity { get; set; }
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
