/*
 * Counts levels 0 to 29 whose saved medal flag is nonzero, stores the total in PlayerPrefs and
 * shows it on this object's TextMesh.
 */
using UnityEngine;

[System.Serializable]
public class MedalCounter : MonoBehaviour
{
    private int medals;

    public void Start()
    {
        int i = 0;
        while (i < 30)
        {
            if (PlayerPrefs.GetInt("MedalForLevel_" + i) != 0)
            {
                medals++;
            }
            i++;
        }

        PlayerPrefs.SetInt("playerMedal", medals);
        (GetComponent(typeof(TextMesh)) as TextMesh).text = medals.ToString();
    }
}
