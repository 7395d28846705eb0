using UnityEngine;

/// <summary>
/// Only the first instance survives scene loads; later copies destroy themselves. The flag is
/// static and is never reset.
/// </summary>
public class PersistantObject : MonoBehaviour
{
	private static bool created = false;
	
	void Awake()
	{
		// Runs once per object, so re-enabling the kept object does not destroy it.
		if (!created) {
			DontDestroyOnLoad(gameObject);
			created = true;
		} else {
			Destroy(gameObject);
		}
	}
}
