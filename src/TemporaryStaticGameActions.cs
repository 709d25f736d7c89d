/*
 * Runs newline-separated scripts through one shared GameActions instance, skipping empty lines.
 */
using UnityEngine;

public static class TemporaryStaticGameActions
{
	private const char Separator = '\n';

	private static GameActions gameActions = new GameActions();

	public static void Do(string script)
	{
		foreach(var com in SafeSplit(script))
		{
			gameActions.InvokeByName(com);
		}
	}

	public static bool Check(string script)
	{
		var result = true;
		foreach(var com in SafeSplit(script))
		{
			// &= does not short-circuit, so every line is evaluated even after a false one; an
			// empty script yields true.
			result &= gameActions.InvokeByName<bool>(com);
		}
		return result;
	}

	public static string AsString(string script)
	{
		// The whole script is passed unsplit, so it must be a single command.
		return gameActions.AsString(script);
	}

	public static bool Validate(string script)
	{
		var result = true;
		foreach(var com in SafeSplit(script))
		{
			result &= gameActions.ValidateInvoke(com);
		}
		return result;
	}

	private static string[] SafeSplit(string script)
	{
		return script.Split(new char[] { Separator }, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
