using UnityEngine;

/// <summary>
/// One manager of each kind per scene: Instance is looked up in the loaded scene on first use and
/// again once a scene load has destroyed the one it had.
/// </summary>
public abstract class ManagerBase<T> : MonoBehaviour where T : ManagerBase<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		instance = this as T;
	}
}
