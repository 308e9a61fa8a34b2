/*
 * Flashes a lightning sprite at random intervals. A scaled-time counter fires a strike every 1 to
 * 10 seconds, moves the sprite by a drifting offset clamped between −3 and 10, shows one of three
 * sprites, and hides it again just over 0.1 seconds later.
 */
using UnityEngine;

public class LightningSpawner : MonoBehaviour {

    private float StrikeCounter,StrikeTime;
    private float OnCounter;
    private bool isOn;
    public GameObject LightningSprite;
    private SpriteRenderer SR;
    private float StartPosX;
    private float AdditionalOffset;
    public Sprite Light1,Light2,Light3;
	// Use this for initialization
	void Start ()
    {
        StrikeTime = 2;
        StrikeCounter = 0;
        isOn = false;
        OnCounter = 0;
        LightningSprite.SetActive(false);
        SR = LightningSprite.GetComponent<SpriteRenderer>();
        AdditionalOffset = 0;
        StartPosX = LightningSprite.transform.position.x;
    }
	// Update is called once per frame
	void Update ()
    {
        StrikeCounter += Time.deltaTime;
        if(StrikeCounter > StrikeTime)
        {
            StrikeCounter = 0;
            // Int overload, so the next gap is a whole number from 1 to 10 seconds.
            StrikeTime = Random.Range(1,11);
            // Adds −3 to 9 each strike, so the flash tends to drift forward. Example: 8 + 9 = 17,
            // clamped to 10.
            AdditionalOffset += Random.Range(-3,10);
            if(AdditionalOffset > 10)
            {
                AdditionalOffset = 10;
            }
            if(AdditionalOffset < -3)
            {
                AdditionalOffset = -3;
            }
            Debug.Log(AdditionalOffset);
            LightningSprite.transform.localPosition = new Vector3(StartPosX+AdditionalOffset,this.transform.position.y,0);
            isOn = true;
            LightningSprite.SetActive(true);
            // Values are 0–3, so default never runs; Light1 covers cases 0 and 3 and appears twice
            // as often.
            switch(Random.Range(0,4))
            {
                case 0:
                    SR.sprite = Light1;
                break;

                case 1:
                    SR.sprite=Light2;
                break;

                case 2:
                    SR.sprite = Light3;
                break;

                case 3:
                    SR.sprite = Light1;
                break;

                default:
                    SR.sprite = Light2;
                break;
            }
        }
        if(isOn)
        {
            OnCounter += Time.deltaTime;
            // Checked every frame after a strike, so the flash lasts a little over 0.1 seconds of
            // scaled time.
            if(OnCounter > 0.1f)
            {
                isOn = false;
                OnCounter = 0;
                LightningSprite.SetActive(false);
            }
        }
	}
}
