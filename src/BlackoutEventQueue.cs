using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Events waiting for their conditions; the highest priority among the due ones goes first.
/// </summary>
public class BlackoutEventQueue : ManagerBase<BlackoutEventQueue>
{
	private List<IBlackoutEventQueueElement> elements = new List<IBlackoutEventQueueElement>();

	public void AddEventForFuture(string eventId, int priority, string conditions, bool oneTime)
	{
		elements.Add(new BlackoutEventQueueElement(new BlackoutEvent(eventId), priority, conditions, oneTime));
	}

	public BlackoutEvent GetNextEvent()
	{
		var next = elements.Where(e => !e.IsEmpty() && e.CheckConditions()).OrderByDescending(e => e.Priority).FirstOrDefault();
		return next == null ? null : next.GetEvent();
	}
}

public class BlackoutEventQueueElement : IBlackoutEventQueueElement
{
	private BlackoutEvent blackoutEvent;
	private string conditions;
	private bool oneTime;
	private bool given;

	public BlackoutEventQueueElement(BlackoutEvent blackoutEvent, int priority, string conditions, bool oneTime)
	{
		this.blackoutEvent = blackoutEvent;
		Priority = priority;
		this.conditions = conditions;
		this.oneTime = oneTime;
	}

	public int Priority { get; private set; }

	public bool CheckConditions()
	{
		return TemporaryStaticGameActions.Check(conditions);
	}

	/// <summary>
	/// A one-time element gives its event once and is empty after that.
	/// </summary>
	public BlackoutEvent GetEvent()
	{
		given = true;
		return blackoutEvent;
	}

	public bool IsEmpty()
	{
		return oneTime && given;
	}
}
