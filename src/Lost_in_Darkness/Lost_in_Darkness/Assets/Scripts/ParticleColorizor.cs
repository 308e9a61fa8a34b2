/*
 * On start, tints this object's particle system with WindowManager.CloudColor and starts it
 * playing.
 */
using UnityEngine;

public class ParticleColorizor : MonoBehaviour {

 // Use this for initialization
	void Start ()
    {
        this.GetComponent<ParticleSystem>().startColor = WindowManager.CloudColor;
        this.GetComponent<ParticleSystem>().Play();
	}
}
