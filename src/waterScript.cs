/*
 * Half a second after an object tagged Bus enters this trigger, writes a fixed warning into the
 * fail label and calls gamePlay.GameFail.
 */
using UnityEngine;
using UnityEngine.UI;


public class waterScript : MonoBehaviour
{


    public gamePlay gamePlayScript;
    public Text gameFailText;



    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            Debug.Log("in trigger for water  ");
            Invoke("CallGameFail", .5f);
        }

    }

    void CallGameFail()
    {


        gameFailText.text = "Drive Safe! , Sharp turns took many lives.  ";
        gamePlayScript.GameFail();
    }
}
