/*
 * Shape JsonUtility reads a localization file into: key/value pairs.
 */
using System;

[Serializable]
public class LocalizationCollection
{
	public LocalizationElement[] Elements;
}

[Serializable]
public class LocalizationElement
{
	public string Key;
	public string Value;
}
