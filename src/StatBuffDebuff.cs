using System;

/// <summary>
/// Adds ValuePerTurn to a stat once a turn for TurnsLeft turns; while it lasts the character shows
/// StatusName.
/// </summary>
[Serializable]
public class StatBuffDebuff
{
	public string StatName;
	public float ValuePerTurn;
	public int TurnsLeft;
	public string StatusName;

	public StatBuffDebuff(string statName, float valuePerTurn, int forTurns, string statusName)
	{
		StatName = statName;
		ValuePerTurn = valuePerTurn;
		TurnsLeft = forTurns;
		StatusName = statusName;
	}

	public void ApplyTurn(Character character)
	{
		character.ModifyStat(StatName, ValuePerTurn);
		TurnsLeft--;
	}
}
