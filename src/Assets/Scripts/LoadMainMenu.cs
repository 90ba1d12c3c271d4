/*
 * Picks a main menu scene in Awake from the platform and screen width, then loads it with
 * LoadLevel, which replaces the current scene; the GUITexture fields are not read here.
 */
using UnityEngine;

public class LoadMainMenu : MonoBehaviour
{
    public GUITexture iPhoneBG;
    public GUITexture iPhone4BG;
    public GUITexture iPadBG;

    public void Awake()
    {
        Debug.Log("About to additively load Main Menu");
        useGUILayout = false;
        var screenWidth = Screen.width;

        // Android is tested first, so Android never reaches the width checks; an iPad model or
        // 1024 width wins over the 960 test.
        if (Application.platform == RuntimePlatform.Android) {
            Application.LoadLevel("Menu_Android_Main");
        }
        else if (iPhoneSettings.model == "iPad" || screenWidth == 1024)
        {
            Debug.Log("   additively: MainMenu_iPad");
            Application.LoadLevel("Menu_iPad_Main");
        }
        else if (screenWidth == 960)
        {
            Debug.Log("   additively: MainMenu_iPhone4");
            Application.LoadLevel("Menu_iPhone4_Main");
        }
        else
        {
            Debug.Log("   additively: MainMenu_iPhone");
            Application.LoadLevel("Menu_iPhone_Main");
        }
    }
}
