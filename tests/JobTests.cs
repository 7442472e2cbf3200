// The jobs of JOBS.md, one test each, through the start program's scenes and input lines, then the
// rules they rest on. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    /// <summary>
    /// Temporary file handed to Host.Reset as the store for saved preferences; Saved reads it back
    /// so tests can check what reached the disk, and Dispose deletes it.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// output collects standard output, where each played sound shows as a line "[sound] name"
    /// counted by Heard; log collects standard error for the warnings checked in the last test.
    /// </summary>
    readonly StringWriter output = new StringWriter(), log = new StringWriter();

    /// <summary>
    /// Runs before every test, because the engine state is static: a fresh preferences file and
    /// captured console streams keep each test apart from the ones before it.
    /// </summary>
    public JobTests()
    {
        Host.Reset(prefs);
        Console.SetOut(output);
        Console.SetError(log);
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>
    /// Hands each string to Program.Line in order, so a call reads like a script of input lines.
    /// </summary>
    static void Play(params string[] lines) => Array.ForEach(lines, Program.Line);
    /// <summary>
    /// Looks only at objects Host lists as active, so a destroyed or hidden object gives null; many
    /// tests rely on that to see panels and props disappear.
    /// </summary>
    static GameObject Find(string name) => Host.Active.FirstOrDefault(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static GameObject Player => Find("Player");
    static Vector2 Velocity => Get<Rigidbody2D>("Player").velocity;
    static GameManager Manager => Get<GameManager>("GameManager");
    /// <summary>
    /// Reads the fillAmount of the three images named "name 1" to "name 3", one per star.
    /// </summary>
    static float[] Stars(string name) => Enumerable.Range(1, 3).Select(i => Get<Image>($"{name} {i}").fillAmount).ToArray();
    /// <summary>
    /// Range(2, 15) covers buttons "Nivel 2" through "Nivel 16"; the result holds the numbers of
    /// those that can be pressed.
    /// </summary>
    static int[] Unlocked => Enumerable.Range(2, 15).Where(i => Get<Button>("Nivel " + i).interactable).ToArray();
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Counts whole output lines equal to "[sound] clip", so a sound played twice counts 2.
    /// </summary>
    int Heard(string clip) => output.ToString().Split('\n').Count(l => l == "[sound] " + clip);
    string Saved => File.ReadAllText(prefs);

    /// <summary>
    /// Opens the first level from the menu and then moves the player straight to the given point,
    /// so each test starts next to the thing it exercises.
    /// </summary>
    static void Level(float x = 0, float y = 0.5f)
    {
        Program.Start();
        Play("click Jugar", "24");
        Player.transform.position = new Vector3(x, y);
    }

    [Fact]
    public void J1_LevelButtonsFollowSavedScores()
    {
        // A positive saved score for level n is expected to unlock button n+1, so Score1 and
        // Score15 unlock buttons 2 and 16.
        PlayerPrefs.SetInt("Score1", 1);
        PlayerPrefs.SetInt("Score15", 3);
        Program.Start();
        Assert.Equal(new[] { 2, 16 }, Unlocked);
        // After the buttons are cleared by hand, one empty line is expected to rebuild them from
        // the saved scores.
        Get<ActivadorBotones>("Canvas").ResetUILevels();
        Assert.Empty(Unlocked);
        Play("");
        Assert.Equal(new[] { 2, 16 }, Unlocked);
        Assert.True(Get<Button>("Jugar").interactable);
    }

    [Fact]
    public void J2_MenuStarsAndDeathsFollowSavedKeys()
    {
        // A Score16 of 2 is expected as two filled stars in the menu row "Estrella 2- 7", while
        // the row "Estrella 2- 6" stays empty.
        PlayerPrefs.SetInt("Score16", 2);
        PlayerPrefs.SetInt("Muertes", 4);
        Program.Start();
        Assert.Equal(new[] { 1f, 1f, 0f }, Stars("Estrella 2- 7"));
        Assert.Equal(new[] { 0f, 0f, 0f }, Stars("Estrella 2- 6"));
        Assert.Equal("Muertes: 4", Get<TextMeshProUGUI>("Muertes").text);
    }

    [Fact]
    public void J3_LevelButtonLoadsItsSceneWithBoing()
    {
        PlayerPrefs.SetInt("Score1", 1);
        Program.Start();
        // Button "Nivel 2" is expected to open the scene named "1- 1" at build index 2 and to play
        // boing once.
        Play("click Nivel 2", "24");
        Assert.Equal(("1- 1", 2), (Scene, SceneManager.GetActiveScene().buildIndex));
        Assert.Equal(1, Heard("boing"));
    }

    [Fact]
    public void J4_RetryReloadsTheLevelWithBoing()
    {
        Level(-3);
        // Start at x -3 and holding LeftArrow is the same fall J13 uses for a death; retrying must
        // put the player back at x 0, and the count of 2 includes the boing from Jugar inside
        // Level.
        Play("30 LeftArrow", "click Reintentar");
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(2, Heard("boing"));
    }

    [Fact]
    public void J5_ResetClearsProgressAndMenu()
    {
        PlayerPrefs.SetInt("Score1", 3);
        PlayerPrefs.SetInt("Score16", 1);
        PlayerPrefs.SetInt("Muertes", 2);
        Program.Start();
        // One click is expected to zero the saved scores and death count set above, both in the
        // file and in GameStats, and to refresh buttons, stars and the death text at once.
        Play("click Reiniciar");
        Assert.Contains("Score1=0", Saved);
        Assert.Contains("Score16=0", Saved);
        Assert.Contains("Muertes=0", Saved);
        Assert.Equal(0, GameStats.muertes);
        Assert.Empty(Unlocked);
        Assert.Equal(new[] { 0f, 0f, 0f }, Stars("Estrella 1- 0"));
        Assert.Equal("Muertes: 0", Get<TextMeshProUGUI>("Muertes").text);
    }

    [Fact]
    public void J6_PanelsToggleBothWays()
    {
        Program.Start();
        // Each button toggles its own panel, so the second pair of clicks closes both again.
        Play("click Creditos", "click Controles");
        Assert.NotNull(Find("Panel Creditos"));
        Assert.NotNull(Find("Panel Controles"));
        Play("click Creditos", "click Controles");
        Assert.Null(Find("Panel Creditos"));
        Assert.Null(Find("Panel Controles"));
    }

    [Fact]
    public void J7_QuitEndsTheProgramAndKeepsProgress()
    {
        Program.Start();
        PlayerPrefs.SetInt("Score2", 3);
        // After "click Salir" the scene is still Menu, so the later "click Jugar" is expected to
        // load nothing; Score2, set after Start, must be in the file when Run returns.
        Program.Run(new StringReader("click Salir\nclick Jugar\n"));
        Assert.True(Host.quit);
        Assert.Equal("Menu", Scene);
        Assert.Contains("Score2=3", Saved);
    }

    [Fact]
    public void J8_RunSteersTurnsAndPlaysTheRunSound()
    {
        Level();
        Play("30 RightArrow");
        Assert.Equal(6, Velocity.x, 2);
        Assert.True(Get<Animator>("Player").GetBool("Run"));
        Assert.True(Get<AudioSource>("Player").isPlaying);
        Play("2 LeftArrow");
        Assert.Equal(-1, Player.transform.localScale.x);
        // Pressing Space while running is expected to stop the run sound; 60 idle steps then bring
        // the speed to 0 and clear Run, and the run sound started only once in all of it.
        Play("RightArrow Space", "2 RightArrow");
        Assert.False(Get<AudioSource>("Player").isPlaying);
        Play("60");
        Assert.False(Get<Animator>("Player").GetBool("Run"));
        Assert.Equal(0, Velocity.x, 2);
        Assert.Equal(1, Heard("run"));
    }

    [Fact]
    public void J9_JumpOnlyFromTheGround()
    {
        Level();
        Play("Space", "");
        // One physics step after the jump: jump speed 8 minus one step of gravity, 9.81 × 0.02 =
        // 0.1962, so about 7.8038, compared to three decimals.
        Assert.Equal(8 - 9.81f * 0.02f, Velocity.y, 3);
        Play("10");
        float rising = Velocity.y;
        // A second Space in mid-air must add no speed, so the vertical speed drops below the value
        // taken before it and jump is heard once.
        Play("Space", "");
        Assert.True(Velocity.y < rising);
        Assert.Equal(1, Heard("jump"));
    }

    [Fact]
    public void J10_WallSlideThenWallJump()
    {
        Level(23.5f, 5);
        Play("40 RightArrow");
        // Pressing into the wall while falling is expected to hold the fall speed between -2.2 and
        // -2 and to set enPared.
        Assert.InRange(Velocity.y, -2.2f, -2);
        Assert.True(Get<Animator>("Player").GetBool("enPared"));
        // The wall jump pushes away from the wall held with RightArrow, giving x speed -6 and
        // upward speed above 6; ten more steps holding RightArrow turn the x speed positive again.
        Play("RightArrow Space", "RightArrow", "5 RightArrow");
        Assert.Equal(-6, Velocity.x);
        Assert.True(Velocity.y > 6);
        Play("10 RightArrow");
        Assert.True(Velocity.x > 0);
    }

    [Fact]
    public void J11_StarIsCollected()
    {
        Level();
        Play("50 RightArrow");
        // Touching one star is expected to remove it, leaving two objects named Estrella, to raise
        // score to 1 and to fill the first HUD star.
        Assert.Equal(2, Host.Active.Count(o => o.name == "Estrella"));
        Assert.Equal(1, Manager.score);
        Assert.Equal(new[] { 1f, 0f, 0f }, Stars("Estrella HUD"));
        Assert.Equal(1, Heard("star"));
    }

    [Fact]
    public void J12_WinKeepsTheScoreAndFreezesTime()
    {
        Level(51.5f);
        // score is set by hand so the win carries two stars: they are saved as Score1 and shown on
        // the win panel, and time stays stopped until Siguiente loads "1- 1".
        Manager.score = 2;
        Play("120 RightArrow");
        Assert.Equal(1, Heard("win"));
        Assert.False(Get<AudioSource>("Player").isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("Score1"));
        Assert.Equal(new[] { 1f, 1f, 0f }, Stars("Estrella Win"));
        Assert.Equal(0, Time.timeScale);
        Play("click Siguiente", "24");
        Assert.Equal("1- 1", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J13_DeathShowsLosePanelAndCountsIt()
    {
        Level(-3);
        Play("30 LeftArrow");
        Assert.Null(Player);
        // Death is expected to remove the player and leave a particle clone near where it fell,
        // between x -5 and -3.
        Assert.InRange(Find("Particulas(Clone)").transform.position.x, -5, -3);
        Assert.NotNull(Find("Panel Lose"));
        Assert.Equal(1, Heard("lose"));
        // Each death is written at once to the saved file as Muertes; Space on the lose panel
        // restarts the level with the player back at x 0.
        Assert.Contains("Muertes=1", Saved);
        Play("Space");
        Assert.Equal(0, Player.transform.position.x);
        Assert.Null(Find("Panel Lose"));
    }

    [Fact]
    public void J14_EscapePausesAndResumes()
    {
        Level();
        // Escape is expected to open the pause panel and set timeScale to 0, and a second Escape
        // to close it and set it back to 1.
        Play("Escape");
        Assert.NotNull(Find("Panel Pause"));
        Assert.Equal(0, Time.timeScale);
        Play("", "Escape");
        Assert.Null(Find("Panel Pause"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J15_SwitchOpensTheDoor()
    {
        Level(15.5f);
        // The switch is expected to remove the door at once and to vanish itself only after 20
        // more steps.
        Play("15 RightArrow");
        Assert.Null(Find("Puerta"));
        Assert.Equal(1, Heard("switch"));
        Assert.NotNull(Find("Interruptor"));
        Play("20");
        Assert.Null(Find("Interruptor"));
    }

    [Fact]
    public void J16_ChestButtonShowsTheGoal()
    {
        Level(51.5f);
        // Waiting alone must not show Meta; walking onto the chest button shows it, and the button
        // itself is gone 50 steps later.
        Play("15");
        Assert.Null(Find("Meta"));
        Play("15 RightArrow");
        Assert.NotNull(Find("Meta"));
        Assert.Equal(1, Heard("chest"));
        Assert.NotNull(Find("BotonCofre"));
        Play("50");
        Assert.Null(Find("BotonCofre"));
    }

    [Fact]
    public void J17_SignTextShowsWhileInside()
    {
        Level();
        // The sign text exists only while the player is inside the sign's area: 25 steps walk in,
        // 25 more walk out.
        Play("25 RightArrow");
        Assert.NotNull(Find("Texto"));
        Play("25 RightArrow");
        Assert.Null(Find("Texto"));
    }

    [Fact]
    public void J18_TeleportMovesThePlayer()
    {
        Level(34.5f);
        Play("15 RightArrow");
        // Walking into the teleporter from x 34.5 is expected to land the player between x 44 and
        // 46.
        Assert.InRange(Player.transform.position.x, 44, 46);
        Assert.Equal(1, Heard("teleport"));
    }

    [Fact]
    public void J19_PlatformSlidesWaitsAndReturns()
    {
        Level();
        // The platform is expected near x 47 after 49 steps, to rest exactly at 49 after 100 more,
        // and to be back near 47 after another 100; the last check is rounded to whole units.
        Play("49");
        Assert.Equal(47, Find("Plataforma").transform.position.x, 1);
        Play("100");
        Assert.Equal(49, Find("Plataforma").transform.position.x);
        Play("100");
        Assert.Equal(47, Find("Plataforma").transform.position.x, 0);
    }

    [Fact]
    public void J20_HazardsTurnEachPhysicsStep()
    {
        Level();
        Play("9");
        // After nine physics steps the axe pivot and the saw are expected at 20 and 50 degrees
        // about z.
        Assert.Equal(20, Find("PuntoHacha").transform.eulerAngles.z);
        Assert.Equal(50, Find("Sierra").transform.eulerAngles.z);
    }

    [Fact]
    public void J21_SignMarkBobs()
    {
        Level();
        Play("40");
        var mark = Find("Admiracion").transform.position;
        // The mark is expected at height 3 plus half the sine of Time.time, to four decimals,
        // while its x stays at 3.
        Assert.Equal(3 + MathF.Sin(Time.time) * 0.5f, mark.y, 4);
        Assert.Equal(3, mark.x);
    }

    [Fact]
    public void J22_OneMusicAndSceneDetectorLastAcrossLoads()
    {
        Program.Start();
        var music = Find("SoundManager");
        Play("click Jugar", "24");
        // The SoundManager from the menu must be the same object after loading a level and after
        // going back to scene 0, with only one SceneDetector, and the main theme started once.
        Assert.Same(music, Find("SoundManager"));
        Assert.Equal("1- 0", SceneDetector.currentSceneName);
        SceneManager.LoadScene(0);
        Play("");
        Assert.Same(music, Host.Active.Single(o => o.name == "SoundManager"));
        Assert.Single(Host.Active, o => o.name == "SceneDetector");
        Assert.Equal("Menu", SceneDetector.currentSceneName);
        Assert.Equal(1, Heard("main theme"));
    }

    [Fact]
    public void J23_DropdownSampleShowsTheSelection()
    {
        Program.Start();
        // With values 1 and 2, Mostrar is expected to write both on a second line; -1 on the
        // placeholder dropdown gives the error text instead.
        Play("select Dropdown 1", "select Dropdown placeholder 2", "click Mostrar");
        Assert.Equal("Selected values:\n1 - 2", Get<TextMeshProUGUI>("Seleccion").text);
        Play("select Dropdown placeholder -1", "click Mostrar");
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("Seleccion").text);
    }

    [Fact]
    public void WinKeepsTheHigherSavedScoreUnderItsOwnKey()
    {
        // A saved 3 for level 10 must survive a win with score 1, the neighbouring keys Score9 and
        // Score11 must stay 0, and the win panel shows all three stars.
        PlayerPrefs.SetInt("Score10", 3);
        Program.Start();
        SceneManager.LoadScene(10);
        Play("");
        Manager.score = 1;
        Manager.WinGame();
        Assert.Equal(3, PlayerPrefs.GetInt("Score10"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score9") + PlayerPrefs.GetInt("Score11"));
        Assert.Equal(new[] { 1f, 1f, 1f }, Stars("Estrella Win"));
    }

    [Fact]
    public void WallJumpKicksAgainstTheHeldDirection()
    {
        Level(26.5f, 5);
        // Here the wall is held with LeftArrow, so the same jump is expected to push right at
        // speed 6, the mirror of J10.
        Play("20 LeftArrow", "LeftArrow Space", "LeftArrow");
        Assert.Equal(6, Velocity.x);
    }

    [Fact]
    public void EscapeAndSpaceFollowTheShownPanel()
    {
        Level(5);
        var player = Player;
        // Space with no lose panel shown must not restart the level, so the player object stays
        // the same.
        Play("Space", "");
        Assert.Same(player, Player);
        Manager.WinGame();
        // With the win panel up, Escape must not open pause; after a retry and a fall from x -4.5
        // the lose panel shows, and Escape again opens no pause panel.
        Play("Escape");
        Assert.Null(Find("Panel Pause"));
        Play("click Reintentar");
        Player.transform.position = new Vector3(-4.5f, 0.5f);
        Play("5", "Escape");
        Assert.NotNull(Find("Panel Lose"));
        Assert.Null(Find("Panel Pause"));
    }

    [Fact]
    public void SceneButtonsWarnAndStillLoadWithoutSoundManager()
    {
        // A scene with only a BotonControler has no SoundManager; a delayed load (done within 25
        // steps) and RetryGame (done within one frame) must each still give a new BotonControler,
        // and each is expected to log one warning, two in all.
        Host.AddScene("Solo", () => new GameObject("Botones").AddComponent<BotonControler>());
        SceneManager.LoadScene(0);
        Host.Frame();
        Host.Frame();
        var first = Get<BotonControler>("Botones");
        first.LoadSceneWithDelay(0);
        Play("25");
        var second = Get<BotonControler>("Botones");
        Assert.NotSame(first, second);
        second.RetryGame();
        Host.Frame();
        Assert.NotSame(second, Get<BotonControler>("Botones"));
        Assert.Equal(2, log.ToString().Split('\n').Count(l => l.Contains("SoundManager no encontrado")));
    }
}
