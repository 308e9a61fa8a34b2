/*
 * Shows a note on a shared Text for five seconds: ChangeText sets the text and restarts the timer,
 * and Update clears it after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainNoteGiver : MonoBehaviour {
    public static MainNoteGiver instance;
    public Text NoteText;
    public bool isTextActive;
    private float Timer;
	// Use this for initialization
	void Start () {
        instance = this;
	}
	// Update is called once per frame
	void Update () {
		if(isTextActive)
        {
            // Scaled time, so while the game is paused the note stays on screen.
            Timer += Time.deltaTime;
            if(Timer>5)
            {
                isTextActive = false;
                NoteText.text = string.Empty;
                Timer = 0;
            }
        }
	}
    public void ChangeText(string newText)
    {
        NoteText.text = newText;
        Timer = 0;
        isTextActive = true;
    }
}
