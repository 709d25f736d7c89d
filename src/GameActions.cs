/*
 * Public methods here are the verbs and conditions that event scripts call by name through
 * GenericGameActions, so a method's lower-cased name and its parameter types form the script
 * syntax. Void methods act on the game through singleton managers and the shared Statics, while
 * the bool methods in the checker region answer conditions. Ms and Ap are short forms that map a
 * stat alias before delegating.
 */
using System.Linq;
using UnityEngine;

public class GameActions: GenericGameActions
{
	public void LoseWithMessage(string msg)
	{
		UnityEngine.Object.FindObjectOfType<BlackoutWindow>().Lose(msg);
	}

	public void Win()
	{
		UnityEngine.Object.FindObjectOfType<BlackoutWindow>().Win(null);
	}

	public void SetLastEventTags(string tags)
	{
		Statics.LastEventTags = tags.Split(',');
	}

	public void PlayAudio(string audioName)
	{
		AudioManager.instance.Play(audioName);
	}

	public void SetFutureEvent(string eventId, int priority, int afterTurn)
	{
		// Builds a condition in the command format for IsAfterTurn: with 7 events executed and
		// afterTurn 3 it is "isAfterTurn 10".
		var condition = "isAfterTurn " + (Statics.EventsExecuted + afterTurn);
		BlackoutEventQueue.Instance.AddEventForFuture(eventId, priority, condition, true);
	}

	public void ModifyStat(string statName, string characterId, float value)
	{
		// The literal "all", in any case, targets every character instead of one id.
		if(characterId.ToLower() == "all")
		{
			CharactersContainer.Instance.ModifyStatForEveryone(statName, value);
		}
		else
		{
			CharactersContainer.Instance.ModifyStat(characterId, statName, value);
		}
	}

	public void Ms(string statAlias, string characterId, float value)
	{
		ModifyStat(StatAliasMapper.Map(statAlias), characterId, value);
	}

	public void ApplyBuff(string statName, string characterId, float valuePerTurn, int forTurns)
	{
		// Health maps to IsHurt and stamina to IsSick; any other stat, satiety and morale
		// included, picks IsHappy for a positive value and IsAngry for zero or less.
		var debuffStatusName = "IsSick";
		switch(statName.ToLower())
		{
			case "health":
				debuffStatusName = "IsHurt";
				break;

			case "stamina":
				debuffStatusName = "IsSick";
				break;

			case "satiety":
			case "morale":
			default:
				debuffStatusName = valuePerTurn > 0 ? "IsHappy" : "IsAngry";
				break;
		}
		if(characterId.ToLower() == "all")
		{
			CharactersContainer.Instance.RegisterBuffForEveryone(new StatBuffDebuff(statName, valuePerTurn, forTurns, debuffStatusName));
		}
		else
		{
			CharactersContainer.Instance.RegisterBuff(characterId, new StatBuffDebuff(statName, valuePerTurn, forTurns, debuffStatusName));
		}
	}

	public void Ap(string statAlias, string characterId, float valuePerTurn, int forTurns)
	{
		ApplyBuff(StatAliasMapper.Map(statAlias), characterId, valuePerTurn, forTurns);
	}

	public void Say(string characterId, string textId)
	{
		var text = LocalizationManager.Instance.GetLocalizedString(textId);
		CharactersContainer.Instance.Say(characterId, text);
	}

	public void Travel(float meters)
	{
		TravelManager.Instance.Move(meters);
	}

	public void TestDayCycle()
	{
		TravelManager.Instance.TestCycle();
	}

	public void SetTime(int time)
	{
		TravelManager.Instance.SetTime(time);
	}

	#region Invokable checkers
	public bool Distance(float distanceToCompare)
	{
		return Statics.DistanceInKm >= distanceToCompare;
	}

	public bool IsAfterTurn(float turnToCompare)
	{
		return Statics.EventsExecuted >= turnToCompare;
	}

	public bool DistanceDone(float distanceToCompare) { return Distance(distanceToCompare); }

	public bool InLastEventTags(string tag)
	{
		return Statics.LastEventTags.Contains(tag);
	}

	public bool InTeam(string characterId)
	{
		return CharactersContainer.Instance.InTeam(characterId);
	}

	public bool IsAlive(string characterId)
	{
		return CharactersContainer.Instance.IsAlive(characterId);
	}

	/// <summary>
	/// Unlike a plain !IsAlive, this is false for a character who was never in the team.
	/// </summary>
	public bool IsDead(string characterId)
	{
		return InTeam(characterId) && !CharactersContainer.Instance.IsAlive(characterId);
	}

	public bool CheckChance(float chance)
	{
		// Passes when Random.value falls below chance, so 0.25 passes about a quarter of the time
		// and 0 or less never does.
		return Random.value < chance;
	}
	#endregion
}
