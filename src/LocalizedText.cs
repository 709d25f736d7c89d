/*
 * On Start, replaces the sibling Text component's content with the localized string for
 * LocalizationKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string LocalizationKey;

    private void Start()
    {
        var textElement = GetComponent<Text>();
        textElement.text = LocalizationManager.Instance.GetLocalizedString(LocalizationKey);
    }
}
