// Stand-in for the community script SeekSteer (from outside this project): only the member the athlete uses.
using UnityEngine;

public class SeekSteer : MonoBehaviour
{
    /// <summary>How close the steered object must come to a waypoint before it heads for the next.</summary>
    public float waypointRadius = 1.5f;
}
