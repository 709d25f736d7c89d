/*
 * Holds one team member's four stats and timed buffs: NewRun gives a per-run copy, ModifyStat
 * changes a stat by name, and ApplyBuffs applies each buff once per turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Character
{
	public string Id;
	public GameObject IntroPrefab;
	public float Health = 100;
	public float Stamina = 100;
	public float Satiety = 100;
	public float Morale = 100;
	public List<StatBuffDebuff> Buffs = new List<StatBuffDebuff>();
	public string LastSaid;

	public bool IsAlive { get { return Health > 0; } }

	public IEnumerable<string> Statuses { get { return Buffs.Select(b => b.StatusName).Distinct(); } }

	/// <summary>
	/// A fresh copy with the starting stats, for a new run.
	/// </summary>
	public Character NewRun()
	{
		// MemberwiseClone shares the Buffs list with the starting character, so a new list keeps
		// runs apart.
		var character = (Character)MemberwiseClone();
		character.Buffs = new List<StatBuffDebuff>();
		return character;
	}

	public void ModifyStat(string statName, float value)
	{
		switch(statName.ToLower())
		{
			case "health":
				Health += value;
				break;

			case "stamina":
				Stamina += value;
				break;

			case "satiety":
				Satiety += value;
				break;

			case "morale":
				Morale += value;
				break;

			default:
				throw new ArgumentException("Unknown stat " + statName);
		}
	}

	public void ApplyBuffs()
	{
		foreach(var buff in Buffs)
		{
			buff.ApplyTurn(this);
		}
		// Removal waits until after the loop, as changing the list inside foreach throws; a buff
		// with TurnsLeft 1 applies once, then goes.
		Buffs.RemoveAll(b => b.TurnsLeft <= 0);
	}
}
