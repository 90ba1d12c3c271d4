/*
 * Shows a timed loading screen, then moves to the scene named by the static loadingLevel. Start
 * runs as a coroutine: it picks a random tip, activates the UI group for MainMenu.screenWidth, and
 * loads that group's background and tip textures from Resources. After a fixed wait it either
 * loads loadingLevel directly or, for "MainMenu", sets the menu state and picks a device-specific
 * menu scene.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public int randNum;
    public GUITexture iPhoneTip;
    public GUITexture iPhone4Tip;
    public GUITexture iPadTip;
    public GUITexture iPhoneBG;
    public GUITexture iPhone4BG;
    public GUITexture iPadBG;
    public GameObject iPadGroup;
    public GameObject iPhoneGroup;
    public GameObject iPhone4Group;

    public bool doOnce = false;
    /// <summary>
    /// Static, so its value when Start runs decides the destination.
    /// </summary>
    static public string loadingLevel = "GamePlay";

    public IEnumerator Start()
    {
        // The integer overload excludes the upper bound, giving 1 to 5; for example, 3 on a
        // 960-wide screen loads "Tips/tip3@2x".
        randNum = Random.Range(1, 6);

        // A network game loading a level other than the menu dismisses the Game Center modal view
        // first.
        if (GamePlay.theGameType == GamePlay.gmNetworkNormal && loadingLevel != "MainMenu")
            GameCenterBinding.DismissModalView();

        if (MainMenu.screenWidth == 1024)
        {
            iPadGroup.SetActiveRecursively(true);
            iPadBG.texture = (Texture) Resources.Load("Menus/iPad/Select Ball Screen/grassBackground", typeof(Texture2D));
            iPadTip.texture = (Texture) Resources.Load("Tips/tip" + randNum + "-iPad", typeof(Texture2D));
            // The 1024 and 960 layouts wait 6.5 seconds, and every other width waits 5 seconds.
            yield return new WaitForSeconds(6.5f);
        }
        else if (MainMenu.screenWidth == 960)
        {
            iPhone4Group.SetActiveRecursively(true);
            iPhone4BG.texture = (Texture) Resources.Load("Menus/iPhone 4/Main Menus/grassBackground", typeof(Texture2D));
            iPhone4Tip.texture = (Texture) Resources.Load("Tips/tip" + randNum + "@2x", typeof(Texture2D));
            yield return new WaitForSeconds(6.5f);
        }
        else
        {
            iPhoneGroup.SetActiveRecursively(true);
            iPhoneBG.texture = (Texture) Resources.Load("Menus/iPhone/Main Menus/grassBackground", typeof(Texture2D));
            iPhoneTip.texture = (Texture) Resources.Load("Tips/tip" + randNum, typeof(Texture2D));
            yield return new WaitForSeconds(5f);
        }

        // "MainMenu" is never loaded as a scene name; it is mapped to a platform menu scene
        // instead.
        if (loadingLevel == "MainMenu")
        {
            MainMenu.gameState = MainMenu.State.maingMenu;

            if (Application.platform == RuntimePlatform.Android) {
                Application.LoadLevel("Menu_Android_Main");
            }
        else if (iPhoneSettings.model == "iPad" || MainMenu.screenWidth == 1024)
            {
                Debug.Log("   additively: MainMenu_iPad");
                // Only non-Android menus load asynchronously; Android uses the blocking LoadLevel.
                Application.LoadLevelAsync("Menu_iPad_Main");
            }
            else if (MainMenu.screenWidth == 960)
            {
                Debug.Log("   additively: MainMenu_iPhone4");
                Application.LoadLevelAsync("Menu_iPhone4_Main");
            }
            else
            {
                Debug.Log("   additively: MainMenu_iPhone");
                Application.LoadLevelAsync("Menu_iPhone_Main");
            }
        }
        else
            Application.LoadLevel(loadingLevel);
    }
}
