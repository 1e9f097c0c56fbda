/*
 * Scrolls this object left by citySpeed units per second while the Controller is not paused. Once
 * it passes x = -30 it jumps back to x = 19, which loops the city layer.
 */
using UnityEngine;

public class CityMover : MonoBehaviour {

    public float citySpeed;
    private Vector3 tempPosition;
    private Controller ctrl;

    private bool paused;

    private float resetPositionOut;
    private float resetPositionIn;
    // Use this for initialization
    void Start()
    {
        // One pass covers 49 units, so with citySpeed 7 the layer wraps every 7 seconds.
        resetPositionOut = -30;
        resetPositionIn = 19;
        paused = false;
        ctrl = GameObject.Find("GameController").GetComponent<Controller>();
    }
	
	// Update is called once per frame
	void Update () {

        if (ctrl != null)
        {
            paused = ctrl.getPause();
        }

        if (!paused)
        {
            tempPosition = transform.position;
            tempPosition.x -= citySpeed * Time.deltaTime;
            transform.position = tempPosition;

            if (transform.position.x < resetPositionOut)
            {
                tempPosition = transform.position;
                // x is set to exactly 19, which drops any overshoot past -30.
                tempPosition.x = resetPositionIn;
                transform.position = tempPosition;
            }
        }

    }
}
