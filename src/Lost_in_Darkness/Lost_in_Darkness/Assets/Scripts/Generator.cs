/*
 * Builds the track by reusing a fixed pool of twenty segment objects and speeds the game up each
 * time one is placed. SpawnSegment raises Time.timeScale up to a cap of 2, has GameManager match
 * the music pitch, and stores the speed so a later unpause can restore it. It then picks a random
 * pool slot and walks forward, wrapping from 20 to 1, until it finds a segment that is not active.
 * TransformSegment shifts that segment so its start marker lands on the requested x and activates
 * it. It is then pushed into ActiveSegments, which holds the three newest segments and switches
 * off the one that drops out. The instance singleton is set in Start and read by GameManager when
 * unpausing.
 */
using UnityEngine;

public class Generator : MonoBehaviour {
    public static Generator instance;
    public GameObject Segmetn1;
    public GameObject Segmetn2;
    public GameObject Segmetn3;
    public GameObject Segmetn4;
    public GameObject Segmetn5;
    public GameObject Segmetn6;
    public GameObject Segmetn7;
    public GameObject Segmetn8;
    public GameObject Segmetn9;
    public GameObject Segmetn10;
    public GameObject Segmetn11;
    public GameObject Segmetn12;
    public GameObject Segmetn13;
    public GameObject Segmetn14;
    public GameObject Segmetn15;
    public GameObject Segmetn16;
    public GameObject Segmetn17;
    public GameObject Segmetn18;
    public GameObject Segmetn19;
    public GameObject Segmetn20;

    /// <summary>
    /// Holds the three most recently placed segments. Its S1–S3 must be assigned before the first
    /// spawn, because addSegment calls SetActive on S3 unconditionally.
    /// </summary>
    public ActiveSegments AS;

    private GameObject CurrentSegment;
    /// <summary>
    /// Scratch vectors reused by TransformSegment on each call.
    /// </summary>
    private Vector2 tempTransform;
    private Vector2 roomtransform;
    /// <summary>
    /// Last speed set by SpawnSegment, kept so GameManager can restore it after a pause has set
    /// timeScale to 0.
    /// </summary>
    private float CurrentTimeScale = 1;

    [System.Serializable]
    public struct ActiveSegments
    {
        public GameObject S1, S2, S3;
        /// <summary>
        /// Shifts the window by one: the oldest segment (S3) is deactivated and dropped, the others
        /// move down, and the new one becomes S1 and is activated.
        /// </summary>
        public void addSegment(GameObject segment)
        {
            S3.SetActive(false);
            S3 = S2;
            S2 = S1;
            S1 = segment;
            S1.SetActive(true);
        }
        /// <summary>
        /// Compares by reference against the three tracked slots only.
        /// </summary>
        public bool isSegmentActive(GameObject segment)
        {
            if (segment == S1 || segment == S2 || segment == S3)
            {
                return true;
            }
            return false;
        }
    }
	// Use this for initialization
	void Start ()
    {
        // Set in Start rather than Awake, so Generator.instance is not ready during other objects'
        // Awake.
        instance = this;
	}

    /// <summary>
    /// Called with the x where the next segment should begin; the y of position is not used when
    /// placing it.
    /// </summary>
    public void SpawnSegment(Vector2 position)
    {
        // Each spawn adds 0.015 plus WindowManager.Difficulty. With Difficulty 0, timeScale goes
        // from 1 to 1.015, and after about 67 spawns it reaches the cap of 2.
        Time.timeScale += 0.015f + WindowManager.Difficulty;
        if (Time.timeScale > 2)
        {
            Time.timeScale = 2;
        }
        // Maps speed 1..2 onto pitch 1..1.2; GameManager skips this while power-up music plays.
        GameManager.instance.SetPitch(1 + (Time.timeScale - 1) / 5);
        CurrentTimeScale = Time.timeScale;


        Debug.Log(CurrentTimeScale);
        // The int overload of Random.Range excludes the upper bound, so Picker starts between 1
        // and 20.
        int Picker = Random.Range(1, 21);
        // A linear probe. An active slot increments Picker and continues the while loop; a free
        // slot breaks out of the switch and reaches the break after it. The loop ends only when a
        // free slot is found. Example: start 19, with 19 and 20 active, gives 20, then 21, which
        // wraps to 1, and segment 1 is placed.
        while (true)
        {
            // Wraps past the last slot so slots below the random start are still tried.
            if (Picker > 20)
            {
                Picker = 1;
            }
            switch (Picker)
            {
                case 1:
                    if (!Segmetn1.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn1, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 2:
                    if (!Segmetn2.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn2, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 3:
                    if (!Segmetn3.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn3, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 4:
                    if (!Segmetn4.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn4, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 5:
                    if (!Segmetn5.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn5, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 6:
                    if (!Segmetn6.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn6, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 7:
                    if (!Segmetn7.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn7, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 8:
                    if (!Segmetn8.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn8, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 9:
                    if (!Segmetn9.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn9, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 10:
                    if (!Segmetn10.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn10, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 11:
                    if (!Segmetn11.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn11, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 12:
                    if (!Segmetn12.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn12, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 13:
                    if (!Segmetn13.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn13, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 14:
                    if (!Segmetn14.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn14, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 15:
                    if (!Segmetn15.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn15, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 16:
                    if (!Segmetn16.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn16, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 17:
                    if (!Segmetn17.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn17, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 18:
                    if (!Segmetn18.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn18, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 19:
                    if (!Segmetn19.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn19, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
                case 20:
                    if (!Segmetn20.activeInHierarchy)
                    {
                        TransformSegment(ref Segmetn20, position);
                        break;
                    }
                    else
                    {
                        Picker++;
                        continue;
                    }
            }
            // Reached only after a case placed a segment, since every other path uses continue; it
            // ends the while loop.
            break;
        }
    }

    public float GetTimeScale()
    {
        return CurrentTimeScale;
    }

    /// <summary>
    /// Moves the whole segment along x so its StartPosition marker lands on position.x, keeping its
    /// y. Example: segment at x 10 with marker at 12 and target 50 gives an offset of 12 − 50 =
    /// −38, so the segment moves to 10 + 38 = 48 and the marker sits at 50.
    /// </summary>
    private void TransformSegment(ref GameObject Segment, Vector2 position)
    {
        tempTransform.x = Segment.GetComponent<SegmentScript>().StartPosition.position.x - position.x;
        roomtransform = Segment.transform.position;
        roomtransform.x = roomtransform.x - tempTransform.x;
        Segment.transform.position = roomtransform;
        // Activate runs before addSegment, which is the step that enables the object and disables
        // the oldest tracked segment.
        Segment.GetComponent<SegmentScript>().Activate();
        AS.addSegment(Segment);
    }
}
