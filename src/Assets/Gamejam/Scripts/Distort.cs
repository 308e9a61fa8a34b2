using UnityEngine;

public class Distort : MonoBehaviour {

    private float DistortAmount;
    Vector3 scale;
    // Use this for initialization
    void Start () {
        scale = Vector3.zero;
        }

	// Update is called once per frame
	void Update () {
        // Width swings from 0.8 to 1.2 while height moves the opposite way, 0.8 to 0.6; z scale is
        // kept.
        DistortAmount = (Mathf.Sin(Time.time * 3) * .2f) + 1;
        scale = transform.localScale;
        scale.x = DistortAmount;
        scale.y = 1.2f - DistortAmount/2;
        transform.localScale = scale;
	}
}
