/*
 * Drives one freshly loaded scene per test through Handle and checks the ball's body, the panel,
 * the sound control and the shared statics. The constructor resets static state, points
 * persistentDataPath at a new temporary folder and captures standard output before loading, so
 * Awake and Start output is caught too. Sounds counts the moving clip's lines in that captured
 * output. Dispose restores the console and deletes the folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Time.timeScale, AudioListener.pause and CheckGround.checkground are static and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a fresh scene of the start, with the sound file in a folder of its own, and
/// reads what the stand-in engine writes on standard output.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything written during the test, including "sound:" lines and opened URLs.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    Scene scene;

    public GameTests()
    {
        Application.identifier = "com.example.tests";
        // A new folder per test keeps one test's saved sound setting from being loaded by the
        // next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Loading does not reset these statics, and earlier tests may leave them set.
        AudioListener.pause = false;
        CheckGround.checkground = false;
        Console.SetOut(output);
        scene = Load();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // Recursive, so any files the scene saved are removed with the folder.
        Directory.Delete(Application.persistentDataPath, true);
    }

    static Scene Load()
    {
        Scene.Load(Scene.Name);
        return Scene.current;
    }

    void Input(params string[] lines)
    {
        foreach (string line in lines)
        {
            // The line is the failure message, naming which input was refused.
            Assert.True(scene.Handle(line), line);
        }
    }

    Rigidbody2D Body => scene.ball.GetComponent<Rigidbody2D>();
    /// <summary>
    /// Counts over all output since the test began, so the counts are cumulative.
    /// </summary>
    int Sounds => Regex.Matches(output.ToString(), "sound: moving").Count;

    [Fact]
    public void StartPanelFreezesPlayUntilDismissed()
    {
        Assert.True(scene.panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Input("start");
        Assert.False(scene.panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HeldRightPushesEveryFrameUntilReleased()
    {
        // Three frames add 10 each to totalForce, giving 30, while velocity reads 200, not 600,
        // and each push writes one sound.
        Input("land", "press right", "frame 3");
        Assert.Equal(new Vector2(200, 0), Body.velocity);
        Assert.Equal(new Vector2(30, 0), Body.totalForce);
        Assert.Equal(3, Sounds);
        // With the button released, two more frames add neither force nor sound.
        Input("release right", "frame 2");
        Assert.Equal(new Vector2(30, 0), Body.totalForce);
        Assert.Equal(3, Sounds);
    }

    [Fact]
    public void DragAndEnterPushOnceAndLeftPushesTheOtherWay()
    {
        Input("land", "drag left");
        Assert.Equal(new Vector2(-200, 0), Body.velocity);
        Assert.Equal(new Vector2(-10, 0), Body.totalForce);
        // Enter pushes once, and the frame that follows adds nothing because nothing is held: -10
        // - 10 = -20, with two sounds.
        Input("enter left", "frame");
        Assert.Equal(new Vector2(-20, 0), Body.totalForce);
        Assert.Equal(2, Sounds);
    }

    [Fact]
    public void LeftPushesLeftInEveryTiltBand()
    {
        // -33 wraps to 327 yet still lands in the 7.5 band, pushing left.
        Input("land", "tilt -33", "drag left");
        Assert.Equal(new Vector2(-7.5f, 0), Body.totalForce);
        Input("tilt 37", "enter left");
        Assert.Equal(new Vector2(-10, 0), Body.totalForce);
        Input("tilt 45", "press left", "frame");
        // Checked to three decimals: -10 - 0.001 = -10.001.
        Assert.Equal(-10.001f, Body.totalForce.x, 3);
        Assert.Equal(new Vector2(0, 0), Body.velocity);
    }

    [Fact]
    public void NoPushAndNoSoundOffThePlank()
    {
        // After leave, no input pushes or sounds, showing the push depends on touching the plank.
        Input("land", "leave", "press right", "frame", "drag left", "enter right");
        Assert.Equal(new Vector2(0, 0), Body.velocity);
        Assert.Equal(new Vector2(0, 0), Body.totalForce);
        Assert.Equal(0, Sounds);
    }

    /// <summary>
    /// Each band gives the same result for both signs; only 33, 37 and 45 weaken the push and leave
    /// velocity at 0.
    /// </summary>
    [Theory]
    [InlineData("0", 10f, 200f)]
    [InlineData("30", 10f, 200f)]
    [InlineData("-30", 10f, 200f)]
    [InlineData("33", 7.5f, 0f)]
    [InlineData("-33", 7.5f, 0f)]
    [InlineData("35", 10f, 200f)]
    [InlineData("-35", 10f, 200f)]
    [InlineData("37", 2.5f, 0f)]
    [InlineData("-37", 2.5f, 0f)]
    [InlineData("40", 10f, 200f)]
    [InlineData("-40", 10f, 200f)]
    [InlineData("45", 0.001f, 0f)]
    [InlineData("-45", 0.001f, 0f)]
    public void TiltBandsWeakenThePush(string degrees, float force, float velocity)
    {
        Input("land", "tilt " + degrees, "drag right");
        Assert.Equal(new Vector2(force, 0), Body.totalForce);
        Assert.Equal(new Vector2(velocity, 0), Body.velocity);
    }

    [Fact]
    public void SoundClickTurnsOffSavesAndLoadsInANewScene()
    {
        Input("sound", "land", "drag right");
        Assert.False(scene.sound.GetComponent<SoundControl>().soundison);
        Assert.Equal("musicoff", scene.sound.GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Sounds);

        // Cleared by hand, so that pause being true again after loading must come from the saved
        // setting.
        AudioListener.pause = false;
        scene = Load();
        Assert.Equal("musicoff", scene.sound.GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);

        Input("sound", "drag right");
        Assert.Equal("musicon", scene.sound.GetComponent<Image>().sprite.name);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Sounds);
    }

    [Fact]
    public void RateOpensTheStorePageOfTheApp()
    {
        Input("rate");
        // The store URL ends with the identifier the constructor set.
        Assert.Contains("open URL: http://play.google.com/store/apps/details?id=com.example.tests", output.ToString());
    }

    [Fact]
    public void RestartBringsThePanelBackAndFreezesPlay()
    {
        Input("start", "land", "drag right", "restart");
        // The field still holds the old scene; restart replaced only Scene.current.
        Assert.NotSame(scene, Scene.current);
        Assert.True(Scene.current.panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The new scene's ball starts at zero force, not the old 10.
        Assert.Equal(new Vector2(0, 0), Scene.current.ball.GetComponent<Rigidbody2D>().totalForce);
    }

    [Fact]
    public void UnknownInputAndSceneAreRefused()
    {
        // Covers empty input, an unknown command, an unknown side, a missing argument, a
        // non-number and zero frames.
        foreach (string line in new[] { "", "fly", "press up", "drag", "tilt level", "frame 0" })
        {
            Assert.False(scene.Handle(line), line);
        }
        SceneManager.LoadScene("Other");
        Assert.Same(scene, Scene.current);
        Assert.Contains("scene Other is not in the build", output.ToString());
    }
}
