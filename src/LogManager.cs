/*
 * Sends messages to Debug.Log only while the static isLogEnable is true.
 */
using UnityEngine;

public class LogManager : MonoBehaviour {
	void  Start (){
	}
    static bool isLogEnable = false;
    public static void  DebugMessage ( string  msg   ){
        if(isLogEnable)
        Debug.Log (msg);
    }
}
