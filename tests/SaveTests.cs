/*
 * Checks a fresh save's starting coins, level and mission, that levels stop at 20 and missions at
 * 4, and that coins reach the save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void NewSaveStartsWithCoinsLevelAndMissionAndProgressStopsAtTheLastOnes()
    {
        Game.Fresh();
        Assert.Equal(100, GameData.GetRewardCoin());
        Assert.Equal(1, GameData.GetCurrentLevel());
        Assert.Equal(1, GameData.GetCurrentMission());

        GameData.SetCurrentLevel(20);
        // Level 21 is past the last level, so the stored level stays 20.
        GameData.SetCurrentLevel(21);
        GameData.SetCurrentMission(4);
        GameData.SetCurrentMission(5);
        GameData.SetRewardCoin(40);
        Assert.Equal(20, GameData.GetCurrentLevel());
        Assert.Equal(4, GameData.GetCurrentMission());
        Assert.Contains("TotalReward=40", File.ReadAllText(Game.SaveFile));
    }
}
