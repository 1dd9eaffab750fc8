/*
 * When an object tagged Bus enters the trigger, shows the camera-change button with its Animator
 * enabled and hides it again after five seconds. It also turns off otherSideCollider and turns it
 * back on after twenty-five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class switchCamera : MonoBehaviour
{


    public GameObject changeCameraButton;
    public GameObject otherSideCollider;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            otherSideCollider.SetActive(false);
            changeCameraButton.SetActive(true);
            StartCoroutine(activateOtherSideCollider(25));
            changeCameraButton.GetComponent<Animator>().enabled = true;
            StartCoroutine(HideCamButton(5));

        }
    }

    /// <summary>
    /// Both coroutines wait in scaled time, so pausing the game postpones them.
    /// </summary>
    IEnumerator activateOtherSideCollider(float delay)
    {
        yield return new WaitForSeconds(delay);
        otherSideCollider.SetActive(true);
    }
    IEnumerator HideCamButton(float delay)
    {
        yield return new WaitForSeconds(delay);
        changeCameraButton.SetActive(false);
    }
}
