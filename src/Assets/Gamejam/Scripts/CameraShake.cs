/*
 * Rolls the assigned camera object back and forth around Z for about one second, then snaps its
 * rotation to initialCameraPos. StartShake zeroes the counter and launches the coroutine chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private float counter;
    public GameObject Camera;
    public Transform initialCameraPos;
    private float rotation;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartShake()
    {
        counter = 0;
        StartCoroutine(this.BeginShake());
    }

    public IEnumerator BeginShake()
    {
        yield return StartCoroutine(this.ShakeCamera());
        Camera.transform.rotation = initialCameraPos.transform.rotation;
    }

    public IEnumerator ShakeCamera()
    {
        while (counter < 1)
        {
            Debug.Log("shaking");
            // The roll swings ±20 degrees, and sin(t*10) completes a cycle about every 0.63 s.
            rotation = Mathf.Sin(Time.time * 10.0f) * 20;
            Camera.transform.rotation = Quaternion.Euler(0, 0, rotation);
            counter += Time.deltaTime;
            yield return null;
        }
    }

}
