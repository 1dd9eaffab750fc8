using UnityEngine;

public class rotate : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Turns about 5 degrees per second around the world up axis, independent of frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * 5, Space.World);
    }
}
