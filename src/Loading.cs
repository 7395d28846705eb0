using UnityEngine;

public class Loading : MonoBehaviour {
    public int speed;
    /// <summary>
    /// 1 or -1 picks the spin direction and 0 stops it. Speed is in degrees per second.
    /// </summary>
    [Range(-1,1)]
    public int direction;
	// Update is called once per frame
	void  Update (){
        transform.Rotate (Vector3.forward * Time.deltaTime * speed * direction, Space.Self);
	}
}
