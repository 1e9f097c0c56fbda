/*
 * Slides the title left by scrollSpeed per second until x passes -3, then leaves it there. Up or
 * Down starts the Controller's fade to the next level, and Escape quits.
 */
using UnityEngine;

public class TitleMover : MonoBehaviour {

    private Vector3 tempPosition;
    public GameObject gameController;
    private bool stop;
    public float scrollSpeed;
    // Use this for initialization
    void Start()
    {
        // The position is read once here, and later frames change only x, so any y or z set
        // elsewhere is overwritten.
        tempPosition = transform.position;
        stop = false;

    }
	
	// Update is called once per frame
	void Update () {
	
        if(!stop)
        {
            tempPosition.x -= scrollSpeed * Time.deltaTime;

            transform.position = tempPosition;

            if (transform.position.x < -3)
            {
                stop = true;
            }
        }

        // This runs whether or not the scroll has stopped, so the player can start before the
        // title settles.
        if (Input.GetButton("Up") || Input.GetButton("Down"))
        {
            gameController.GetComponent<Controller>().NextLevel();
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
}
