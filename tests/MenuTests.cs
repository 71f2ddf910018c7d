/*
 * Tests the main menu: the level list and its lock rule, the star total, level buttons, the config
 * menu under different platforms and purchases, and the fading panel. Each test sets PlayerPrefs,
 * the platform or store receipts before Host.BuildMainMenu, and reloads scene 0 before building
 * again when those change.
 */
using System.Linq;
using Billing;
using Stores;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Fresh
{
    /// <summary>
    /// Reads the LevelLoadButton of each child of the list, in child order.
    /// </summary>
    static LevelLoadButton[] Buttons(Host.MainMenu menu) =>
        Enumerable.Range(0, menu.list.transform.childCount).Select(i => menu.list.transform.GetChild(i).GetComponent<LevelLoadButton>()).ToArray();

    [Fact]
    public void LevelListShowsEveryLevelWithItsStarsAndLocksByTheTotal()
    {
        // A five-level host replaces the three-level one from the base, so the list has five
        // buttons.
        Host.Start(5);
        PlayerPrefs.SetInt("Level0_1", 3);
        PlayerPrefs.SetInt("Level0_2", 3);
        PlayerPrefs.SetInt("Level0_3", 2);
        PlayerPrefs.SetInt("Level0_4", 1);
        LevelLoadButton[] buttons = Buttons(Host.BuildMainMenu());
        Assert.Equal(new[] { "Level0_1", "Level0_2", "Level0_3", "Level0_4", "Level0_5" }, buttons.Select(b => b.name));
        Assert.Equal("4", buttons[3].txt.text);
        // Level 3 saved 2 stars, so only its first two star images show.
        Assert.Equal(new[] { true, true, false }, new[] { buttons[2].star1, buttons[2].star2, buttons[2].star3 }.Select(s => s.gameObject.activeSelf));
        // 9 stars in all open level 4, which needs 8.8, and not level 5, which needs 11.
        Assert.Equal(new[] { true, true, true, true, false }, buttons.Select(b => b.GetComponent<Button>().interactable));
    }

    [Fact]
    public void StarsCounterShowsTheSavedTotal()
    {
        PlayerPrefs.SetInt("Level0_1", 3);
        PlayerPrefs.SetInt("Level0_3", 1);
        // 3 + 1 from the two saved levels; levels with nothing saved add nothing.
        Assert.Equal("4", Host.BuildMainMenu().stars.text);
    }

    [Fact]
    public void LevelButtonHidesTheBannerLoadsItsLevelAndClicks()
    {
        var button = Buttons(Host.BuildMainMenu())[1];
        var sound = button.GetComponent<AudioSource>();
        // The banner is up on the main menu, and clicking a level hides it, loads the level and
        // plays one click.
        Assert.True(Advertisement.bannerShowing);
        Assert.Empty(sound.played);
        Host.Click(button.GetComponent<Button>());
        Assert.False(Advertisement.bannerShowing);
        Assert.Equal("Level0_2", SceneManager.GetActiveScene().name);
        Assert.Equal("click", sound.played.Single().name);
    }

    [Fact]
    public void ConfigMenuShowsWhatThePlatformAndPurchasesAllowAndSavesTheMusicSetting()
    {
        Store.receipts.Add(Purchaser.kProductIDNoAD);
        Application.platform = RuntimePlatform.IPhonePlayer;
        // On iPhone with the no-ads receipt, restore is offered, the no-ads button is hidden and
        // no banner appears.
        var menu = Host.BuildMainMenu();
        Assert.True(menu.config.restorePurchases.gameObject.activeSelf);
        Assert.False(menu.config.noAdButton.gameObject.activeSelf);
        Assert.False(Advertisement.bannerShowing);

        Store.receipts.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        SceneManager.LoadScene(0);
        menu = Host.BuildMainMenu();
        Assert.False(menu.config.restorePurchases.gameObject.activeSelf);
        Assert.False(menu.config.openAllButton.gameObject.activeSelf);
        Assert.True(menu.config.noAdButton.gameObject.activeSelf);
        Assert.True(menu.config.musicToggle.isOn);
        menu.config.musicToggle.isOn = false;
        menu.config.OnMusicToggleChanged(false);
        // Each GetInt default is the opposite of the expected value, so a pass proves Music was
        // written: 0 here, and 1 after the toggle is turned back on.
        Assert.Equal((0, true, 0f), (PlayerPrefs.GetInt("Music", 1), AudioListener.pause, AudioListener.volume));

        Application.platform = RuntimePlatform.WindowsPlayer;
        SceneManager.LoadScene(0);
        menu = Host.BuildMainMenu();
        Assert.True(menu.config.openAllButton.gameObject.activeSelf);
        // OpenAll writes 3 stars even for Level0_20, past the host's level count, and the toggle
        // reflects the 0 saved above.
        menu.config.OpenAll();
        Assert.Equal(3, PlayerPrefs.GetInt("Level0_20", 0));
        Assert.False(menu.config.musicToggle.isOn);
        menu.config.musicToggle.isOn = true;
        menu.config.OnMusicToggleChanged(true);
        Assert.Equal((1, false, 1f), (PlayerPrefs.GetInt("Music", 0), AudioListener.pause, AudioListener.volume));
    }

    [Fact]
    public void PanelFadesOverFramesAndTakesInputOnlyWhileShown()
    {
        var panel = Host.BuildMainMenu().panel;
        var group = panel.GetComponent<CanvasGroup>();
        panel.FadeOut();
        for (int i = 0; i < 30; i++)
            Engine.Frame();
        Assert.Equal((0f, false, false), (group.alpha, group.interactable, group.blocksRaycasts));
        panel.FadeIn();
        Engine.Frame();
        // After a single frame the alpha must lie strictly between the ends, which shows the fade
        // is gradual.
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        for (int i = 0; i < 30; i++)
            Engine.Frame();
        Assert.Equal((1f, true, true), (group.alpha, group.interactable, group.blocksRaycasts));

        panel.ExitGame();
        Assert.True(Application.quitRequested);
        // On iPhone the exit button is not shown.
        Application.platform = RuntimePlatform.IPhonePlayer;
        SceneManager.LoadScene(0);
        Assert.False(Host.BuildMainMenu().panel.exitButton.activeSelf);
    }
}
