/*
 * Checks that a SuomaCube, after one frame on a fresh player loop with prefs in a temporary file,
 * enables its check button and accepts a solution entered cell by cell.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SuomaCubeTests
{
    [Fact]
    public void FirstLaunchReadsTheGameDataAndChecksASolution()
    {
        string prefs = Path.GetTempFileName();
        PlayerPrefs.UseFile(prefs);
        PlayerLoop.Reset();
        SuomaCube cube = new GameObject("SuomaCube").AddComponent<SuomaCube>();
        cube.checkBtn = new GameObject("Check").AddComponent<Button>();
        PlayerLoop.RunFrame();
        string solution = "BBLBOLRRWBLLROORWWYYYYGOGGG";
        for (int i = 0; i < 27; i++)
            cube.SetSoluteCode(i, solution[i].ToString());
        Assert.True(cube.checkBtn.interactable);
        Assert.True(cube.CheckAnswer());
        File.Delete(prefs);
    }
}
