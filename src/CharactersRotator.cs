using System.Collections.Generic;
using System.Linq;

public class CharactersRotator : MonoSingleton<CharactersRotator>
{
	public List<Character> StartingCharacters = new List<Character>();

	/// <summary>
	/// The team of the current run, kept in Statics so that Statics.Reset starts a new one.
	/// </summary>
	public List<Character> Characters
	{
		get
		{
			if(Statics.CharactersRotation.Count == 0)
			{
				Statics.CharactersRotation.AddRange(StartingCharacters.Select(c => c.NewRun()));
			}
			return Statics.CharactersRotation;
		}
	}
}
