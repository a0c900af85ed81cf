/*
 * Removes any object tagged "dropable" that enters this trigger and spawns a splash at its
 * position, offset randomly along z.
 */
using UnityEngine;

[System.Serializable]
public class WaterLevel : MonoBehaviour
{
    public GameObject waterSplash;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "dropable")
        {
            Instantiate(waterSplash, other.gameObject.transform.position + new Vector3(0, 0, Random.Range(-0.6f, 0.6f)), Quaternion.Euler(0, 180, 0));
            Destroy(other.gameObject);
        }
    }
}
