/*
 * Maps text keys to strings for the current language, loaded from a JSON resource named after the
 * language id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager : ManagerBase<LocalizationManager>
{
    private Dictionary<string, string> localizations;

    public string GetLocalizedString(string key)
    {
        // Loads on first use too, in case another object's Awake asks before this one has run.
        if (localizations == null)
        {
            InitLocalizations();
        }
        
        if (localizations.ContainsKey(key))
        {
            return localizations[key];
        }
        else
        {
            // A missing key comes back unchanged as its own text.
            return key;
        }        
    }

    protected override void Awake()
    {
        Debug.Log("LocalizeManager Awake() initializing ...");
        InitLocalizations();
    }

    private void InitLocalizations()
    {
        localizations = new Dictionary<string, string>();
        var file = Resources.Load<TextAsset>("localizations." + Options.Status.language.id);
        var localizationCollection = JsonUtility.FromJson<LocalizationCollection>(file.text);

        foreach (var element in localizationCollection.Elements)
        {
            // A duplicate key in the file makes Add throw.
            localizations.Add(element.Key, element.Value);
        }
    }
}
