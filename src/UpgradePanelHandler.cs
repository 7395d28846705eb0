/*
 * Writes the saved coin total to its label. The static instance lets other code refresh it.
 */
using UnityEngine;

public class UpgradePanelHandler : MonoBehaviour
{
	public static UpgradePanelHandler instance;
	public tk2dTextMesh coins;

	void Awake ()
	{
		instance = this;
	}

	public void DisplayCoins ()
	{
		coins.text = "" + DataManager.getTotalCoins();
	}
}
