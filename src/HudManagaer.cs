/*
 * An empty serializable component; the example hands one to NextLevelButton as HUDMan.
 */
using UnityEngine;

[System.Serializable]
public class HudManagaer : MonoBehaviour
{
}
