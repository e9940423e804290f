/*
 * Runs the main menu. Start hides the level screen and quit dialog, shows the menu buttons, caches
 * and shows a Chartboost interstitial, and applies the saved sound setting. The PlayerPrefs key
 * SOUND (default 1 = on, 0 = off) is read by Start, OnApplicationPause and SoundButtonClick, and
 * only SoundButtonClick writes it. The _exit flag decides whether Escape may toggle the quit
 * dialog. Other buttons open store or social pages or call SocialNetworks.ShareURL.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.UI;

public class Playmenue : MonoBehaviour
{
	public GameObject _levelscreen , _loadingScreen , menuButtons  , quitDialog;
	public Slider sld;
	public Sprite SoundOff, SoundOn;
	[HideInInspector]
	public bool _exit ;
	bool showQuit;
	/// <summary>
	/// Re-applies the saved sound choice whenever Unity reports a pause change, so a game muted
	/// from the menu stays muted after it resumes.
	/// </summary>
	void  OnApplicationPause()
		{
				if( PlayerPrefs.GetInt("SOUND",1) == 0)
				{
					AudioListener.pause  = true;
					menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOff;
				}
				else
				{
					AudioListener.pause  = false;
					menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOn;
				}
		}
	void  Awake (){
		
	}
	
	
	
	void  Start (){
		_levelscreen.SetActive(false);
		quitDialog.SetActive(false);
		menuButtons.SetActive(true);

		// The default-location interstitial is cached here, and ShowChartboost asks to show it
		// straight after.
		Chartboost.cacheInterstitial(CBLocation.Default);
		
		StartCoroutine(ShowChartboost());
				// Setting _exit to true lets Escape toggle the quit dialog while the main menu is
				// up.
				_exit = true;
				if( PlayerPrefs.GetInt("SOUND",1) == 0)
				{
					AudioListener.pause  = true;
					menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOff;
				}
				else
				{
					AudioListener.pause  = false;
					menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOn;
				}
	}
	IEnumerator ShowChartboost()
		{
			Chartboost.showInterstitial(CBLocation.Default);
			
		yield return new WaitForSeconds(0.1f);
		}

	void  Update (){
	
		// On Android the Back button arrives as KeyCode.Escape. The press is ignored once
		// PlayButtonClick has cleared _exit.
		if(Input.GetKeyDown(KeyCode.Escape)  && _exit)
		{
			// Each Back press flips the dialog, so showQuit must match its visibility.
			showQuit = !showQuit;
						if(showQuit)
						{
			quitDialog.SetActive(true);
			menuButtons.SetActive(false);
		}
				else
				{
					quitDialog.SetActive(false);
					menuButtons.SetActive(true);
				}
		}
	}
	
	
	
	
	public  void  PlayButtonClick (){
		menuButtons.SetActive(false);
		_levelscreen.SetActive(true);
		admobe.interstitial.Show();
		// Clearing _exit stops Escape from opening the quit dialog over the level screen. In this
		// class only Start sets it back to true.
		_exit = false;
	}
	public  void  MoreButtonClick (){
		
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
		
	}

	public  void  HelpButtonClick (){
		
		menuButtons.SetActive(false);
		
	}
	/// <summary>
	/// Flips SOUND between 1 and 0, pausing or resuming all audio through AudioListener.pause and
	/// swapping the button sprite. For example, a stored 1 becomes 0, audio pauses, and SoundOff is
	/// shown.
	/// </summary>
	public  void  SoundButtonClick (){
		
		if( PlayerPrefs.GetInt("SOUND",1) == 1)
		{
			PlayerPrefs.SetInt("SOUND",0);
			AudioListener.pause  = true;
			menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOff;
		}
		else
		{
			PlayerPrefs.SetInt("SOUND",1);
			AudioListener.pause  = false;
			menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite = SoundOn;
		}
		
	}
	
	public  void  YesButtonClick (){
		
		Application.Quit();
		
	}
	
	public  void  NoButtonClick (){
		// Resetting showQuit means the next Escape press opens the dialog again instead of
		// toggling it shut.
		showQuit = false;
		quitDialog.SetActive(false);
		menuButtons.SetActive(true);
		
	}
	public void share()
	{

		SocialNetworks.ShareURL("Counter Strike Black ops2", "https://play.google.com/store/apps/dev?id=com.examplegames.counter.enemy.strike");


	}
	public  void  rateus (){
		Application.OpenURL("market://details?id=com.examplegames.counter.enemy.strike");
	}
	public  void  facebook (){
		Application.OpenURL("https://www.facebook.com/examplegames/");
	}
	public  void  tiwiter (){
		Application.OpenURL("https://twitter.com/examplegames");
	}

	public void CommandoTerroristShootout()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.CommandoTerroristShootout&hl=en");
	}
	
}
