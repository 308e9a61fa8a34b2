/*
 * Scrolls one background layer and recycles it. Start loads two candidate sprites, S1 and S2, from
 * the path arrays of the current WindowManager theme and shows one at random. Move, called from
 * outside with a velocity, shifts the layer by a fraction of it and adds up the x travel. Once
 * that passes −200, the layer jumps back to startLocation and randomly shows S1 or S2 again.
 * Sprites are loaded only once, so later swaps choose between the same two.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

    public Transform startLocation;
    private SpriteRenderer SR;
    /// <summary>
    /// The two sprites loaded in Start; Move only switches between them.
    /// </summary>
    private Sprite S1, S2;
    /// <summary>
    /// Running total of −velocityX since the last reset; the layer resets when it drops below −200.
    /// </summary>
    public float DistanceMoved;
    public string[] GothicParalax;
    public string[] SciFiParalax;
    public string[] CityParalax;
    public string[] JungleParalax;
    public string[] EgyptParalax;
    public string[] Gothic2Paralax;
    public string[] HorrorParalax;
	// Use this for initialization
	void Start ()
    {
        SR = this.gameObject.GetComponent<SpriteRenderer>();
        GetNewSprite();
	}
	// Update is called once per frame
	void Update ()
    {
	}

    private bool GetRandomBool()
    {
        // 0–99 holds 50 even and 50 odd values, so each result is equally likely.
        return Random.Range(0,100)%2==0;
    }

	public void Move(float velocityX,float velocityY)
    {
        // Dividing by 10 and 9 makes the layer move slower than the velocity it is given, which
        // produces the parallax effect.
        this.transform.Translate(new Vector3(-velocityX/10,-velocityY/9,0));
        DistanceMoved -= velocityX;
        // Example: velocityX 5 per call reaches −200 after 40 calls, and the 41st call (−205)
        // triggers the reset.
        if(DistanceMoved <-200)
        {
            DistanceMoved = 0;
            this.gameObject.transform.position = startLocation.position;
            if(GetRandomBool())
            {
                SR.sprite = S1;
            }
            else
            {
                SR.sprite = S2;
            }
        }
    }
    /// <summary>
    /// Each slot takes an independent random path from the theme's array, so S1 and S2 may be the
    /// same sprite. The array for the active theme must not be empty, since Random.Range(0, 0)
    /// returns 0 and indexing it would throw.
    /// </summary>
    private void GetNewSprite()
    {
        switch(WindowManager.CurrentTheme)
        {
            case WindowManager.LevelTheme.Gothic:
                S1 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
                S2 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
            break;

            case WindowManager.LevelTheme.SciFi:
                S1 = Resources.Load<Sprite>(SciFiParalax[Random.Range(0, SciFiParalax.Length)]);
                S2 = Resources.Load<Sprite>(SciFiParalax[Random.Range(0, SciFiParalax.Length)]);
            break;

            case WindowManager.LevelTheme.City:
                S1 = Resources.Load<Sprite>(CityParalax[Random.Range(0, CityParalax.Length)]);
                S2 = Resources.Load<Sprite>(CityParalax[Random.Range(0, CityParalax.Length)]);
            break;

            case WindowManager.LevelTheme.Jungle:
                S1 = Resources.Load<Sprite>(JungleParalax[Random.Range(0, JungleParalax.Length)]);
                S2 = Resources.Load<Sprite>(JungleParalax[Random.Range(0, JungleParalax.Length)]);
            break;

            case WindowManager.LevelTheme.Egypt:
                S1 = Resources.Load<Sprite>(EgyptParalax[Random.Range(0, EgyptParalax.Length)]);
                S2 = Resources.Load<Sprite>(EgyptParalax[Random.Range(0, EgyptParalax.Length)]);
            break;
            
            case WindowManager.LevelTheme.Horror:
                S1 = Resources.Load<Sprite>(HorrorParalax[Random.Range(0, HorrorParalax.Length)]);
                S2 = Resources.Load<Sprite>(HorrorParalax[Random.Range(0, HorrorParalax.Length)]);
            break;
            
            case WindowManager.LevelTheme.Gothic2:
                S1 = Resources.Load<Sprite>(Gothic2Paralax[Random.Range(0, Gothic2Paralax.Length)]);
                S2 = Resources.Load<Sprite>(Gothic2Paralax[Random.Range(0, Gothic2Paralax.Length)]);
            break;

            case WindowManager.LevelTheme.Mystery:
                // Mystery has no array of its own; it picks a theme 0–7 for each slot. Cases 0 and
                // 1 both give Gothic, so Gothic has a 2 in 8 chance and each other theme 1 in 8.
                switch(Random.Range(0,8))
                {
                    case 1:
                        S1 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
                    break;

                    case 2:
                        S1 = Resources.Load<Sprite>(SciFiParalax[Random.Range(0, SciFiParalax.Length)]);
                    break;

                    case 3:
                        S1 = Resources.Load<Sprite>(CityParalax[Random.Range(0, CityParalax.Length)]);
                    break;

                    case 4:
                        S1 = Resources.Load<Sprite>(JungleParalax[Random.Range(0, JungleParalax.Length)]);
                    break;

                    case 5:
                        S1 = Resources.Load<Sprite>(EgyptParalax[Random.Range(0, EgyptParalax.Length)]);
                    break;

                    case 6:
                        S1 = Resources.Load<Sprite>(HorrorParalax[Random.Range(0, HorrorParalax.Length)]);
                    break;

                    case 7:
                        S1 = Resources.Load<Sprite>(Gothic2Paralax[Random.Range(0, Gothic2Paralax.Length)]);
                    break;

                    default:
                        S1 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
                    break;
                }
                switch(Random.Range(0,8))
                {
                    case 1:
                        S2 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
                    break;

                    case 2:
                        S2 = Resources.Load<Sprite>(SciFiParalax[Random.Range(0, SciFiParalax.Length)]);
                    break;

                    case 3:
                        S2 = Resources.Load<Sprite>(CityParalax[Random.Range(0, CityParalax.Length)]);
                    break;

                    case 4:
                        S2 = Resources.Load<Sprite>(JungleParalax[Random.Range(0,JungleParalax.Length)]);
                    break;

                    case 5:
                        S2 = Resources.Load<Sprite>(EgyptParalax[Random.Range(0, EgyptParalax.Length)]);
                    break;

                    case 6:
                        S2 = Resources.Load<Sprite>(HorrorParalax[Random.Range(0, HorrorParalax.Length)]);
                    break;

                    case 7:
                        S2 = Resources.Load<Sprite>(Gothic2Paralax[Random.Range(0, Gothic2Paralax.Length)]);
                    break;

                    default:
                        S2 = Resources.Load<Sprite>(GothicParalax[Random.Range(0, GothicParalax.Length)]);
                    break;
                }
            break;
        }
        if(GetRandomBool())
        {
            SR.sprite = S1;
        }
        else
        {
            SR.sprite = S2;
        }
    }
}
