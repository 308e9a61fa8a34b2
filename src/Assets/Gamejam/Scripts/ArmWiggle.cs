using UnityEngine;

public class ArmWiggle : MonoBehaviour {
    private float armAngle;
    private float randomSway;
	// Use this for initialization
	void Start () {
        // Integer overload, so the sway rate is 1, 2 or 3, never 4.
        randomSway = Random.Range(1, 4);
	}
	
	// Update is called once per frame
	void Update () {
        armAngle = Mathf.Sin(Time.time * randomSway) * 35;
        transform.rotation = Quaternion.Euler(0, 0, armAngle);
    }
}
