/*
 * Removes the attached game object destroyTime seconds after Start runs.
 */
using UnityEngine;

[System.Serializable]
public class ParticleDestroyer : MonoBehaviour {
	public int destroyTime = 5;

	public virtual void Start()
	{
		Destroy(gameObject, destroyTime); 
	}
	
	public virtual void Main()
	{
	}
}
