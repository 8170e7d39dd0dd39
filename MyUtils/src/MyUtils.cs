/// <summary>
/// Static 2D geometry and grid helpers built on UnityEngine.Vector2 and a two-endpoint Segment
/// value type. They cover bounding boxes, distances, projections, rotations, mirrors,
/// point-in-polygon tests, semicolon string conversion, and flips and quarter turns of row-major
/// grids. Tolerances are fixed literals (0.01, 0.1) or ESP, while a few tests compare floats
/// exactly with Equals, so the same two points can count as equal in one method and distinct in
/// another. CalculateFrame is the main pipeline: it runs CombineSegment over pairs of segments from
/// different frames so shared stretches cancel, drops short leftovers, joins collinear pieces that
/// meet end to end through StitchSegment, and snaps nearly coincident endpoints together. The class
/// keeps no state beyond its constants. Apart from the ref parameters of CombineSegment and
/// StitchSegment, CalculateFrame is the only method that changes its input.
/// </summary>
public static class MyUtils
{
    #region 常数
    /// <summary>
    /// Far x end of the leftward ray that InPolygon casts from the tested point; edges lying wholly
    /// left of -INFINITY are never crossed.
    /// </summary>
    private const float INFINITY = 10000000.0f; // 无穷大
    /// <summary>
    /// Absolute tolerance used by IsOnline's cross-product test and by InPolygon to treat an edge
    /// as horizontal; most other methods use a literal 0.01 instead.
    /// </summary>
    private const float ESP = 0.00001f; // 极小值
    private const int MAX_N = 1000; // 最大结点数
    #endregion

    #region 点相关的运算
    /// <summary>
    /// 求点的旋转角度
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public static float PointRotateAngle(UnityEngine.Vector2 point)
    {
        // Returns the direction of the vector from the origin in degrees, counterclockwise from
        // +x, in [0, 360); 57.29578 converts the Atan result from radians to degrees. Atan only
        // covers -90..90, so each quadrant branch adds an offset: for (-1, 1), Atan(-1) gives -45
        // and the second branch returns 180 - 45 = 135.
        if (point.x > 0 && point.y >= 0)// 第一象限
            return (57.29578f * UnityEngine.Mathf.Atan(point.y / point.x));
        // Second quadrant: y/x is zero or negative, so 180 plus the Atan value lands between 90
        // and 180.
        if (point.x < 0 && point.y >= 0)
            return (180 + 57.29578f * UnityEngine.Mathf.Atan(point.y / point.x));
        // Third quadrant: y/x is positive again, so 180 plus a positive Atan lands between 180 and
        // 270; y = 0 never gets here because the previous branch already took it.
        if (point.x < 0 && point.y <= 0)
            return (180 + 57.29578f * UnityEngine.Mathf.Atan(point.y / point.x));
        // Fourth quadrant: Atan is negative and adding 360 keeps the result positive, between 270
        // and 360; y = 0 with x > 0 was taken by the first branch and yields 0.
        if (point.x > 0 && point.y <= 0)
            return (360 + 57.29578f * UnityEngine.Mathf.Atan(point.y / point.x));
        // Vertical vectors, where y/x would divide by zero: positive y gives 90, any other y gives
        // 270.
        if (point.x.Equals(0))
        {
            if (point.y > 0)
                return 90;
            return 270;
        }
        // Reached only when x is NaN, since every other x matches a branch above.
        return 0;
    }

    /// <summary>
    /// Returns the width and height of the axis-aligned bounding box of the points, not its
    /// position; for (1, 2) and (4, -1) that is (3, 3). An empty list gives Vector2.zero, and so
    /// does a single point.
    /// </summary>
    public static UnityEngine.Vector2 FrameBox(System.Collections.Generic.List<UnityEngine.Vector2> points)
    {
        if (points.Count < 1)
            return UnityEngine.Vector2.zero;
        // Seeding the extremes from the first point rather than from 0 keeps the box right when
        // every coordinate is positive or every coordinate is negative.
        float MinX = 0, MinY = 0, MaxX = 0, MaxY = 0;
        MinX = points[0].x;
        MinY = points[0].y;
        MaxX = points[0].x;
        MaxY = points[0].y;
        for (int i = 0; i < points.Count; i++)
        {
            MinX = MinX > points[i].x ? points[i].x : MinX;
            MinY = MinY > points[i].y ? points[i].y : MinY;
            MaxX = MaxX < points[i].x ? points[i].x : MaxX;
            MaxY = MaxY < points[i].y ? points[i].y : MaxY;
        }
        return new UnityEngine.Vector2(MaxX - MinX, MaxY - MinY);
    }
    #endregion

    #region []的添加相关的运算
    /// <summary>
    /// 获取多边形框的大小
    /// </summary>
    /// <param name="segments"></param>
    /// <returns></returns>
    public static UnityEngine.Vector2 FrameBox(System.Collections.Generic.List<Segment> segments)
    {
        // Same box size as the point overload, but both endpoints of every segment count; an empty
        // list gives Vector2.zero.
        if (segments.Count < 1)
            return UnityEngine.Vector2.zero;
        float MinX = 0, MinY = 0, MaxX = 0, MaxY = 0;
        MinX = segments[0].startpoint.x;
        MinY = segments[0].startpoint.y;
        MaxX = segments[0].startpoint.x;
        MaxY = segments[0].startpoint.y;
        for (int i = 0; i < segments.Count; i++)
        {
            MinX = MinX > segments[i].startpoint.x ? segments[i].startpoint.x : MinX;
            MinY = MinY > segments[i].startpoint.y ? segments[i].startpoint.y : MinY;
            MaxX = MaxX < segments[i].startpoint.x ? segments[i].startpoint.x : MaxX;
            MaxY = MaxY < segments[i].startpoint.y ? segments[i].startpoint.y : MaxY;

            MinX = MinX > segments[i].endpoint.x ? segments[i].endpoint.x : MinX;
            MinY = MinY > segments[i].endpoint.y ? segments[i].endpoint.y : MinY;
            MaxX = MaxX < segments[i].endpoint.x ? segments[i].endpoint.x : MaxX;
            MaxY = MaxY < segments[i].endpoint.y ? segments[i].endpoint.y : MaxY;
        }
        return new UnityEngine.Vector2(MaxX - MinX, MaxY - MinY);
    }

    /// <summary>
    /// 线段的中点
    /// </summary>
    /// <param name="se"></param>
    /// <returns></returns>
    public static UnityEngine.Vector2 MiddlePointOfSegment(Segment se)
    {
        return (se.startpoint + se.endpoint) * 0.5f;
    }

    /// <summary>
    /// 获取多边形的点（去除重复）
    /// </summary>
    /// <param name="frame"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<UnityEngine.Vector2> GetFrameVertex(System.Collections.Generic.List<Segment> frame)
    {
        // Collects the distinct endpoints in first-seen order, start before end, so a closed chain
        // of n segments yields n vertices. Contains compares with Vector2.Equals rather than a
        // distance tolerance, so endpoints that are only near each other stay separate; each
        // lookup scans the list, which makes this quadratic.
        System.Collections.Generic.List<UnityEngine.Vector2> vertexs = new System.Collections.Generic.List<UnityEngine.Vector2>();
        for (int i = 0; i < frame.Count; i++)
        {
            UnityEngine.Vector2 startpoint = frame[i].startpoint;
            UnityEngine.Vector2 endpoint = frame[i].endpoint;
            if (!vertexs.Contains(startpoint))
                vertexs.Add(startpoint);
            if (!vertexs.Contains(endpoint))
                vertexs.Add(endpoint);
        }
        return vertexs;
    }

    /// <summary>
    /// 转化到中心位置
    /// </summary>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> ConvertToCenterFrame(System.Collections.Generic.List<Segment> seglist)
    {
        // Returns new segments translated so that the centre of their combined bounding box sits
        // at the origin; the input list is only read. Example: extents x 0..4 and y 0..2 give
        // centre (2, 1), so (0, 0)-(4, 2) becomes (-2, -1)-(2, 1).
        System.Collections.Generic.List<Segment> seglist_result = new System.Collections.Generic.List<Segment>();

        //获取矩形范围
        float MinX = 0, MinY = 0, MaxX = 0, MaxY = 0;
        // seglist[0] is read unguarded, so the list must hold at least one segment; an empty list
        // throws ArgumentOutOfRangeException here.
        MinX = seglist[0].startpoint.x;
        MinY = seglist[0].startpoint.y;
        MaxX = seglist[0].startpoint.x;
        MaxY = seglist[0].startpoint.y;
        for (int i = 0; i < seglist.Count; i++)
        {
            MinX = MinX > seglist[i].startpoint.x ? seglist[i].startpoint.x : MinX;
            MinY = MinY > seglist[i].startpoint.y ? seglist[i].startpoint.y : MinY;
            MaxX = MaxX < seglist[i].startpoint.x ? seglist[i].startpoint.x : MaxX;
            MaxY = MaxY < seglist[i].startpoint.y ? seglist[i].startpoint.y : MaxY;

            MinX = MinX > seglist[i].endpoint.x ? seglist[i].endpoint.x : MinX;
            MinY = MinY > seglist[i].endpoint.y ? seglist[i].endpoint.y : MinY;
            MaxX = MaxX < seglist[i].endpoint.x ? seglist[i].endpoint.x : MaxX;
            MaxY = MaxY < seglist[i].endpoint.y ? seglist[i].endpoint.y : MaxY;
        }

        // The centre is the midpoint of the box, not the average of the vertices, so an uneven
        // spread of vertices does not shift it.
        UnityEngine.Vector2 center = new UnityEngine.Vector2((MaxX + MinX) * 0.5f, (MaxY + MinY) * 0.5f);

        for (int i = 0; i < seglist.Count; i++)
        {
            Segment se = new Segment();
            se.startpoint = seglist[i].startpoint - center;
            se.endpoint = seglist[i].endpoint - center;
            seglist_result.Add(se);
        }
        return seglist_result;
    }

    /// <summary>
    /// 线段左右上下换下位置
    /// </summary>
    /// <param name="segment"></param>
    /// <returns></returns>
    public static Segment VertSegment(Segment segment)
    {
        // Returns the same segment with its direction reversed; length and position are unchanged.
        Segment se = new Segment();
        se.startpoint = segment.endpoint;
        se.endpoint = segment.startpoint;
        return se;
    }


    /// <summary>
    /// 线段的长度
    /// </summary>
    /// <param name="segment"></param>
    /// <returns></returns>
    public static float LengthOfSegment(Segment segment)
    {
        return UnityEngine.Vector2.Distance(segment.startpoint, segment.endpoint);
    }

    /// <summary>
    /// 比较浮点数大小的方法
    /// </summary>
    /// <param name="aval"></param>
    /// <param name="bval"></param>
    /// <returns></returns>
    public static bool ApproximateEqual(float aval, float bval)
    {
        // True when the two values differ by less than 0.01 in either order; 2.0 and 2.005 match,
        // while 2.0 and 2.02 do not.
        if (aval >= bval)
        {
            if ((aval - bval) < 0.01f)
            {
                return true;
            }
        }
        else
        {
            if ((bval - aval) < 0.01f)
            {
                return true;
            }
        }
        return false;
    }

    /// 判断点是否在线段所在直线上
    public static bool IsPointOnLine(Segment L, UnityEngine.Vector2 P)
    {
        // Tests whether P lies on the infinite line through L using the cross product of (P -
        // start) and (end - start), compared with zero exactly and with no tolerance. For L from
        // (0, 0) to (2, 2), P = (3, 3) gives 3*2 - 3*2 = 0 and returns true, although P is beyond
        // the segment. A zero-length L lets every point pass.
        float dx = P.x - L.startpoint.x;
        float dy = P.y - L.startpoint.y;
        float dxl = L.endpoint.x - L.startpoint.x;
        float dyl = L.endpoint.y - L.startpoint.y;
        return (dx * dyl - dy * dxl).Equals(0);
    }
    /// 判断点是否在线段满足上下限
    public static bool IsPointInSegmentBox(Segment L, UnityEngine.Vector2 P)
    {
        // Inclusive axis-aligned box test: P fails only when it is strictly beyond both endpoints
        // on one axis. GetMinDistanceSegment pairs it with a projection point to decide whether
        // that point falls within the segment.
        if (((P.x < L.startpoint.x) && (P.x < L.endpoint.x)) || ((P.x > L.startpoint.x) && (P.x > L.endpoint.x)) || ((P.y > L.startpoint.y) && (P.y > L.endpoint.y)) || ((P.y < L.startpoint.y) && (P.y < L.endpoint.y)))
            return false;
        return true;
    }
    /// 判断线段是否相交
    public static bool LinesCrose(Segment A, Segment B)
    {
        // True only when B's two endpoints lie strictly on opposite sides of the infinite line
        // through A, so the two cross products have opposite signs. An endpoint of B exactly on
        // A's line gives a zero product and false. A's own extent is not tested: A (0, 0)-(1, 0)
        // and B (5, -1)-(5, 1) give products 1 and -1 and return true.
        float dx1 = A.endpoint.x - A.startpoint.x;
        float dy1 = A.endpoint.y - A.startpoint.y;
        float dx2 = B.endpoint.x - A.startpoint.x;
        float dy2 = B.endpoint.y - A.startpoint.y;
        float dx3 = B.startpoint.x - A.startpoint.x;
        float dy3 = B.startpoint.y - A.startpoint.y;
        return (dx1 * dy2 - dy1 * dx2) * (dx1 * dy3 - dy1 * dx3)<0;
    }

    private static bool CheckCrose(Segment A, Segment B)
    {
        UnityEngine.Vector2 AB = new UnityEngine.Vector2(B.startpoint.x - A.endpoint.x, B.startpoint.y - A.endpoint.y); //lineB的向量
        UnityEngine.Vector2 AC = new UnityEngine.Vector2(B.endpoint.x - A.endpoint.x, B.endpoint.y - A.endpoint.y); //lineB的向量
        UnityEngine.Vector2 AD = new UnityEngine.Vector2(A.startpoint.x - A.endpoint.x, A.startpoint.y - A.endpoint.y); //lineA的向量
        return CrossMul(AB, AD) * CrossMul(AC, AD) <= 0;
    }

    public static bool ApproximateCorse(Segment linea, Segment lineb)
    {
        // Reports a crossing only when LinesCrose holds and neither segment has both endpoints
        // within 0.01 of the other's infinite line, so a segment that only grazes the other's line
        // within that tolerance is not reported.
        if (LinesCrose(linea, lineb))
        {
            if ((GetMinDistanceLine(linea, lineb.startpoint) < 0.01f && GetMinDistanceLine(linea, lineb.endpoint) < 0.01f)
                || (GetMinDistanceLine(lineb, linea.startpoint) < 0.01f && GetMinDistanceLine(lineb, linea.endpoint) < 0.01f))
                return false;
            return true;
        }
        return false;
    }

    private static bool CheckTwoLineCrose(Segment linea, Segment lineb)
    {
        if (CheckCrose(linea, lineb) && CheckCrose(lineb, linea))
            return true;
        return false;
    }

    private static float CrossMul(UnityEngine.Vector2 pt1, UnityEngine.Vector2 pt2)
    {
        return pt1.x * pt2.y - pt1.y * pt2.x;
    }


    /// 点到直线距离
    public static float GetMinDistanceLine(Segment Line, UnityEngine.Vector2 Point)
    {
        // Perpendicular distance from Point to the infinite line through Line, not to the segment.
        // Segments whose endpoints share exactly the same x, zero-length ones included, take the
        // vertical branch; all others use the slope form y = A*x + B.
        float dis = 0.0f;
        if (Line.startpoint.x.Equals(Line.endpoint.x))
        {
            dis = UnityEngine.Mathf.Abs(Point.x - Line.startpoint.x);
            return dis;
        }
        //  y=ax+b;
        float A = (Line.endpoint.y - Line.startpoint.y) / (Line.endpoint.x - Line.startpoint.x);
        // B is the y-intercept of the line through both endpoints. The distance is |A*x - y + B| /
        // sqrt(A² + 1): for Line (0, 0)-(1, 1) and Point (1, 0), A = 1 and B = 0, giving 1 /
        // sqrt(2) ≈ 0.707.
        float B = (Line.endpoint.x * Line.startpoint.y - Line.startpoint.x * Line.endpoint.y) / (Line.endpoint.x - Line.startpoint.x);
        dis = UnityEngine.Mathf.Abs(A * Point.x - Point.y + B) / UnityEngine.Mathf.Sqrt(A * A + 1);
        return dis;
    }

    /// 点到线段距离
    public static float GetMinDistanceSegment(Segment Line, UnityEngine.Vector2 Point)
    {
        // Distance to the closed segment: if the foot of the perpendicular falls inside the
        // segment's box, the perpendicular length is returned, otherwise the distance to the
        // nearer endpoint. For (0, 0)-(2, 0), Point (1, 3) projects to (1, 0) and gives 3; Point
        // (5, 4) projects to (5, 0), outside, so the distance to (2, 0), which is 5, is returned.
        UnityEngine.Vector2 projectivepoint = GetProjectivePoint(Line, Point);
        if (IsPointInSegmentBox(Line, projectivepoint))
            return UnityEngine.Vector2.Distance(projectivepoint, Point);
        float disa = UnityEngine.Vector2.Distance(Line.startpoint, Point);
        float disb = UnityEngine.Vector2.Distance(Line.endpoint, Point);
        return disa > disb ? disb : disa;
    }

    /// 求点在直线上的投影点(直线方程化为斜率，截距形式的)
    public static UnityEngine.Vector2 GetProjectivePoint(Segment Line, UnityEngine.Vector2 Point)
    {
        // Foot of the perpendicular from Point onto the infinite line through Line. Exactly
        // horizontal and exactly vertical lines are handled directly because the general branch
        // divides by k and by the run; a zero-length segment takes the horizontal branch.
        UnityEngine.Vector2 Result = UnityEngine.Vector2.zero;
        if (Line.startpoint.y.Equals(Line.endpoint.y))
        {
            Result.x = Point.x;
            Result.y = Line.startpoint.y;
        }
        else if (Line.startpoint.x.Equals(Line.endpoint.x))
        {
            Result.x = Line.startpoint.x;
            Result.y = Point.y;
        }
        else
        {
            // The general case intersects y = k(x - x0) + y0 with the perpendicular through Point,
            // whose slope is -1/k. For Line (0, 0)-(1, 1) and Point (2, 0): k = 1, x = (0 + 2 + 0
            // - 0) / 2 = 1, then y = -(1 - 2) + 0 = 1, giving (1, 1).
            float k = (Line.endpoint.y - Line.startpoint.y) / (Line.endpoint.x - Line.startpoint.x);
            Result.x = (k * Line.startpoint.x + Point.x / k + Point.y - Line.startpoint.y) / (1 / k + k);
            Result.y = -1 / k * (Result.x - Point.x) + Point.y;
        }
        return Result;
    }
    /// <summary>
    /// 点绕点旋转点,逆时针
    /// </summary>
    /// <param name="MovePoint"></param>旋转点
    /// <param name="CirPoint"></param>中心点
    /// <param name="Rotateangle"></param>旋转角度
    /// <returns></returns>
    public static UnityEngine.Vector2 GetRotatedPoint(UnityEngine.Vector2 MovePoint, UnityEngine.Vector2 CirPoint, float Rotateangle)
    {
        // Rotates MovePoint counterclockwise by Rotateangle degrees about CirPoint: the offset
        // from the centre is turned with the cos/sin rotation matrix and added back. Rotating (2,
        // 1) about (1, 1) by 90 turns offset (1, 0) into (0, 1), giving about (1, 2), up to
        // rounding in Cos and Sin.
        float rotangel = Rotateangle / 180.0f * UnityEngine.Mathf.PI;
        float sita = (MovePoint.x - CirPoint.x) * UnityEngine.Mathf.Cos(rotangel) - (MovePoint.y - CirPoint.y) * UnityEngine.Mathf.Sin(rotangel);
        float fai = (MovePoint.y - CirPoint.y) * UnityEngine.Mathf.Cos(rotangel) + (MovePoint.x - CirPoint.x) * UnityEngine.Mathf.Sin(rotangel);
        UnityEngine.Vector2 Result = new UnityEngine.Vector2(CirPoint.x + sita, CirPoint.y + fai);
        return Result;
    }

    /// <summary>
    /// （绕坐标中心点）旋转线段,逆时针
    /// </summary>
    /// <param name="segs"></param>
    /// <param name="CirPoint"></param>
    /// <param name="Rotateangle"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> GetRotatedSegment(System.Collections.Generic.List<Segment> segs, UnityEngine.Vector2 CirPoint, float Rotateangle)
    {
        // Applies the same counterclockwise rotation as GetRotatedPoint to both endpoints of every
        // segment and returns new segments, leaving the input list untouched; negative angles turn
        // clockwise.
        float rotangel = Rotateangle / 180.0f * UnityEngine.Mathf.PI;
        System.Collections.Generic.List<Segment> Result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < segs.Count; i++)
        {
            float sita = (segs[i].startpoint.x - CirPoint.x) * UnityEngine.Mathf.Cos(rotangel) - (segs[i].startpoint.y - CirPoint.y) * UnityEngine.Mathf.Sin(rotangel);
            float fai = (segs[i].startpoint.y - CirPoint.y) * UnityEngine.Mathf.Cos(rotangel) + (segs[i].startpoint.x - CirPoint.x) * UnityEngine.Mathf.Sin(rotangel);

            float sitae = (segs[i].endpoint.x - CirPoint.x) * UnityEngine.Mathf.Cos(rotangel) - (segs[i].endpoint.y - CirPoint.y) * UnityEngine.Mathf.Sin(rotangel);
            float faie = (segs[i].endpoint.y - CirPoint.y) * UnityEngine.Mathf.Cos(rotangel) + (segs[i].endpoint.x - CirPoint.x) * UnityEngine.Mathf.Sin(rotangel);
            Segment se = new Segment();
            se.startpoint = new UnityEngine.Vector2(CirPoint.x + sita, CirPoint.y + fai);
            se.endpoint = new UnityEngine.Vector2(CirPoint.x + sitae, CirPoint.y + faie);
            Result.Add(se);
        }
        return Result;
    }

    /// <summary>
    /// 绕坐标零点水平旋转线段,逆时针
    /// </summary>
    /// <param name="segs"></param>
    /// <param name="Rotateangle"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> GetRotatedSegment(System.Collections.Generic.List<Segment> segs, float Rotateangle)
    {
        // Rotation about the origin, equivalent to the overload above with CirPoint = (0, 0);
        // frames centred by ConvertToCenterFrame therefore turn about their own box centre.
        float rotangel = Rotateangle / 180.0f * UnityEngine.Mathf.PI;
        System.Collections.Generic.List<Segment> Result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < segs.Count; i++)
        {
            float sita = segs[i].startpoint.x * UnityEngine.Mathf.Cos(rotangel) - segs[i].startpoint.y * UnityEngine.Mathf.Sin(rotangel);
            float fai = segs[i].startpoint.y * UnityEngine.Mathf.Cos(rotangel) + segs[i].startpoint.x * UnityEngine.Mathf.Sin(rotangel);

            float sitae = segs[i].endpoint.x * UnityEngine.Mathf.Cos(rotangel) - segs[i].endpoint.y * UnityEngine.Mathf.Sin(rotangel);
            float faie = segs[i].endpoint.y * UnityEngine.Mathf.Cos(rotangel) + segs[i].endpoint.x * UnityEngine.Mathf.Sin(rotangel);
            Segment se = new Segment();
            se.startpoint = new UnityEngine.Vector2(sita, fai);
            se.endpoint = new UnityEngine.Vector2(sitae, faie);
            Result.Add(se);
        }
        return Result;
    }

    /// <summary>
    /// 翻转线段集合（上下互换）
    /// </summary>
    /// <param name="segs"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> GetFlipedSegmentUD(System.Collections.Generic.List<Segment> segs)
    {
        // Mirrors every endpoint across the x axis (y = 0), not across the frame's own centre, so
        // only a frame centred on the origin, for example by ConvertToCenterFrame, flips in place.
        // Segment directions are kept.
        System.Collections.Generic.List<Segment> Result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < segs.Count; i++)
        {
            Segment se = new Segment();
            se.startpoint = new UnityEngine.Vector2(segs[i].startpoint.x, -segs[i].startpoint.y);
            se.endpoint = new UnityEngine.Vector2(segs[i].endpoint.x, -segs[i].endpoint.y);
            Result.Add(se);
        }
        return Result;
    }

    /// <summary>
    /// 翻转线段集合（左右相反）
    /// </summary>
    /// <param name="segs"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> GetFlipedSegmentLR(System.Collections.Generic.List<Segment> segs)
    {
        // Mirror across the y axis (x = 0); as with GetFlipedSegmentUD, only a frame centred on
        // the origin stays in place.
        System.Collections.Generic.List<Segment> Result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < segs.Count; i++)
        {
            Segment se = new Segment();
            se.startpoint = new UnityEngine.Vector2(-segs[i].startpoint.x, segs[i].startpoint.y);
            se.endpoint = new UnityEngine.Vector2(-segs[i].endpoint.x, segs[i].endpoint.y);
            Result.Add(se);
        }
        return Result;
    }

    /// <summary>
    /// 翻转线段集合（上下左右相反）
    /// </summary>
    /// <param name="segs"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> GetFlipedSegmentAll(System.Collections.Generic.List<Segment> segs)
    {
        // Negating both coordinates is a 180 degree rotation about the origin, so the result
        // equals GetRotatedSegment(segs, 180) without the rounding from Cos and Sin.
        System.Collections.Generic.List<Segment> Result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < segs.Count; i++)
        {
            Segment se = new Segment();
            se.startpoint = new UnityEngine.Vector2(-segs[i].startpoint.x, -segs[i].startpoint.y);
            se.endpoint = new UnityEngine.Vector2(-segs[i].endpoint.x, -segs[i].endpoint.y);
            Result.Add(se);
        }
        return Result;
    }

    /// <summary>
    /// 求点关于直线的镜像点
    /// </summary>
    /// <param name="MovePoint"></param>
    /// <param name="CirPoint"></param>
    /// <returns></returns>
    public static UnityEngine.Vector2 GetFlipedPoint(UnityEngine.Vector2 MovePoint, UnityEngine.Vector2 CirPoint)
    {
        // Mirrors MovePoint across the vertical line x = CirPoint.x; CirPoint.y is ignored and y
        // is kept. MovePoint (1, 5) with CirPoint (3, 0) gives (5, 5).
        return new UnityEngine.Vector2(CirPoint.x * 2 - MovePoint.x, MovePoint.y);
    }

    /// <summary>
    /// 判断线段平行
    /// </summary>
    /// <param name="A"></param>
    /// <param name="B"></param>
    /// <returns></returns>
    public static bool SegmentParallel(Segment A, Segment B)
    {
        // Compares slopes with exact float equality, so segments that differ only by rounding are
        // not parallel here; SegmentApproximateParallel is the tolerant test. Equal x at both ends
        // marks a segment as vertical, and a zero-length segment counts as vertical.
        if (!A.endpoint.x.Equals(A.startpoint.x) && !B.endpoint.x.Equals(B.startpoint.x))
            return ((A.endpoint.y - A.startpoint.y) / (A.endpoint.x - A.startpoint.x)).Equals((B.endpoint.y - B.startpoint.y) / (B.endpoint.x - B.startpoint.x));
        // Both vertical counts as parallel; exactly one vertical does not.
        if (A.endpoint.x.Equals(A.startpoint.x) && B.endpoint.x.Equals(B.startpoint.x))
            return true;
        return false;
    }

    /// <summary>
    /// 判断线段近似平行
    /// </summary>
    /// <param name="A"></param>
    /// <param name="B"></param>
    /// <returns></returns>
    public static bool SegmentApproximateParallel(Segment A, Segment B)
    {
        // Requires each segment's endpoints to lie within 0.01 of the other's infinite line, which
        // amounts to near-collinearity: (0, 0)-(1, 0) and (0, 1)-(1, 1) are parallel, yet they
        // return false. Both directions are checked because a short segment lying near a long
        // one's line says nothing about the long one's far endpoint.
        if (GetMinDistanceLine(A, B.startpoint) < 0.01f &&
            GetMinDistanceLine(A, B.endpoint) < 0.01f &&
            GetMinDistanceLine(B, A.startpoint) < 0.01f &&
            GetMinDistanceLine(B, A.endpoint) < 0.01f)
            return true;
        return false;
    }

    /// <summary>
    /// 判断线段在一条直线上，且有耦合的部分
    /// </summary>
    /// <param name="linea"></param>
    /// <param name="lineb"></param>
    /// <returns></returns>
    public static bool SegmentFrameboxCorse(Segment linea, Segment lineb)
    {
        // Only the bounding boxes are compared, with 0.01 of slack; the directions of the segments
        // play no part.
        float temp = 0;
        // Each coordinate pair is reordered so that the name ending in 1 holds the maximum and the
        // one ending in 2 the minimum, for both axes and both segments.
        float ax1 = linea.startpoint.x, ax2 = linea.endpoint.x;
        if (ax1 < ax2)
        {
            temp = ax1;
            ax1 = ax2;
            ax2 = temp;
        }
        float ay1 = linea.startpoint.y, ay2 = linea.endpoint.y;
        if (ay1 < ay2)
        {
            temp = ay1;
            ay1 = ay2;
            ay2 = temp;
        }

        float bx1 = lineb.startpoint.x, bx2 = lineb.endpoint.x;
        if (bx1 < bx2)
        {
            temp = bx1;
            bx1 = bx2;
            bx2 = temp;
        }
        float by1 = lineb.startpoint.y, by2 = lineb.endpoint.y;
        if (by1 < by2)
        {
            temp = by1;
            by1 = by2;
            by2 = temp;
        }
        // The boxes are disjoint when one maximum is more than 0.01 below the other minimum on
        // either axis. Example: a with x in [0, 1] and b with x in [1.005, 2] still overlap, since
        // 1 is not below 1.005 - 0.01.
        if (ax1 < bx2 - 0.01f || bx1 < ax2 - 0.01f || ay1 < by2 - 0.01f || by1 < ay2 - 0.01f)
            return false;
        return true;
    }
    #endregion

    #region 图框相关的基本运算
    /// <summary>
    /// 计算叉乘值
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p0"></param>
    /// <returns></returns>
    private static float Multiply(UnityEngine.Vector2 p1, UnityEngine.Vector2 p2, UnityEngine.Vector2 p0)
    {
        // Cross product of (p1 - p0) and (p2 - p0): positive when p2 is counterclockwise from p1
        // as seen from p0, negative when clockwise, and near zero for collinear points. Its
        // magnitude is twice the triangle area, so it grows with segment length.
        return ((p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y));
    }

    /// <summary>
    /// 判断点是否在线段上
    /// </summary>
    /// <param name="point"></param>
    /// <param name="line"></param>
    /// <returns></returns>
    private static bool IsOnline(UnityEngine.Vector2 point, Segment line)
    {
        // The point is on the segment when the cross product is below ESP and the point lies
        // within the segment's x and y ranges, inclusive. Because the cross product scales with
        // length, for InPolygon's ray it equals the y difference times roughly INFINITY, so a
        // vertex counts as on the ray only when its y essentially equals the ray's y.
        return UnityEngine.Mathf.Abs(Multiply(line.startpoint, line.endpoint, point)) < ESP && (point.x - line.startpoint.x) * (point.x - line.endpoint.x) <= 0 && (point.y - line.startpoint.y) * (point.y - line.endpoint.y) <= 0;
    }

    /// <summary>
    /// 判断线段是否相交
    /// </summary>
    /// <param name="L1"></param>
    /// <param name="L2"></param>
    /// <returns></returns>
    private static bool Intersect(Segment L1, Segment L2)
    {
        // Two-step segment test: the bounding boxes must overlap, then each segment must straddle
        // or touch the other's line (cross products whose product is at least 0). All comparisons
        // are inclusive, so segments that touch at an endpoint or share a collinear stretch count
        // as intersecting.
        return UnityEngine.Mathf.Max(L1.startpoint.x, L1.endpoint.x) >= UnityEngine.Mathf.Min(L2.startpoint.x, L2.endpoint.x) &&
               UnityEngine.Mathf.Max(L2.startpoint.x, L2.endpoint.x) >= UnityEngine.Mathf.Min(L1.startpoint.x, L1.endpoint.x) &&
               UnityEngine.Mathf.Max(L1.startpoint.y, L1.endpoint.y) >= UnityEngine.Mathf.Min(L2.startpoint.y, L2.endpoint.y) &&
               UnityEngine.Mathf.Max(L2.startpoint.y, L2.endpoint.y) >= UnityEngine.Mathf.Min(L1.startpoint.y, L1.endpoint.y) &&
               Multiply(L2.startpoint, L1.endpoint, L1.startpoint) * Multiply(L1.endpoint, L2.endpoint, L1.startpoint) >= 0 &&
               Multiply(L1.startpoint, L2.endpoint, L2.startpoint) * Multiply(L2.endpoint, L1.endpoint, L2.startpoint) >= 0;
    }

    /// <summary>
    /// 判断点与图框的关系（图框边上=1，点在图框内=0，点在图框外=2）
    /// </summary>
    /// <param name="polygon"></param>
    /// <param name="point"></param>
    /// <returns></returns>
    public static int InPolygon(UnityEngine.Vector2[] polygon, UnityEngine.Vector2 point)
    {
        // Classifies point against the closed polygon whose vertices are given in order, the last
        // joined back to the first: 1 within 0.01 of any edge, 0 inside, 2 outside. Inside and
        // outside come from the parity of crossings of a horizontal ray from point to x =
        // -INFINITY. An empty array gives 2.
        int n = polygon.Length;
        int count = 0;
        Segment line = new Segment();
        line.startpoint = point;
        line.endpoint.y = point.y;
        line.endpoint.x = -INFINITY;

        for (int i = 0; i < n; i++)
        {
            // Segment is a value type, so this local can be filled field by field without new;
            // each edge joins vertex i to vertex i + 1 and wraps to vertex 0 at the end.
            Segment polygonsegment;//图框线段
            polygonsegment.startpoint = polygon[i];
            polygonsegment.endpoint = polygon[(i + 1) % n];

            // The edge-distance check comes before any parity work and returns at the first edge
            // within 0.01, so boundary points get 1 whatever crossings were counted before.
            if (MyUtils.GetMinDistanceSegment(polygonsegment, point) < 0.01f)
                return 1;
            // 水平线段忽略
            if (UnityEngine.Mathf.Abs(polygonsegment.startpoint.y - polygonsegment.endpoint.y) < ESP)
                continue;

            // p1在射线上
            if (IsOnline(polygonsegment.startpoint, line))
            {
                // When the edge's start vertex lies on the ray, the edge counts only if that
                // vertex is its upper end. A vertex the ray passes straight through is then
                // counted once (upper end of one edge, lower end of the other); a local minimum
                // counts zero times and a local maximum twice, both leaving parity unchanged.
                // Horizontal edges were skipped, so only one endpoint can be on the ray.
                if (polygonsegment.startpoint.y > polygonsegment.endpoint.y)
                    count++;
            }
            // p2在射线上
            else if (IsOnline(polygonsegment.endpoint, line))
            {
                // Same upper-end rule for the edge's end vertex.
                if (polygonsegment.endpoint.y > polygonsegment.startpoint.y)
                    count++;
            }
            // 两端点都不在射线上
            else if (Intersect(line, polygonsegment))
                count++;
        }
        // An odd number of crossings means inside. Example: square (0, 0), (2, 0), (2, 2), (0, 2)
        // with point (1, 1): only the left edge crosses the leftward ray, count = 1, so the result
        // is 0.
        if (count % 2 == 1)
            return 0;
        return 2;
    }

    public static bool InPolygon(UnityEngine.Vector2[] polygon, Segment segment)
    {
        // True when some sample along the segment is strictly inside the polygon. Starting from
        // segment.startpoint it steps 0.01 toward the end and classifies each step: the start
        // itself is never tested, boundary hits (1) do not count, and a segment of length 0.01 or
        // less yields false. A length-1 segment takes about 100 steps, each a full InPolygon pass
        // over the edges.
        UnityEngine.Vector2 startpoint = segment.startpoint;
        bool result = false;
        while (!result && UnityEngine.Vector2.Distance(startpoint, segment.endpoint) > 0.01f)
        {
            startpoint = UnityEngine.Vector2.MoveTowards(startpoint, segment.endpoint, 0.01f);
            if (InPolygon(polygon, startpoint) == 0)
            {
                result = true;
            }
        }
        return result;
    }

    public static string ArrayToString<T>(T[] ls)
    {
        // Joins the string forms of the elements with ';' and no trailing separator: [1, 2, 3]
        // gives 1;2;3 and an empty array gives an empty string. Concatenation with + turns a null
        // element into an empty entry.
        string str = string.Empty;
        for (int i = 0; i < ls.Length; i++)
        {
            str += ls[i] + ";";
        }
        if (str.Length > 0)
            str = str.Remove(str.Length - 1);
        return str;
    }
    public static string ArrayToString<T>(System.Collections.Generic.List<T> ls)
    {
        // List version of the join above with the same format, so StringToArray reads either.
        string str = string.Empty;
        for (int i = 0; i < ls.Count; i++)
        {
            str += ls[i] + ";";
        }
        if (str.Length > 0)
            str = str.Remove(str.Length - 1);
        return str;
    }

    public static System.Collections.Generic.List<string> StringToArray(string ls)
    {
        // Splits on every ';' with no trimming and no removal of empty entries. An empty string
        // yields a list holding one empty string rather than an empty list, and elements whose
        // text contained ';' come back split.
        char[] spearator = { ';' };
        string[] strlist = ls.Split(spearator);
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        list.AddRange(strlist);
        return list;
    }

    /// <summary>
    /// 堆积图框层次计算
    /// </summary>
    /// <param name="tilesframe"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<Segment> CalculateFrame(System.Collections.Generic.List<System.Collections.Generic.List<Segment>> tilesframe)
    {
        // Merges several frames into one outline and changes the inner lists of tilesframe in
        // place. Each segment is paired with every segment of each later frame and passed to
        // CombineSegment, which cancels the stretch that two collinear segments share; segments of
        // the same frame are never paired.
        System.Collections.Generic.List<Segment> result = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < tilesframe.Count - 1; i++)
        {
            for (int j = 0; j < tilesframe[i].Count; j++)
            {
                Segment seA = tilesframe[i][j];
                for (int k = i + 1; k < tilesframe.Count; k++)
                {
                    for (int l = 0; l < tilesframe[k].Count; l++)
                    {
                        Segment seB = tilesframe[k][l];
                        // Segment is a value type, so seA and seB are copies; these writes back
                        // make CombineSegment's changes stick, and seA carries its accumulated
                        // changes through all later frames.
                        CombineSegment(ref seA, ref seB);
                        tilesframe[i][j] = seA;
                        tilesframe[k][l] = seB;
                    }
                }
            }
        }

        for (int i = 0; i < tilesframe.Count; i++)
        {
            for (int j = 0; j < tilesframe[i].Count; j++)
            {
                // Drops what cancellation left too short: two identical shared edges both collapse
                // to zero length and vanish here. The 0.1 limit matches the overlap length below
                // which CombineSegment leaves pairs alone.
                if (UnityEngine.Vector2.Distance(tilesframe[i][j].startpoint, tilesframe[i][j].endpoint) > 0.1f)
                    result.Add(tilesframe[i][j]);
            }
        }
        // Stitching pass: seA at index sap is joined with the first later segment that is nearly
        // collinear and shares an endpoint within 0.01. After a join sap stays put, so the grown
        // seA is tried again against the rest; the absorbed segment is left with zero length and
        // the length checks skip it. Each join empties one segment of positive length, so the loop
        // ends.
        int sap = 0;
        while (sap < result.Count)
        {
            bool canbreak = true;
            Segment seA = result[sap];
            if (MyUtils.LengthOfSegment(seA) > 0.01f)
            {
                for (int j = sap + 1; j < result.Count; j++)
                {
                    Segment seB = result[j];
                    if (MyUtils.LengthOfSegment(seB) > 0.01f)
                    {

                        // This test only screens pairs; StitchSegment checks it again before
                        // comparing endpoints.
                        if (MyUtils.SegmentApproximateParallel(seA, seB))
                            if (StitchSegment(ref seA, ref seB))
                            {
                                result[sap] = seA;
                                result[j] = seB;
                                canbreak = false;
                                break;
                            }
                    }
                }

            }
            if (canbreak)
                sap++;
        }
        // Removes the segments emptied by stitching.
        System.Collections.Generic.List<Segment> result_1 = new System.Collections.Generic.List<Segment>();
        for (int i = 0; i < result.Count; i++)
        {
            if (MyUtils.LengthOfSegment(result[i]) > 0.01f)
                result_1.Add(result[i]);
        }
        // Snapping pass: for each pair i < j, the first endpoint of segment j found within 0.01 of
        // an endpoint of segment i is replaced by that exact point, so later segments adopt
        // earlier coordinates and shared corners become identical. The else-if chain snaps at most
        // one endpoint of j for each i.
        for (int i = 0; i < result_1.Count; i++)
        {
            for (int j = i + 1; j < result_1.Count; j++)
            {
                UnityEngine.Vector2 spoint = result_1[j].startpoint;
                UnityEngine.Vector2 epoint = result_1[j].endpoint;
                if (UnityEngine.Vector2.Distance(result_1[i].startpoint, result_1[j].startpoint) < 0.01f)
                    spoint = result_1[i].startpoint;
                else if (UnityEngine.Vector2.Distance(result_1[i].startpoint, result_1[j].endpoint) < 0.01f)
                    epoint = result_1[i].startpoint;
                else if (UnityEngine.Vector2.Distance(result_1[i].endpoint, result_1[j].startpoint) < 0.01f)
                    spoint = result_1[i].endpoint;
                else if (UnityEngine.Vector2.Distance(result_1[i].endpoint, result_1[j].endpoint) < 0.01f)
                    epoint = result_1[i].endpoint;
                Segment se = new Segment();
                se.startpoint = spoint;
                se.endpoint = epoint;
                result_1[j] = se;
            }
        }
        return result_1;
    }

    /// <summary>
    /// 缝合线
    /// </summary>
    /// <param name="linea"></param>
    /// <param name="lineb"></param>
    private static bool StitchSegment(ref Segment linea, ref Segment lineb)
    {
        //两个线段近似平行
        if (SegmentApproximateParallel(linea, lineb))
        {
            // Requires near-collinearity, then looks for an endpoint of linea within 0.01 of an
            // endpoint of lineb. The matching end of linea moves to the far end of lineb and lineb
            // collapses to a single point, so callers must drop zero-length segments afterwards.
            // Example: (0, 0)-(1, 0) and (1, 0)-(2, 0) match on the third case; linea becomes (0,
            // 0)-(2, 0) and lineb becomes (2, 0)-(2, 0).
            if (UnityEngine.Vector2.Distance(linea.startpoint, lineb.startpoint) < 0.01f)
            {
                linea.startpoint = lineb.endpoint;
                lineb.startpoint = lineb.endpoint; return true;
            }
            else if (UnityEngine.Vector2.Distance(linea.startpoint, lineb.endpoint) < 0.01f)
            {
                linea.startpoint = lineb.startpoint;
                lineb.endpoint = lineb.startpoint; return true;
            }
            else if (UnityEngine.Vector2.Distance(linea.endpoint, lineb.startpoint) < 0.01f)
            {
                linea.endpoint = lineb.endpoint;
                lineb.startpoint = lineb.endpoint; return true;
            }
            else if (UnityEngine.Vector2.Distance(linea.endpoint, lineb.endpoint) < 0.01f)
            {
                linea.endpoint = lineb.startpoint;
                lineb.endpoint = lineb.startpoint; return true;
            }
        }
        // Not collinear, or no shared endpoint: both segments are left as they were.
        return false;
    }
    /// <summary>
    /// 合并图框的线段
    /// </summary>
    /// <param name="linea"></param>
    /// <param name="lineb"></param>
    public static void CombineSegment(ref Segment linea, ref Segment lineb)
    {
        // Removes the stretch that two nearly collinear segments share, leaving them covering what
        // lies outside the overlap. Pairs whose boxes are more than 0.1 apart, pairs that are not
        // nearly collinear and pairs whose overlap is shorter than 0.1 are left alone. Otherwise
        // the order of the four endpoints along x, or along y for near-vertical pairs, decides
        // which endpoints are exchanged.
        UnityEngine.Vector2 temp = UnityEngine.Vector2.zero;

        float temp1 = 0;
        // Each coordinate pair is ordered so that the name ending in 1 holds the maximum and the
        // one ending in 2 the minimum, for both segments and both axes.
        float ax1 = linea.startpoint.x, ax2 = linea.endpoint.x;
        if (ax1 < ax2)
        {
            temp1 = ax1;
            ax1 = ax2;
            ax2 = temp1;
        }
        float ay1 = linea.startpoint.y, ay2 =linea.endpoint.y;
        if (ay1 < ay2)
        {
            temp1 = ay1;
            ay1 = ay2;
            ay2 = temp1;
        }

        float bx1 = lineb.startpoint.x, bx2 = lineb.endpoint.x;
        if (bx1 < bx2)
        {
            temp1 = bx1;
            bx1 = bx2;
            bx2 = temp1;
        }
        float by1 = lineb.startpoint.y, by2 = lineb.endpoint.y;
        if (by1 < by2)
        {
            temp1 = by1;
            by1 = by2;
            by2 = temp1;
        }
        // Box test with 0.1 of slack, looser than the 0.01 in SegmentFrameboxCorse, so pairs with
        // a small gap still reach the collinearity test.
        if (ax1 < bx2-0.1f || bx1 < ax2-0.1f || ay1 < by2-0.1f || by1 < ay2-0.1f)
            return;

        UnityEngine.Vector2 Point1 = UnityEngine.Vector2.zero;
        UnityEngine.Vector2 Point2 = UnityEngine.Vector2.zero;

        if (SegmentApproximateParallel(linea, lineb))
        {
            // Both segments span at least 0.01 in x: the overlap runs from the larger of the two
            // minimum x values to the smaller of the two maximum x values, and each end takes its
            // y from whichever endpoint has exactly that x.
            if (!MyUtils.ApproximateEqual(ax1, ax2) && !MyUtils.ApproximateEqual(bx1, bx2))
            {
                Point1.x = ax2 > bx2 ? ax2 : bx2;
                Point2.x = ax1 < bx1 ? ax1 : bx1;

                if (linea.startpoint.x.Equals(Point1.x))
                    Point1.y = linea.startpoint.y;
                else if (linea.endpoint.x.Equals(Point1.x))
                    Point1.y = linea.endpoint.y;
                else if (lineb.startpoint.x.Equals(Point1.x))
                    Point1.y = lineb.startpoint.y;
                else if (lineb.endpoint.x.Equals(Point1.x))
                    Point1.y = lineb.endpoint.y;

                if (linea.startpoint.x.Equals(Point2.x))
                    Point2.y = linea.startpoint.y;
                else if (linea.endpoint.x.Equals(Point2.x))
                    Point2.y = linea.endpoint.y;
                else if (lineb.startpoint.x.Equals(Point2.x))
                    Point2.y = lineb.startpoint.y;
                else if (lineb.endpoint.x.Equals(Point2.x))
                    Point2.y = lineb.endpoint.y;
            }
            else
            {
                // At least one segment spans less than 0.01 in x, so the pair is treated as
                // vertical: x comes from linea's maximum x and the overlap in y runs from the
                // larger minimum to the smaller maximum.
                Point1.x = ax1;
                Point1.y = ay2 > by2 ? ay2 : by2;

                Point2.x = ax1;
                Point2.y = ay1 < by1 ? ay1 : by1;
            }
        }
        else
            return;
        // An overlap shorter than 0.1 leaves both segments unchanged; this includes disjoint
        // ranges with a gap under 0.1, where Point1 lies past Point2 but still close to it.
        if (UnityEngine.Vector2.Distance(Point1, Point2) < 0.1f)
        {
            return;
        }

        // Each condition names one ordering of the four endpoints along x and exchanges one
        // endpoint of linea with one of lineb. Example: linea (0, 0)-(4, 0) and lineb (2, 0)-(6,
        // 0) match the first ordering; swapping linea.endpoint with lineb.startpoint gives (0,
        // 0)-(2, 0) and (4, 0)-(6, 0), so the shared stretch 2..4 is gone. Ties match the first
        // listed case, and identical segments both become zero length.
        if (!MyUtils.ApproximateEqual(ax1, ax2) && !MyUtils.ApproximateEqual(bx1, bx2))
        {
            if (linea.startpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (linea.startpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (linea.startpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.startpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (linea.endpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.x <= linea.startpoint.x && linea.startpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.x <= linea.endpoint.x && linea.endpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.startpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.endpoint.x && lineb.endpoint.x <= linea.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.x <= linea.startpoint.x && linea.startpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.endpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.x <= linea.endpoint.x && linea.endpoint.x <= linea.startpoint.x && linea.startpoint.x <= lineb.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.endpoint.x <= linea.endpoint.x && linea.endpoint.x <= lineb.startpoint.x && lineb.startpoint.x <= linea.startpoint.x)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
        }
        else if(MyUtils.ApproximateEqual(ax1, ax2) && MyUtils.ApproximateEqual(bx1, bx2))
        {
            // Vertical counterpart, ordering by y, applied only when both segments span less than
            // 0.01 in x; when only one of them does, neither branch runs and both stay as they
            // are. Containment: linea (0, 0)-(0, 6) and lineb (0, 2)-(0, 4) become (0, 0)-(0, 2)
            // and (0, 6)-(0, 4), keeping the two outer pieces.
            if (linea.startpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (linea.startpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (linea.startpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.startpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.startpoint.y)
            { temp = linea.startpoint; linea.startpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (linea.endpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.y <= linea.startpoint.y && linea.startpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.startpoint.y <= linea.endpoint.y && linea.endpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.startpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.endpoint.y && lineb.endpoint.y <= linea.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.y <= linea.startpoint.y && linea.startpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.endpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.endpoint; lineb.endpoint = temp; }
            else if (lineb.endpoint.y <= linea.endpoint.y && linea.endpoint.y <= linea.startpoint.y && linea.startpoint.y <= lineb.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }
            else if (lineb.endpoint.y <= linea.endpoint.y && linea.endpoint.y <= lineb.startpoint.y && lineb.startpoint.y <= linea.startpoint.y)
            { temp = linea.endpoint; linea.endpoint = lineb.startpoint; lineb.startpoint = temp; }

        }
    }


    /// <summary>
    /// 判断两个有序线段集合是否相同
    /// </summary>
    /// <param name="frameA"></param>
    /// <param name="frameB"></param>
    /// <returns></returns>
    public static bool IsFrameSame(System.Collections.Generic.List<Segment> frameA, System.Collections.Generic.List<Segment> frameB)
    {
        // True when every segment of frameB has a counterpart in frameA with both endpoints within
        // 0.01, in either direction. Order is ignored and only B is checked against A, so extra
        // segments in frameA, different counts or repeated matches to one segment of A do not make
        // it false; an empty frameB returns true.
        bool result = true;
        for (int i = 0; i < frameB.Count; i++)
        {
            bool hasfind = false;

            for (int j = 0; j < frameA.Count; j++)
            {
                if ((UnityEngine.Vector2.Distance(frameA[j].startpoint, frameB[i].startpoint) < 0.01f
                && UnityEngine.Vector2.Distance(frameA[j].endpoint, frameB[i].endpoint) < 0.01f)
                 || (UnityEngine.Vector2.Distance(frameA[j].startpoint, frameB[i].endpoint) < 0.01f
                 && UnityEngine.Vector2.Distance(frameA[j].endpoint, frameB[i].startpoint) < 0.01f))
                {
                    hasfind = true;
                    break;
                }
            }
            if (!hasfind)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 判断两个Map是否完全相同
    /// </summary>
    /// <param name="M1"></param>
    /// <param name="M2"></param>
    /// <returns></returns>
    public static bool IsMapSame(System.Collections.Generic.List<int> M1, System.Collections.Generic.List<int> M2)
    {
        // Element-wise equality with equal lengths; order matters.
        if (M1.Count != M2.Count)
            return false;
        bool result = true;
        for (int i = 0; i < M1.Count; i++)
        {
            if (M1[i] != M2[i])
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 判断两个Map是否完全相同
    /// </summary>
    /// <param name="M1"></param>
    /// <param name="M2"></param>
    /// <returns></returns>
    public static bool IsMapSame<T>(System.Collections.Generic.List<T> M1, System.Collections.Generic.List<T> M2)
    {
        // Element-wise comparison through Equals, so for reference types a null element in M1
        // throws.
        if (M1.Count != M2.Count)
            return false;
        bool result = true;
        for (int i = 0; i < M1.Count; i++)
        {
            if (!M1[i].Equals(M2[i]))
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Treats each list as consecutive pairs: an even index holds the first element of a pair and
    /// the following odd index the second. Pairs may appear in any order: for each second element
    /// of M1, the first second element of M2 with the same x and y is found, and then the first
    /// elements of those two pairs must match. M1 = [c0, s0, c1, s1] equals M2 = [c1, s1, c0, s0];
    /// lists of odd length return false.
    /// </summary>
    public static bool IsMapSame(System.Collections.Generic.List<Point> M1, System.Collections.Generic.List<Point> M2)
    {
        if (M1.Count != M2.Count)
            return false;

        if (M1.Count % 2 != 0)
            return false;

        System.Collections.Generic.List<Point> C1 = new System.Collections.Generic.List<Point>();
        System.Collections.Generic.List<Point> S1 = new System.Collections.Generic.List<Point>();
        System.Collections.Generic.List<Point> C2 = new System.Collections.Generic.List<Point>();
        System.Collections.Generic.List<Point> S2 = new System.Collections.Generic.List<Point>();

        // The C lists get the even entries and the S lists the odd ones, so index i in C1 and S1
        // belongs to the same pair.
        for (int i = 0; i < M1.Count; i++)
        {
            if (i % 2 == 0)
            {
                C1.Add(M1[i]);
                C2.Add(M2[i]);
            }
            else
            {
                S1.Add(M1[i]);
                S2.Add(M2[i]);
            }
        }

        bool result = true;
        for (int i = 0; i < S1.Count; i++)
        {
            bool thecoordfind = false;
            for (int j = 0; j < S2.Count; j++)
            {
                if (S1[i].x == S2[j].x && S1[i].y == S2[j].y)
                {
                    thecoordfind = true;
                    if (C1[i].x != C2[j].x || C1[i].y != C2[j].y)
                    {
                        result = false;
                    }
                    break;
                }
            }
            if (!thecoordfind)
            {
                result = false;
                break;
            }

            if (!result)
                break;
        }
        return result;
    }

    /// <summary>
    /// Order-insensitive comparison keyed on field D: for each index i, the first element of M2
    /// whose D equals M1[i].D must also match it in A, C and E; field B is not compared. Lengths
    /// must be equal, and several elements of M1 can match the same element of M2.
    /// </summary>
    public static bool IsMapSame(System.Collections.Generic.List<Point5D> M1, System.Collections.Generic.List<Point5D> M2)
    {
        if (M1.Count != M2.Count)
            return false;
        bool result = true;

        for (int i = 0; i < M2.Count; i++)
        {
            bool thecoordfind = false;
            for (int j = 0; j < M1.Count; j++)
            {
                if (M1[i].D == M2[j].D)
                {
                    thecoordfind = true;
                    if (M1[i].A != M2[j].A || M1[i].C != M2[j].C || M1[i].D != M2[j].D || M1[i].E != M2[j].E)
                    {
                        result = false;
                    }
                    break;
                }
            }
            if (!thecoordfind)
            {
                result = false;
                break;
            }

            if (!result)
                break;
        }
        return result;
    }

    /// <summary>
    /// 以水平方向镜像翻转图
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapwidth"></param>
    /// <param name="mapheight"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<T> TurnMapHorizontal<T>(System.Collections.Generic.List<T> map, int mapwidth, int mapheight)
    {
        // Grids are stored row-major with mapwidth entries per row. Output cell i, at row i /
        // mapwidth and column i % mapwidth, takes column mapwidth - 1 - column from the same row,
        // mirroring left to right: row [a, b, c] becomes [c, b, a].
        System.Collections.Generic.List<T> Result = new System.Collections.Generic.List<T>();
        for (int i = 0; i < map.Count; i++)
        {
            Result.Add(map[(i / mapwidth) * mapwidth + mapwidth - 1 - i % mapwidth]);
        }
        return Result;
    }
    /// <summary>
    /// 以垂直方向镜像翻转图
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapwidth"></param>
    /// <param name="mapheight"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<T> TurnMapVertical<T>(System.Collections.Generic.List<T> map, int mapwidth, int mapheight)
    {
        System.Collections.Generic.List<T> Result = new System.Collections.Generic.List<T>();
        for (int i = 0; i < map.Count; i++)
        {
            // Output row r takes source row mapheight - 1 - r with the columns unchanged,
            // mirroring top to bottom: rows [a, b, c], [d, e, f] become [d, e, f], [a, b, c].
            Result.Add(map[(mapheight - 1 - i / mapwidth) * mapwidth + i % mapwidth]);
        }
        return Result;
    }
    /// <summary>
    /// 坐标中心点旋转相当于外错
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapwidth"></param>
    /// <param name="mapheight"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<T> TurnMap<T>(System.Collections.Generic.List<T> map, int mapwidth, int mapheight)
    {
        // Reversing a row-major list turns the grid by 180 degrees, the same as applying both
        // mirrors; width and height do not affect the result.
        System.Collections.Generic.List<T> Result = new System.Collections.Generic.List<T>();
        Result.AddRange(map);
        Result.Reverse();
        return Result;
    }
    /// <summary>
    /// 翻转为向右转，顺时针
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapwidth"></param>
    /// <param name="mapheight"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<T> TurnMapToRight<T>(System.Collections.Generic.List<T> map, int mapwidth, int mapheight)
    {
        // Quarter turn clockwise; the result has mapheight columns and mapwidth rows. The output
        // cell at row i / mapheight and column i % mapheight reads source row mapheight - 1 -
        // column and source column row. With width 3 and height 2, rows [a, b, c], [d, e, f]
        // become [d, a], [e, b], [f, c].
        System.Collections.Generic.List<T> Result = new System.Collections.Generic.List<T>();
        for (int i = 0; i < map.Count; i++)
        {
            Result.Add(map[(mapheight - 1 - i % mapheight) * mapwidth + i / mapheight]);
        }
        return Result;
    }
    /// <summary>
    /// 翻转为向左转，逆时针
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapwidth"></param>
    /// <param name="mapheight"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<T> TurnMapToLeft<T>(System.Collections.Generic.List<T> map, int mapwidth, int mapheight)
    {
        // Quarter turn counterclockwise, again with mapheight columns in the result: output row r,
        // column c reads source row c, column mapwidth - 1 - r. The same 3 by 2 grid becomes [c,
        // f], [b, e], [a, d].
        System.Collections.Generic.List<T> Result = new System.Collections.Generic.List<T>();
        for (int i = 0; i < map.Count; i++)
        {
            Result.Add(map[(i % mapheight) * mapwidth + mapwidth - 1 - i / mapheight]);
        }
        return Result;
    }

    /// <summary>
    /// Counts the elements equal to val through each element's Equals; an empty list gives 0.
    /// </summary>
    public static int GetValueCount<T>(System.Collections.Generic.List<T> map, T val)
    {
        int result = 0;
        for (int i = 0; i < map.Count; i++)
        {
            if (map[i].Equals(val))
                result++;
        }
        return result;
    }

    #endregion
}
