/*
 * Keeps per-hurdle data and places the hurdle's coin or power-up relative to coinPosition, with
 * hurdleId choosing the layout. Some layouts add a random x offset or flip the x sign at random.
 * Some also flip the coin sprite. resetCoinPosition records isCoinOnLeft, and resetPowerPosition
 * then reads it. coin and power must be assigned before either method runs.
 */
using UnityEngine;

public class Hurdle_Script : MonoBehaviour {

    public Transform coinPosition;
    public int hurdleId;
    public bool isCoinOnLeft;
    Vector3 distVal = new Vector3(0,-0.25f,0);

    internal GameObject coin,power;

    /// <summary>
    /// isCoinOnLeft is cleared on every enable so an old placement does not carry over.
    /// </summary>
    void  OnEnable (){
        isCoinOnLeft = false;
        QualitySettings.vSyncCount  = 1;
    }

    public void  resetCoinPosition (){

            Vector3 tPos = Vector3.zero;
            int yLimit = 2;
            int xLimit = 0;
            int xDividValue = 0;

            if(hurdleId < 8) {
                if(hurdleId > 3) {
                    tPos = coinPosition.position;
                }
                else {
                    tPos = getNewPosition(yLimit,xLimit,xDividValue);
                }
            }
            else if(hurdleId >= 8 && hurdleId <= 10) {

                // Id 8 adds Random.Range(0,3)/3, which is 0, 0.33 or 0.67; ids 9 and 10 add 0 to 3
                // whole units.
                xLimit = hurdleId == 8 ? 3 : 4;
                xDividValue = hurdleId == 8 ? 3 : 1;
                tPos = getNewPosition(yLimit, xLimit, xDividValue);

                if(hurdleId == 8) {
                    tPos.x = tPos.x * (Random.Range (0, 2)== 1 ? 1 : -1);
                    if(tPos.x < 0)
                        isCoinOnLeft = true;
                }
            }
            else if(hurdleId > 10) {    //after 10th hurdle

                tPos = getNewPosition(yLimit, xLimit, xDividValue);

                if (hurdleId == 13) {
                // Random.Range(1,4) gives 1, 2 or 3, so the factor is -1, 0 or 1: mirrored about x
                // = 0, set to 0, or kept.
                tPos.x = tPos.x * (Random.Range (1, 4)- 2);
                }
                else {
                tPos.x = tPos.x * (Random.Range (0, 2)== 1 ? 1 : -1);
                }

                // The coin is flipped to (-1,1,1) for id 12 or 14 when it is on the left and for
                // id 15 when it is on the right. It is never set back here.
                if(tPos.x < 0) {
                        isCoinOnLeft = true;

                        if(hurdleId == 12)
                            coin.transform.localScale = new Vector3(-1, 1, 1);
                    }

                if(hurdleId == 14) {
                    if(isCoinOnLeft)
                        coin.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if(hurdleId == 15) {
                    if(!isCoinOnLeft)
                        coin.transform.localScale = new Vector3(-1, 1, 1);
                }
            }

        tPos.z = -5;
        coin.transform.position = tPos;
    }

    public void  resetPowerPosition (){
        Vector3 tPos = Vector3.zero;

        // These ids put the power exactly at coinPosition and destroy the coin, so only ids 8, 11,
        // 12 and 13 reach the other branch.
        if(hurdleId < 8 || hurdleId == 9 || hurdleId == 10 || hurdleId > 13) {
            power.transform.position = coinPosition.position;
                if(coin)
                    Destroy (coin.gameObject);
        } else if(hurdleId == 8 || hurdleId > 10) {    //after 10th hurdle

            int xLimit = 0;
            if(hurdleId == 8)
                xLimit = 3;

            tPos = getNewPosition(2, xLimit, xLimit);

            // The x sign is kept when isCoinOnLeft is true and negated otherwise, so
            // resetCoinPosition must run first.
            tPos.x = tPos.x * (isCoinOnLeft ? 1 : -1);
            power.transform.position = tPos;

        }
    }

    /// <summary>
    /// Returns coinPosition with z forced to -5. When xLimit &gt; 0 it adds a random integer from 0
    /// to xLimit−1 divided by xDivide, so xDivide is never used as a divisor when it is 0.
    /// </summary>
    Vector3 getNewPosition ( int  yLimit,int  xLimit, float  xDivide   ){
        Vector3 newPos = coinPosition.position;
        newPos.z=-5;

        if(xLimit > 0)
            newPos.x += Random.Range(0,xLimit) /xDivide;

        return newPos;
    }
}
