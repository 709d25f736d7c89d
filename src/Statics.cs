/*
 * Process-wide game state read and written by game actions and checkers; Reset clears run progress
 * but leaves IntroShown and TravelMoveSpeed as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Statics
{
	public static bool IntroShown = false;
	public static List<Character> CharactersRotation = new List<Character>();

	public static string[] LastEventTags;
	public static int DistanceInKm;
	public static int EventsExecuted;
	public static float TravelMoveSpeed = 0.0f;

	public static void Reset()
	{
		LastEventTags = new string[] {};
		DistanceInKm = 0;
		EventsExecuted = 0;
		CharactersRotation = new List<Character>();
	}


	public static void OnGUI()
	{
		GUIStyle style = GUI.skin.button;

		GUILayout.Label("Executed events: " + EventsExecuted, style);
	}

}
