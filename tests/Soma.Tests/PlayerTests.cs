/*
 * Runs the game through Player, which takes text commands (click, show, send, type, key, wait) and
 * writes what they produce to the console. Each test starts a Player on an emptied prefs file with
 * that output caught in a StringWriter, so Do returns just what one batch wrote, and Restart
 * reopens the same file to check saved records. Place and CellsOf turn a 27-letter solution into
 * clicks that fill the grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, each driven through SomaPlayer's own scenes and commands.</summary>
public class PlayerTests : IDisposable
{
    /// <summary>
    /// One letter of WYGOLRB per cell, Cell x holding letter x; the grid shows letter k of WYGOLRB
    /// as digit k + 1, so B shows as 7.
    /// </summary>
    const string Solution0 = "BBLBOLRRWBLLROORWWYYYYGOGGG";
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    StringWriter output;
    Player player;

    public PlayerTests()
    {
        File.Delete(prefs);
        Restart();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    void Restart()
    {
        output = new StringWriter();
        Console.SetOut(output);
        player = new Player(prefs);
        player.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            player.Execute(command);
        }
        return output.ToString();
    }

    /// <summary>The clicks that place a solution's pieces, but for the preset G.</summary>
    static string[] Place(string solution, params int[] cells)
    {
        // Each cell takes two clicks, the Value button at the letter's index in WYGOLRB and then
        // the cell: for Solution0, cell 0 holds B, giving click Value6 then click Cell0.
        return cells.SelectMany(x => new[] { "click Value" + "WYGOLRB".IndexOf(solution[x]), "click Cell" + x }).ToArray();
    }

    /// <summary>
    /// Cells 22, 24, 25 and 26 hold G in Solution0 and are preset by the game, leaving 23 cells to
    /// fill.
    /// </summary>
    static int[] Free => Enumerable.Range(0, 27).Except(new[] { 22, 24, 25, 26 }).ToArray();

    [Fact]
    public void SplashTurnsTheLogoThenLoadsSoma()
    {
        player = new Player(prefs);
        player.Open();
        // After 1.2 s the logo's z rotation, cut from the show output, must lie strictly between
        // -45 and 0.
        float angle = float.Parse(Regex.Match(Do("wait 1.2", "show Logo"), @"rotation \(0\.00, 0\.00, (-?[\d.]+)\)").Groups[1].Value);
        Assert.InRange(angle, -44.99f, -0.01f);
        Assert.Contains("[scene] soma", Do("wait 2"));
    }

    [Fact]
    public void CellsTakeThePieceAndCountsLimitThePicks()
    {
        Assert.Contains("Cell22: interactable color RGBA(0.000, 1.000, 0.000, 1.000)\n    Text: text \"3\"", Do("show Layer2"));
        // Cells taking W show 1, and Line0_1 takes W too while Line0_3 stays blank with Cell3
        // empty.
        Do("click Value0", "click Cell0", "click Cell1");
        Assert.Contains("Cell0: interactable color RGBA(0.902, 0.902, 0.902, 1.000)\n    Text: text \"1\"", Do("show Layer0"));
        Assert.Contains("Block0: material W", Do("show Block0"));
        Assert.Contains("Line0_1: material W", Do("show Line0_1"));
        Assert.Contains("Line0_3: material blank", Do("show Line0_3"));
        // W fills three cells of Solution0, so the third W cell greys out Value0, and clicking
        // Cell3 then plays gameclickw.
        Do("click Cell2");
        Assert.Contains("Value0: not interactable", Do("show Value0"));
        Assert.Contains("[sound] gameclickw", Do("click Cell3"));
        // Value7, past the seven letters, erases: Cell2 empties and Value0 works again.
        Do("click Value7", "click Cell2");
        Assert.Contains("Text: text \"\"", Do("show Cell2"));
        Assert.Contains("Value0: interactable", Do("show Value0"));
        Do(Place(Solution0, Free));
        Assert.Contains("Check: interactable", Do("show Check"));
        Do("click Value7", "click Cell5");
        Assert.Contains("Check: not interactable", Do("show Check"));
    }

    [Fact]
    public void LayerTabBringsItsLayerToTheFront()
    {
        // Layer 0's cells print after Cell18 once its tab is clicked, and that tab turns yellow
        // while the others are white.
        string map = Do("click LayerTab0", "show Map");
        Assert.True(map.IndexOf("Cell0:") > map.IndexOf("Cell18:"));
        Assert.Contains("LayerTab0: interactable color " + Color.yellow, Do("show LayerTab0"));
        Assert.Contains("LayerTab1: interactable color " + Color.white, Do("show LayerTab1"));
    }

    [Fact]
    public void ModeSwapsDigitsAndLetters()
    {
        Do("click Mode");
        Assert.Contains("Text: text \"G\"", Do("show Cell22"));
        Assert.Contains("Text: text \"W\"", Do("show Value0"));
        Do("click Mode");
        Assert.Contains("Text: text \"3\"", Do("show Cell22"));
    }

    [Fact]
    public void CleanEmptiesAllButThePresetG()
    {
        Do("send UIManager GetStandardSolution 0", "click Clean");
        Assert.Equal(4, Regex.Matches(Do("show Map"), "text \"3\"").Count);
        Assert.Equal(23, Regex.Matches(Do("show Map"), "text \"\"").Count);
    }

    [Fact]
    public void CheckStoresARightAnswerAndShowsItsRelations()
    {
        // Solution 2 is stored first, so the record reads 2,0 after Solution0, answer 0, is placed
        // and checked.
        Do("send UIManager GetStandardSolution 2", "click Check", "wait 0.6", "click Clean");
        Do(Place(Solution0, Free));
        string check = Do("click Check", "show Right", "show RecordCount", "show RelationPanel");
        Assert.Contains("Right:\n  Text: text \"Right\"", check);
        Assert.Contains("RecordCount: text \"2/480\"", check);
        Assert.Contains("MyItem: interactable", check);
        // Relate0 at (216, 0) and Relate1 at (216 cos 60, 216 sin 60) = (108, 187.06) lie on one
        // circle; Relate0, solution 2, is green.
        Assert.Contains("Relate0: interactable color " + Color.green + " at (216.00, 0.00)\n    Code: text \"2\"\n    Relation: text \"ORY\"", check);
        Assert.Contains("Relate1: interactable color " + Color.white + " at (108.00, 187.06)", check);
        Assert.DoesNotContain("Relate6", check);
        Assert.Contains("Right: inactive", Do("wait 0.5", "show Right"));
        Assert.Contains("LEVELRECORD\t2,0", File.ReadAllText(prefs));
        Assert.Equal(2, Regex.Matches(Do("click OpenSomaMap", "show RecordList", "click CloseSomaMap"), "RecordItem").Count);

        Do("send UIManager GetStandardSolution 5", "click Value0", "click Cell0");
        Assert.Contains("Wrong:\n  Text: text \"Wrong\"", Do("click Check", "show Wrong"));
        Assert.Contains("LEVELRECORD\t2,0\n", File.ReadAllText(prefs));
    }

    [Fact]
    public void RecordsSurviveARestart()
    {
        Do("send UIManager GetStandardSolution 7", "click Check");
        // Restart reads the same prefs file, so the stored solution 7 is still counted and listed.
        Restart();
        Assert.Contains("RecordCount: text \"1/480\"", Do("show RecordCount"));
        Assert.Contains("  RecordItem(Clone): interactable\n    Code: text \"7\"", Do("click OpenSomaMap", "show RecordList"));
    }

    /// <summary>Solves these stored solutions through the grid and Check.</summary>
    void Solve(params int[] numbers)
    {
        foreach (int n in numbers)
        {
            // Waiting 0.6 s outlasts the result panel, which closes within 0.5 s of Check.
            Do("send UIManager GetStandardSolution " + n, "click Check", "wait 0.6");
        }
    }

    /// <summary>
    /// For Solution0 and OWR this gives cells 4, 6, 7, 8, 12, 13, 14, 15, 16, 17 and 23.
    /// </summary>
    static int[] CellsOf(string solution, string letters) => Free.Where(x => letters.Contains(solution[x])).ToArray();

    [Fact]
    public void SavedRecordFillsTheGridAndItsRelationPreviewsTheErasedPieces()
    {
        Solve(0, 4, 6);
        // Opening the first record fills the grid and closes the map; loaded cells show black,
        // Cell0's B as 7.
        Do("click Clean", "click OpenSomaMap", "click RecordItem(Clone)");
        Assert.Contains("SomaMap: inactive", Do("show SomaMap"));
        Assert.Contains("Cell0: interactable color " + Color.black + "\n  Text: text \"7\"", Do("show Cell0"));

        Do("click OpenSomaMap");
        Assert.Contains("Relate2: interactable color " + Color.white + " sprite light\n    Text: text \"4\"", Do("show RecordItem(Clone)"));
        // Relate1 of the record empties the cells holding O, W or R in Solution0, and the models
        // print three Block0 entries with Model3 inactive.
        Do("click RecordItem(Clone)/Relate1");
        string grid = Do("show Map");
        Assert.Equal(CellsOf(Solution0, "OWR").Length, Regex.Matches(grid, "text \"\"").Count);
        string models = Do("show Models");
        Assert.Contains("Block4: material O", models);
        Assert.Equal(3, Regex.Matches(models, "Block0:").Count);
        Assert.Contains("Model3: inactive", Do("show Model3"));

        string solution4 = SomaGameManager.GetInstance().answerlist[4];
        // Placing solution 4, already stored, there and checking leaves grid and models as they
        // were; solution 3 stores a fourth record.
        Do(Place(solution4, CellsOf(Solution0, "OWR")));
        Do("click Check");
        Assert.Equal(grid, Do("show Map"));
        Assert.Equal(3, Regex.Matches(Do("show Models"), "Block0:").Count);

        string solution3 = SomaGameManager.GetInstance().answerlist[3];
        Do(Place(solution3, CellsOf(Solution0, "OWR")));
        Assert.Contains("RecordCount: text \"4/480\"", Do("click Check", "show RecordCount"));
        Assert.Contains("MyItem: interactable color " + Color.white + "\n    Text: text \"3\"", Do("show RelationPanel"));

        // #1 picks the record after the first, solution 4 by solve order, so its map equals
        // solution 4 sent directly.
        Do("click OpenSomaMap", "click RecordItem(Clone)#1");
        string second = Do("show Map");
        Assert.Equal(Do("send UIManager GetStandardSolution 4", "show Map"), second);
    }

    [Fact]
    public void RelationPanelFillsShowsAndHides()
    {
        Solve(0);
        // MyItem hides the panel and loads solution 0; Relate3 hides it too and empties the O and
        // W cells.
        Do("click MyItem");
        Assert.Contains("RelationPanel: inactive", Do("show RelationPanel"));
        Assert.Contains("Text: text \"7\"", Do("show Cell0"));
        Assert.Contains("MyItem", Do("click ShowRelation", "show RelationPanel"));
        Do("click Relate3");
        Assert.Contains("RelationPanel: inactive", Do("show RelationPanel"));
        Assert.Equal(CellsOf(Solution0, "OW").Length, Regex.Matches(Do("show Map"), "text \"\"").Count);
        Assert.Contains("Model0:", Do("show Model0"));
        Do("click ShowRelation", "click CloseRelation");
        Assert.Contains("RelationPanel: inactive", Do("show RelationPanel"));
    }

    [Fact]
    public void HelpPagesThroughToEitherEnd()
    {
        // Three pages: HelpLast is off on the first, HelpNext on the last, and only the current
        // page is printed.
        string first = Do("click Help", "show HelpPanel");
        Assert.Contains("HelpPage0: text \"Help page 1\"", first);
        Assert.Contains("HelpLast: not interactable", first);
        string last = Do("click HelpNext", "click HelpNext", "show HelpPanel");
        Assert.Contains("HelpPage2: text \"Help page 3\"", last);
        Assert.DoesNotContain("HelpPage0", last);
        Assert.Contains("HelpNext: not interactable", last);
        Assert.Contains("HelpLast: interactable", Do("click HelpLast", "show HelpLast"));
        Assert.Contains("HelpPanel: inactive", Do("click CloseHelp", "show HelpPanel"));
    }

    [Fact]
    public void CodePanelChecksTypedDigitsInAnyOrientation()
    {
        // Reorders Solution0 as a turned cube: input i takes cell (2 - i % 3) * 9 + (i % 9) / 3 *
        // 3 + i / 9, so inputs 0 to 3 take cells 18, 9, 0, 21.
        string turned = new string(Enumerable.Range(0, 27).Select(i => Solution0[(2 - i % 3) * 9 + (i % 9) / 3 * 3 + i / 9]).ToArray());
        for (int x = 0; x < 26; x++)
        {
            // Inputs take the letter's index without the + 1 the grid shows, and InputCheck stays
            // off until all 27 are typed.
            Do("type Input" + x + " " + "WYGOLRB".IndexOf(turned[x]));
        }
        Assert.Contains("InputCheck: not interactable", Do("show InputCheck"));
        Do("type Input26 " + "WYGOLRB".IndexOf(turned[26]));
        Assert.Contains("This is answer ? => True", Do("click InputCheck"));
        // Input0 holds Y from cell 18; it gets the first different letter among turned[1] and
        // turned[3], here B from cell 9.
        Do("type Input0 " + "WYGOLRB".IndexOf(turned[1] == turned[0] ? turned[3] : turned[1]));
        Assert.Contains("This is answer ? => False", Do("click InputCheck"));
        Assert.Equal(27, Regex.Matches(Do("click InputClear", "show InputPanel"), "input \"\"").Count);
    }

    [Fact]
    public void EscapeTwiceWithinTwoSecondsQuits()
    {
        // One Escape shows the panel, hidden again after 2 s; a second press 1 s after the first
        // quits.
        Assert.Contains("EscapePanel:\n  Text:", Do("key Escape", "show EscapePanel"));
        Assert.Contains("EscapePanel: inactive", Do("wait 2", "show EscapePanel"));
        Assert.Contains("[quit]", Do("key Escape", "wait 1", "key Escape"));
        Restart();
        Assert.Contains("[quit]", Do("click Quit"));
    }

    [Fact]
    public void BackgroundOffsetMovesWithTime()
    {
        // The name ending in (Instance) shows the renderer's own material copy, whose offset
        // changes over 1 s.
        string before = Do("show Background");
        Assert.Contains("material background (Instance) offset", before);
        Assert.NotEqual(before, Do("wait 1", "show Background"));
    }

    [Fact]
    public void SentCallsFillTheGridAndCleanTheRecords()
    {
        Do("send UIManager GetStandardSolution 0");
        // Every cell shows its letter's WYGOLRB index + 1, in cell order.
        Assert.Equal(Solution0.Select(c => "WYGOLRB".IndexOf(c) + 1), Regex.Matches(Do("show Map"), "text \"(\\d)\"").Select(m => int.Parse(m.Groups[1].Value)));
        Solve(0);
        // CleanLevelRecord clears the saved records, so a restart counts 0 of 480.
        Do("send UIManager CleanLevelRecord");
        Restart();
        Assert.Contains("RecordCount: text \"0/480\"", Do("show RecordCount"));
    }

    [Fact]
    public void RecordPagesShowTwentyFourLevelsAndOpenSolvedOnes()
    {
        // Pages hold 24 levels: slot Level6 on page 1 is 24 + 6 = 30, Level23 on page 19 is 19 *
        // 24 + 23 = 479, the last of 480.
        Solve(3, 30);
        string page0 = Do("click Records", "show RecordPanel");
        Assert.Contains("Level0: not interactable\n      Text: text \"0\"", page0);
        Assert.Contains("Level3: interactable\n      Text: text \"3\"", page0);
        Assert.Contains("Level23: not interactable\n      Text: text \"23\"", page0);
        Assert.Contains("PageLast: not interactable", page0);
        Assert.Contains("Page0: interactable color " + Color.yellow, page0);

        string page1 = Do("click PageNext", "show RecordPanel");
        Assert.Contains("Level6: interactable\n      Text: text \"30\"", page1);
        Assert.Contains("Level0: not interactable\n      Text: text \"24\"", page1);
        Assert.Contains("PageLast: interactable", page1);
        string page19 = Do("click Page19", "show RecordPanel");
        Assert.Contains("Level23: not interactable\n      Text: text \"479\"", page19);
        Assert.Contains("PageNext: not interactable", page19);

        Do("click Page1", "click Level6");
        Assert.Contains("RecordPanel: inactive", Do("show RecordPanel"));
        Assert.Contains("MyItem: interactable color " + Color.white + "\n    Text: text \"30\"", Do("show RelationPanel"));
        Assert.Contains("RecordPanel: inactive", Do("click Records", "click CloseRecords", "show RecordPanel"));
    }
}
