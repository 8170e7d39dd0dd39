using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, each driven through SomaPlayer's own scenes and commands.</summary>
public class PlayerTests : IDisposable
{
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
        return cells.SelectMany(x => new[] { "click Value" + "WYGOLRB".IndexOf(solution[x]), "click Cell" + x }).ToArray();
    }

    static int[] Free => Enumerable.Range(0, 27).Except(new[] { 22, 24, 25, 26 }).ToArray();

    [Fact]
    public void SplashTurnsTheLogoThenLoadsSoma()
    {
        player = new Player(prefs);
        player.Open();
        float angle = float.Parse(Regex.Match(Do("wait 1.2", "show Logo"), @"rotation \(0\.00, 0\.00, (-?[\d.]+)\)").Groups[1].Value);
        Assert.InRange(angle, -44.99f, -0.01f);
        Assert.Contains("[scene] soma", Do("wait 2"));
    }

    [Fact]
    public void CellsTakeThePieceAndCountsLimitThePicks()
    {
        Assert.Contains("Cell22: interactable color RGBA(0.000, 1.000, 0.000, 1.000)\n    Text: text \"3\"", Do("show Layer2"));
        Do("click Value0", "click Cell0", "click Cell1");
        Assert.Contains("Cell0: interactable color RGBA(0.902, 0.902, 0.902, 1.000)\n    Text: text \"1\"", Do("show Layer0"));
        Assert.Contains("Block0: material W", Do("show Block0"));
        Assert.Contains("Line0_1: material W", Do("show Line0_1"));
        Assert.Contains("Line0_3: material blank", Do("show Line0_3"));
        Do("click Cell2");
        Assert.Contains("Value0: not interactable", Do("show Value0"));
        Assert.Contains("[sound] gameclickw", Do("click Cell3"));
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
        Do("send UIManager GetStandardSolution 2", "click Check", "wait 0.6", "click Clean");
        Do(Place(Solution0, Free));
        string check = Do("click Check", "show Right", "show RecordCount", "show RelationPanel");
        Assert.Contains("Right:\n  Text: text \"Right\"", check);
        Assert.Contains("RecordCount: text \"2/480\"", check);
        Assert.Contains("MyItem: interactable", check);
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
        Restart();
        Assert.Contains("RecordCount: text \"1/480\"", Do("show RecordCount"));
        Assert.Contains("  RecordItem(Clone): interactable\n    Code: text \"7\"", Do("click OpenSomaMap", "show RecordList"));
    }
}
