/*
 * SPINS THE OBJECT ABOUT ITS Y AXIS AT ROTATIONSPEED DEGREES PER SECOND.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour
{
	public int rotationspeed;

	public Rotate()
	{
		rotationspeed = 80;
	}

	public virtual void Update()
	{
		transform.Rotate(0, Time.deltaTime * rotationspeed, 0);
	}
}
