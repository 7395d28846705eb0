/*
 * Controls one child piece of a hurdle. On start it takes its sprite from the current theme. When
 * it reaches a resetter trigger it removes the whole hurdle. When the player hits it, the result
 * depends on the game state. In unbreakable mode the piece is knocked away and spun, and for most
 * hurdle ids the parent is destroyed a second later. Otherwise the player's id decides between one
 * free pass and a crash. It reads coin, power and hurdleId from the parent's Hurdle_Script.
 */
using UnityEngine;
using System.Collections;

public class HurdleChildScript : MonoBehaviour {

    void  Start (){
        Sprite themeSprite = DataManager.getTransformAccordingToTheme(this.gameObject);
        transform.GetComponent<SpriteRenderer>().sprite = themeSprite;
        // Height becomes 80% of its current value, so a y scale of 1 becomes 0.8; assigning a
        // Vector2 also sets the z scale to 0.
        transform.localScale = new Vector2(transform.localScale.x, transform.localScale.y * 0.8f);

    }

    void  OnTriggerEnter2D ( Collider2D colliderInfo   ){

        if (colliderInfo.transform.CompareTag ("Hurdle_Resetter")) {
            GameManagerScript.instance.resetHurdle ();

            // Coin and power are only looked for when the parent has more than this one child, and
            // each is checked because either may be unset.
            if (transform.parent.transform.childCount > 1) {
                if(transform.parent.transform.GetComponent<Hurdle_Script>().coin)
                    Destroy (transform.parent.transform.GetComponent<Hurdle_Script>().coin.gameObject);

                if(transform.parent.transform.GetComponent<Hurdle_Script>().power)
                    Destroy (transform.parent.transform.GetComponent<Hurdle_Script>().power.gameObject);
            }
            // The hurdle leaves the manager's list before its parent is destroyed, so the list
            // keeps no reference to a destroyed hurdle.
            GameManagerScript.instance.allHurdles.Remove (transform.parent.transform.GetComponent<Hurdle_Script>());
            Destroy (transform.parent.gameObject);
        }
    }

    void  OnCollisionEnter2D ( Collision2D collisionInfo   ){

        if (collisionInfo.transform.CompareTag ("Player")) {
            if(DataManager.IsVibrateEnable())
            Handheld.Vibrate ();

            if(GameManagerScript.instance.isUnbreakable) {

                // Turning fixedAngle off lets the physics body rotate while the Rotator coroutine
                // spins it.
                GetComponent<Rigidbody2D>().fixedAngle = false;
                if(collisionInfo.transform.position.x > transform.position.x)
                    StartCoroutine(Rotator(true));
                else
                    StartCoroutine(Rotator(false));
                // The push is away from the player, with a fixed upward 0.5, scaled by 250 and
                // speedCount; piece at (1,0), player at (0,0) and speedCount 2 give a force of
                // (500,250).
                GetComponent<Rigidbody2D>().AddForce (new Vector2((transform.position - collisionInfo.transform.position).
                        normalized.x, 0.5f) * 250 * GameManagerScript.instance.speedCount);

                SoundManager.instance.PlayShotgunSound();
                // As a trigger, the flying piece no longer collides with the player.
                GetComponent<Collider2D>().isTrigger = true;

                // Hurdle ids 1, 11 and 13 are not scheduled for removal here.
                if(transform.parent.GetComponent<Hurdle_Script>().hurdleId != 1
                        && transform.parent.GetComponent<Hurdle_Script>().hurdleId != 11
                        && transform.parent.GetComponent<Hurdle_Script>().hurdleId != 13)
                Invoke ("resetHurdle", 1f);
            }
            else {
                checkBallStatus(collisionInfo.transform.GetComponent<OwnPlayer>());
            }
        }
    }

    /// <summary>
    /// Spins about z at 1000 degrees per second, positive when isClockWise is true and negative
    /// otherwise, once per frame.
    /// </summary>
    IEnumerator  Rotator ( bool  isClockWise   ){
        while (transform != null) {
            if(isClockWise)
                    transform.Rotate(Vector3.forward * Time.deltaTime * 1000);
                else
                    transform.Rotate(-Vector3.forward * Time.deltaTime * 1000);

                yield return 0;
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed reset.
    /// </summary>
    void  resetHurdle (){
        Destroy (transform.parent.gameObject);
        GameManagerScript.instance.resetHurdle ();
    }

    /// <summary>
    /// Players with id above 1 survive one hit: the first hit makes their collider a trigger for
    /// 0.5 s and sets isBreakOnce, and the next hit ends the game.
    /// </summary>
    void  checkBallStatus ( OwnPlayer  player   ){
        if (player.playerId > 1) {
            LogManager.DebugMessage("two Chance");
            if(player.isBreakOnce)
            GameManagerScript.instance.gameOver();
            else{
                player.GetComponent<CircleCollider2D>().isTrigger = true;
                player.isBreakOnce = true;
                StartCoroutine (resetBallsAfterFirstCollision(player));
            }
        }
        else
        {
            GUIManagerScript.instance.OnPlayerCrash();
            if(DataManager.IsVibrateEnable())
            Handheld.Vibrate ();
            SoundManager.instance.PlayCrashSound();
        }

    }

    /// <summary>
    /// isBreakOnce is not cleared here, so only the collider is restored.
    /// </summary>
    IEnumerator  resetBallsAfterFirstCollision ( OwnPlayer  player   ){
        LogManager.DebugMessage("reset");
        yield return new WaitForSeconds (0.5f);
        player.GetComponent<CircleCollider2D>().isTrigger = false;
    }

}
