/*
 * Holds per-stat icon data, editable in the inspector and looked up by stat name: small and big
 * sprites plus empty pixel counts at bottom and top.
 */
using System.Linq;
using UnityEngine;

public class GraphicManager: ManagerBase<GraphicManager>
{
	[SerializeField]
	private StatInfo[] statIcons = new StatInfo[]
	{
		new StatInfo("health"),
		new StatInfo("stamina"),
		new StatInfo("satiety"),
		new StatInfo("morale")
	};

	public StatInfo GetStatInfo(string statName)
	{
		// The match is exact and case-sensitive; an unknown name makes First throw
		// InvalidOperationException.
		return statIcons.First(si => si.StatName == statName);
	}

	[System.Serializable]
	public class StatInfo
	{
		[SerializeField]
		private string statName;

		[SerializeField]
		private Sprite icon;

		[SerializeField]
		private Sprite iconBig;

		[SerializeField]
		private int emptyPixelsBot;

		[SerializeField]
		private int emptyPixelsTop;

		[SerializeField]
		private int emptyBigPixelsBot;

		[SerializeField]
		private int emptyBigPixelsTop;

		public StatInfo(string name)
		{
			statName = name;
		}

		public string StatName { get { return statName; } }

		public Sprite GetStatSprite(bool isBig)
		{
			return isBig ? iconBig : icon;
		}

		public Vector2 GetEmptyPixels(bool isBig)
		{
			// x carries the bottom count and y the top count.
			return isBig ? new Vector2(emptyBigPixelsBot, emptyBigPixelsTop) : new Vector2(emptyPixelsBot, emptyPixelsTop);
		}
	}
}
