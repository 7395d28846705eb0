using UnityEngine;

public class PowerScript : MonoBehaviour
{
	/// <summary>1 unbreakable, 2 shrink, 3 slow-down, 4 coin magnet.</summary>
	public int powerId;
}
