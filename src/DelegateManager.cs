using UnityEngine;

public class DelegateManager
{
	/// <summary>How near the ball a coin must be for the magnet to pull it.</summary>
	const float MAGNET_RANGE = 10;

	/// <summary>
	/// The magnet's pull: coins near the ball are brought to it, where its trigger collects them.
	/// </summary>
	public static void OnCollectCoin ()
	{
		Vector3 ball = OwnPlayer.instance.transform.position;
		foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin")) {
			if ((coin.transform.position - ball).magnitude < MAGNET_RANGE) {
				coin.transform.position = new Vector3(ball.x, ball.y, coin.transform.position.z);
			}
		}
	}
}
