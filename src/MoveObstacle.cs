/*
 * Moves an obstacle left by speed units per second while the Controller is not paused, and
 * destroys its GameObject once x reaches -30.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {

    public float speed;
    private Vector3 tempPosition;
    private Controller ctrl;
    private bool paused;
    /// <summary>
    /// Same x as the point where CityMover wraps its layer.
    /// </summary>
    private float exitPosition = -30f;

    // Use this for initialization
    void Start()
    {
        paused = false;
        ctrl = GameObject.Find("GameController").GetComponent<Controller>();
    }
	
	// Update is called once per frame
	void Update () {

        if(ctrl != null)
        {
            paused = ctrl.getPause();
        }
        
        if (!paused)
        {
            tempPosition = transform.position;
            tempPosition.x -= speed * Time.deltaTime;
            transform.position = tempPosition;

            if (transform.position.x <= exitPosition)
            {
                Destroy(gameObject);
            }
        }
	}
}
