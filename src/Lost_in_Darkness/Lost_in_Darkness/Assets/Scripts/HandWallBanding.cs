/*
 * Keeps this object trailing the player: about once a second, if it is more than 20 units away,
 * its x is snapped to 20 behind the player.
 */
using UnityEngine;

public class HandWallBanding : MonoBehaviour {

    // Use this for initialization
    public Transform Player;
    public float counter;
	void Start () {
        counter = 0;
        // Needs an object named exactly "Player" in the scene.
        Player = GameObject.Find("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
        counter += Time.deltaTime;
        // The counter uses scaled time, so checks come less often when the game is slowed and stop
        // while paused.
        if(counter>1)
        {
            counter = 0;
            if(Vector3.Distance(Player.position,this.transform.position)>20)
            {
                Vector3 temp = this.transform.position;
                temp.x = Player.position.x - 20;
                this.transform.position = temp;
            }
        }
    }
}
