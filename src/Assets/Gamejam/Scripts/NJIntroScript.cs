using UnityEngine;
using UnityEngine.SceneManagement;

public class NJIntroScript : MonoBehaviour {

    public int SceneToLoad;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Runs on the first frame: stores the target scene, then opens build index 2.
        LoadingScene.SceneToLoad = SceneToLoad ;
        SceneManager.LoadScene(2);
    }
}
