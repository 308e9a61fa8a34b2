/*
 * Gives a sprite a theme-specific image and a tint derived from the player's colour. Start fetches
 * the SpriteRenderer and calls Colorize with WindowManager.PlayerColor. Colorize loads a sprite
 * from Resources using the path string for WindowManager.CurrentTheme, converts the player colour
 * to hue, saturation and value, shifts them by amounts chosen by ID and converts back. HSVToRGB
 * and RGBToHSV are static helpers working on 0..1 channels.
 */
using UnityEngine;

public class Colorizor : MonoBehaviour {
    SpriteRenderer SR;
    /// <summary>
    /// Chooses the tint offset in Colorize; values outside 0..30 leave the renderer's colour as it
    /// was.
    /// </summary>
    public int ID;
    float h; // hue
    float s; // saturation
    float v; // brightnes

    /// <summary>
    /// Hue wraps, so any H maps into 0..1. Saturation and value are used as given, and only the
    /// output channels are clamped.
    /// </summary>
    public static Color HSVToRGB(float H, float S, float V)
    {
        // Zero saturation gives a grey at brightness V, whatever the hue.
        if (S == 0f)
        {
            return new Color(V, V, V);
        }
        else if (V == 0f)
        {
            return Color.black;
        }
        else
        {
            Color col = Color.black;
            // Keeps the fractional part of H and scales it to six sectors: H = -0.05 becomes 0.95,
            // so Hval is 5.7.
            float Hval = (H - Mathf.FloorToInt(H)) * 6f;
            // sel is the sector, 0..5, and mod is the position inside it. v1 is the low channel,
            // v2 the falling one and v3 the rising one.
            int sel = Mathf.FloorToInt(Hval);
            float mod = Hval - sel;
            float v1 = V * (1f - S);
            float v2 = V * (1f - S * mod);
            float v3 = V * (1f - S * (1f - mod));
            // Switches on sel + 1, so sectors 0..5 land on cases 1..6. For example, Hval 5.7 gives
            // sel 5, which is case 6: red at V, green at v1, blue at v2.
            switch (sel + 1)
            {
                case 0:
                    col.r = V;
                    col.g = v1;
                    col.b = v2;
                    break;
                case 1:
                    col.r = V;
                    col.g = v3;
                    col.b = v1;
                    break;
                case 2:
                    col.r = v2;
                    col.g = V;
                    col.b = v1;
                    break;
                case 3:
                    col.r = v1;
                    col.g = V;
                    col.b = v3;
                    break;
                case 4:
                    col.r = v1;
                    col.g = v2;
                    col.b = V;
                    break;
                case 5:
                    col.r = v3;
                    col.g = v1;
                    col.b = V;
                    break;
                case 6:
                    col.r = V;
                    col.g = v1;
                    col.b = v2;
                    break;
                case 7:
                    col.r = V;
                    col.g = v3;
                    col.b = v1;
                    break;
            }
            // Saturation above 1 makes v1 negative (S = 1.2 gives V * -0.2), so the clamp keeps
            // every channel in 0..1.
            col.r = Mathf.Clamp(col.r, 0f, 1f);
            col.g = Mathf.Clamp(col.g, 0f, 1f);
            col.b = Mathf.Clamp(col.b, 0f, 1f);
            return col;
        }
    }

    /// <summary>
    /// Takes the strictly largest channel as V, with hue offsets 0, 2 and 4 for red, green and
    /// blue. Ties fall through to green or red, so a grey takes the red path.
    /// </summary>
    public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
    {
        if (rgbColor.b > rgbColor.g && rgbColor.b > rgbColor.r)
        {
            RGBToHSVHelper(4f, rgbColor.b, rgbColor.r, rgbColor.g, out H, out S, out V);
        }
        else
        {
            if (rgbColor.g > rgbColor.r)
            {
                RGBToHSVHelper(2f, rgbColor.g, rgbColor.b, rgbColor.r, out H, out S, out V);
            }
            else
            {
                RGBToHSVHelper(0f, rgbColor.r, rgbColor.g, rgbColor.b, out H, out S, out V);
            }
        }
    }

    /// <summary>
    /// colorone and colortwo are the other two channels in hue order. Orange (1, 0.5, 0) gives V 1,
    /// lowest 0, delta 1, S 1 and H (0 + 0.5) / 6 ≈ 0.083.
    /// </summary>
    private static void RGBToHSVHelper(float offset, float dominantcolor, float colorone, float colortwo, out float H, out float S, out float V)
    {
        V = dominantcolor;
        if (V != 0f)
        {
            float lowestcolor = 0f;
            if (colorone > colortwo)
            {
                lowestcolor = colortwo;
            }
            else
            {
                lowestcolor = colorone;
            }
            float delta = V - lowestcolor;
            // delta is zero only when all three channels equal V, so colorone - colortwo is also 0
            // here and H reduces to the branch offset.
            if (delta != 0f)
            {
                S = delta / V;
                H = offset + (colorone - colortwo) / delta;
            }
            else
            {
                S = 0f;
                H = offset + (colorone - colortwo);
            }
            H /= 6f;
            // Wraps negative hues. (1, 0, 0.5) takes the red path with H = (0 - 0.5) / 6 ≈ -0.083,
            // which becomes 0.917.
            if (H < 0f)
            {
                H += 1f;
            }
        }
        else
        {
            // Black has no hue or saturation, so both are 0 and V stays 0.
            S = 0f;
            H = 0f;
        }
    }

    // Use this for initialization
    void Start () {
        // SR must be set before Colorize runs, since Colorize writes to it.
        SR = gameObject.GetComponent<SpriteRenderer>();
        Colorize(WindowManager.PlayerColor);
        // Asks Unity to release loaded assets that nothing references any more, after the sprite
        // swap.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Resources paths for each theme's sprite. Colorize passes the one matching the current theme
    /// to Resources.Load&lt;Sprite&gt;.
    /// </summary>
    public string GothicSpriteString;
    public string SciFiSpriteString;
    public string CitySpriteString;
    public string JungleSpriteString;
    public string EgyptSpriteString;
    public string HorrorSpriteString;
    public string Gothic2SpriteString;

    /// <summary>
    /// Public and can be called again with a new colour, but it needs Start to have run so SR
    /// exists. The sprite depends only on the theme; the tint depends only on PlayerColor and ID.
    /// </summary>
    public void Colorize(Color PlayerColor)
    {
        // A theme with no case here leaves SR.sprite unchanged.
        switch(WindowManager.CurrentTheme)
        {
            case WindowManager.LevelTheme.Gothic:
                SR.sprite = Resources.Load<Sprite>(GothicSpriteString);
                break;
            case WindowManager.LevelTheme.SciFi:
                SR.sprite = Resources.Load<Sprite>(SciFiSpriteString);
                break;
            case WindowManager.LevelTheme.City:
                SR.sprite = Resources.Load<Sprite>(CitySpriteString);
                break;
            case WindowManager.LevelTheme.Jungle:
                SR.sprite = Resources.Load<Sprite>(JungleSpriteString);
                break;
            case WindowManager.LevelTheme.Egypt:
                SR.sprite = Resources.Load<Sprite>(EgyptSpriteString);
                break;
            case WindowManager.LevelTheme.Horror:
                SR.sprite = Resources.Load<Sprite>(HorrorSpriteString);
                break;
            case WindowManager.LevelTheme.Gothic2:
                SR.sprite = Resources.Load<Sprite>(Gothic2SpriteString);
                break;
            case WindowManager.LevelTheme.Mystery:
                // Random.Range with ints excludes the upper bound, so the roll is 0..7. A roll of
                // 0 goes to default, which gives Gothic two chances in eight and every other theme
                // one.
                switch (Random.Range(0, 8))
                {
                    case 1:
                        SR.sprite = Resources.Load<Sprite>(GothicSpriteString);
                        break;
                    case 2:
                        SR.sprite = Resources.Load<Sprite>(SciFiSpriteString);
                        break;
                    case 3:
                        SR.sprite = Resources.Load<Sprite>(CitySpriteString);
                        break;
                    case 4:
                        SR.sprite = Resources.Load<Sprite>(JungleSpriteString);
                        break;
                    case 5:
                        SR.sprite = Resources.Load<Sprite>(EgyptSpriteString);
                        break;
                    case 6:
                        SR.sprite = Resources.Load<Sprite>(HorrorSpriteString);
                        break;
                    case 7:
                        SR.sprite = Resources.Load<Sprite>(Gothic2SpriteString);
                        break;
                    default:
                        SR.sprite = Resources.Load<Sprite>(GothicSpriteString);
                        break;
                }
                break;
        }
        // The hue shifts below wrap inside HSVToRGB, so h + .8f on a hue of 0.5 ends up at 0.3.
        RGBToHSV(PlayerColor, out h, out s, out v);
        switch (ID) {
        case 0:
            // Most IDs nudge the hue by a few hundredths of a turn and some move saturation by 0.1
            // to 0.5. These shifted values go straight into HSVToRGB, whose channel clamp bounds
            // the result.
            SR.color = HSVToRGB(h - .05f, s, v);
            break;
        case 1:
            SR.color = HSVToRGB(h - .15f, s, v);
            break;
        case 2:
            // ID 2 uses the player colour exactly and skips the round trip.
            SR.color = PlayerColor;
            break;
        case 3:
            SR.color = HSVToRGB(h - .02f, s, v);
            break;
        case 4:
            SR.color = HSVToRGB(h + .052f,  s - .3f, v);
            break;
        case 5:
            SR.color = HSVToRGB(h + .025f, s - .3f, v);
            break;
        case 6:
            SR.color = HSVToRGB(h + .05f, s - .2f, v);
            break;
        case 7:
            SR.color = HSVToRGB(h + .025f, s - .3f, v);
            break;
        case 8:
            SR.color = HSVToRGB(h - .05f, s - .3f, v);
            break;
        case 9:
            SR.color = HSVToRGB(h - .025f, s - .3f, v);
            break;
        case 10:
            SR.color = HSVToRGB(h - .09f, s, v);
            break;
        case 11:
            SR.color = HSVToRGB(h - .08f, s, v);
            break;
        case 12:
            SR.color = HSVToRGB(h - .15f, s + .2f, v);
            break;
        case 13:
            SR.color = HSVToRGB(h + .2f, s + .2f, v);
            break;
        case 14:
            SR.color = HSVToRGB(h + .08f, s + .2f, v);
            break;
        case 15:
            SR.color = HSVToRGB(h + .09f, s + .2f, v);
            break;
        case 16:
            SR.color = HSVToRGB(h + .1f, s + .2f, v);
            break;
        case 17:
            SR.color = HSVToRGB(h + .09f, s + .2f, v);
            break;
        case 18:
            SR.color = HSVToRGB(h, s - .5f, v);
            break;
        case 19:
            // ID 19 brightens in RGB instead, adding 0.2 to each channel. The three-argument Color
            // constructor sets alpha to 1.
            SR.color = new Color(PlayerColor.r + .2f, PlayerColor.g + .2f, PlayerColor.b + .2f);
            break;
        case 20:
            SR.color = HSVToRGB(h - .05f, s - .2f, v);
            break;
        case 21:
            SR.color = HSVToRGB(h - .07f, s - .2f, v);
            break;
        case 22:
            SR.color = HSVToRGB(h + .1f, s, v);
            break;
        case 23:
            SR.color = HSVToRGB(h + .1f, s, v);
            break;
        case 24:
            SR.color = HSVToRGB(h + .05f, s, v);
            break;
        case 25:
            SR.color = HSVToRGB(h + .8f, s, v);
            break;
        case 26:
            SR.color = HSVToRGB(h + .1f, s + .2f, v);
            break;
        case 27:
            SR.color = HSVToRGB(h + .1f, s + .1f, v);
            break;
        case 28:
            SR.color = HSVToRGB(h + .06f, s, v);
            break;
        case 29:
            SR.color = HSVToRGB(h + .11f, s, v);
            break;
        case 30:
            SR.color = HSVToRGB(h - .025f, s, v);
            break;
        }

    }
}
