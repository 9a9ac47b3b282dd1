// Stand-in for the Google Analytics plugin: a logged screen is printed.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake () { instance = this; }

	public void LogScreen (string title) { Console.WriteLine ("analytics: screen " + title); }
}
