public static class StatAliasMapper
{
	/// <summary>
	/// Short script names of the stats; any other text is taken as the stat's own name.
	/// </summary>
	public static string Map(string alias)
	{
		switch(alias.ToLower())
		{
			case "h":
				return "health";

			case "st":
				return "stamina";

			case "sa":
				return "satiety";

			case "m":
				return "morale";
		}
		return alias;
	}
}
