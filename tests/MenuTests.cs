/*
 * Tests the main menu and the pick-up button. The menu tests build it with Scene.Menu, drive it
 * with button methods and Escape presses, and check which panels are active, the SOUND preference,
 * AudioListener.pause and Host.log. The last test feeds touches and a click into the player's
 * Pickable and reads InputComponent.useHold.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Reads the sprite on the child named soundOnButton, which the menu swaps between SoundOn and
    /// SoundOff.
    /// </summary>
    static Sprite SoundSprite(Playmenue menu)
    {
        return menu.menuButtons.transform.FindChild("soundOnButton").GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Presses Escape for exactly one frame.
    /// </summary>
    static void Back()
    {
        Host.keys.Add(KeyCode.Escape);
        Host.Step(Scene.Frame);
    }

    [Fact]
    public void TheMenuStartsOnItsButtonsWithAnAdAndTheSavedSoundSetting()
    {
        Playmenue menu = Scene.Menu();
        Host.Step(Scene.Frame);
        Assert.False(menu._levelscreen.activeSelf || menu.quitDialog.activeSelf);
        Assert.True(menu.menuButtons.activeSelf);
        // Starting the menu makes two ad-service calls (cache, then show) and nothing else.
        Assert.Equal(new[] { "Chartboost cacheInterstitial Default", "Chartboost showInterstitial Default" }, Host.log);
        Assert.False(AudioListener.pause);
        Assert.Same(menu.SoundOn, SoundSprite(menu));
        // OnApplicationPause reads the SOUND preference again, so a 0 mutes audio and swaps the
        // button sprite.
        PlayerPrefs.SetInt("SOUND", 0);
        menu.SendMessage("OnApplicationPause");
        Assert.True(AudioListener.pause);
        Assert.Same(menu.SoundOff, SoundSprite(menu));
    }

    [Fact]
    public void BackOpensAndClosesTheQuitDialogAndItsButtonsCloseOrQuit()
    {
        Playmenue menu = Scene.Menu();
        Host.Step(Scene.Frame);
        // Escape toggles the quit dialog and hides the buttons while it is open.
        Back();
        Assert.True(menu.quitDialog.activeSelf);
        Assert.False(menu.menuButtons.activeSelf);
        Back();
        Assert.False(menu.quitDialog.activeSelf);
        Back();
        // No closes the dialog and brings the buttons back; Yes quits.
        menu.NoButtonClick();
        Assert.True(menu.menuButtons.activeSelf);
        Back();
        Assert.True(menu.quitDialog.activeSelf);
        menu.YesButtonClick();
        Assert.Equal("Quit", Host.log[Host.log.Count - 1]);
    }

    [Fact]
    public void PlayShowsTheLevelScreenAndAnAdAndBackNoLongerOpensTheDialog()
    {
        Playmenue menu = Scene.Menu();
        Host.Step(Scene.Frame);
        // Help hides the buttons. Play opens the level screen and shows an ad, and after that
        // Escape leaves the dialog closed.
        menu.HelpButtonClick();
        Assert.False(menu.menuButtons.activeSelf);
        menu.PlayButtonClick();
        Assert.True(menu._levelscreen.activeSelf);
        Assert.Equal("AdMob interstitial Show", Host.log[Host.log.Count - 1]);
        Back();
        Assert.False(menu.quitDialog.activeSelf);
    }

    [Fact]
    public void SoundFlipsTheSavedSettingWhichALaterMenuReads()
    {
        Playmenue menu = Scene.Menu();
        Host.Step(Scene.Frame);
        // Each press flips SOUND between 1 and 0 and updates pause and the sprite to match.
        menu.SoundButtonClick();
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
        Assert.True(AudioListener.pause);
        Assert.Same(menu.SoundOff, SoundSprite(menu));
        menu.SoundButtonClick();
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
        Assert.False(AudioListener.pause);
        Assert.Same(menu.SoundOn, SoundSprite(menu));
        // The third press saves 0. The new menu reads that on start and mutes again even though
        // pause was cleared by hand.
        menu.SoundButtonClick();
        Object.Destroy(menu.gameObject);
        Playmenue later = Scene.Menu();
        AudioListener.pause = false;
        Host.Step(Scene.Frame);
        Assert.True(AudioListener.pause);
        Assert.Same(later.SoundOff, SoundSprite(later));
    }

    [Fact]
    public void LinksOpenTheirPagesAndShareHandsTitleAndUrlToTheAndroidPlugin()
    {
        Playmenue menu = Scene.Menu();
        // Each link method opens its own page in order. Share creates the Android Java class, gets
        // its instance and calls ShareOnClick with the title and the link joined by a newline.
        menu.MoreButtonClick();
        menu.rateus();
        menu.facebook();
        menu.tiwiter();
        menu.CommandoTerroristShootout();
        menu.share();
        Assert.Equal(new[]
        {
            "OpenURL https://play.google.com/store/apps/developer?id=Example+Games",
            "OpenURL market://details?id=com.examplegames.counter.enemy.strike",
            "OpenURL https://www.facebook.com/examplegames/",
            "OpenURL https://twitter.com/examplegames",
            "OpenURL https://play.google.com/store/apps/details?id=com.examplegames.CommandoTerroristShootout&hl=en",
            "AndroidJavaClass com.myplugin.test.ShareClass",
            "com.myplugin.test.ShareClass.instance()",
            "com.myplugin.test.ShareClass.ShareOnClick(Counter Strike Black ops2\nhttps://play.google.com/store/apps/dev?id=com.examplegames.counter.enemy.strike)",
        }, Host.log);
    }

    [Fact]
    public void ThePickUpButtonHoldsUseWhileTouchedByTheSameFingerOrClicked()
    {
        FPSPlayer player = Scene.Player(Vector3.zero);
        player.gameObject.AddComponent<Pickable>();
        Host.Step(Scene.Frame);
        // A point at 70% width and 40% height lies inside the pick-up button.
        Vector2 inside = new Vector2(0.7f * Screen.width, 0.4f * Screen.height);
        Input.touches = new[] { new Touch { fingerId = 1, position = inside, phase = TouchPhase.Began } };
        Host.Step(Scene.Frame);
        // Touching the button does nothing until pickableitem is set.
        Assert.False(player.InputComponent.useHold);
        player.pickableitem = true;
        Host.Step(Scene.Frame);
        Assert.True(player.InputComponent.useHold);
        // The end of a different finger's touch is ignored; only the finger that started the hold
        // releases it.
        Input.touches = new[] { new Touch { fingerId = 2, position = inside, phase = TouchPhase.Ended } };
        Host.Step(Scene.Frame);
        Assert.True(player.InputComponent.useHold);
        Input.touches = new[] { new Touch { fingerId = 1, position = inside, phase = TouchPhase.Canceled } };
        Host.Step(Scene.Frame);
        Assert.False(player.InputComponent.useHold);
        // A touch at 90% height is outside the button. A hold that started inside is released when
        // the same finger ends outside.
        Vector2 outside = new Vector2(0.7f * Screen.width, 0.9f * Screen.height);
        Input.touches = new[] { new Touch { fingerId = 1, position = outside, phase = TouchPhase.Began } };
        Host.Step(Scene.Frame);
        Assert.False(player.InputComponent.useHold);
        Input.touches = new[] { new Touch { fingerId = 1, position = inside, phase = TouchPhase.Began } };
        Host.Step(Scene.Frame);
        Input.touches = new[] { new Touch { fingerId = 1, position = outside, phase = TouchPhase.Ended } };
        Host.Step(Scene.Frame);
        Assert.False(player.InputComponent.useHold);
        Input.touches = new Touch[0];
        // With no touches, a mouse click at 60% height inside the button also sets useHold, and it
        // clears pickableitem.
        Host.click = new Vector2(0.7f * Screen.width, 0.6f * Screen.height);
        Host.Step(Scene.Frame);
        Assert.True(player.InputComponent.useHold);
        Assert.False(player.pickableitem);
    }
}
