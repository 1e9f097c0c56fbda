/*
 * Runs a staged explosion sequence once activateBomb has been called: a countdown that fades out
 * the music and plays a missile sound, a light build-up, a white flash with blacked-out sprites,
 * and an expanding, scrolling blast that ends by asking the Controller for the next level. Four
 * flags gate the stages, and each flag is set when its stage's timer runs out, so Update runs one
 * stage per frame and in that order. The timers are the public float fields themselves, counted
 * down in place, so they are used up and never reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtomBomb : MonoBehaviour {

    public GameObject flashSprite;
    public GameObject bombLight;
    public GameObject bombSkyLight;
    public GameObject atombomb;
    public GameObject ctrl;
    private Light bLight;
    private Light bSkyLight;
    private Vector3 tempScale;
    private Vector3 tempPosition;
    public float secondsToBlast;
    public float buildUpTime;
    public float flashDuration;
    public float panoramaDuration;
    public float blastScrollSpeed;
    public float blastScaleSpeed;
    public List<GameObject> blackOut;
    private bool blastDone;
    private bool missileSoundPlayed;
    private bool builtUpDone;
    private bool flashDone;
    private bool panoramaDone;
    private AudioSource missileFX;
    private AudioSource explosionFX;
    private AudioSource bgm;

	// Use this for initialization
	void Start () {

        blastDone = false;
        builtUpDone = false;
        flashDone = false;
        panoramaDone = false;
        missileSoundPlayed = false;

        bLight = bombLight.GetComponent<Light>();
        bSkyLight = bombSkyLight.GetComponent<Light>();

        missileFX = GetComponent<AudioSource>();
        explosionFX = bombSkyLight.GetComponent<AudioSource>();
        bgm = ctrl.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (activated)
        {
            if (!blastDone)
            {
                if (bgm.volume > 0)
                {
                    // Volume drops by a fixed 0.001 per frame, not per second, so the fade depends
                    // on frame rate: from full volume 1.0 it takes 1000 frames.
                    bgm.volume -= 0.001f;
                }
                if (bgm.volume <= 0)
                {
                    bgm.Stop();
                }

                // The missile sound starts once the countdown reaches 2 seconds, and the flag
                // keeps it from restarting on later frames.
                if (secondsToBlast <= 2 && !missileSoundPlayed && missileFX != null)
                {
                    missileFX.Play();
                    missileSoundPlayed = true;
                }

                // The timer is checked before it is decremented, so this stage ends on the first
                // frame that begins with a timer at or below zero.
                if (secondsToBlast <= 0)
                {
                    blastDone = true;
                    bombLight.SetActive(true);
                    bombSkyLight.SetActive(true);
                }
                secondsToBlast -= Time.deltaTime;

            }
            else if (!builtUpDone)
            {
                if (buildUpTime <= 0)
                {
                    builtUpDone = true;
                    flashSprite.SetActive(true);
                    foreach (GameObject g in blackOut)
                    {
                        SpriteRenderer s = g.GetComponent<SpriteRenderer>();
                        s.color = Color.black;
                    }
                }
                // Mathf.Lerp clamps its third argument to 0..1, so both lights stay at 0 while
                // buildUpTime is above 1 and climb to 8 during the last second; with buildUpTime
                // 0.25 the intensity is 6.
                bLight.intensity = Mathf.Lerp(8f, 0f, buildUpTime);
                bSkyLight.intensity = Mathf.Lerp(8f, 0f, buildUpTime);
                buildUpTime -= Time.deltaTime;

            }
            else if (!flashDone)
            {
                if (flashDuration <= 0)
                {
                    // At the end of the flash the bomb sprite's current scale and position are
                    // stored, and the panorama stage grows and moves it from those values.
                    explosionFX.Play();
                    flashDone = true;
                    bLight.intensity = 1.5f;
                    flashSprite.SetActive(false);
                    atombomb.SetActive(true);
                    foreach (GameObject g in blackOut)
                    {
                        SpriteRenderer s = g.GetComponent<SpriteRenderer>();
                        s.color = Color.white;
                    }
                    tempScale = atombomb.transform.localScale;
                    tempPosition = atombomb.transform.position;
                }
                
                flashDuration -= Time.deltaTime;

            }
            else if (!panoramaDone)
            {
                if (panoramaDuration <= 0)
                {
                    panoramaDone = true;
                }
                // Scale grows equally in x and y and is capped at 12, while the leftward scroll
                // has no limit.
                tempScale.x += blastScaleSpeed * Time.deltaTime;
                tempScale.y += blastScaleSpeed * Time.deltaTime;
                if (tempScale.x > 12)
                {
                    tempScale.x = 12;
                }
                if (tempScale.y > 12)
                {
                    tempScale.y = 12;
                }

                tempPosition.x -= Time.deltaTime * blastScrollSpeed;
                atombomb.transform.position = tempPosition;
                atombomb.transform.localScale = tempScale;

                panoramaDuration -= Time.deltaTime;

                // Once less than 2 seconds remain, NextLevel is called on every frame, which only
                // sets the Controller's fade flag again; the stage itself stops once
                // panoramaDuration reaches zero.
                if (panoramaDuration < 2)
                {
                    ctrl.GetComponent<Controller>().NextLevel();
                }

            }
            
        }
	}

    //initiate blast 
    bool activated = false;
    /// <summary>
    /// Sets the flag that Update checks before doing anything; DayCycle calls this on the first
    /// level after the sky goes dark.
    /// </summary>
    public void activateBomb()
    {
        activated = true;
    }
}
