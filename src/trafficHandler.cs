using UnityEngine;

public class trafficHandler : MonoBehaviour {
    public GameObject[] trucks;
    Transform target;
    SWS.splineMove sm;
   float distance;

   bool isPaused;
	void Start () {
        // SelectedTruck is 1-based, so trucks needs at least that many entries.
        int selectedTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
        target = trucks[selectedTruckNumber - 1].transform;
        sm = gameObject.GetComponent<SWS.splineMove>();
    }
	
	void Update () {
       distance = Vector3.Distance(target.position, gameObject.transform.position);
        // Paused within 20 units of the truck. isPaused makes Resume run only once after the
        // truck moves away.
        if (distance < 20)
        {
            sm.Pause(0);
            isPaused = true;
        }
        else if (isPaused)
        {
            isPaused = false;
            sm.Resume();
        }
    }
}
