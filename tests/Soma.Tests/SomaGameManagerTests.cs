/*
 * Tests SomaGameManager by building it on a fresh player loop, then feeding a stored solution back
 * through cube rotations. Turns builds all 24 rotations as index maps, and Turn applies one to get
 * the per-cell grid that CheckSomaAnswer takes. Each check then also reads curansindex and
 * currelation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SomaGameManagerTests
{
    static SomaGameManager LoadedManager()
    {
        PlayerLoop.Reset();
        var go = new GameObject("SomaGameManager");
        // The object stays inactive while the buttons are assigned, so the component's Awake only
        // runs on activation, when they are already set.
        go.SetActive(false);
        SomaGameManager manager = go.AddComponent<SomaGameManager>();
        manager.checkBtn = new GameObject("InputCheck").AddComponent<Button>();
        manager.clearBtn = new GameObject("InputClear").AddComponent<Button>();
        go.SetActive(true);
        // Two frames are run because the first runs Start, and ready is expected only one frame
        // later.
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();
        return manager;
    }

    /// <summary>The 24 turns of the cube, each as new[i] = old[turn[i]].</summary>
    static List<int[]> Turns()
    {
        // Cells are numbered layer*9 + row*3 + column, so 13 is the centre cell.
        int Cell(int l, int r, int c) => l * 9 + r * 3 + c;
        // This is a quarter turn within each layer: new cell (l, r, c) takes old cell (l, 2-c, r);
        // e.g. cell 0 takes cell 6.
        int[] aboutLayers = Enumerable.Range(0, 27).Select(i => Cell(i / 9, 2 - i % 3, (i % 9) / 3)).ToArray();
        int[] aboutRows = Enumerable.Range(0, 27).Select(i => Cell(2 - i % 3, (i % 9) / 3, i / 9)).ToArray();
        var turns = new List<int[]> { Enumerable.Range(0, 27).ToArray() };
        // This is a breadth-first closure: each turn found is composed with both quarter turns and
        // kept if new, and the loop ends when the list stops growing.
        for (int k = 0; k < turns.Count; k++)
        {
            foreach (int[] step in new[] { aboutLayers, aboutRows })
            {
                int[] next = step.Select(i => turns[k][i]).ToArray();
                if (!turns.Any(t => t.SequenceEqual(next)))
                    turns.Add(next);
            }
        }
        return turns;
    }

    static List<string> Turn(string solution, int[] turn) => turn.Select(i => solution[i].ToString()).ToList();

    [Fact]
    public void ReadyOneFrameAfterStartWithAllSolutions()
    {
        SomaGameManager manager = LoadedManager();
        Assert.True(manager.ready);
        Assert.Equal(480, manager.answerlist.Count);
        Assert.Equal("BBLBOLRRWBLLROORWWYYYYGOGGG", manager.answerlist[0]);
        Assert.Equal(6, manager.standardrelation(0).Count);
    }

    /// <summary>
    /// Solution 123 turned so that the T piece's stem lands on stem and its bar's ends on end1
    /// and end2 (-1: anywhere); "centre" puts a G on cell 13, "swapped" swaps two pieces' cells.
    /// </summary>
    [Theory]
    [InlineData("top", 4, -1, -1, true)]
    [InlineData("front", 10, -1, -1, true)]
    [InlineData("left", 12, -1, -1, true)]
    [InlineData("right", 14, -1, -1, true)]
    [InlineData("back", 16, -1, -1, true)]
    [InlineData("90", 22, 20, 26, true)]
    [InlineData("180", 22, 18, 20, true)]
    [InlineData("270", 22, 18, 24, true)]
    [InlineData("centre", 22, 24, 26, false)]
    [InlineData("swapped", 22, 24, 26, false)]
    public void CheckerTurnsAnyOrientationToTheStoredOne(string name, int stem, int end1, int end2, bool accepted)
    {
        SomaGameManager manager = LoadedManager();
        string solution = manager.answerlist[123];
        // t[stem] == 22 means old cell 22 moves to stem, and the end cells fix the spin about that
        // axis; for 22 with ends 24 and 26 the identity, listed first, is chosen.
        int[] turn = Turns().First(t => t[stem] == 22 && (end1 < 0 || (t[end1] == 24 || t[end1] == 26) && (t[end2] == 24 || t[end2] == 26)));
        List<string> grid = Turn(solution, turn);
        if (name == "centre")
            (grid[13], grid[22]) = (grid[22], grid[13]);
        if (name == "swapped")
        {
            // Finds the first cell whose letter differs from cell 0's and is not G; swapping them
            // keeps each letter count but changes two pieces' cells.
            int other = grid.FindIndex(c => c != grid[0] && c != "G");
            (grid[0], grid[other]) = (grid[other], grid[0]);
        }

        Assert.Equal(accepted, manager.CheckSomaAnswer(grid));
        Assert.Equal(accepted ? 123 : -1, manager.curansindex);
        if (accepted)
            Assert.Same(manager.answerrelation[123], manager.currelation);
    }
}
