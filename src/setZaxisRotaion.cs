/*
 * Starting at Awake and repeating every five seconds, sets this object's Z rotation to zero and
 * keeps X and Y.
 */
using UnityEngine;

public class setZaxisRotaion : MonoBehaviour {

	void Awake () {
		InvokeRepeating ("setRotaionZ", 0, 5);
	}
	
	void setRotaionZ()
	{
		gameObject.transform.eulerAngles = new Vector3 (gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, 0);

	}
}
