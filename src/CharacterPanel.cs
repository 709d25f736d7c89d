/*
 * Each frame rewrites the Text on its own object with the character's stats, statuses and last
 * line, so Character must be set before the first Update.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanel : MonoBehaviour, ICharacterPanelController
{
    public Character Character { get; set; }

    void Update()
    {
        GetComponent<Text>().text = string.Format("{0} health {1} stamina {2} satiety {3} morale {4} {5}\n{6}",
            Character.Id, Character.Health, Character.Stamina, Character.Satiety, Character.Morale,
            string.Join(" ", Character.Statuses.ToArray()), Character.LastSaid);
    }
}
