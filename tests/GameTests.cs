/*
 * Drives the game scripts through the stub PlayerLoop. Each test loads a level to empty the shared
 * scene, builds the objects it needs, sets PlayerPrefs or Input and plays frames. It then checks
 * the scene, the loaded level, console output and timeScale. Game time, scheduled actions and
 * PlayerPrefs are static and carry over between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit builds a fresh instance per test, so the ad check sees only this test's console lines.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // The reload case leaves timeScale at 0, and at 0 PlayFrame adds no game time, so nothing
        // scheduled would fall due later.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Loading first empties the scene; the button gets a Collider at the origin with scale 1, so a
    /// point within 0.5 of it in x and y hits it.
    /// </summary>
    private static GameObject Button(string level, string name)
    {
        Application.LoadLevel(level);
        new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
        new GameObject("hud").AddComponent<NextLevelButton>();
        GameObject button = new GameObject(name);
        button.AddComponent<Collider>();
        return button;
    }

    [Fact]
    public void MedalCounterCountsKeysZeroToTwentyNineThatAreNotZero()
    {
        Application.LoadLevel("level_1");
        // Keys 0 and 29 count, 30 lies past the range and 4 holds 0, so 2 is expected.
        PlayerPrefs.SetInt("MedalForLevel_0", 1);
        PlayerPrefs.SetInt("MedalForLevel_29", 3);
        PlayerPrefs.SetInt("MedalForLevel_30", 1);
        PlayerPrefs.SetInt("MedalForLevel_4", 0);
        GameObject medals = new GameObject("medals");
        TextMesh text = medals.AddComponent<TextMesh>();
        medals.AddComponent<MedalCounter>();
        PlayerLoop.PlayFrame(0.05f);
        Assert.Equal("2", text.text);
        Assert.Equal(2, PlayerPrefs.GetInt("playerMedal"));
    }

    [Theory]
    [InlineData("level_7", "nextLevelBtn", "level_8", true)]
    [InlineData("level_10", "nextLevelBtn", "WorldSelection", true)]
    [InlineData("level_3", "chooseLevelBtn", "level_Selection_ep1", true)]
    [InlineData("level_12", "chooseLevelBtn", "level_Selection_ep3", false)]
    [InlineData("level_4", "reloadBtn", "level_4", false)]
    public void ButtonGrowsThenLoadsItsSceneAfterTheWait(string level, string name, string scene, bool ad)
    {
        GameObject button = Button(level, name);
        // This holds for the first frame only, as PlayFrame resets it; mousePosition stays at the
        // origin, inside the button.
        Input.mouseButtonDown = 0;
        PlayerLoop.PlayFrame(0.1f);
        Assert.NotNull(GameObject.Find("hud"));
        Assert.Equal(new Vector3(1.25f, 1, 1.25f), button.transform.localScale);
        // The level change is expected between 0.1 and 0.2 s of game time; LoadLevel clearing the
        // scene is what removes hud.
        PlayerLoop.PlayFrame(0.1f);
        Assert.Null(GameObject.Find("hud"));
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(ad, output.ToString().Contains("interstitial ad"));
        Assert.Equal(name == "reloadBtn" ? 0 : 1, Time.timeScale);
    }

    [Theory]
    [InlineData(TouchPhase.Moved, 0)]
    [InlineData(TouchPhase.Began, 3)]
    public void TouchNotBeganOrOnNothingDoesNothing(TouchPhase phase, float x)
    {
        Button("level_7", "nextLevelBtn");
        Input.touches = [new Touch { phase = phase, position = new Vector3(x, 0, 0) }];
        PlayerLoop.PlayFrame(0.2f);
        Assert.Equal("level_7", Application.loadedLevelName);
    }

    [Fact]
    public void ConvertToIntThrowsWithoutADigit()
    {
        NextLevelButton button = new GameObject("hud").AddComponent<NextLevelButton>();
        Assert.Throws<ArgumentOutOfRangeException>(() => button.convertToInt("WorldSelection"));
    }

    [Fact]
    public void ParticleDestroyerDestroysItsObjectAfterDestroyTime()
    {
        Application.LoadLevel("level_1");
        new GameObject("sparks").AddComponent<ParticleDestroyer>();
        // The object should outlast 4.9 s of game time and be gone by 5.0 s.
        PlayerLoop.PlayFrame(4.9f);
        Assert.NotNull(GameObject.Find("sparks"));
        PlayerLoop.PlayFrame(0.1f);
        Assert.Null(GameObject.Find("sparks"));
    }

    [Theory]
    [InlineData("dropable", true)]
    [InlineData("rock", false)]
    public void WaterSplashesAndDestroysOnlyDropableObjects(string tag, bool splashes)
    {
        Application.LoadLevel("level_1");
        WaterLevel water = new GameObject("water").AddComponent<WaterLevel>();
        water.waterSplash = new GameObject("splash");
        GameObject dropped = new GameObject("dropped") { tag = tag };
        dropped.transform.position = new Vector3(1, 2, 3);
        water.OnTriggerEnter(dropped.AddComponent<Collider>());
        // Instantiate appends (Clone) to the name, which is how the splash copy is found.
        Transform splash = GameObject.Find("splash(Clone)")?.transform;
        Assert.Equal(splashes, !PlayerLoop.scene.Contains(dropped));
        Assert.Equal(splashes, splash != null);
        if (splashes)
        {
            Assert.Equal(new Vector3(0, 180, 0), splash.rotation.eulerAngles);
            Assert.Equal((1, 2), (splash.position.x, splash.position.y));
            Assert.InRange(splash.position.z, 2.4f, 3.6f);
        }
    }
}
