using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new player: an empty save folder, read by GameDataRead, and a new host.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host;
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir);
        host = new Host();
        Reload();
    }

    public void Dispose()
    {
        if (Directory.Exists(saveDir))
            Directory.Delete(saveDir, true);
    }

    /// <summary>What a new run reads back from the save.</summary>
    protected static void Reload() { new GameSaveController().GameDataRead(); }
    protected static void Save() { new GameSaveController().GameDataSave(); }

    /// <summary>Marks every tutorial step as shown, so that no overlay opens.</summary>
    protected static void SkipTutorials()
    {
        GameData.TutorialText.AddRange(new[] { "Welcome", "FirstBtn", "LevelStartBtn", "AchieveClaim", "Achievement", "NewItem1", "NewItem2",
            "FirstPerson", "FirstRamenView", "FirstFood", "SecondFood", "SoupFood", "CompleteFood", "GetCoin", "SendGuestDrink", "UseSnack", "UsedUp" });
    }

    protected GameObject Find(string nameOrPath)
    {
        GameObject g = host.Find(nameOrPath);
        Assert.True(g != null, "no object " + nameOrPath);
        return g;
    }

    protected void Click(string nameOrPath) { Assert.True(host.Click(nameOrPath), "no active object " + nameOrPath); }
    protected string TextOf(string nameOrPath) { return Find(nameOrPath).GetComponent<Text>().text; }
    protected string SpriteOf(string nameOrPath)
    {
        Sprite s = Find(nameOrPath).GetComponent<Image>().sprite;
        return s == null ? null : s.name;
    }
    /// <summary>True when the object is shown: it and all its parents are active.</summary>
    protected bool Shown(string nameOrPath) { return !string.IsNullOrEmpty(host.Screen(nameOrPath)); }
}
