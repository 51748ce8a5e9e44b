/*
 * Plays the Splash and MenuScene scenes on a fresh save. Each test loads a scene, advances time
 * with Engine.Run or the "wait" command, and presses menu buttons through Do. It then checks which
 * objects show, button states, texts, the scene name and saved coins and progress through
 * PlayerPrefs and GameData.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    public MenuTests() => Fresh();

    [Fact]
    public void SplashFillsItsBarThenLoadsTheMenu()
    {
        Load("Splash");
        Engine.Run(1);
        // A bar near half after one second fills at about 0.5 per second.
        Assert.InRange(Get<Image>("startLoading/loadingBar").fillAmount, 0.45f, 0.55f);
        Engine.Run(1.9f);
        Assert.Equal("Splash", Engine.sceneName);
        Engine.Run(0.2f);
        // MenuScene replaces Splash between 2.9 and 3.1 seconds.
        Assert.Equal("MenuScene", Engine.sceneName);
    }

    [Fact]
    public void MenuShowsTheWalletWalksItsScreensAndLeavesOnlyOnYes()
    {
        GameData.SetRewardCoin(250);
        Load("MenuScene");
        Engine.Run(1.9f);
        Assert.Equal("$ 250", Get<Text>("Wallet").text);
        Assert.True(Shown("loadingPanel"));
        Engine.Run(0.2f);
        // The loading panel covers the menu for about two seconds, going between 1.9 and 2.1
        // seconds.
        Assert.False(Shown("loadingPanel"));

        Do("Menu OnPlayBtnPressed", "1 SelectPressed", "Menu OnMissionPressed 1");
        Assert.True(Shown("LevelSelectionScreen"));
        Assert.False(Shown("playBtn"));
        Do("Menu OnBackBtnPressed LevelSelection");
        Assert.True(Shown("MissionSelectionScreen"));
        Assert.False(Shown("LevelSelectionScreen"));
        Do("Menu OnMissionPressed 2");
        Assert.True(Shown("Mission2"));
        Assert.False(Shown("Mission1"));
        Do("Menu OnBackBtnPressed LevelSelection", "Menu OnBackBtnPressed MissionSelection");
        Assert.True(Shown("PlayerSelectionScreen"));
        Do("Menu OnBackBtnPressed PlayerSelection");
        Assert.False(Shown("PlayerSelectionScreen"));
        Assert.True(Shown("playBtn") && Shown("menuBG"));

        Do("Menu OnExitPressed");
        Assert.True(Shown("exitScreen"));
        Assert.False(Shown("exitBtn"));
        Do("Menu OnExitNo");
        Assert.False(Shown("exitScreen"));
        Assert.True(Shown("exitBtn"));
        Assert.False(Engine.quit);
        // Console output is captured because rating prints a store address that holds the package
        // name. Only Yes sets quit.
        string output = Output(() => Do("Menu OnRateUs", "Menu OnExitYes"));
        Assert.Contains("details?id=" + AdIds.PackageName, output);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CardsLockWhatTheCoinsDoNotCoverAndBuyingTakesThePrice()
    {
        GameData.SetRewardCoin(700);
        Load("MenuScene");
        Do("Menu OnPlayBtnPressed", "wait 0.1");
        Assert.True(Shown("1/Select"));
        Assert.True(Shown("2/BuyBtn") && Shown("3/BuyBtn"));

        Do("3 BuyBtnPressed", "wait 0.1");
        // Buying card 3 takes 600 of the 700 coins and saves P3 as 1.
        Assert.Equal(100, GameData.GetRewardCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("P3"));
        Assert.True(Shown("3/Select"));
        Assert.False(Shown("3/BuyBtn"));
        // The 100 coins left no longer cover card 2, so it shows Locked instead of its buy button.
        Assert.True(Shown("2/Locked"));
        Assert.False(Shown("2/BuyBtn"));

        Do("3 SelectPressed");
        // Card indices start at zero: card 3 gives character 2.
        Assert.Equal(2, Constants.selectedCharacter);
        Assert.True(Shown("MissionSelectionScreen"));
        Assert.False(Shown("PlayerSelectionScreen"));
    }

    [Fact]
    public void SavedProgressOpensMissionsAndLevelsAndALevelLoadsThroughTheLoadingScene()
    {
        GameData.SetCurrentMission(2);
        GameData.SetCurrentLevel(7);
        Load("MenuScene");
        Do("Menu OnPlayBtnPressed", "1 SelectPressed", "wait 0.1");
        Assert.True(Get<Button>("MissionBtn2").interactable);
        Assert.False(Shown("MissionBtn2/Lock"));
        // Saved mission 2 opens missions 1 and 2 only, and saved level 7 marks level 7 as current
        // and locks level 8.
        Assert.False(Get<Button>("MissionBtn3").interactable);
        Assert.True(Shown("MissionBtn3/Lock"));

        Do("Menu OnMissionPressed 2", "wait 0.1");
        Assert.True(Shown("Mission2"));
        Assert.False(Shown("Mission1"));
        Assert.True(Get<Button>("Level7").interactable);
        Assert.True(Shown("Level7/Current"));
        Assert.False(Shown("Level6/Current"));
        Assert.False(Get<Button>("Level8").interactable);
        Assert.True(Shown("Level8/Lock"));

        Do("LevelSelectionScreen LevelSelect 7");
        Assert.Equal("LoadingScene", Engine.sceneName);
        // A chosen level first goes to LoadingScene, which reaches GamePlay within 3.1 seconds
        // with that level selected.
        Engine.Run(3.1f);
        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.Equal(7, Constants.selectedLevel);
    }
}
