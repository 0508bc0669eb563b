using System;
using UnityEngine;

public class KillSwitch : MonoBehaviour
{
	public GameObject player;

	/// <summary>
	/// When the month, day and year all pass these checks, the player object is destroyed and the
	/// app quits.
	/// </summary>
	void Awake()
	{
		int mon = DateTime.Now.Month;
		int day = DateTime.Now.Day;
		int year = DateTime.Now.Year;
		if (mon > 5 && day > 1 && year >= 2015)
		{
			Destroy(player);
			Application.Quit();
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
