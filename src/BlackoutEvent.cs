/*
 * An event is known only by its Id, which BlackoutWindow uses as a localization key.
 */
using System;

[Serializable]
public class BlackoutEvent
{
	public string Id;

	public BlackoutEvent(string id)
	{
		Id = id;
	}
}

public class BlackoutTransition
{
}

public class BlackoutChoiceStatus
{
}
