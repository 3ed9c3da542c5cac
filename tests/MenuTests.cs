/*
 * Drives the main menu (Engine.Start(0)) through clicks, touches and gaze. Each test lets one
 * frame pass first, so the menu's setup has run before input arrives. It checks how saved prefs
 * set the toggles, high scores and Continue. It also checks how buttons change prefs, materials,
 * music and panels, and how the decoration moves. Prefs written here survive an Engine.Start, so
 * the debug overlay is remembered across a restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// This is looked up afresh on every read, so after a restart it refers to the new menu.
    /// </summary>
    static MenuTouch Menu => Obj("Menu").GetComponent<MenuTouch>();

    [Fact]
    public void MenuOpensWithSettingsProgressHighScoresAndMusic()
    {
        Save(("HScore0", 700), ("HScore1", 300), ("is_continue", 1), ("sfx_enabled", 1));
        Engine.Start(0);
        Frames(1);
        // Each of the five slots is listed as "n: score". Missing slots read 0, because GetInt
        // returns 0 for absent keys.
        Assert.Equal("1: 700\n2: 300\n3: 0\n4: 0\n5: 0\n", Text("HighScoresText"));
        // A saved is_continue of 1 uncovers the Continue button.
        Assert.False(Obj("ContinueCover").activeSelf);
        Assert.Equal("SoundOn", Look("SoundToggle").sharedMaterial.name);
        // Music starts on when no music_enabled pref was saved.
        Assert.Equal("MusicOn", Look("MusicToggle").sharedMaterial.name);
        Assert.Contains("[audio] MusicSource music", Engine.output);
        Assert.False(Obj("MusicSource").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void NewGameClearsSavedProgressAndLoadsTheLevel()
    {
        SaveProgress(3, 2);
        Engine.Start(0);
        Frames(1);
        Do("clickon NewGame", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
        // A new game resets the saved brick set to 0, so the level opens as "Level: 1". The music
        // source carries over into the level.
        Assert.Equal(0, PlayerPrefs.GetInt("last_bricks"));
        Assert.Equal("Level: 1", Text("Level"));
        Assert.NotNull(GameObject.Find("MusicSource"));
    }

    [Fact]
    public void ContinueIsRefusedWithoutASaveAndLoadsTheSaveOtherwise()
    {
        Engine.Start(0);
        Frames(1);
        Do("clickon Continue", "frames 1");
        // With no saved progress, Continue only prints a message and stays in the menu.
        Assert.Contains("Theres no save point", Engine.output);
        Assert.Equal(0, Application.loadedLevel);

        SaveProgress(2);
        Engine.Start(0);
        Frames(1);
        Do("clickon Continue", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
        // Continue opens at saved set 2, which is shown as level 3.
        Assert.Equal("Level: 3", Text("Level"));
    }

    [Fact]
    public void SoundAndMusicTogglesSwitchMaterialPrefAndMusic()
    {
        Engine.Start(0);
        Frames(1);
        Do("clickon SoundToggle", "frames 1");
        // From a fresh start, sound is off (0), and a click turns it on.
        Assert.Equal(1, PlayerPrefs.GetInt("sfx_enabled"));
        Assert.Equal("SoundOn", Look("SoundToggle").sharedMaterial.name);
        Do("clickon MusicToggle", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("music_enabled"));
        Assert.Equal("MusicOff", Look("MusicToggle").sharedMaterial.name);
        // Switching music off writes 0, swaps the material and mutes the source. A second click
        // unmutes it.
        Assert.True(Obj("MusicSource").GetComponent<AudioSource>().mute);
        Do("clickon MusicToggle", "frames 1");
        Assert.False(Obj("MusicSource").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void PanelsRiseAndGoBackAndHelpPagesCycleToClosed()
    {
        Engine.Start(0);
        Frames(1);
        Vector3 down = Obj("HighScores").transform.position;
        Do("clickon HighScoreButton", "frames 150");
        // In 150 frames the panel rises to PanelDest while Options is hidden. Clicking the panel
        // sends it back down and shows Options again.
        Near(Obj("PanelDest").transform.position, Obj("HighScores").transform.position);
        Assert.False(Obj("Options").activeSelf);
        Do("clickon HighScores", "frames 150");
        Near(down, Obj("HighScores").transform.position);
        Assert.True(Obj("Options").activeSelf);

        Do("clickon HelpButton", "frames 150");
        Assert.StartsWith("Keep the ball in play", Text("HelpText"));
        Do("clickon Help", "frames 1");
        // Each click on Help moves to the next page. The third page holds the credits, and the
        // shadow text copies it.
        Assert.StartsWith("You can quit the game", Text("HelpText"));
        Do("clickon Help", "frames 1");
        Assert.Contains("Credits", Text("HelpText"));
        Assert.Equal(Text("HelpText"), Text("HelpTextBG"));
        // A click on the last page closes help and lowers the panel.
        Do("clickon Help", "frames 150");
        Near(down, Obj("Help").transform.position);
        Assert.True(Obj("Options").activeSelf);
    }

    [Fact]
    public void DebugOverlayIsRememberedTheWatermarkLinksAndEscapeQuits()
    {
        Engine.Start(0);
        Frames(1);
        Do("clickon DebugButton", "frames 1");
        Assert.NotNull(GameObject.FindWithTag("debug"));
        Engine.Start(0);
        Frames(1);
        // The overlay comes back after a restart because debug_on was saved. Turning it off writes
        // 0.
        Assert.NotNull(GameObject.FindWithTag("debug"));
        Do("clickon DebugButton", "frames 1");
        Assert.Null(GameObject.FindWithTag("debug"));
        Assert.Equal(0, PlayerPrefs.GetInt("debug_on"));

        Do("clickon Watermark", "frames 1");
        Assert.Single(Engine.output, line => line.StartsWith("[url] http://"));
        Do("press Escape", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ATouchSelectsWhenItIsReleased()
    {
        Engine.Start(0);
        Frames(1);
        Vector3 at = Camera.main.WorldToScreenPoint(Obj("SoundToggle").transform.position);
        // SetTouch with Began also presses mouse button 0 at that point, yet nothing is selected
        // on the press.
        Input.SetTouch(TouchPhase.Began, at, new Vector2(0, 0));
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("sfx_enabled"));
        Input.SetTouch(TouchPhase.Ended, at, new Vector2(0, 0));
        Frames(1);
        // The toggle fires only when the touch ends.
        Assert.Equal(1, PlayerPrefs.GetInt("sfx_enabled"));
    }

    [Fact]
    public void GazeHighlightsCountsDownAndSelectsAfterEndTime()
    {
        Engine.Start(0);
        Frames(1);
        Do("look SoundToggle", "frames 40");
        Assert.Equal("Highlight", Look("SoundToggle").sharedMaterial.name);
        // After 40 frames of gaze, the target is highlighted and the countdown shows 2. Selection
        // comes by frame 130.
        Assert.Equal("2", Text("menuCountDown"));
        Assert.Equal(0, PlayerPrefs.GetInt("sfx_enabled"));
        Frames(90);
        Assert.Equal(1, PlayerPrefs.GetInt("sfx_enabled"));
        Assert.Equal("", Text("menuCountDown"));
    }

    [Fact]
    public void LookingAwayResetsTheGazeTimer()
    {
        Engine.Start(0);
        Frames(1);
        Do("look HelpButton", "frames 90", "look Title", "frames 1");
        // Looking away clears the countdown and restores the button's own material.
        Assert.Equal("", Text("menuCountDown"));
        Assert.Equal("HelpButton", Look("HelpButton").sharedMaterial.name);
        Do("look HelpButton", "frames 90");
        Assert.True(Obj("Options").activeSelf);
        // A fresh 90-frame gaze has not yet selected, but 40 more frames do. With the previous
        // test, this places selection between frames 91 and 130 of steady gaze.
        Frames(40);
        Assert.False(Obj("Options").activeSelf);
    }

    [Fact]
    public void TheMenuAdShowsAndIsSkippedWhenAdsAreOff()
    {
        Engine.Start(0);
        Frames(1);
        Assert.True(Look("AdDisplay").enabled);
        Engine.Start(0);
        // Turning Ads off before the first frame keeps the ad display hidden.
        Menu.Ads = false;
        Frames(1);
        Assert.False(Look("AdDisplay").enabled);
    }

    [Fact]
    public void MenuDecorationMoves()
    {
        Engine.Start(0);
        Frames(1);
        Vector3 slide = Obj("SlidingBrick").transform.position;
        Quaternion spin = Obj("SpinningGem").transform.rotation;
        Obj("SlidingBrick").GetComponent<MainMenu_BrickSlide>().speed = 2;
        Frames(30);
        // The orbit keeps a radius of 2 around OrbitCenter.
        Assert.Equal(2f, (Obj("OrbitingBrick").transform.position - Obj("OrbitCenter").transform.position).magnitude, 2);
        Assert.True(Obj("SlidingBrick").transform.position.x > slide.x);
        Assert.NotEqual(spin, Obj("SpinningGem").transform.rotation);
        Assert.Equal(8, Obj("Title").transform.childCount);
        Assert.Equal("BRICK BREAKER", Obj("Title").transform.GetChild(7).GetComponent<TextMesh>().text);
        Frames(30);
        // At speed 2, the brick goes out and back in 60 frames, one second.
        Assert.Equal(0f, Obj("SlidingBrick").transform.position.x - slide.x, 0.1f);
    }
}
