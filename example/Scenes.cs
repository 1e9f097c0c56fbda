// Sets up the scenes that the engine would load from its scene files: each scene's objects, their
// components and the public field values of their scripts. Art is left out.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build: builds the scene named by the caller, whether Program's builder or the tests' Play.Load.
/// "Title" gets the title screen; any other name gets a level. That level leads to "Level2" when
/// built from "Level1" and to "Title" otherwise, so "Level2" or an unknown name both lead back to
/// the title.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "Title")
        {
            // A text alpha of 0 starts the title's level text invisible; levels pass 1 instead.
            Controller ctrl = MakeController("Title", "Level1", 0);
            // The title text starts off to the right at x 9; the tests expect it to settle near x
            // -3 after 2 s.
            TitleMover title = Sprite("TitleText", 9, 1, true).AddComponent<TitleMover>();
            title.gameController = ctrl.gameObject;
            title.scrollSpeed = 7;
        }
        else
        {
            // Only "Level1" sets firstLevel, which reaches DayCycle; the bomb test runs on Level1
            // and the sunset test on Level2.
            Level(name, name == "Level1" ? "Level2" : "Title", name == "Level1");
        }
    }

    static void Level(string thisLevel, string nextLevel, bool firstLevel)
    {
        Controller ctrl = MakeController(thisLevel, nextLevel, 1);
        // The music source is added to the controller's object, so tests reach it through
        // Get<AudioSource>("GameController").
        AudioSource music = ctrl.gameObject.AddComponent<AudioSource>();
        music.volume = 0.2f;
        music.Play();

        // The bird's box is not a trigger, but the obstacle boxes are, so Engine.Touch pairs them.
        // With unit scales, two boxes overlap once their centres are within 1 on both axes.
        BirdControls bird = Sprite("Bird", -5, 0, true).AddComponent<BirdControls>();
        bird.maxSpeed = 0.1f;
        bird.acceleration = 0.012f;
        bird.decceleration = 0.005f;
        bird.upperBounds = 4;
        bird.lowerBounds = -4;
        bird.fallSpeed = 5;
        bird.hitDuration = 1;
        bird.gameObject.AddComponent<Animator>();
        bird.gameObject.AddComponent<BoxCollider2D>();
        bird.gameObject.AddComponent<AudioSource>();

        // In the bird's path at three heights: flying at y 1 to 2 passes them all.
        float[,] obstacles = { { 6, 0 }, { 14, 3 }, { 22, -3 } };
        // GetLength(0) counts the 3 rows of x and y. The objects are named Obstacle0 to Obstacle2
        // and tagged "Obstacle".
        for (int i = 0; i < obstacles.GetLength(0); i++)
        {
            GameObject obstacle = Sprite("Obstacle" + i, obstacles[i, 0], obstacles[i, 1], true);
            obstacle.tag = "Obstacle";
            obstacle.AddComponent<MoveObstacle>().speed = 3;
            obstacle.AddComponent<BoxCollider2D>().isTrigger = true;
        }

        // City1 and City2 get separate speeds, and both are later listed in the bomb's blackOut.
        GameObject city1 = Sprite("City1", 0, -2, true), city2 = Sprite("City2", 10, -2, true);
        city1.AddComponent<CityMover>().citySpeed = 1;
        city2.AddComponent<CityMover>().citySpeed = 2;

        StreetLooper street = new GameObject("Street").AddComponent<StreetLooper>();
        street.streetElementLength = 4;
        street.streetElementsNumber = 4;
        street.streetSpeed = 3;
        street.streetElements = new GameObject[4];
        // Tiles sit 4 apart at x -4, 0, 4 and 8, matching streetElementLength 4 and
        // streetElementsNumber 4; the array size must match too.
        for (int i = 0; i < 4; i++)
        {
            street.streetElements[i] = Sprite("Tile" + i, -4 + 4 * i, -4.5f, true);
        }
        street.foliageElements = new[] { Sprite("Foliage0", 0, -4, true), Sprite("Foliage1", 6, -4, true) };

        // SkyLight starts at intensity 0, because Lamp sets it. DayCycle and CityLights share this
        // one light.
        GameObject skyLight = Lamp("SkyLight", true);
        // The sun starts low at y -6, and the sunset test expects it back there.
        GameObject sun = Sprite("Sun", 8, -6, true);
        DayCycle day = sun.AddComponent<DayCycle>();
        day.sunLight = sun;
        day.skyLight = skyLight;
        day.speed = 1;
        day.firstLevel = firstLevel;

        CityLights lights = new GameObject("CityLights").AddComponent<CityLights>();
        lights.skyLight = skyLight;
        // The light layers start inactive; the city lights test expects them to switch with the
        // sky light's intensity.
        lights.lightLayer1 = Sprite("LightLayer1", 0, -2, false);
        lights.lightLayer2 = Sprite("LightLayer2", 10, -2, false);

        AtomBomb bomb = new GameObject("AtomBomb").AddComponent<AtomBomb>();
        bomb.gameObject.AddComponent<AudioSource>();
        day.atomBomb = bomb.gameObject;
        bomb.ctrl = ctrl.gameObject;
        // The flash, both bomb lights and the bomb sprite all start inactive.
        bomb.flashSprite = Sprite("Flash", 0, 0, false);
        bomb.bombLight = Lamp("BombLight", false);
        bomb.bombSkyLight = Lamp("BombSkyLight", false);
        // BombSkyLight gets a sound of its own, separate from the one on the AtomBomb object.
        bomb.bombSkyLight.AddComponent<AudioSource>();
        bomb.atombomb = Sprite("Bomb", 4, -2, false);
        bomb.blackOut = new List<GameObject> { city1, city2 };
        bomb.secondsToBlast = 3;
        bomb.buildUpTime = 1.5f;
        bomb.flashDuration = 0.5f;
        bomb.panoramaDuration = 3;
        bomb.blastScrollSpeed = 1;
        bomb.blastScaleSpeed = 4;
    }

    /// <summary>
    /// The title and the levels share this set-up; only the level names and the starting text alpha
    /// differ.
    /// </summary>
    static Controller MakeController(string thisLevel, string nextLevel, float textAlpha)
    {
        Controller ctrl = new GameObject("GameController").AddComponent<Controller>();
        ctrl.thisLevelName = thisLevel;
        ctrl.nextLevelName = nextLevel;
        ctrl.textSpeed = 1;
        ctrl.textFadeSpeed = 0.5f;
        ctrl.fadeOutSpeed = 1;
        ctrl.text = new GameObject("LevelText").AddComponent<Text>();
        ctrl.text.color = new Color(1, 1, 1, textAlpha);
        // The black screen starts active but fully transparent black. SpriteRenderer colour is not
        // clamped, so its alpha can later pass 1.
        ctrl.blackScreen = Sprite("BlackScreen", 0, 0, true);
        ctrl.blackScreen.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        return ctrl;
    }

    /// <summary>
    /// The new object joins the scene in its constructor even when inactive. Inactive objects get
    /// no Start or Update, and GameObject.Find skips them.
    /// </summary>
    static GameObject Sprite(string name, float x, float y, bool active)
    {
        GameObject sprite = new GameObject(name);
        sprite.transform.position = new Vector3(x, y, 0);
        sprite.AddComponent<SpriteRenderer>();
        sprite.SetActive(active);
        return sprite;
    }

    /// <summary>
    /// A lamp has no sprite and stays at the origin.
    /// </summary>
    static GameObject Lamp(string name, bool active)
    {
        GameObject lamp = new GameObject(name);
        lamp.AddComponent<Light>().intensity = 0;
        lamp.SetActive(active);
        return lamp;
    }
}
