/*
 * A tutorial screen with three backgrounds: two tutorial pages and a rules page. When the first
 * touch begins, Update hit-tests it against four GUITexture buttons. buttonPushed then runs the
 * chosen action, flashes that button's pressed texture through the swapTextures coroutine and sets
 * which arrows are shown. swapBackground builds the texture path from the page index and the
 * device. returnToMainMenu loads the menu scene that fits the platform and screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public GUITexture navBackArrow;

	public GUITexture navNextArrow;

	public GUITexture navMenuButton;

	public GUITexture navRulesButton;

	public Texture2D navBackArrowPressed;

	public Texture2D navNextArrowPressed;

	public Texture2D navMenuButtonPressed;

	public Texture2D navRulesButtonPressed;

	public GUITexture pageBackground;

	/// <summary>
	/// The page index runs from 0 to 2, and 2 is the rules page. Next also reaches it, because
	/// numTutorialPages is 2.
	/// </summary>
	private int currentPage;

	private Texture2D tempTexture;

	/// <summary>
	/// Blocks new touches while a push is handled. buttonPushed sets it back at its end, so it is
	/// open again by the next frame.
	/// </summary>
	private bool buttonPushProcessed;

	private int numTutorialPages;

	public void Awake()
	{
		currentPage = 0;
		// Page 0 loads here before numTutorialPages is set. swapBackground does not read that
		// field.
		swapBackground(currentPage);
		buttonPushProcessed = true;
		numTutorialPages = 2;
	}

	public void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began && buttonPushProcessed)
			{
				// Each button is tested on its own, so a touch over several buttons fires each of
				// them in turn.
				if (navRulesButton.HitTest(touch.position))
				{
					buttonPushed("Rules");
				}
				if (navMenuButton.HitTest(touch.position))
				{
					buttonPushed("Menu");
				}
				if (navNextArrow.HitTest(touch.position))
				{
					buttonPushed("Next");
				}
				if (navBackArrow.HitTest(touch.position))
				{
					buttonPushed("Back");
				}
			}
		}
	}

	public IEnumerator swapTextures(GUITexture theButton, Texture2D theHighlightTexture)
	{
		buttonPushProcessed = false;
		// Shows the pressed texture for 0.1 seconds, then puts back the texture saved in
		// tempTexture.
		tempTexture = ((Texture2D)theButton.texture);
		theButton.texture = theHighlightTexture;
		yield return new WaitForSeconds(0.1f);
		theButton.texture = tempTexture;
	}

	public void buttonPushed(string theButtonName)
	{
		buttonPushProcessed = false;
		if (theButtonName != null)
		{
			if (!(theButtonName == "Rules"))
			{
				if (!(theButtonName == "Menu"))
				{
					if (!(theButtonName == "Next"))
					{
						if (theButtonName == "Back")
						{
							StartCoroutine(swapTextures(navBackArrow, navBackArrowPressed));
							// Back stops at page 0 and hides the back arrow there.
							currentPage--;
							if (currentPage <= 0)
							{
								currentPage = 0;
								navNextArrow.gameObject.active = true;
								navBackArrow.gameObject.active = false;
							}
							else
							{
								navNextArrow.gameObject.active = true;
								navBackArrow.gameObject.active = true;
							}
							swapBackground(currentPage);
						}
					}
					else
					{
						StartCoroutine(swapTextures(navNextArrow, navNextArrowPressed));
						currentPage++;
						// Next stops at numTutorialPages, the rules page, and hides the next arrow
						// there. Example: from page 1, Next gives 2.
						if (currentPage >= numTutorialPages)
						{
							currentPage = numTutorialPages;
							navNextArrow.gameObject.active = false;
							navBackArrow.gameObject.active = true;
						}
						else
						{
							navNextArrow.gameObject.active = true;
							navBackArrow.gameObject.active = true;
						}
						swapBackground(currentPage);
					}
				}
				else
				{
					StartCoroutine(swapTextures(navMenuButton, navMenuButtonPressed));
					// The pressed flash is started, but the scene load follows right away.
					returnToMainMenu();
				}
			}
			else
			{
				StartCoroutine(swapTextures(navRulesButton, navRulesButtonPressed));
				// Jumps straight to page 2, ending in the same state as Next reaching the last
				// page.
				swapBackground(2);
				currentPage = 2;
				navNextArrow.gameObject.active = false;
				navBackArrow.gameObject.active = true;
			}
		}
		buttonPushProcessed = true;
	}

	public void swapBackground(int index)
	{
		string resourcePath = string.Empty;
		switch (index)
		{
		case 0:
			resourcePath = "Menus/Tutorial Page/tutorialPage1";
			break;
		case 1:
			resourcePath = "Menus/Tutorial Page/tutorialPage2";
			break;
		case 2:
			resourcePath = "Menus/Tutorial Page/gameRules";
			break;
		}
		bool isIPad = iPhoneSettings.model == "iPad";
		bool isIPadWidth = MainMenu.screenWidth == 1024;
		bool isRetinaWidth = MainMenu.screenWidth == 960;
		// An iPad model or a 1024-wide screen takes the -iPad asset, a 960-wide screen takes @2x,
		// and any other screen uses the base path. Example: index 1 on a 960-wide screen loads
		// tutorialPage2@2x.
		if (isIPad || isIPadWidth)
		{
			resourcePath = RuntimeServices.op_Addition(resourcePath, "-iPad");
		}
		else if (isRetinaWidth)
		{
			resourcePath = RuntimeServices.op_Addition(resourcePath, "@2x");
		}
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("index = ", index), " :: trying to load"), resourcePath));
		pageBackground.texture = (Texture)Resources.Load(resourcePath, typeof(Texture2D));
	}

	public void returnToMainMenu()
	{
		// Android is tested first, so it gets the Android menu at any width. The iPad and 960
		// tests match those in swapBackground.
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel("Menu_Android_Main");
		}
		else if (iPhoneSettings.model == "iPad" || MainMenu.screenWidth == 1024)
		{
			Application.LoadLevel("Menu_iPad_Main");
		}
		else if (MainMenu.screenWidth == 960)
		{
			Application.LoadLevel("Menu_iPhone4_Main");
		}
		else
		{
			Application.LoadLevel("Menu_iPhone_Main");
		}
	}

	public void Main()
	{
	}
}
