using UnityEngine;

/// <summary>
/// The game level's panels: pause and resume, the game-over panel, play again and home.
/// </summary>
public class GUIManagerScript : MonoBehaviour
{
	public static GUIManagerScript instance;
	public GameObject pausePanel;
	public GameObject gameOverPanel;

	void Awake ()
	{
		instance = this;
	}

	public void OnPlayerCrash ()
	{
		GameManagerScript.instance.gameOver();
	}

	/// <summary>
	/// GameOverScript reads the saved score and coins when the panel is enabled.
	/// </summary>
	public void showGameOverPanel ()
	{
		gameOverPanel.SetActive(true);
	}

	void OnPause ()
	{
		// resumeGame restores the speed kept here.
		Constant.orignalSpeed = Constant.SPEED_COUNT;
		Constant.SPEED_COUNT = 0;
		GameManagerScript.instance.pauseGame();
		// The open panel covers the pause button; startResumeCounter enables it again at GO.
		GameManagerScript.instance.pauseButton.GetComponent<tk2dButton>().enabled = false;
		pausePanel.SetActive(true);
	}

	void OnResume ()
	{
		pausePanel.SetActive(false);
		GameManagerScript.instance.startCoroutinetoResumeGame();
	}

	void OnPlayAgain ()
	{
		Application.LoadLevel(1);
	}

	void OnHome ()
	{
		Application.LoadLevel(0);
	}
}
