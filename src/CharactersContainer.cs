/*
 * Acts on the current run's team, read each time from CharactersRotator, so stat changes, buffs
 * and lines land on the same Character objects the panels display.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The team on screen: one panel per character of the current run.
/// </summary>
public class CharactersContainer : ManagerBase<CharactersContainer>
{
	public GameObject CharacterPanelPrefab;

	private List<Character> Team { get { return CharactersRotator.Instance.Characters; } }

	void Start()
	{
		foreach(var character in Team)
		{
			// Character is set right after cloning, before the panel's first Update needs it.
			var panel = Instantiate(CharacterPanelPrefab);
			panel.transform.SetParent(transform);
			panel.GetComponent<ICharacterPanelController>().Character = character;
		}
	}

	public void ModifyStat(string characterId, string statName, float value)
	{
		// Get throws for an id not in the team; InTeam and IsAlive check membership first.
		Get(characterId).ModifyStat(statName, value);
	}

	public void ModifyStatForEveryone(string statName, float value)
	{
		foreach(var character in Team)
		{
			character.ModifyStat(statName, value);
		}
	}

	public void RegisterBuff(string characterId, StatBuffDebuff buff)
	{
		Get(characterId).Buffs.Add(buff);
	}

	public void RegisterBuffForEveryone(StatBuffDebuff buff)
	{
		foreach(var character in Team)
		{
			// Each character counts down its own copy.
			character.Buffs.Add(new StatBuffDebuff(buff.StatName, buff.ValuePerTurn, buff.TurnsLeft, buff.StatusName));
		}
	}

	public void Say(string characterId, string text)
	{
		Get(characterId).LastSaid = text;
	}

	public bool InTeam(string characterId)
	{
		return Team.Any(c => c.Id == characterId);
	}

	public bool IsAlive(string characterId)
	{
		// The && stops before Get, so an unknown id gives false rather than throwing.
		return InTeam(characterId) && Get(characterId).IsAlive;
	}

	/// <summary>
	/// One turn: every active buff is applied once.
	/// </summary>
	public void NextTurn()
	{
		foreach(var character in Team)
		{
			character.ApplyBuffs();
		}
	}

	private Character Get(string characterId)
	{
		return Team.First(c => c.Id == characterId);
	}
}
