// The start: does the engine's part for the level named by its argument, a frame being 0.05 s.
using System;
using UnityEngine;

// Loads the level named by the first argument and builds a small scene of the game's scripts. It
// then reads one command per line: pref, click, touch, drop or wait. After each command it plays
// frames and prints the level, the timeScale and each scene object's transform and any text.
Application.LoadLevel(args[0]);
GameObject medals = new GameObject("medals");
medals.AddComponent<TextMesh>();
medals.AddComponent<MedalCounter>();
new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
GameObject hud = new GameObject("hud");
hud.AddComponent<NextLevelButton>().HUDMan = hud.AddComponent<HudManagaer>();
string[] buttons = { "nextLevelBtn", "chooseLevelBtn", "reloadBtn" };
for (int i = 0; i < 3; i++)
{
    GameObject button = new GameObject(buttons[i]);
    // Buttons sit at x 0, 2 and 4 with scale 1, so their raycast boxes, ±0.5 around each, never
    // overlap.
    button.transform.position = new Vector3(2 * i, 0, 0);
    button.AddComponent<Collider>();
}
WaterLevel water = new GameObject("water").AddComponent<WaterLevel>();
water.waterSplash = new GameObject("splash");
// The splash is a prefab, not an object of the scene.
PlayerLoop.scene.Remove(water.waterSplash);
new GameObject("sparks").AddComponent<ParticleDestroyer>();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ');
    // A command plays one frame unless it says otherwise; pref plays none, and an unknown first
    // word skips both the frames and the printout.
    int frames = 1;
    Vector3 Point() => new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
    switch (w[0])
    {
        case "pref":
            PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
            frames = 0;
            break;
        case "click":
            Input.mousePosition = Point();
            Input.mouseButtonDown = 0;
            break;
        case "touch":
            Input.touches = [new Touch { position = Point(), phase = Enum.Parse<TouchPhase>(w[3]) }];
            break;
        case "drop":
            // As Unity's physics would, as the object enters the water.
            water.OnTriggerEnter(new GameObject("dropped") { tag = w[1] }.AddComponent<Collider>());
            break;
        case "wait":
            // For example, wait 1 plays 20 frames, and wait 0.02 rounds to none.
            frames = (int)Math.Round(float.Parse(w[1]) / 0.05f);
            break;
        default:
            continue;
    }
    for (int i = 0; i < frames; i++)
    {
        PlayerLoop.PlayFrame(0.05f);
    }
    Console.WriteLine($"{Application.loadedLevelName} timeScale {Time.timeScale}");
    foreach (GameObject g in PlayerLoop.scene)
    {
        Transform t = g.transform;
        Console.WriteLine($"  {g.name} {t.position} {t.rotation.eulerAngles} {t.localScale} {(g.GetComponent(typeof(TextMesh)) as TextMesh)?.text}".TrimEnd());
    }
}
