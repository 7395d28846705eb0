using UnityEngine;

public class BonusPathController : MonoBehaviour
{
	public static BonusPathController instance;
	public GameObject bonusPath;
	/// <summary>How far above the topmost hurdle the path starts.</summary>
	public float distance = 9;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// The path goes under the hurdles' parent, so it scrolls with the hurdles.
	/// </summary>
	public void setBonusPath (Vector3 topHurdlePosition)
	{
		Vector3 position = new Vector3(0, topHurdlePosition.y + distance, topHurdlePosition.z);
		GameObject path = Instantiate(bonusPath, position, Quaternion.identity) as GameObject;
		path.transform.parent = GameManagerScript.instance.hurdlesParent;
	}
}
