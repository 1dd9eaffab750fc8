/*
 * When this trigger touches something tagged Earth, waits one second, then writes failText to the
 * fail label and calls gamePlay.GameFail.
 */
using UnityEngine;
using UnityEngine.UI;


public class objectDrop : MonoBehaviour {


    public gamePlay gamePlayScript;
    public Text gameFailText;
    public string failText = "You dropped the Important weapons ";




	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals ("Earth")) {
			Invoke ("CallGameFail", 1);
		}

	}

	void CallGameFail()
	{
		
		
		gameFailText.text = failText;
		gamePlayScript.GameFail ();
	}
}
