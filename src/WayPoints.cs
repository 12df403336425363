/*
 * Collects the positions of scene objects found by folder path and numbered name, from zero up to
 * the first gap, and turns each one to face the next, with the last facing the first, forming a
 * loop. Awake fills the list first because the distance pass uses the count it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPoints : MonoBehaviour {

    List<Vector3> waypoints = new List<Vector3>();
    /// <summary>
    /// For each waypoint, twice the summed squared segment lengths from that point around the loop
    /// back to waypoint 0.
    /// </summary>
    float[] wayPointsSqrDistance;
    int wayPointCount;
    public string WaypointFolder = "WayPoints";
    string WaypointPreName = "WayPoint_";

    public List<Vector3> GetWayPoints()
    {
        return waypoints;
    }

    public int GetWayPointsCount()
    {
        return wayPointCount;
    }

    public float[] GetWayPointsSqrDistance()
    {
        return wayPointsSqrDistance;
    }

    void FillWaypointList(string WaypointFolder, string WaypointPreName)
    {
		bool waypointsFilled = true;
		int i = 1;
		while(waypointsFilled){
            // i runs one ahead of the index searched for, so the first lookup is index 0.
            string sWaypointNameWithPath = "/" + WaypointFolder + "/" + WaypointPreName + (i - 1).ToString();
            GameObject waypoint = GameObject.Find(sWaypointNameWithPath);
			if(waypoint!=null){
				waypoints.Add(waypoint.transform.position);
                i += 1;
			}else{
				waypointsFilled = false;
			}

            if (i > 2 && waypointsFilled)
            {
                // Once index i-2 is found, the one before it, i-3, is turned toward it.
                string sCurWaypointNameWithPath = "/" + WaypointFolder + "/" + WaypointPreName + (i - 3).ToString();
                GameObject curWaypoint = GameObject.Find(sCurWaypointNameWithPath);
                curWaypoint.transform.LookAt(waypoint.transform);
            }
            if (i > 2 && waypointsFilled == false)
            {
                // If at least two were found, the last one, i-2, faces waypoint 0 to close the
                // loop.
                string sCurWaypointNameWithPath = "/" + WaypointFolder + "/" + WaypointPreName + (i - 2).ToString();
                GameObject curWaypoint = GameObject.Find(sCurWaypointNameWithPath);
                string sfirstWaypointNameWithPath = "/" + WaypointFolder + "/" + WaypointPreName + "0";
                GameObject firstWaypoint = GameObject.Find(sfirstWaypointNameWithPath);
                curWaypoint.transform.LookAt(firstWaypoint.transform);
            }
        }

        wayPointCount = waypoints.Count;
    }

    void CalcuWayPointsSqrDistance()
    {
        // An empty list or a single point leaves the array null.
        if (wayPointCount < 2) return;
        wayPointsSqrDistance = new float[wayPointCount];
        wayPointsSqrDistance[0] = (waypoints[0] - waypoints[1]).sqrMagnitude*2;
        for (int i = 1; i < wayPointCount-1; i++)
        {
            wayPointsSqrDistance[i] = wayPointsSqrDistance[i - 1] + (waypoints[i] - waypoints[i + 1]).sqrMagnitude*2;
        }
        wayPointsSqrDistance[wayPointCount-1] = wayPointsSqrDistance[wayPointCount-2] + (waypoints[0] - waypoints[wayPointCount-1]).sqrMagnitude*2;
        for(int i=wayPointCount-2;i>0;i--)
        {
            // d[i-1] still holds a forward sum because the loop runs downward. With doubled
            // segments 1 and 2 and closing 3, the forward pass gives [1,3,6] and the result is
            // [6,5,3].
            wayPointsSqrDistance[i] = wayPointsSqrDistance[wayPointCount-1] - wayPointsSqrDistance[i-1];
				}
        wayPointsSqrDistance[0] = wayPointsSqrDistance[wayPointCount-1];
        wayPointsSqrDistance[wayPointCount-1] = (waypoints[0] - waypoints[wayPointCount-1]).sqrMagnitude*2;
    }

    // Use this for initialization
    void Awake ()
    {
        FillWaypointList(WaypointFolder,WaypointPreName);
        CalcuWayPointsSqrDistance();
    }
}
