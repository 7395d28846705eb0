/*
 * Drives the game over screen: enabling it sets the time scale back to 1, fills the score and star
 * labels from DataManager and fades the mask in. It also holds handlers that fade the mask out and
 * pass share clicks to the social objects found by tag.
 */
using UnityEngine;
using System.Collections;

public class GameOverScript : MonoBehaviour
{
    public tk2dTextMesh currentScoreLabel;
    public tk2dTextMesh collectedStar;
    public SpriteRenderer mask;
    public static GameOverScript instance;
    Color maskOpacity;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }
    void OnEnable()
    {
        SetScore();
        Time.timeScale = 1;
    }

    public void SetScore()
    {
        maskOpacity = mask.color;
        maskOpacity.a = 0f;
        mask.color = maskOpacity;
        mask.gameObject.SetActive(true);
        StartIncreaseOpacity();
        currentScoreLabel.text = "" + DataManager.getCurrentScore();
        collectedStar.text = "" + DataManager.getCurrentCoin();
    }

    public void StartIncreaseOpacity()
    {
            StartCoroutine(IncreaseMaskOpacity());
    }

    /// <summary>
    /// Adds 0.1 alpha per frame, so a mask starting at 0 is opaque after about ten frames.
    /// </summary>
    IEnumerator IncreaseMaskOpacity()
    {
        yield return 0;
        maskOpacity = mask.color;
        maskOpacity.a += 0.1f;
        mask.color = maskOpacity;
        if (maskOpacity.a < 1)
        {
            StartCoroutine(IncreaseMaskOpacity());
        }
    }

    public void StartDecreaseOpacity()
    {
            StartCoroutine(DecreaseMaskOpacity());
    }
    /// <summary>
    /// Removes 0.05 alpha per frame, about twenty frames from opaque to clear.
    /// </summary>
    IEnumerator DecreaseMaskOpacity()
    {
        yield return 0;
        maskOpacity = mask.color;
        maskOpacity.a -= 0.05f;
        mask.color = maskOpacity;
        if (maskOpacity.a > 0)
        {
            StartCoroutine(DecreaseMaskOpacity());
        }
    }

    /// <summary>
    /// Each share handler finds its manager by tag at click time.
    /// </summary>
    void OnFB()
    {
        GameObject.FindGameObjectWithTag("FBSocialManager").GetComponent<MyFB>().OnFbButtonClick();
    }

    void OnTwitter()
    {
        GameObject.FindGameObjectWithTag("TwitterSocialManager").GetComponent<MyTwitter>().OnTwitterButtonClick();
    }

    void OnInsta()
    {
        GameObject.FindGameObjectWithTag("InstaSocialManager").GetComponent<MyInsta>().OnInstaButtonClick();
    }
}
