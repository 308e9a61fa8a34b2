using UnityEngine;

// The game's settings, which the menu sets before it loads the game.
public class WindowManager : MonoBehaviour {
    public enum LevelTheme { Gothic, SciFi, City, Jungle, Egypt, Horror, Gothic2, Mystery }
    public static LevelTheme CurrentTheme;
    public static Color PlayerColor;
    public static Color CloudColor;
    public static float CameraDistance;
    public static float Difficulty;
    public static bool AndroidVersion;
}
