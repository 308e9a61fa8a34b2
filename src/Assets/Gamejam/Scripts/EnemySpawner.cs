using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    public static EnemySpawner instance;
    public GameObject Enemy;
	// Use this for initialization
	void Start () {
        // Null until Start runs.
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SpawnEnemy(Transform Pos)
    {
        // Moves the existing Enemy object; no new instance is created.
        Enemy.transform.position = Pos.position;
    }
}
