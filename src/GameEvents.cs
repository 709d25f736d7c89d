/*
 * Declares shared data types: a mode enum, a serializable language name/id pair held by an options
 * status, and interfaces for blackout choices, queued blackout events and character panels.
 */
using System;
using UnityEngine;

public enum DeltaInfluence
{
    /// <summary>
    /// None is zero, so it is the default value of any unassigned DeltaInfluence field.
    /// </summary>
    None = 0,
    Addition = 1,
    Multiplier = 2,
    PartAddition = 3
}

[Serializable]
public struct Language
{
    public string name;
    public string id;
}

public struct OptionsStatus
{
    public Language language;
}

public interface IBlackoutChoice
{
    string text { get; set; }
    string conditions { get; set; }
    string actions { get; set; }
    BlackoutTransition GetTransition();
    BlackoutChoiceStatus status { get; }
}

public interface IBlackoutEventQueueElement
{
    bool CheckConditions();
    int Priority { get; }
    BlackoutEvent GetEvent();
    bool IsEmpty();
}

public interface ICharacterPanelController
{
    Character Character { get; set; }
}
