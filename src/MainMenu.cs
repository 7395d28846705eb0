/*
 * Shows the stored coin total on each enable, and OnPlay loads build scene 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public tk2dTextMesh coinsDisplay;

    void  OnEnable (){
    coinsDisplay.text = string.Empty + DataManager.getTotalCoins();
    }

    void  OnPlay (){    //start Game
    Application.LoadLevel (1);
    }
}
