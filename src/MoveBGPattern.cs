/*
 * Each frame it moves a themed background piece by Constant.SPEED_COUNT. Once the piece drops
 * below −distance, it jumps up by twice distance, for example from −28.5 to 28.48. Pieces tagged
 * HighScore are destroyed at that jump.
 */
using UnityEngine;

public class MoveBGPattern : MonoBehaviour {

    float  distance = 28.49f;

    void OnEnable(){
        if (GetComponent<SpriteRenderer>()) {
            Sprite themeSprite = DataManager.getTransformAccordingToTheme(this.gameObject);
            transform.GetComponent<SpriteRenderer>().sprite = themeSprite;
        }
    }

    void  Update (){
        transform.Translate(new Vector3(0, Constant.SPEED_COUNT,0));     //keep speed low
        if(transform.position.y < -1 * distance) {
            transform.position = new Vector3(0,transform.position.y +2* distance,transform.position.z);

            if(transform.CompareTag("HighScore")) {
                Destroy(this.gameObject);
            }
        }
    }
}
