/*
 * Plays the brick-breaker level (Engine.Start(1)) and checks its rules end to end. It covers saved
 * progress, ball speed limits and relaunch, brick hits with their coins, lives and power-ups,
 * payouts, level clears with gem scoring, the trial end, the nag ad, losing lives, pause, camera
 * and paddle movement, brick motion, effects and the high-score table. Progress and scores are
 * read back from PlayerPrefs, whose Set writes through to the file at once. Saves made before
 * Engine.Start are what the level opens with.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// A level clear is detected only by this line appearing in the printed output.
    /// </summary>
    static bool Cleared() => Printed("NEXT LEVEL TRIGGERED");

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing or holds a string, so this reads 0
    /// before any point is scored.
    /// </summary>
    static int Score => PlayerPrefs.GetInt("temp_score");

    [Fact]
    public void TheLevelOpensFromSavedProgress()
    {
        // The shown level is one more than the saved brick set, so saved set 2 shows "Level: 3".
        // The second argument sets the lives.
        SaveProgress(2, 3);
        // The round is also shown one higher: a saved last_round of 1 reads "Round: 2".
        Save(("last_round", 1), ("last_score", 250));
        Engine.Start(1);
        Assert.Equal("250", Text("Score"));
        Assert.Equal(250, Score);
        Assert.Equal("Round: 2", Text("Round"));
        Assert.Equal("Level: 3", Text("Level"));
        Assert.Equal("3", Text("Lives"));
        // Brick set 2 is placed under room 2, so moving the room moves its bricks.
        Assert.Equal(Obj("Room2(Clone)").transform, Obj("Bricks2(Clone)").transform.parent);
    }

    [Fact]
    public void TheBallLaunchesWhenTheLevelIsReadyKeepsItsSpeedAndRelaunchesOutOfBounds()
    {
        Engine.Start(1);
        // While the state is "moving", the ball stays hidden, even after a second and a half.
        Controller.newLevelState = "moving";
        Frames(90);
        Assert.False(Look("ball").enabled);
        Controller.newLevelState = "ready";
        Frames(1);
        Assert.True(Look("ball").enabled);
        Rigidbody body = Obj("ball").GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, -50, 0);
        Frames(2);
        // A push of 50 is clamped down to maxSpeed, and below a push of 0.1 is raised to minSpeed,
        // both within two frames.
        Assert.Equal(Ball.maxSpeed, body.velocity.magnitude, 3);
        body.velocity = new Vector3(0, -0.1f, 0);
        Frames(2);
        Assert.Equal(Ball.minSpeed, body.velocity.magnitude, 3);
        Obj("ball").transform.position = new Vector3(0, -40, 0);
        Frames(1);
        // Two launch sounds are heard: one when the level became ready and one after the ball fell
        // to y = -40. The relaunched ball is hidden again until it is launched.
        Assert.Equal(2, Count("[audio] ball launch"));
        Assert.False(Look("ball").enabled);
    }

    [Fact]
    public void TenBadBouncesSendTheBallStraightDown()
    {
        SaveProgress(1);
        Engine.Start(1);
        Rigidbody body = Obj("ball").GetComponent<Rigidbody>();
        Until(() => Count("[audio] ball bounce") == 9);
        // After nine bounces the ball still moves at speed 8. The tenth bounce turns it into a
        // straight fall at speed 4.
        Assert.Equal(8f, body.velocity.magnitude, 3);
        Assert.NotNull(GameObject.Find("Spark(Clone)"));
        Until(() => Count("[audio] ball bounce") == 10);
        Near(new Vector3(0, -4, 0), body.velocity);
    }

    [Fact]
    public void ABrickHitRemovesTheBrickAndPaysACoinALifeAndAPowerUp()
    {
        // Only a coin moves the score onto the interval: from 0, a hit with or without one pays
        // no life (a hit drops no coin two times in three, so five games show it).
        for (int game = 0; game < 5; game++)
        {
            Engine.Start(1);
            Until(() => Printed("[audio] Brick"));
            Assert.Equal("5", Text("Lives"));
        }
        Engine.Start(1);
        // Keeping only the first entry makes every brick death print the same audio line, so the
        // hit can be counted.
        Ball.brickDeath = new[] { Ball.brickDeath[0] };
        Frames(1);
        // Worked example: 495 plus what the hit and its coin pay comes to 500, which lands on the
        // interval and pays the sixth life.
        Controller.AddPoint(495);
        Controller.multiballPayout = 1;
        // With both payouts at 1, either power-up may fire. The check below accepts a second ball
        // or a ball scale of 1.
        Controller.largeballPayout = 1;
        Until(() => Printed("[audio] Brick brick1"));
        Assert.Equal(1, Count("[audio] Brick brick1"));
        // The hit brick is first only hidden. Sixty frames later it is removed, which leaves two
        // bricks.
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Brick").Count(b => !b.GetComponent<Renderer>().enabled));
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
        Assert.Equal("500", Text("Score"));
        Assert.Equal("6", Text("Lives"));
        Assert.True(Controller.numBallsInPlay == 2 || Obj("ball").transform.localScale.x == 1f);
        Frames(60);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Brick").Length);
    }

    [Fact]
    public void MultiballNeedsALiveBallAndStopsAtItsMaximum()
    {
        Engine.Start(1);
        // From one ball in play, a multiball adds one more.
        Controller.addMultiBall();
        Assert.Equal(2, Controller.numBallsInPlay);
        Controller.numBallsInPlay = 3;
        // At three balls nothing is added, and at zero balls nothing is added either, so only the
        // first call played the multiball sound.
        Controller.addMultiBall();
        Controller.numBallsInPlay = 0;
        Controller.addMultiBall();
        Assert.Equal(1, Count("[audio] GameController multiball"));
        Assert.Equal(0, Controller.numBallsInPlay);
    }

    [Fact]
    public void APayoutThatRunsOutRefillsFromItsDefault()
    {
        Engine.Start(1);
        Frames(1);
        Controller.multiballPayout = 3;
        // A payout of 3 comes back in the range 0..2, while an empty payout refills to a value
        // from 91 to 99.
        Assert.InRange(Controller.multiball_calc(), 0, 2);
        Controller.lasersPayout = 0;
        Assert.InRange(Controller.laser_calc(), 91, 99);
    }

    [Fact]
    public void TheLastBrickStartsTheNextLevel()
    {
        Engine.Start(1);
        // With ads off, no nag pauses the clear, so the level change runs on uninterrupted.
        Controller.Ads = false;
        Until(Cleared);
        // On the clear, the old room's floor collider is switched off.
        Assert.False(Obj("Room0(Clone)").GetComponentsInChildren<Collider>().Single(c => c.tag == "Floor").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("last_bricks"));
        Assert.Equal(1, PlayerPrefs.GetInt("last_level"));
        // At the moment of the clear, last_score is saved 150 below the running score.
        Assert.Equal(Score - 150, PlayerPrefs.GetInt("last_score"));
        // The old room is destroyed once the next room has slid to the origin.
        Until(() => Obj("Room0(Clone)") == null);
        Near(Vector3.zero, Obj("Room1(Clone)").transform.position);
        Assert.Equal("Level: 2", Text("Level"));
        Assert.Equal(4, Count("[audio] ball gemup"));
        Assert.True(Look("Score").enabled);
    }

    static int GemPoints(int heldSeconds)
    {
        SaveProgress(0);
        Engine.Start(1);
        Controller.Ads = false;
        Controller.newLevelState = "moving";
        // Keeping the level "moving" delays readiness by heldSeconds, at 60 frames a second.
        Frames(heldSeconds * 60);
        Controller.newLevelState = "ready";
        Until(Cleared, 3000);
        // Another 120 frames let the gems finish paying before the score difference is taken.
        Frames(120);
        return Score - PlayerPrefs.GetInt("last_score");
    }

    [Fact]
    public void GemsFollowTheClearTimeAndAPerfectRoundPaysTheBigGem()
    {
        // Measured clear times pay 600 points for no delay, 300 for ten seconds of delay and
        // nothing for thirty.
        Assert.Equal(600, GemPoints(0));
        Assert.Equal(300, GemPoints(10));
        Assert.Equal(0, GemPoints(30));

        // Clearing brick set 4 without the trial pays the big gem, 750 points, and moves on to the
        // next round.
        SaveProgress(4);
        Engine.Start(1);
        Controller.Trial = false;
        Controller.Ads = false;
        Until(Cleared);
        Frames(1);
        Assert.NotNull(GameObject.Find("BigGem(Clone)"));
        Assert.Equal(750, Score - PlayerPrefs.GetInt("last_score"));
        Assert.Equal("Round: 2", Text("Round"));
        Assert.Equal(1, PlayerPrefs.GetInt("last_round"));
    }

    [Fact]
    public void TheNagPausesTheGameOnceUntilSkipAndUnlockOpensTheStore()
    {
        Engine.Start(1);
        Until(Cleared);
        Frames(30);
        // With ads on, a clear pauses time and shows a single unlock nag.
        Assert.Equal(0f, Time.timeScale);
        Assert.Single(Engine.objects, g => g.name == "UnlockAd(Clone)");
        // Clicks are screen points with y counted from the bottom. GUI.Button flips y against
        // Screen.height before testing its rectangle, so these points hit the nag's two buttons.
        Do("click 415 790", "frames 1");
        Assert.Contains(Engine.output, line => line.StartsWith("[url] https://play.google.com/"));
        Do("click 765 790", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Obj("UnlockAd(Clone)"));
        // Raising show_ad brings the nag back on the next frame.
        Obj("GameController").GetComponent<AdsManager>().show_ad = true;
        Frames(1);
        Assert.NotNull(Obj("UnlockAd(Clone)"));
    }

    [Fact]
    public void ABallLostAtTheDeathFieldCostsALifeAndBringsANewBall()
    {
        SaveProgress(1, 2);
        Engine.Start(1);
        // One point keeps the score off zero before the ball is lost.
        Controller.AddPoint(1);
        paddleScript paddle = Obj("paddle").GetComponent<paddleScript>();
        paddle.laserMode = true;
        // Holding Horizontal pans the gaze and paddle away, so the ball falls past them into the
        // death field.
        Do("axis Horizontal 1");
        Until(() => Printed("[audio] DeathField death"));
        Assert.Equal("1", Text("Lives"));
        Assert.False(paddle.laserMode);
        Assert.Contains("[audio] GameController alert", Engine.output);
        Assert.NotNull(GameObject.Find("ParticleBlock(Clone)"));
        Frames(1);
        // The frame after the loss, the camera is moved off z = 0.
        Assert.NotEqual(0f, Camera.main.transform.position.z);
        Frames(170);
        // The new ball arrives between 171 and 190 frames after the loss.
        Assert.Null(GameObject.Find("ball(Clone)"));
        Frames(20);
        Assert.NotNull(GameObject.Find("ball(Clone)"));
        Assert.Equal(1, Controller.numBallsInPlay);
    }

    [Fact]
    public void LosingTheLastLifeEndsTheGameAndReturnsToTheMenu()
    {
        SaveProgress(1, 1);
        Engine.Start(0);
        Frames(1);
        // Continuing from the menu loads the saved game with a single life, and Horizontal then
        // lets the ball fall.
        Do("clickon Continue", "frames 1", "axis Horizontal 1");
        Controller.AddPoint(300);
        Until(() => Controller.isGameOver);
        // A game over stores the score in the top high-score slot.
        Assert.Equal(Score, PlayerPrefs.GetInt("HScore0"));
        Assert.True(Score >= 300);
        Assert.True(Look("ScoreText_gameover").enabled);
        Assert.Equal("Game Over\nScore " + Score, Text("ScoreText_gameover"));
        Assert.False(Obj("paddle").activeSelf);
        Assert.Null(GameObject.Find("MusicSource"));
        Frames(2);
        Assert.Equal(0f, Obj("Directional Light").GetComponent<Light>().intensity);
        Assert.Contains("[audio] ball zap", Engine.output);
        // The return to the menu comes between 473 and 482 frames after the game over, and it
        // clears is_continue.
        Frames(470);
        Assert.Equal(1, Application.loadedLevel);
        Frames(10);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("is_continue"));
    }

    [Fact]
    public void TheTrialEndsWhenBrickSetFiveIsReachedAndNotWithoutTrial()
    {
        // Clearing set 3 reaches set 4. In the trial this ends the game, with lives shown as "X".
        SaveProgress(3);
        Engine.Start(1);
        Controller.Ads = false;
        Until(Cleared);
        Assert.StartsWith("Thanks for \nplaying the\n trial version.", Controller.gameover_text_string);
        Assert.Equal("X", Text("Lives"));
        Assert.Equal(Score, PlayerPrefs.GetInt("HScore0"));
        Frames(300);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Brick"));
        // Under the trial the bricks are cleared away, and the next room waits at
        // LevelPosition_new instead of moving to the origin.
        Near(Obj("LevelPosition_new").transform.position, Obj("Room4(Clone)").transform.position);

        SaveProgress(3);
        Engine.Start(1);
        Controller.Trial = false;
        Controller.Ads = false;
        Until(Cleared);
        Assert.StartsWith("Game Over", Controller.gameover_text_string);
        Frames(300);
        // Without the trial, the next room moves to the origin and brings its three bricks.
        Near(Vector3.zero, Obj("Room4(Clone)").transform.position);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Brick").Length);
    }

    [Fact]
    public void PPausesAndResumesAndEscapeQuits()
    {
        Engine.Start(1);
        Frames(90);
        Do("press p", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Look("PausedText").enabled);
        Vector3 at = Obj("ball").transform.position;
        Frames(30);
        // While time is stopped, the ball stays where it was for thirty frames.
        Near(at, Obj("ball").transform.position);
        Do("press p", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Look("PausedTextBG").enabled);
        Do("press Escape", "frames 1");
        // Escape goes through Application.Quit, which sets Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LaserModeStartsWhenThePaddlePayoutRunsOut()
    {
        SaveProgress(1);
        Engine.Start(1);
        Frames(1);
        // A payout of 1 runs out on its next use, and that switches the paddle into laser mode.
        Controller.lasersPayout = 1;
        Until(() => Printed("LASER MODE: True"));
        Assert.True(Obj("paddle").GetComponent<paddleScript>().laserMode);
    }

    [Fact]
    public void TheCameraPansWithinBoundsAndThePaddleFollowsTheGaze()
    {
        Engine.Start(1);
        Controller.Ads = false;
        Do("axis Horizontal 1", "frames 200");
        // After 200 frames of Horizontal, the camera stops at x = 3. The paddle follows 5 units
        // below it.
        Near(new Vector3(3, 16, 0), Camera.main.transform.position);
        Near(new Vector3(3, 11, 0), Obj("paddle").transform.position);
        Do("axis Horizontal 0", "axis Mouse Y -1", "frames 200");
        // Looking down moves the paddle to z = -3.
        Near(new Vector3(3, 11, -3), Obj("paddle").transform.position);
        Do("axis Mouse Y 0", "touch Moved 0 0 -120 0", "frames 1");
        // Worked example: a touch dragged -120 pixels in x moves the paddle from x = 3 to x = 2 in
        // one frame.
        Near(new Vector3(2, 11, -3), Obj("paddle").transform.position);
    }

    [Fact]
    public void LevelBricksSlideAndOrbitAroundTheirOwnSet()
    {
        SaveProgress(1);
        Engine.Start(1);
        Transform set = Obj("Bricks1(Clone)").transform;
        // Children 3 and 5 are the orbiting and sliding bricks of set 1. Child 4 is the centre of
        // the orbit.
        Transform orbit = set.GetChild(3), slide = set.GetChild(5);
        Vector3 orbitAt = orbit.position, slideAt = slide.position;
        Quaternion wobble = Obj("Score").transform.rotation;
        slide.GetComponent<BrickSlide>().speed = 2;
        Frames(30);
        Assert.Equal(set.GetChild(4), orbit.GetComponent<BrickRotate>().center);
        // The orbit keeps a radius of 3 around its centre.
        Assert.Equal(3f, (orbit.position - set.GetChild(4).position).magnitude, 2);
        Assert.NotEqual(orbitAt, orbit.position);
        Assert.True(slide.position.x > slideAt.x);
        // The score text also turns while the bricks move.
        Assert.NotEqual(wobble, Obj("Score").transform.rotation);
        // A leg covers moveDistance whatever the speed: out and back in a second at speed 2.
        Frames(30);
        Assert.Equal(0f, slide.position.x - slideAt.x, 0.1f);
    }

    [Fact]
    public void ConfettiParticleBlocksAndSparksRemoveThemselves()
    {
        SaveProgress(1);
        Engine.Start(1);
        Object.Instantiate(Ball.gem);
        // A gem alone gives off more than five particle blocks within ten frames.
        GameObject spark = (GameObject)Object.Instantiate(Ball.particleSpark);
        Frames(10);
        GameObject[] blocks = Engine.objects.Where(g => g.name == "ParticleBlock(Clone)").ToArray();
        Assert.True(blocks.Length > 5);
        Assert.True(spark);
        Frames(200);
        // A destroyed Unity object tests false, so every block and the spark are gone within 210
        // frames.
        Assert.All(blocks, block => Assert.False(block));
        Assert.False(spark);
    }

    /// <summary>
    /// Checks the first five slots in order, so scores must hold at least five values.
    /// </summary>
    static void Table(params int[] scores)
    {
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(scores[i], PlayerPrefs.GetInt("HScore" + i));
        }
    }

    [Fact]
    public void AHigherScoreDisplacesAndCarriesDownATieDoesNotAndEmptySlotsFill()
    {
        // Worked example: 400 goes in below 500, and 300 and 100 each move down one slot. The
        // empty fifth slot is written as 0.
        Save(("HScore0", 500), ("HScore1", 300), ("HScore2", 100));
        PlayerPrefs.SetString("HScoreName1", "B");
        Engine.Start(1);
        PlayerPrefs.SetString("PlayerName", "A");
        Save(("temp_score", 400));
        Controller.AddLocalScore();
        Table(500, 400, 300, 100, 0);
        Assert.True(PlayerPrefs.HasKey("HScore4"));
        PlayerPrefs.SetString("PlayerName", "C");
        Save(("temp_score", 300));
        // A tied 300 goes below the existing 300, so name B moves to slot 2 and C takes slot 3.
        // Only 0 falls off the end.
        Controller.AddLocalScore();
        Table(500, 400, 300, 300, 100);
        Assert.Equal("B", PlayerPrefs.GetString("HScoreName2"));
        Assert.Equal("C", PlayerPrefs.GetString("HScoreName3"));
    }
}
