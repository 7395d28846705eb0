/*
 * Moves the hurdle parent along local y by Constant.SPEED_COUNT each frame.
 */
using UnityEngine;

public class MoveHurdleParent : MonoBehaviour {

    void  Update (){
        transform.Translate(new Vector3(0,Constant.SPEED_COUNT,0));
    }
}
