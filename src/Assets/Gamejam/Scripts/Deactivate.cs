using UnityEngine;

public class Deactivate : MonoBehaviour {
    public float WaitTime;
    private float Timer;
	// Use this for initialization
	void Start () {
        Timer = 0;
    }

    /// <summary>
    /// Reset on re-enable so a reactivated object waits the full WaitTime again.
    /// </summary>
    void OnEnable()
    {
        Timer = 0;
    }
	
	// Update is called once per frame
	void Update () {
        Timer += Time.deltaTime;
        if(Timer > WaitTime)
        {
            Timer = 0;
            gameObject.SetActive(false);
        }
	}

    public void Restart()
    {
        Timer = 0;
    }
}
