/*
 * Plays the GamePlay scene, and once MenuScene, from a fresh save and checks fighting, timers,
 * lifting and throwing, progress, pause and the camera. Level loads a level and by default lets
 * 14.6 seconds pass so the instructions are over. Engine.Run and the "wait" command advance game
 * time. Do sends commands and fails the test on any reply that starts with "Can't". Objects are
 * found by path, and the tests reach a second object of the same name as "Name#2".
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static Game;

public class GamePlayTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts on an emptied save at time
    /// scale 1, level 1, mission 1 and the first character.
    /// </summary>
    public GamePlayTests() => Fresh();

    [Fact]
    public void LevelPutsTheChosenCharacterAtItsStartAndSpawnsItsEnemies()
    {
        // Character indices start at zero, so 1 picks the second character: Player2 must show and
        // Player1 stay hidden.
        Constants.selectedCharacter = 1;
        // The instructions are not skipped, so the checks read the scene just after it spawns.
        Level(6, false);
        var level = (LevelDetails)Resources.Load("LevelDetails/lvl6", typeof(LevelDetails));
        Assert.True(Shown("Player2"));
        Assert.False(Shown("Player1"));
        Assert.Equal(level.player.position.z, Obj("Player2").transform.position.z);
        Assert.Equal(3, Constants.totalEnemies);
        // Both plain enemies start at 20 health and the gangster at 30, three in all, matching
        // totalEnemies.
        Assert.Equal(new[] { 20f, 20f }, new[] { "Enemy(Clone)", "Enemy(Clone)#2" }.Select(e => Get<HealthController>(e).power));
        // The second clone's x matching enemies[1] shows that clones are spawned in the order of
        // the level's list.
        Assert.Equal(level.enemies[1].transform.position.x, Obj("Enemy(Clone)#2").transform.position.x);
        Assert.Equal(30, Get<HealthController>("Gangster(Clone)").power);
        var hud = Get<Hudscript>("HUD");
        // Level 6 gives a 90-second clock and a reward of 50.
        Assert.Equal((90f, 50), (hud.totalTime, hud.levelReward));
    }

    [Fact]
    public void InstructionsTypeTheirLinesThenHandOverToTheFight()
    {
        Level(1, false);
        Engine.Run(1);
        string typed = Get<Text>("InstructionText").text;
        // The text must be a prefix longer than three characters, so typing is under way but the
        // line is not finished.
        Assert.True(typed.Length > 3 && "Punch and kick every enemy down.".StartsWith(typed), typed);
        // Enemies stay disabled while the instructions run.
        Assert.False(Get<EnemyAI>("Enemy(Clone)").enabled);
        // The 1 second above plus 13.6 seconds here make the same 14.6 seconds that Level waits
        // when it skips the instructions.
        Engine.Run(13.6f);
        Assert.False(Shown("InstructionPanel"));
        Assert.True(Shown("gameplayUI") && Shown("controlFreakUI"));
        Assert.True(Get<EnemyAI>("Gangster(Clone)").enabled && Get<NavMeshAgent>("Gangster(Clone)").enabled);
    }

    [Fact]
    public void EnemyChasesAttacksAndItsLimbHurtsThePlayerOnceASecond()
    {
        Level(1);
        GameObject enemy = Obj("Enemy(Clone)"), player = Obj("Player1");
        float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
        Engine.Run(1);
        // In one second the enemy must close more than 2 units of the gap to the player.
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < distance - 2);
        var anim = enemy.GetComponent<Animator>();
        bool attacked = false;
        // Attacks are picked at random; a swing's isAttacking lasts one frame.
        for (int i = 0; i < 90; i++)
        {
            Engine.Frame();
            attacked |= anim.GetBool("isAttacking") || anim.GetBool("leftPunch") || anim.GetBool("rightPunch");
        }
        Assert.True(attacked);

        // Two touches in the same instant hurt only once, because the second falls inside the
        // one-second gap. Power goes from 100 to 90, and the bar reads 90/100 = 0.9.
        Do("Enemy(Clone) L_Arm_collider_enable", "touch Enemy(Clone)/L_Arm Player1", "touch Enemy(Clone)/L_Arm Player1");
        Assert.Equal(90, player.GetComponent<HealthController>().power);
        Assert.Equal(0.9f, Get<Image>("PlayerHealthBar").fillAmount, 3);
        // After 1.1 seconds the gap has passed, so a third touch hurts again: 90 to 80.
        Do("wait 1.1", "touch Enemy(Clone)/L_Arm Player1");
        Assert.Equal(80, player.GetComponent<HealthController>().power);
    }

    [Fact]
    public void PunchesKicksAndTheSpecialAttackAnimateAndKillingEveryEnemyWins()
    {
        Level(1);
        var anim = Get<Animator>("Player1");
        Do("HUD OnPunchPress", "HUD OnKickPressed", "press Punch", "wait 0.05");
        Assert.True(anim.GetBool("punch") && (anim.GetBool("punchL") || anim.GetBool("punchR")));
        Assert.True(anim.GetBool("kickL") || anim.GetBool("kickR"));
        // Plain punches and kicks leave the cover low; the special attack then fills it above 0.9.
        Assert.True(Get<Image>("loadingCover").fillAmount < 0.2f);
        Do("HUD OnSpecialAttackPressed", "wait 0.05");
        Assert.True(anim.GetBool("SpecialAttack"));
        Assert.True(Shown("loadingCover") && Get<Image>("loadingCover").fillAmount > 0.9f);

        Punch("Enemy(Clone)", 1);
        // One hit takes 10 from the enemy's 20, and the bar reads 10/20 = 0.5. A second hit kills
        // it, and the gangster's 30 needs three.
        Assert.Equal(10, Get<HealthController>("Enemy(Clone)").power);
        Assert.Equal(0.5f, Get<Image>("Enemy(Clone)/healthBar").fillAmount);
        Punch("Enemy(Clone)", 1);
        Punch("Gangster(Clone)", 3);
        // Coins are credited at the last kill, but the win screen shows only after about 3
        // seconds.
        Assert.False(Shown("levelCompleteScreen"));
        Assert.Equal(120, GameData.GetRewardCoin());
        Engine.Run(3);
        Assert.True(Shown("levelCompleteScreen"));
        Assert.Equal(2, GameData.GetCurrentLevel());
    }

    [Fact]
    public void EscapeLevelEndsAtTheFinishAndItsMissionOpensTheNext()
    {
        // Level 4 is saved as the current level, so winning it moves progress on to level 5 of
        // mission 1.
        GameData.SetCurrentLevel(4);
        Level(4);
        Assert.False(Shown("Finish"));
        Punch("Enemy(Clone)", 2);
        Punch("Gangster(Clone)", 3);
        Engine.Run(3);
        Assert.True(Shown("levelCompleteScreen"));
        Assert.Equal((5, 1), (GameData.GetCurrentLevel(), GameData.GetCurrentMission()));

        Level(5);
        Punch("Enemy(Clone)", 2);
        Punch("Gangster(Clone)", 3);
        Engine.Run(3);
        // Level 5 is not won by the kills alone: only touching Finish ends it and opens level 6 of
        // mission 2.
        Assert.False(Shown("levelCompleteScreen"));
        Do("touch Player1 Finish");
        Assert.True(Shown("levelCompleteScreen"));
        Assert.Equal((6, 2), (GameData.GetCurrentLevel(), GameData.GetCurrentMission()));
    }

    [Fact]
    public void RunningOutOfTimeKillsThePlayerAndFailsTheLevel()
    {
        Level(1);
        // Together with the 14.6 seconds of instructions, the clock runs out, and the player dies
        // before the failed screen shows.
        Engine.Run(76.5f);
        Assert.True(Get<HealthController>("Player1").isDead);
        Assert.False(Shown("levelFailedScreen"));
        Engine.Run(3);
        Assert.True(Shown("levelFailedScreen"));
        Assert.False(Shown("gameplayUI"));
    }

    [Fact]
    public void CarIsLiftedToTheHandThrownIntoAnEnemyAndAHitWrecksTrafficCars()
    {
        Level(1);
        // Standing in reach of the car shows the lift button.
        Do("stay Reach LiftCar");
        Assert.True(Shown("LiftBtn"));
        Do("HUD OnLiftingPressed", "wait 1.05");
        GameObject car = Obj("LiftCar");
        // After about a second the car sits at carTransform's height, under liftCarParent.
        Assert.Equal(Obj("carTransform").transform.position.y, car.transform.position.y);
        Assert.Equal("liftCarParent", car.transform.parent.gameObject.name);
        Assert.True(Shown("ThrowBtn"));

        Do("HUD OnThrowPressed", "wait 0.35");
        // A throw lets go of the car and hands it back to physics.
        Assert.Null(car.transform.parent);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Do("touch enemyKiller Enemy(Clone)");
        Assert.True(Get<HealthController>("Enemy(Clone)").isDead);

        Do("touch Hand TrafficCar");
        // A hand hit replaces the traffic car with a wrecked clone.
        Assert.DoesNotContain(Engine.Objects, g => g.name == "TrafficCar");
        Assert.Contains(Engine.Objects, g => g.name == "WreckedCar(Clone)");
    }

    [Fact]
    public void PauseStopsTheTimerAndRestartMenuAndNextLoadTheirScenes()
    {
        Level(1, false);
        Engine.Run(3.1f);
        var hud = Get<Hudscript>("HUD");
        Do("HUD Paused", "wait 3");
        Assert.True(Shown("pauseScreen"));
        // The pause held the clock at 88 through the 3 seconds.
        Assert.Equal(88, hud.remTime);
        Do("HUD OnResumePressed", "wait 2");
        Assert.False(Shown("pauseScreen"));
        // After resuming, two seconds take the clock from 88 to 86.
        Assert.Equal(86, hud.remTime);
        // A click lands in the frame in which the timer's second ends: that frame's time has passed already.
        Do("HUD Paused");
        Time.timeScale = 1;
        // Time scale is set back to 1 so that time advances. The 5-second limit turns a run that
        // never returns into a test failure.
        Assert.True(Task.Run(() => Engine.Run(1.1f)).Wait(5000), "the timer spins while paused");

        Do("HUD OnRestartPressed");
        Assert.Equal("LoadingScene", Engine.sceneName);
        Level(1, false);
        Do("HUD OnMenuPressed");
        Assert.Equal("MenuScene", Engine.sceneName);
        Level(19, false);
        Do("HUD OnNextPressed");
        Assert.Equal(("GamePlay", 20), (Engine.sceneName, Constants.selectedLevel));
        Do("HUD OnNextPressed");
        // A second Next from level 20 leaves the level at 20.
        Assert.Equal(20, Constants.selectedLevel);
    }

    [Fact]
    public void CameraTurnsToThePlayerAndZoomsAndMenuObjectsTurn()
    {
        Level(1, false);
        Transform camera = Obj("Camera").transform;
        Engine.Run(0.1f);
        // After 0.1 seconds the camera must point at the player within one degree.
        Assert.True(Vector3.Angle(camera.forward, Obj("Player1").transform.position - camera.position) < 1);
        Assert.Equal(60, Get<Camera>("Camera").fieldOfView);
        Engine.Run(3.1f);
        Assert.True(Get<Camera>("Camera").fieldOfView < 60);

        Load("MenuScene");
        Engine.Run(1);
        // After one second RotatingObject has turned about 30 degrees and RotationHelper about 10.
        Assert.InRange(Vector3.Angle(Obj("RotatingObject").transform.forward, Vector3.forward), 29, 31);
        Assert.InRange(Vector3.Angle(Obj("RotationHelper").transform.forward, Vector3.forward), 9, 11);
        Transform rotating = Obj("RotatingObject").transform;
        Quaternion tilt = Quaternion.Euler(20, 0, 0);
        rotating.rotation = tilt;
        Engine.Run(1);
        // The turn is added on the right of the tilt, as Transform.Rotate does, so it happens
        // about the object's own tilted axis.
        Assert.True(Vector3.Angle(rotating.forward, tilt * Quaternion.Euler(0, 30, 0) * Vector3.forward) < 1);
    }
}
