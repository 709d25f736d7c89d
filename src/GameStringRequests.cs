/*
 * Resolves a string request key; "rand#yes#no#0.3" splits on '#' and spaces and returns "yes" when
 * a random draw is at most 0.3, else "no".
 */
using System;
using System.Globalization;
using UnityEngine;

public static class GameStringRequests
{
	public static string Get(string key)
	{
		var split = key.Split(new char[] {'#', ' '}, StringSplitOptions.RemoveEmptyEntries);
		switch(split[0])
		{
			case "a":
				return "a";

			case "rand":
				var chance = float.Parse(split[3], CultureInfo.InvariantCulture);
				return UnityEngine.Random.Range(0f, 1f) <= chance ? split[1] : split[2];
		}
		throw new Exception("No key for string request!");
	}
}
