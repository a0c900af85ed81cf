/*
 * Handles taps and clicks on level buttons. Each frame, Update starts touchManager, which raycasts
 * from the main camera at a new touch or left click. Depending on the hit object's name, it
 * enlarges that object, waits 0.15 seconds, and then loads the next level, a selection scene or
 * the same level again. Level numbers come from the digits in the loaded scene's name via
 * convertToInt. Start works out the next level's name and finds the interstitial object once.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class NextLevelButton : MonoBehaviour
{
    private string nextLvl;
    public AdmobVNTIS_Interstitial interstitial;
    public HudManagaer HUDMan;
    /// <summary>
    /// Every running touchManager coroutine shares these two fields, and each new tap's raycast
    /// overwrites them.
    /// </summary>
    private RaycastHit hitInfo;
    private Ray ray;

    public void Start()
    {
        // For the scene "level_7", convertToInt returns 7, so nextLvl becomes "level_8".
        nextLvl = "level_" + (convertToInt(Application.loadedLevelName) + 1);
        // The scene must contain an object with exactly this name and component; otherwise the
        // as-cast leaves interstitial null.
        interstitial = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial") as AdmobVNTIS_Interstitial;
    }

    public int convertToInt(string stringContainingNumber)
    {
        // Parses from the first digit to the end of the string, so "level_12" gives 12. With no
        // digit, FindIndex returns -1 and Substring throws; any non-digit after the first digit
        // makes Convert.ToInt32 throw.
        return Convert.ToInt32(stringContainingNumber.Substring(stringContainingNumber.ToList().FindIndex(c => Char.IsDigit(c))));
    }

    public void Update()
    {
        // A new coroutine starts every frame, but it ends at once unless a touch began or the left
        // mouse button went down in this frame.
        StartCoroutine(touchManager());
    }

    public IEnumerator touchManager()
    {
        // A beginning touch is checked before the mouse, so the touch position is used when both
        // happen in the same frame.
        if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
        }
        else if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            yield break;
        }

        if (Physics.Raycast(ray, out hitInfo))
        {
            GameObject objectHit = hitInfo.transform.gameObject;
            if (Physics.Raycast(ray, out hitInfo))
            {
                switch (objectHit.name)
                {
                    case "nextLevelBtn":
                        makeButtonBigger(hitInfo.transform.gameObject);
                        // The short wait lets the enlarged button be seen before the scene
                        // changes.
                        yield return new WaitForSeconds(0.15f);
                        // Levels 5, 10, 15, 20, 25 and 30 end a group of five, so they return to
                        // world selection instead of loading nextLvl.
                        if (convertToInt(Application.loadedLevelName) == 5 || convertToInt(Application.loadedLevelName) == 10 || convertToInt(Application.loadedLevelName) == 15 || convertToInt(Application.loadedLevelName) == 20 || convertToInt(Application.loadedLevelName) == 25 || convertToInt(Application.loadedLevelName) == 30)
                        {
                            Application.LoadLevel("WorldSelection");
                            interstitial.showInterstitialImmediately();
                        }
                        else
                        {
                            Application.LoadLevel(nextLvl);
                            interstitial.showInterstitialImmediately();
                        }
                        break;
                    case "chooseLevelBtn":
                        makeButtonBigger(hitInfo.transform.gameObject);
                        yield return new WaitForSeconds(0.15f);
                        // Each group of five levels has its own episode selection scene: any
                        // number below 6 goes to ep1, 6–10 to ep2, and so on up to 26–30 for ep6.
                        // Numbers above 30 load nothing.
                        if (convertToInt(Application.loadedLevelName) < 6)
                        {
                            Application.LoadLevel("level_Selection_ep1");
                            interstitial.showInterstitialImmediately();
                        }
                        else if (convertToInt(Application.loadedLevelName) >= 6 && convertToInt(Application.loadedLevelName) < 11)
                        {
                            Application.LoadLevel("level_Selection_ep2");
                        }
                        else if (convertToInt(Application.loadedLevelName) >= 11 && convertToInt(Application.loadedLevelName) < 16)
                        {
                            Application.LoadLevel("level_Selection_ep3");
                        }
                        else if (convertToInt(Application.loadedLevelName) >= 16 && convertToInt(Application.loadedLevelName) < 21)
                        {
                            Application.LoadLevel("level_Selection_ep4");
                        }
                        else if (convertToInt(Application.loadedLevelName) >= 21 && convertToInt(Application.loadedLevelName) < 26)
                        {
                            Application.LoadLevel("level_Selection_ep5");
                        }
                        else if (convertToInt(Application.loadedLevelName) >= 26 && convertToInt(Application.loadedLevelName) < 31)
                        {
                            Application.LoadLevel("level_Selection_ep6");
                        }
                        break;
                    case "reloadBtn":
                        makeButtonBigger(hitInfo.transform.gameObject);
                        yield return new WaitForSeconds(0.15f);
                        // Time.timeScale is global and survives the scene load, so it stays zero
                        // until other code sets it again.
                        Time.timeScale = 0;
                        Application.LoadLevel(Application.loadedLevelName);
                        break;
                }
            }
        }
    }

    public void makeButtonBigger(GameObject _objectHit)
    {
        // Only x and z grow by 0.25 and y is kept, so (1,1,1) becomes (1.25,1,1.25). Repeated hits
        // keep adding.
        Vector3 scale = _objectHit.transform.localScale;
        scale.x = _objectHit.transform.localScale.x + 0.25f;
        scale.z = _objectHit.transform.localScale.z + 0.25f;
        _objectHit.transform.localScale = scale;
    }
}
