/*
 * Rotates the icon about its z axis with coroutines that are started and stopped by name: a
 * continuous spin at rotationSpeed degrees per second, and a faster press spin that replaces it.
 */
using UnityEngine;
using System.Collections;

public class IconSpin : MonoBehaviour
{
	public float rotationSpeed;

	IEnumerator NormalSpin()
	{
		while(true)
		{
			transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
			yield return null;
		}
	}
	
	IEnumerator TransitionSpin()
	{
		float anglesTurned = 0;
		
		// Adds 5 per frame whatever the actual turn, so the loop runs 72 frames at 740 degrees per
		// second.
		while (anglesTurned < 360)
		{
			transform.Rotate(Vector3.forward * Time.deltaTime * 740);
			anglesTurned += 5;
			yield return null;
		}
	}

	public void PressAnimation()
	{
		StopCoroutine ("NormalSpin");
		StartCoroutine ("TransitionSpin");
	}
	
	public void setIconSpin(bool spinning)
	{
		if (spinning) 
		{
			StartCoroutine ("NormalSpin");
		}
		else
		{
			StopCoroutine ("NormalSpin");
		}
	}
}
