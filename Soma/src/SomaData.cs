using System.IO;
using UnityEngine;

/// <summary>
/// The game's data: the stored solutions and their relations, as JSON.
/// </summary>
public static class SomaData
{
    public static string GetSomaData()
    {
        return File.ReadAllText(Application.streamingAssetsPath + "/somadata.json");
    }
}
