/*
 * Cycles a sprite's tint through blue, red, green, yellow and grey, stepping every 0.2 s, so a
 * full loop takes about a second.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour {
    SpriteRenderer SR;
    private float counter;
    /// <summary>
    /// Starts at 1 but is incremented before use. The first change, after 0.2 s, is therefore red,
    /// and the sprite keeps its own colour until then. After 5 it wraps to 1 (blue).
    /// </summary>
    private int color = 1;
    void Start()
    {
        SR = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        counter += Time.deltaTime;
        if (counter > .2f)
        {
            counter = 0;
            color += 1;
            if (color > 5)
            {
                color = 1;
            }
            switch (color)
            {
                case 1:
                    SR.color = Color.blue;
                    break;
                case 2:
                    SR.color = Color.red;
                    break;
                case 3:
                    SR.color = Color.green;
                    break;
                case 4:
                    SR.color = Color.yellow;
                    break;
                case 5:
                    SR.color = Color.grey;
                    break;
            }
        }
    }
}
