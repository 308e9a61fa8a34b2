/*
 * Runs one play session as a singleton that other scripts reach through instance to drive music,
 * power-up icons, pause state and the death screen. Start picks the theme's looping track, reads
 * the saved best distance and unlock level from PlayerPrefs, and on a first non-Android run shows
 * the instructions with time frozen. Update turns the Select button into a pause toggle and Reset
 * into a restart. Pitch follows game speed through SetPitch except while isPoweredUp is set.
 * PlayerDie stores the final distance, and one second later ShowDieMenu compares it with the best
 * and may raise the unlock level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it is already set when other objects' Start methods run.
    /// </summary>
    public static GameManager instance;
    public GameObject Invincibility;
    public GameObject DoubleJump;
    public GameObject RestartText;
    public GameObject DieMenu;
    public Text ThisDistance;
    public Text BestDistance;
    public Text UnlockText;
    private float PlayerDistance;
    /// <summary>
    /// Final distance passed to PlayerDie and read later by ShowDieMenu; PlayerDistance is the
    /// running value from UpdateDistance.
    /// </summary>
    private float Distance;
    /// <summary>
    /// Read once in Start, so ShowDieMenu compares against the level held when the scene began.
    /// </summary>
    private int UnlockLevel;
    private bool isPaused;
    /// <summary>
    /// While true, SetPitch is ignored so speed-up pitch changes cannot override the power-up
    /// pitch; PlayGameMusic clears it.
    /// </summary>
    private bool isPoweredUp;
    /// <summary>
    /// Blocks the pause toggle after death; Reset still works.
    /// </summary>
    private bool isDead;
    private bool playInstructions;
    public GameObject PauseMenu;
    public GameObject Instructions;
    private float BestDist;

    private AudioSource AS;
    private void Awake()
    {
        instance = this;
        AS = this.gameObject.GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start ()
    {
        GetProperAudio();
        AS.volume = 1;
        AS.Play();
        AS.loop = true;
        if (DieMenu != null)
        {
            DieMenu.SetActive(false);
        }

        // Saved as an int under "Distance"; PlayerPrefs.GetInt gives 0 when the key is missing, so
        // any positive run beats it.
        BestDist = PlayerPrefs.GetInt("Distance");
        isPaused = false;
        // The "Instructions" key is set to 1 at once, so the panel shows only on the first run.
        if (!WindowManager.AndroidVersion && PlayerPrefs.GetInt("Instructions") == 0)
        {
            playInstructions = true;
            Instructions.SetActive(true);
            PlayerPrefs.SetInt("Instructions", 1);
            // Freezing time and setting isPaused means the next Select press goes through
            // UnpauseGame, which hides the panel.
            Time.timeScale = 0;
            isPaused = true;
        }

        UnlockLevel = PlayerPrefs.GetInt("UnlockLevel");
        if (WindowManager.AndroidVersion)
        {
            RestartText.SetActive(false);
        }
        // Icons start black, the same colour the Use methods set.
        SetPitch(1);
        UseDoubleJump();
        UseInvincibility();
    }

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetButtonDown("Select") && !isDead)
        {
            if (isPaused)
            {
                UnpauseGame();
            }
            else
            {
                PauseGame();
            }
            // Flipped after the call, so the branch above reads the state from before the press.
            isPaused = !isPaused;
        }
        if (Input.GetButtonDown("Reset"))
        {
            RestartGame();
        }
    }
    public void LoadMenu()
    {
        // Time.timeScale is global and survives a scene load, so it is reset to 1 here; otherwise
        // a paused game would load frozen.
        Time.timeScale = 1;
        // The target is set first because LoadingScene.Start reads this static when it runs.
        LoadingScene.SceneToLoad = 1;
        SceneManager.LoadScene(2);
        return;
    }
    public void PauseGame()
    {
        Debug.Log("Game Paused");
        Time.timeScale = 0;
        SetPitch(1);
        PlayPauseMusic();
        PauseMenu.SetActive(true);
        Instructions.SetActive(false);
    }
    public void UnpauseGame()
    {
        Debug.Log("Game UnPaused");
        // Restores the speed Generator last reached, not 1, since pausing set timeScale to 0.
        Time.timeScale = Generator.instance.GetTimeScale();
        SetPitch(Time.timeScale);
        PlayGameMusic();
        PauseMenu.SetActive(false);
        Instructions.SetActive(false);
    }

    public void UpdateDistance(float newDist)
    {
        PlayerDistance = newDist;
        return;
    }
    public float GetPlayerDistance()
    {
        return PlayerDistance;
    }

    private void GetProperAudio()
    {
        // Themes without a case keep the current clip; Horror and Gothic2 share one track, as do
        // Jungle and Mystery.
        switch (WindowManager.CurrentTheme)
        {
            case WindowManager.LevelTheme.City:
                AS.clip = Resources.Load<AudioClip>("Music/_AquaMatrix");
                break;
            case WindowManager.LevelTheme.Gothic:
                AS.clip = Resources.Load<AudioClip>("Music/_TheKillerIsComing");
                break;
            case WindowManager.LevelTheme.Jungle:
                AS.clip = Resources.Load<AudioClip>("Music/_Ghostpocalypse");
                break;
            case WindowManager.LevelTheme.SciFi:
                AS.clip = Resources.Load<AudioClip>("Music/_ClubDriver");
                break;
            case WindowManager.LevelTheme.Egypt:
                AS.clip = Resources.Load<AudioClip>("Music/_AlNoor");
                break;
            case WindowManager.LevelTheme.Horror:
                AS.clip = Resources.Load<AudioClip>("Music/_VolatileReaction");
                break;
            case WindowManager.LevelTheme.Gothic2:
                AS.clip = Resources.Load<AudioClip>("Music/_VolatileReaction");
                break;
            case WindowManager.LevelTheme.Mystery:
                AS.clip = Resources.Load<AudioClip>("Music/_Ghostpocalypse");
                break;
        }
    }
    public void PlayGameMusic()
    {
        GetProperAudio();
        // Same mapping Generator uses: timeScale 1.5 gives pitch 1.1, and the 2.0 cap gives 1.2.
        AS.pitch = 1 + (Time.timeScale - 1 )/5;
        isPoweredUp = false;
        AS.volume = 1;
        AS.Play();
        AS.loop = true;
    }
    public void SetPitch(float newPitch)
    {
        if (!isPoweredUp)
        {
            AS.pitch = newPitch;
        }
    }
    public void PlayPowerUpMusic()
    {
        isPoweredUp = true;
        // Set directly, since SetPitch would be blocked once isPoweredUp is true.
        AS.pitch = 0.65f;
        AS.Play();
        AS.loop = true;
    }
    public void PlayPauseMusic()
    {
        // The clip is not reloaded, so the current track restarts at half volume; PlayGameMusic
        // brings volume back to 1.
        AS.volume = 0.5f;
        AS.Play();
        AS.loop = true;
    }
    public void RestartGame()
    {
        Time.timeScale = 1;
        AS.volume = 1;
        isDead = false;
        LoadingScene.SceneToLoad = 3;
        SceneManager.LoadScene(2);
    }

    public void GetDoubleJump()
    {
        DoubleJump.GetComponent<Image>().color = new Color(1, 1, 1);
    }

    public void GetInvincibility()
    {
        Invincibility.GetComponent<Image>().color = new Color(1, 1, 1);
    }

    public void UseDoubleJump()
    {
        DoubleJump.GetComponent<Image>().color = new Color(0, 0, 0);
    }

    public void UseInvincibility()
    {
        Invincibility.GetComponent<Image>().color = new Color(0, 0, 0);
    }

    public void PlayerDie(int Dist)
    {
        Distance = Dist;
        isDead = true;
        // Invoke counts scaled time, so the death screen appears after one second at the current
        // game speed.
        Invoke("ShowDieMenu",1);
    }

    private void ShowDieMenu()
    {
        DieMenu.SetActive(true);
        // A tie goes to the else branch and leaves the saved best unchanged.
        if(Distance > BestDist)
        {
            ThisDistance.text = "You outran the darkness, but not long enough";
            BestDistance.text = "Your best distance is "+Distance;
            PlayerPrefs.SetInt("Distance",(int)Distance);
        }
        else
        {
            ThisDistance.text = "You were overcome by darkness at "+Distance;
            BestDistance.text = "Your best distance is "+BestDist;
        }

        // Only the first matching branch runs, so one death raises the level by at most one.
        // Example: Distance 300 with UnlockLevel 2 fails the first two tests and sets level 3.
        if(Distance > 70 && UnlockLevel < 1)
        {
            PlayerPrefs.SetInt("UnlockLevel",1);
            UnlockText.text = "You Unlocked Scylez as a playable character!";
        }
        else if(Distance > 140 && UnlockLevel < 2)
        {
            PlayerPrefs.SetInt("UnlockLevel",2);
            UnlockText.text = "You Unlocked Drackey as a playable character!";
        }
        else if(Distance > 210 && UnlockLevel < 3)
        {
            PlayerPrefs.SetInt("UnlockLevel",3);
            UnlockText.text = "You Unlocked Hauser as a playable character!";
        }
        else if(Distance > 280 && UnlockLevel < 4)
        {
            PlayerPrefs.SetInt("UnlockLevel",4);
            UnlockText.text = "You Unlocked Jankin as a playable character!";
        }
        else if(Distance > 350 && UnlockLevel < 5){
            PlayerPrefs.SetInt("UnlockLevel",5);
            UnlockText.text = "You Unlocked Charlie as a playable character!";
        }
        else if(Distance > 400 && UnlockLevel < 6)
        {
            PlayerPrefs.SetInt("UnlockLevel",6);
            UnlockText.text = "You Unlocked Shadow Jake as a playable character!";
        }
        else if(Distance > 420 && UnlockLevel < 7)
        {
            PlayerPrefs.SetInt("UnlockLevel",7);
            UnlockText.text = "You Unlocked Viktor as a playable character!";
        }
        else if(Distance > 450 && UnlockLevel <8)
        {
            PlayerPrefs.SetInt("UnlockLevel",8);
            UnlockText.text = "You Unlocked Wave as a playable character!";
        }
        else if(Distance > 490 && UnlockLevel <9)
        {
            PlayerPrefs.SetInt("UnlockLevel",9);
            UnlockText.text = "You Unlocked ? as a playable character!";
        }
        else
        {
            UnlockText.text = "You unlocked nothing!";
        }
    }
}
