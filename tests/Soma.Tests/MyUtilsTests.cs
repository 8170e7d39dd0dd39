/*
 * Checks the MyUtils helpers for segments, frames and grid maps on small cases worked out by hand.
 * S builds a Segment from four coordinates, Square gives a unit square's edges counterclockwise
 * from its lower left corner, and Near allows 0.001 of float error.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MyUtilsTests
{
    static Segment S(float x1, float y1, float x2, float y2) => new Segment { startpoint = new Vector2(x1, y1), endpoint = new Vector2(x2, y2) };

    static List<Segment> Square(float x, float y) => new List<Segment> { S(x, y, x + 1, y), S(x + 1, y, x + 1, y + 1), S(x + 1, y + 1, x, y + 1), S(x, y + 1, x, y) };

    static void Near(Vector2 expected, Vector2 actual) => Assert.True(Vector2.Distance(expected, actual) < 0.001f, expected + " != " + actual);

    /// <summary>
    /// Angles run counterclockwise from the +x axis in degrees and stay in [0, 360), so (1, -1)
    /// gives 315 rather than -45.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 45)]
    [InlineData(-1, 1, 135)]
    [InlineData(-1, -1, 225)]
    [InlineData(1, -1, 315)]
    [InlineData(1, 0, 0)]
    [InlineData(-1, 0, 180)]
    [InlineData(0, 1, 90)]
    [InlineData(0, -1, 270)]
    public void PointAngleIsTheDirectionInDegrees(float x, float y, float degrees)
    {
        Assert.Equal(degrees, MyUtils.PointRotateAngle(new Vector2(x, y)), 3);
    }

    [Fact]
    public void FrameSizeVerticesCentreAndSegmentHelpers()
    {
        // A right triangle boxed by x 2 to 6 and y 1 to 4, so FrameBox gives (4, 3); the point
        // overload takes each axis's spread from (2, 4) and (6, 1).
        List<Segment> frame = new List<Segment> { S(2, 1, 6, 1), S(6, 1, 6, 4), S(6, 4, 2, 1) };
        Assert.Equal(new Vector2(4, 3), MyUtils.FrameBox(frame));
        Assert.Equal(new Vector2(4, 3), MyUtils.FrameBox(new List<Vector2> { new Vector2(2, 4), new Vector2(6, 1) }));
        Assert.Equal(Vector2.zero, MyUtils.FrameBox(new List<Segment>()));
        Assert.Equal(new[] { new Vector2(2, 1), new Vector2(6, 1), new Vector2(6, 4) }, MyUtils.GetFrameVertex(frame));
        // Centring subtracts the box centre (4, 2.5): (2, 1) becomes (-2, -1.5).
        Assert.Equal(S(-2, -1.5f, 2, -1.5f), MyUtils.ConvertToCenterFrame(frame)[0]);
        // The hypotenuse (6, 4)-(2, 1) has midpoint (4, 2.5) and length sqrt(16 + 9) = 5.
        Assert.Equal(new Vector2(4, 2.5f), MyUtils.MiddlePointOfSegment(frame[2]));
        Assert.Equal(S(6, 1, 2, 1), MyUtils.VertSegment(frame[0]));
        Assert.Equal(5, MyUtils.LengthOfSegment(frame[2]));
    }

    [Fact]
    public void DistancesAndProjectionsToLinesAndSegments()
    {
        Segment diagonal = S(0, 0, 1, 1);
        Near(new Vector2(1, 1), MyUtils.GetProjectivePoint(diagonal, new Vector2(0, 2)));
        Near(new Vector2(3, 0), MyUtils.GetProjectivePoint(S(0, 0, 1, 0), new Vector2(3, 5)));
        Near(new Vector2(0, 5), MyUtils.GetProjectivePoint(S(0, 0, 0, 1), new Vector2(3, 5)));
        Assert.Equal(System.MathF.Sqrt(2), MyUtils.GetMinDistanceLine(diagonal, new Vector2(0, 2)), 4);
        // The line distance ignores the segment's ends: (3, 9) lies far past (0, 0)-(0, 1) yet is
        // 3 away.
        Assert.Equal(3, MyUtils.GetMinDistanceLine(S(0, 0, 0, 1), new Vector2(3, 9)));
        // The segment distance stops at the ends: (4, 4) is nearest (1, 0), sqrt(9 + 16) = 5 away.
        Assert.Equal(5, MyUtils.GetMinDistanceSegment(S(0, 0, 1, 0), new Vector2(4, 4)), 4);
        Assert.Equal(2, MyUtils.GetMinDistanceSegment(S(0, 0, 4, 0), new Vector2(1, 2)), 4);
        Assert.True(MyUtils.IsPointOnLine(diagonal, new Vector2(3, 3)));
        Assert.False(MyUtils.IsPointOnLine(diagonal, new Vector2(3, 2)));
        Assert.True(MyUtils.IsPointInSegmentBox(diagonal, new Vector2(1, 0)));
        Assert.False(MyUtils.IsPointInSegmentBox(diagonal, new Vector2(2, 0)));
        // The tolerance lies between 0.005, accepted, and 0.02, rejected.
        Assert.True(MyUtils.ApproximateEqual(1, 1.005f));
        Assert.False(MyUtils.ApproximateEqual(1.02f, 1));
    }

    [Fact]
    public void CrossingAndParallelTests()
    {
        Segment axis = S(0, 0, 2, 0);
        Assert.True(MyUtils.LinesCrose(axis, S(1, -1, 1, 1)));
        Assert.False(MyUtils.LinesCrose(axis, S(1, 1, 1, 2)));
        Assert.True(MyUtils.ApproximateCorse(axis, S(1, -1, 1, 1)));
        // This segment meets y = 0 just at x = 2, the axis's end, while running almost along it,
        // and is not counted.
        Assert.False(MyUtils.ApproximateCorse(axis, S(1, 0.001f, 3, -0.001f)));
        Assert.True(MyUtils.SegmentParallel(axis, S(5, 5, 9, 5)));
        Assert.True(MyUtils.SegmentParallel(S(0, 0, 0, 1), S(3, 0, 3, 2)));
        Assert.False(MyUtils.SegmentParallel(axis, S(0, 0, 1, 1)));
        // Approximate parallel also needs nearly one line: a 0.001 tilt on the axis passes, an
        // exact parallel 1 unit away fails.
        Assert.True(MyUtils.SegmentApproximateParallel(axis, S(3, 0.001f, 5, 0)));
        Assert.False(MyUtils.SegmentApproximateParallel(axis, S(0, 1, 2, 1)));
        Assert.True(MyUtils.SegmentFrameboxCorse(axis, S(2.005f, 0, 4, 0)));
        Assert.False(MyUtils.SegmentFrameboxCorse(axis, S(3, 0, 4, 0)));
    }

    [Fact]
    public void TurningAndFlippingPointsAndSegments()
    {
        // Turns are counterclockwise in degrees about the centre: (2, 1) about (1, 1) by 90 goes
        // to (1, 2).
        Near(new Vector2(0, 1), MyUtils.GetRotatedPoint(new Vector2(1, 0), Vector2.zero, 90));
        Near(new Vector2(1, 2), MyUtils.GetRotatedPoint(new Vector2(2, 1), new Vector2(1, 1), 90));
        Segment turned = MyUtils.GetRotatedSegment(new List<Segment> { S(2, 1, 3, 1) }, new Vector2(1, 1), 180)[0];
        Near(new Vector2(0, 1), turned.startpoint);
        Near(new Vector2(-1, 1), turned.endpoint);
        Segment aboutOrigin = MyUtils.GetRotatedSegment(new List<Segment> { S(1, 0, 2, 0) }, 90)[0];
        Near(new Vector2(0, 1), aboutOrigin.startpoint);
        Near(new Vector2(0, 2), aboutOrigin.endpoint);
        List<Segment> segs = new List<Segment> { S(1, 2, 3, 4) };
        Assert.Equal(S(1, -2, 3, -4), MyUtils.GetFlipedSegmentUD(segs)[0]);
        Assert.Equal(S(-1, 2, -3, 4), MyUtils.GetFlipedSegmentLR(segs)[0]);
        Assert.Equal(S(-1, -2, -3, -4), MyUtils.GetFlipedSegmentAll(segs)[0]);
        // Mirroring (5, 7) with (2, 0) gives x = 2 * 2 - 5 = -1 and keeps y.
        Assert.Equal(new Vector2(-1, 7), MyUtils.GetFlipedPoint(new Vector2(5, 7), new Vector2(2, 0)));
    }

    [Fact]
    public void PointsAndSegmentsInAPolygon()
    {
        Vector2[] square = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };
        // The point overload returns 0 inside, 1 on an edge and 2 outside; (3, 0) is on the bottom
        // edge's line but past its end, so it is outside.
        Assert.Equal(0, MyUtils.InPolygon(square, new Vector2(1, 1)));
        Assert.Equal(0, MyUtils.InPolygon(square, new Vector2(1, 0.5f)));
        Assert.Equal(1, MyUtils.InPolygon(square, new Vector2(2, 1)));
        Assert.Equal(2, MyUtils.InPolygon(square, new Vector2(3, 1)));
        Assert.Equal(2, MyUtils.InPolygon(square, new Vector2(3, 0)));
        // A segment counts when it passes through the inside, even with both ends outside; one
        // along an edge or wholly outside does not.
        Assert.True(MyUtils.InPolygon(square, S(-1, 1, 3, 1)));
        Assert.False(MyUtils.InPolygon(square, S(0, 0, 2, 0)));
        Assert.False(MyUtils.InPolygon(square, S(3, 0, 3, 2)));
    }

    [Fact]
    public void ListsToStringAndBack()
    {
        // Items are joined with semicolons; one empty string joins to an empty string, and
        // splitting an empty string gives back one empty item.
        Assert.Equal("1;2;3", MyUtils.ArrayToString(new[] { 1, 2, 3 }));
        Assert.Equal("W;Y", MyUtils.ArrayToString(new List<string> { "W", "Y" }));
        Assert.Equal(string.Empty, MyUtils.ArrayToString(new List<string> { string.Empty }));
        Assert.Equal(new List<string> { "W", "Y" }, MyUtils.StringToArray("W;Y"));
        Assert.Equal(new List<string> { string.Empty }, MyUtils.StringToArray(string.Empty));
    }

    [Fact]
    public void StackedTilesGiveTheirOutline()
    {
        Segment a = S(0, 0, 2, 0);
        Segment b = S(1, 0, 3, 0);
        // The overlapping stretch from x = 1 to 2 is cut from both collinear segments, leaving
        // each 1 long.
        MyUtils.CombineSegment(ref a, ref b);
        Assert.Equal(1, MyUtils.LengthOfSegment(a), 3);
        Assert.Equal(1, MyUtils.LengthOfSegment(b), 3);

        // Side by side, the shared edge at x = 1 drops out and bottoms and tops join, leaving 4
        // edges; the expected top runs the other way, which IsFrameSame allows.
        List<Segment> outline = MyUtils.CalculateFrame(new List<List<Segment>> { Square(0, 0), Square(1, 0) });
        Assert.Equal(4, outline.Count);
        Assert.True(MyUtils.IsFrameSame(outline, new List<Segment> { S(0, 0, 2, 0), S(2, 0, 2, 1), S(0, 1, 2, 1), S(0, 0, 0, 1) }));
        List<Segment> stacked = MyUtils.CalculateFrame(new List<List<Segment>> { Square(0, 0), Square(0, 1), Square(1, 1) });
        Assert.Equal(6, stacked.Count);
        Assert.Equal(new Vector2(2, 2), MyUtils.FrameBox(stacked));
    }

    [Fact]
    public void FramesAndMapsCompare()
    {
        List<Segment> frame = Square(0, 0);
        // Reversing the list and flipping each segment still matches, so neither order nor
        // direction counts.
        Assert.True(MyUtils.IsFrameSame(frame, Enumerable.Reverse(frame).Select(MyUtils.VertSegment).ToList()));
        Assert.False(MyUtils.IsFrameSame(frame, Square(0, 0.5f)));
        // Int and string lists must match item for item in order, while Point and Point5D lists
        // match as the same items in any order.
        Assert.True(MyUtils.IsMapSame(new List<int> { 1, 2 }, new List<int> { 1, 2 }));
        Assert.False(MyUtils.IsMapSame(new List<int> { 1, 2 }, new List<int> { 2, 1 }));
        Assert.False(MyUtils.IsMapSame(new List<string> { "a" }, new List<string> { "a", "b" }));
        Assert.True(MyUtils.IsMapSame(new List<string> { "a", "b" }, new List<string> { "a", "b" }));

        Point P(int x, int y) => new Point { x = x, y = y };
        var map = new List<Point> { P(1, 1), P(0, 0), P(2, 2), P(0, 1) };
        Assert.True(MyUtils.IsMapSame(map, new List<Point> { P(2, 2), P(0, 1), P(1, 1), P(0, 0) }));
        Assert.False(MyUtils.IsMapSame(map, new List<Point> { P(1, 2), P(0, 0), P(2, 2), P(0, 1) }));
        Assert.False(MyUtils.IsMapSame(map, new List<Point> { P(1, 1), P(5, 5), P(2, 2), P(0, 1) }));

        Point5D Q(int d, int a) => new Point5D { A = a, C = 1, D = d, E = 2 };
        Assert.True(MyUtils.IsMapSame(new List<Point5D> { Q(1, 3), Q(2, 4) }, new List<Point5D> { Q(2, 4), Q(1, 3) }));
        Assert.False(MyUtils.IsMapSame(new List<Point5D> { Q(1, 3), Q(2, 4) }, new List<Point5D> { Q(2, 4), Q(1, 9) }));
    }

    [Fact]
    public void GridMapsTurnMirrorAndCount()
    {
        // Read as rows 1 2 3 and 4 5 6, turning right gives rows 4 1, 5 2, 6 3 and left 3 6, 2 5,
        // 1 4; TurnMap is a half turn, Horizontal reverses each row, Vertical swaps rows.
        var map = new List<int> { 1, 2, 3, 4, 5, 6 };
        Assert.Equal(new[] { 4, 1, 5, 2, 6, 3 }, MyUtils.TurnMapToRight(map, 3, 2));
        Assert.Equal(new[] { 3, 6, 2, 5, 1, 4 }, MyUtils.TurnMapToLeft(map, 3, 2));
        Assert.Equal(new[] { 6, 5, 4, 3, 2, 1 }, MyUtils.TurnMap(map, 3, 2));
        Assert.Equal(new[] { 3, 2, 1, 6, 5, 4 }, MyUtils.TurnMapHorizontal(map, 3, 2));
        Assert.Equal(new[] { 4, 5, 6, 1, 2, 3 }, MyUtils.TurnMapVertical(map, 3, 2));
        Assert.Equal(2, MyUtils.GetValueCount(new List<string> { "W", "Y", "W" }, "W"));
    }
}
