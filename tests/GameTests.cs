using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

// The engine stand-in holds one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Sets a scene up as the example does and runs frames of 1/60 s through the stand-in.
static class Play
{
    internal static void Load(string scene)
    {
        SceneManager.sceneBuilder = Scenes.Build;
        Engine.Load(scene);
    }

    internal static void Run(int frames, params string[] held)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(1 / 60f, held);
        }
    }

    internal static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    internal static T Get<T>(string name) => Find(name).GetComponent<T>();

    internal static Vector3 Position(string name) => Find(name).transform.position;
}

// One test for each thing the game does: the example's scenes run by the stand-in's frame.
public class GameTests
{
    [Fact]
    public void TitleSlidesInAndUpStartsTheFirstLevel()
    {
        Load("Title");
        // 120 frames is 2 s, after which the title text, starting at x 9, is expected between -3.2
        // and -3.
        Run(120);
        float x = Position("TitleText").x;
        Assert.InRange(x, -3.2f, -3f);
        // After a single frame of Up the title is expected to stay put while the unclamped black
        // screen alpha passes 1.
        Run(1, "Up");
        Run(100);
        Assert.Equal(x, Position("TitleText").x);
        Assert.True(Get<SpriteRenderer>("BlackScreen").color.a > 1);
        // The load runs at the end of a frame through SceneManager.pending.
        Run(100);
        Assert.Equal("Level1", SceneManager.activeScene);
    }

    [Fact]
    public void LevelTextSlidesAndFadesThenStops()
    {
        Load("Level1");
        // From alpha 1, the level text is expected near 0.5 after one second.
        Run(60);
        Assert.InRange(Get<Text>("LevelText").color.a, 0.4f, 0.6f);
        Run(70);
        float x = Position("LevelText").x;
        Assert.True(x < -1.9f && Get<Text>("LevelText").color.a <= 0);
        Run(30);
        Assert.Equal(x, Position("LevelText").x);
    }

    [Fact]
    public void NextLevelFadesToAlphaThreeAndRestartLevelReloads()
    {
        Load("Level1");
        Run(10, "Up");
        Run(120);
        Get<Controller>("GameController").NextLevel();
        // At 175 frames the scene is still Level1 with the black screen alpha near 3. Ten more
        // frames are enough to cross into Level2.
        Run(175);
        Assert.Equal("Level1", SceneManager.activeScene);
        Assert.InRange(Get<SpriteRenderer>("BlackScreen").color.a, 2.8f, 3f);
        Run(10);
        Assert.Equal("Level2", SceneManager.activeScene);
        // The bird is captured before the frame that reloads the scene, so a different Find result
        // proves Level2 was rebuilt.
        Get<Controller>("GameController").RestartLevel();
        GameObject bird = Find("Bird");
        Run(1);
        Assert.Equal("Level2", SceneManager.activeScene);
        Assert.NotSame(bird, Find("Bird"));
    }

    [Fact]
    public void UpAndDownSteerWithMomentumWithinBounds()
    {
        Load("Level1");
        Run(10, "Up");
        float slow = Position("Bird").y;
        Run(10, "Up");
        // A 10-frame span covering more ground than the first 10 shows the speed building up; 60
        // more frames reach upperBounds 4 exactly.
        Assert.True(Position("Bird").y - slow > slow);
        Run(60, "Up");
        Assert.Equal(4f, Position("Bird").y);
        Run(20, "Down");
        Assert.True(Position("Bird").y < 4f);
    }

    [Fact]
    public void ObstaclesSlideLeftAndGoAtMinusThirty()
    {
        Load("Level1");
        Run(10, "Up");
        Assert.True(Position("Obstacle0").x < 6f);
        // Play.Find also sees inactive objects, so a null result means Obstacle0 was removed from
        // the scene, not just switched off.
        Run(715);
        Assert.Null(Find("Obstacle0"));
        Assert.NotNull(Find("Obstacle1"));
    }

    [Fact]
    public void CrashPausesTheWorldThenTheBirdFallsAndTheLevelRestarts()
    {
        Load("Level1");
        // Without input the bird stays at y 0, in the path of Obstacle0, so 205 frames end in a
        // crash.
        Run(205);
        Assert.True(Get<AudioSource>("Bird").isPlaying);
        Assert.True(Get<Animator>("Bird").GetBool("isHit"));
        Assert.True(Get<Controller>("GameController").getPause());
        string[] world = { "Obstacle0", "City1", "Tile0", "Sun" };
        Vector3[] before = world.Select(Position).ToArray();
        GameObject bird = Find("Bird");
        Run(30);
        // All four positions are unchanged after 30 frames, which shows the world is paused.
        Assert.Equal(before, world.Select(Position).ToArray());
        Assert.False(Get<Animator>("Bird").GetBool("isFalling"));
        Run(35);
        Assert.True(Get<Animator>("Bird").GetBool("isFalling"));
        Assert.True(Get<BoxCollider2D>("Bird").isTrigger);
        Assert.Same(bird, Find("Bird"));
        // A new Bird object and an unpaused new controller show the level was reloaded.
        Run(60);
        Assert.NotSame(bird, Find("Bird"));
        Assert.False(Get<Controller>("GameController").getPause());
    }

    [Fact]
    public void CityLayerWrapsFromMinusThirtyToNineteen()
    {
        Load("Level1");
        // One frame first lets every Start run before the position is edited.
        Run(1);
        Find("City2").transform.position = new Vector3(-29.99f, -2, 0);
        Run(1);
        Assert.Equal(19f, Position("City2").x);
    }

    [Fact]
    public void StreetTilesAndFoliageRecycle()
    {
        Load("Level1");
        Run(1);
        Find("Tile0").transform.position = new Vector3(-7.99f, -4.5f, 0);
        Find("Foliage0").transform.position = new Vector3(-1.49f, -4, 0);
        Run(1);
        // Tile0 is expected just right of Tile3, within 3 decimal places.
        Assert.Equal(Position("Tile3").x + 4, Position("Tile0").x, 3);
        Assert.Equal(12f, Position("Foliage0").x);
    }

    [Fact]
    public void SunRisesAndSetsWithTheSkyLightAndALaterLevelMovesOn()
    {
        // Level2 is not the first level, so sunset ends by loading "Title" with no bomb. Light
        // intensity stops at 0, so the exact 0 check can hold.
        Load("Level2");
        Run(10, "Up");
        Run(746);
        Assert.Equal(2.8f, Position("Sun").y);
        Assert.Equal(0.7f, Get<Light>("SkyLight").intensity, 4);
        Run(30);
        Assert.True(Position("Sun").y < 2.8f && Get<Light>("SkyLight").intensity < 0.7f);
        Run(726);
        Assert.Equal(-6f, Position("Sun").y);
        Assert.Equal(0f, Get<Light>("SkyLight").intensity);
        Run(190);
        Assert.Equal("Title", SceneManager.activeScene);
    }

    [Fact]
    public void CityLightsSwitchWithTheSkyLight()
    {
        Load("Level1");
        Run(10, "Up");
        for (int i = 0; i < 750; i++)
        {
            Run(1);
            float intensity = Get<Light>("SkyLight").intensity;
            Assert.Equal(intensity <= 0.4f, Find("LightLayer1").activeSelf);
            Assert.Equal(intensity <= 0.6f, Find("LightLayer2").activeSelf);
        }
    }

    [Fact]
    public void BombCutscenePlaysAtSunsetOfTheFirstLevel()
    {
        Load("Level1");
        Run(10, "Up");
        // The running frame totals here are 1542, 1582, 1702, 1792, 1822, 2002 and 2102, each
        // checked against one stage of the cutscene.
        Run(1532);
        Assert.True(Get<AudioSource>("GameController").volume < 0.2f);
        Assert.False(Get<AudioSource>("AtomBomb").isPlaying);
        Run(40);
        Assert.True(Get<AudioSource>("AtomBomb").isPlaying);
        Run(120);
        Assert.True(Find("BombLight").activeSelf && Find("BombSkyLight").activeSelf);
        Assert.False(Find("Flash").activeSelf);
        Run(90);
        Assert.Equal(8f, Get<Light>("BombLight").intensity);
        Assert.True(Find("Flash").activeSelf);
        // Color is a struct, so Assert.Equal compares it field by field.
        Assert.Equal(Color.black, Get<SpriteRenderer>("City1").color);
        Run(30);
        Assert.True(Get<AudioSource>("BombSkyLight").isPlaying && Find("Bomb").activeSelf);
        Assert.False(Find("Flash").activeSelf);
        Assert.Equal(Color.white, Get<SpriteRenderer>("City2").color);
        Run(180);
        // The expected scale of 12 equals blastScaleSpeed 4 times the 3 s in those 180 frames.
        Assert.Equal(12f, Find("Bomb").transform.localScale.x);
        Assert.True(Position("Bomb").x < 4f);
        Run(100);
        Assert.Equal("Level2", SceneManager.activeScene);
    }

    [Fact]
    public void EscapeQuitsOnTheTitleAndInALevel()
    {
        foreach (string scene in new[] { "Title", "Level1" })
        {
            Load(scene);
            // Application.quit is static and stays set, so it is cleared before each scene.
            Application.quit = false;
            Run(1, "Escape");
            Assert.True(Application.quit);
        }
    }
}

// The rules and branches that the game's behaviour rests on.
public class RuleTests
{
    [Fact]
    public void ReversingBrakesHarderThanStartingAndCoastingSettlesAtZero()
    {
        Load("Level1");
        // Reading the live script keeps the expected values tied to the scene's numbers.
        BirdControls bird = Get<BirdControls>("Bird");
        foreach (string button in new[] { "Up", "Down" })
        {
            // One frame's speed is no multiple of decceleration: coasting drops the leftover and stops.
            float y = Position("Bird").y;
            Run(1, button);
            Run(10);
            // With acceleration 0.012 and decceleration 0.005, the bird is expected to travel 2 ×
            // 0.012 − 0.005 = 0.019 in total.
            Assert.Equal(2 * bird.acceleration - bird.decceleration, Mathf.Abs(Position("Bird").y - y), 4);
        }
        float fromRest = Step("Up");
        Run(9, "Up");
        // The two reversing steps differ by one starting step plus one decceleration.
        Assert.Equal(fromRest + bird.decceleration, Mathf.Abs(Step("Down") - Step("Down")), 4);
        Run(20, "Down");
        Assert.Equal(fromRest + bird.decceleration, Mathf.Abs(Step("Up") - Step("Up")), 4);
    }

    // Runs one frame holding the button and returns how far the bird moved.
    static float Step(string button)
    {
        float y = Position("Bird").y;
        Run(1, button);
        return Position("Bird").y - y;
    }

    [Fact]
    public void BeforeAHitLowerBoundsIsOnlyAFloor()
    {
        Load("Level1");
        GameObject bird = Find("Bird");
        // 100 frames of Down stop the bird at -4 without a restart, well before Obstacle0 arrives.
        Run(100, "Down");
        Assert.Equal(-4f, Position("Bird").y);
        Assert.Same(bird, Find("Bird"));
    }

    [Fact]
    public void BombWaitsForActivationAndPlaysTheMissileSoundOnce()
    {
        Load("Level1");
        Run(100);
        AtomBomb bomb = Get<AtomBomb>("AtomBomb");
        Assert.Equal(3f, bomb.secondsToBlast);
        Assert.Equal(0.2f, Get<AudioSource>("GameController").volume);
        // Calling activateBomb directly skips the sunset, so this test needs only 65 frames.
        bomb.activateBomb();
        Run(65);
        AudioSource missile = Get<AudioSource>("AtomBomb");
        Assert.True(missile.isPlaying);
        missile.Stop();
        Run(10);
        // The sound stays stopped after being stopped by hand, so it is not started a second time.
        Assert.False(missile.isPlaying);
    }

    [Fact]
    public void CityLightsKeepTheirStateWhilePaused()
    {
        Load("Level1");
        Run(1);
        Assert.True(Find("LightLayer1").activeSelf);
        Get<Controller>("GameController").setPause(true);
        // This intensity would switch LightLayer1 off if the game were running, but the pause is
        // expected to hold both layers as they were.
        Get<Light>("SkyLight").intensity = 0.7f;
        Run(1);
        Assert.True(Find("LightLayer1").activeSelf && Find("LightLayer2").activeSelf);
    }
}
