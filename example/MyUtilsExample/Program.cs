// Runs MyUtils on a small input: the outline of two unit squares side by side, points tested
// against it, a 3x2 map turned and mirrored, and a list turned into a string and back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Returns the four edges of the unit square whose lower left corner is (x, y), each ending
    /// where the next starts; the index (i + 1) % 4 closes the last edge back on the first corner,
    /// so Square(0, 0) gives (0,0)-(1,0), (1,0)-(1,1), (1,1)-(0,1) and (0,1)-(0,0).
    /// </summary>
    static List<Segment> Square(float x, float y)
    {
        var corners = new[] { new Vector2(x, y), new Vector2(x + 1, y), new Vector2(x + 1, y + 1), new Vector2(x, y + 1) };
        return Enumerable.Range(0, 4).Select(i => new Segment { startpoint = corners[i], endpoint = corners[(i + 1) % 4] }).ToList();
    }

    public static void Main()
    {
        // The two squares share the edge between (1, 0) and (1, 1), once in each direction: the
        // left square runs it upwards, the right one downwards.
        List<Segment> outline = MyUtils.CalculateFrame(new List<List<Segment>> { Square(0, 0), Square(1, 0) });
        Console.WriteLine("outline of two squares side by side:");
        foreach (Segment segment in outline)
        {
            Console.WriteLine("  " + segment.startpoint + " - " + segment.endpoint);
        }
        Console.WriteLine("size: " + MyUtils.FrameBox(outline));
        Vector2[] polygon = MyUtils.GetFrameVertex(outline).ToArray();
        Console.WriteLine("vertices: " + string.Join(" ", polygon));
        // The three points lie inside the right-hand square, on its right edge at x = 2, and one
        // unit beyond that edge.
        foreach (Vector2 point in new[] { new Vector2(1.5f, 0.5f), new Vector2(2, 0.5f), new Vector2(3, 0.5f) })
        {
            // The result of InPolygon indexes the array, so it is read as 0 inside, 1 on the edge
            // and 2 outside; any other value throws IndexOutOfRangeException.
            Console.WriteLine("point " + point + ": " + new[] { "inside", "on the edge", "outside" }[MyUtils.InPolygon(polygon, point)]);
        }

        // Six values, passed with the sizes 3 and 2 to each turning and mirroring call below;
        // every call gets this same list.
        var map = new List<int> { 1, 2, 3, 4, 5, 6 };
        Console.WriteLine("map 3x2: " + MyUtils.ArrayToString(map));
        Console.WriteLine("turned right (2x3): " + MyUtils.ArrayToString(MyUtils.TurnMapToRight(map, 3, 2)));
        Console.WriteLine("turned left (2x3): " + MyUtils.ArrayToString(MyUtils.TurnMapToLeft(map, 3, 2)));
        Console.WriteLine("turned half: " + MyUtils.ArrayToString(MyUtils.TurnMap(map, 3, 2)));
        Console.WriteLine("mirrored left to right: " + MyUtils.ArrayToString(MyUtils.TurnMapHorizontal(map, 3, 2)));
        Console.WriteLine("mirrored top to bottom: " + MyUtils.ArrayToString(MyUtils.TurnMapVertical(map, 3, 2)));

        string text = MyUtils.ArrayToString(new List<string> { "W", "Y", "G" });
        // Only the item count of the round trip is printed, which shows whether StringToArray
        // splits the text back into the three strings.
        Console.WriteLine("list to string: " + text + ", and back: " + MyUtils.StringToArray(text).Count + " items");
    }
}
