// The game's jobs and their rules, played through the example's commands; one test at a time, each from a new start.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private static readonly CharacterState[] Attacks = { CharacterState.Attack1, CharacterState.Attack2 };
    private readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        Console.SetOut(screen);
        Game.Start();
    }

    private int Ads => screen.ToString().Split("[ad: ").Length - 1;
    private static string Scene => SceneManager.GetActiveScene().name;
    private static Transform At(string name) => GameObject.Find(name).transform;
    private static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    private static string Text(string name) => Get<Text>(name).text;
    private static float Health => Get<Image>("Health").fillAmount;
    private static CharacterState State(string name) => (CharacterState)Get<Animator>(name).GetInteger("State");

    private static void Play(params string[] lines) => Array.ForEach(lines, Game.Run);
    private static void Level(string button) => Play("frames 10", "click PlayButton", "click " + button, "frames 10");
    private static void Near(Vector3 position, float x, float y, float z) => Assert.InRange(Vector3.Distance(new Vector3(x, y, z), position), 0, 0.02f);

    private static void Knob(float x, float y)
    {
        Vector2 knob = ((RectTransform)At("Knob")).anchoredPosition;
        Near(new Vector3(knob.x, knob.y), x, y, 0);
    }

    /// <summary>Presses Attack on every frame, as a player does.</summary>
    private static void Mash(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
            Play("click Attack", "frames 1");
    }

    private static void KillAll()
    {
        for (int i = 1; i <= 10; i++)
            At("Enemy" + i).position = new Vector3(i / 10f, 0, 1);
        Mash(240);
        Play("frames 1");
    }

    [Fact]
    public void StartUpStoresTheFirstSettingsInitializesAdsAndSurvivesTheMenu()
    {
        Play("frames 10", "click OptionButton");
        Assert.Equal(1, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(1, PlayerPrefs.GetInt("First"));
        Assert.NotNull(GameObject.Find("AudioAds"));
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void StartUpAppliesTheStoredVolumeOnLaterStarts()
    {
        PlayerPrefs.SetInt("First", 1);
        PlayerPrefs.SetFloat("Volume", 0.3f);
        Play("frames 1");
        Assert.Equal(0.3f, AudioListener.volume);
    }

    [Fact]
    public void LoadingBarOnlyRisesAndLetsTheMenuIn()
    {
        Play("frames 1");
        Get<Image>("Bar").fillAmount = 0.5f;
        string seen = "";
        for (int frame = 0; frame < 3; frame++)
        {
            Play("frames 1");
            seen += $"{Get<Image>("Bar").fillAmount:0.##} {Text("Percent")};";
        }
        Assert.Equal("0.5 ;0.67 66%;1 100%;", seen);
        Play("frames 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MenuPanelsVolumeForestAndExit()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Play("frames 10");
        Assert.Null(GameObject.Find("Play"));
        Play("click OptionButton", "slider 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.4f, AudioListener.volume);
        Play("click OptionButton");
        Assert.Null(GameObject.Find("Option"));
        Play("click OptionButton", "click ExitButton", "click PlayButton");
        Assert.True(quit);
        Assert.Null(GameObject.Find("Option"));
        Play("click Forest", "frames 1");
        Assert.Equal("Load", Scene);
        Play("frames 10");
        Assert.Equal("Scene2", Scene);
    }

    [Fact]
    public void StickTurnsAndMovesThePlayerAndReleaseHandsOverToTheKeyboard()
    {
        Level("Castle");
        Play("drag 400 400", "frames 60");
        Knob(35.36f, 35.36f);
        Near(At("Player").position, 2.12f, 0, 2.12f);
        Assert.Equal(CharacterState.Run, State("Player"));
        Play("drag 175 150");
        Knob(12.5f, 0);
        Play("release", "frames 1");
        Knob(0, 0);
        Assert.Equal(CharacterState.Idle, State("Player"));
        Play("axis Vertical -1", "frames 60");
        Near(At("Player").position, 4.24f, 0, 4.24f);
        Play("axis Horizontal -1", "axis Vertical 1", "frames 60");
        Near(At("Player").position, 2.12f, 0, 6.36f);
    }

    [Fact]
    public void AttackCountsFromPointTwoToOneSecondAndJumpRisesWithinItsLock()
    {
        Level("Castle");
        Player player = Get<Player>("Player");
        Play("click Attack", "frames 6");
        Assert.Contains(State("Player"), Attacks);
        Assert.False(player.isAttack);
        Play("click Jump", "frames 12");
        Assert.True(player.isAttack);
        Play("frames 45");
        Assert.False(player.isAttack);
        Assert.Equal(CharacterState.Idle, State("Player"));
        Play("click Jump", "frames 30", "click Attack");
        Assert.Equal(CharacterState.Jump, State("Player"));
        Assert.InRange(At("Player").position.y, 0.2f, 0.35f);
        Play("frames 20");
        Assert.Equal(CharacterState.Idle, State("Player"));
        Assert.Equal(0, At("Player").position.y);
    }

    [Fact]
    public void EnemyIdlesFarAwayChasesWithinSevenAndAttacksClose()
    {
        Level("Castle");
        At("Player").position = new Vector3(-3, 0, 7);
        At("Enemy2").position = new Vector3(4.2f, 0, 7);
        Play("frames 60");
        Near(At("Enemy1").position, -3, 0, 9.5f);
        Assert.Equal(CharacterState.Run, State("Enemy1"));
        Near(At("Enemy2").position, 4.2f, 0, 7);
        Assert.Equal(CharacterState.Idle, State("Enemy2"));
        Play("frames 30");
        Assert.Contains(State("Enemy1"), Attacks);
        Assert.InRange(At("Enemy1").position.z - 7, 1.55f, 1.6f);
        Play("frames 70");
        Assert.Equal(CharacterState.Idle, State("Enemy1"));
        Play("frames 40");
        Assert.Contains(State("Enemy1"), Attacks);
    }

    [Fact]
    public void EnemyBladeHurtsThePlayerAndThreeKnifeHitsKillAnEnemy()
    {
        Level("Castle");
        At("Player").position = new Vector3(-3, 0, 10.8f);
        Play("frames 20");
        Assert.Equal(1, Health);
        Play("frames 7");
        Assert.Equal(0.9f, Health, 3);
        Assert.Contains(State("Player"), new[] { CharacterState.Hit1, CharacterState.Hit2 });
        Mash(240);
        Assert.Equal(CharacterState.Death, State("Enemy1"));
        Assert.Equal("9", Text("Count"));
        At("Player").position = new Vector3(-3, 0, 7);
        Play("frames 60");
        Near(At("Enemy1").position, -3, 0, 12);
        Play("click Attack", "frames 13");
        for (int hit = 0; hit < 3; hit++)
            GameObject.Find("Enemy10").SendMessage("OnTriggerEnter", Get<Collider>("Knife"));
        Play("frames 13");
        Assert.Equal(CharacterState.Death, State("Enemy10"));
    }

    [Fact]
    public void TwoBladesAtOnceCostOneLifeNoHitAnimationDuringTheAttackAndTenLivesEndTheLevel()
    {
        Level("Castle");
        At("Enemy2").position = new Vector3(-2, 0, 12);
        At("Player").position = new Vector3(-2.5f, 0, 10.8f);
        Play("click Attack", "frames 27");
        Assert.Equal(0.9f, Health, 3);
        Assert.Contains(State("Player"), Attacks);
        Play("frames 1500");
        Assert.Equal(CharacterState.Death, State("Player"));
        Assert.Equal("You dead!", Text("Result"));
        Assert.Equal(0, Health, 3);
    }

    [Fact]
    public void CameraKeepsItsOffsetAtThreeUnitsASecond()
    {
        Level("Castle");
        At("Player").position = new Vector3(6, 0, 0);
        Play("frames 60");
        Near(At("Camera").position, 3, 3, -5);
        Play("frames 60");
        Near(At("Camera").position, 6, 3, -5);
    }

    [Fact]
    public void ClearingTheCastleShowsTheTimeAndKeepsTheFasterRecord()
    {
        Level("Castle");
        KillAll();
        Assert.Equal("0", Text("Count"));
        Assert.Equal("0:2", Text("Result"));
        Assert.Equal("0:2", Text("Record"));
        float first = PlayerPrefs.GetFloat("Record");
        Play("click Restart", "frames 120");
        KillAll();
        Assert.Equal("0:4", Text("Result"));
        Assert.Equal("0:2", Text("Record"));
        Assert.Equal(first, PlayerPrefs.GetFloat("Record"));
    }

    [Fact]
    public void FasterForestTimeReplacesTheForestRecordAloneAndNextGoesToTheCastle()
    {
        PlayerPrefs.SetFloat("RecordForest", 100);
        Level("Forest");
        KillAll();
        Assert.Equal("0:2", Text("Record"));
        Assert.Equal(0, PlayerPrefs.GetFloat("Record"));
        Play("click Next", "frames 10");
        Assert.Equal("Scene1", Scene);
    }

    [Fact]
    public void PauseStopsEveryoneAndTheAdTimerAndContinueRunsThemAgain()
    {
        Level("Castle");
        int before = Ads;
        Play("axis Vertical 1", "click Pause", "frames 3000");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal(0, At("Player").position.z);
        Assert.Equal(before + 1, Ads);
        Play("click Continue", "frames 60");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PausePanel"));
        Near(At("Player").position, 0, 0, 3);
    }

    [Fact]
    public void LeavingByRestartAndMenuFromThePause()
    {
        Level("Castle");
        Play("frames 100", "click Pause", "click Restart", "frames 1");
        Assert.Equal("Scene1", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Target"));
        Play("click Pause", "click Menu", "frames 10");
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdsComeAfterFortyFiveSecondsOfPlayThenEverySixty()
    {
        Level("Castle");
        int before = Ads;
        Play("frames 2690");
        Assert.Equal(before, Ads);
        Play("frames 3600");
        Assert.Equal(before + 1, Ads);
        Play("frames 20");
        Assert.Equal(before + 2, Ads);
    }

    [Fact]
    public void TargetTextGoesAfterOneAndAHalfSeconds()
    {
        Level("Castle");
        Play("frames 80");
        Assert.NotNull(GameObject.Find("Target"));
        Play("frames 10");
        Assert.Null(GameObject.Find("Target"));
    }
}
