/*
 * Holds the pause flag that the scrolling scripts read each frame, scrolls and fades the intro
 * text, and runs a black-screen fade-out that loads nextLevelName. RestartLevel reloads
 * thisLevelName at once, while NextLevel only starts the fade, and the scene loads later from
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Controller : MonoBehaviour {

    public bool paused;
    public float textSpeed;
    public float textFadeSpeed;
    private Vector3 tempPosition;
    private Color tempColor;
    private Color fadeTempColor;
    public Text text;
    public string thisLevelName;
    public string nextLevelName;
    public float fadeInSpeed;
    public float fadeOutSpeed;
    public bool startFadeOut;
    public GameObject blackScreen;
    private SpriteRenderer sR;
    // Use this for initialization
    void Start()
    {
        sR = blackScreen.GetComponent<SpriteRenderer>();
        fadeTempColor = new Color(0, 0, 0, 0);
        startFadeOut = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The text moves and fades only while its alpha is positive, so it stops once it is fully
        // faded.
        if (text.color.a > 0)
        {
            tempPosition = text.transform.position;
            tempPosition.x -= textSpeed * Time.deltaTime;
            text.transform.position = tempPosition;

            tempColor = text.color;
            tempColor.a -= textFadeSpeed * Time.deltaTime;
            text.color = tempColor;
        }

        if (startFadeOut)
        {
            // tempColor is also written by the text fade above, so the fade-out's alpha continues
            // from the last value stored there, and red, green and blue are forced to black.
            tempColor.a += fadeOutSpeed * Time.deltaTime;
            tempColor.r = 0;
            tempColor.g = 0;
            tempColor.b = 0;
            sR.color = tempColor;
            // The threshold of 3 is past full opacity (1), so the screen stays black for a while
            // before loading; from alpha 0 with fadeOutSpeed 1 that takes about 3 seconds.
            if (sR.color.a >= 3)
            {
                LoadNextLevel();
            }

        }
    }

    public void setPause(bool pause)
    {
        paused = pause;
    }

    public bool getPause()
    {
        return paused;
    }

    public void RestartLevel()
    {
        //load the same level
        SceneManager.LoadScene(thisLevelName);
    }

    void LoadNextLevel()
    {
        //load the next level
        SceneManager.LoadScene(nextLevelName);

    }
    /// <summary>
    /// Only sets the flag, so repeated calls have the same effect as one call.
    /// </summary>
    public void NextLevel()
    {
        startFadeOut = true;
    }
}
