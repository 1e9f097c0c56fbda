/*
 * Scrolls a row of street tiles and optional foliage left in local space on each unpaused frame. A
 * tile that falls two tile lengths behind the origin moves to one length past the current
 * rightmost tile, so the street never ends. Foliage wraps on its own from x = -1.5 to x = 12.
 */
using UnityEngine;

public class StreetLooper : MonoBehaviour {

    private Vector3 tempPosition;
    public float streetElementLength;
    /// <summary>
    /// Number of tiles to process; index 0 is always read, so at least one tile must exist.
    /// </summary>
    public int streetElementsNumber;
    public float streetSpeed;
    private Controller ctrl;
    private bool paused;
    public GameObject[] streetElements;
    public GameObject[] foliageElements;

    // Use this for initialization
    void Start()
    {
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
            // Every tile moves by the same amount, so the spacing between tiles is kept.
            for (int i = 0; i < streetElementsNumber; i++)
            {
                tempPosition = streetElements[i].transform.localPosition;
                tempPosition.x -= streetSpeed * Time.deltaTime;
                streetElements[i].transform.localPosition = tempPosition;
            }

            if (foliageElements != null)
            {
                for (int i = 0; i < foliageElements.Length; i++)
                {
                    tempPosition = foliageElements[i].transform.localPosition;
                    tempPosition.x -= streetSpeed * Time.deltaTime;
                    foliageElements[i].transform.localPosition = tempPosition;

                    Vector3 pos = foliageElements[i].transform.localPosition;

                    if (pos.x <= -1.5f)
                    {
                       // tempPosition still holds this frame's moved values, so only x is
                       // replaced, with the overshoot past -1.5 dropped.
                       tempPosition.x = 12f;
                       foliageElements[i].transform.localPosition = tempPosition;
                    }
                }
            }

            // The rightmost tile is found after this frame's move and before any wrapping.
            int furthestStreetElement = 0;
            float positionValue = streetElements[0].transform.localPosition.x;

            for (int i = 1; i < streetElementsNumber; i++)
            {
                Vector3 pos = streetElements[i].transform.localPosition;
                if (pos.x > positionValue)
                {
                    furthestStreetElement = i;
                    positionValue = pos.x;
                }
            }

            for (int i = 0; i < streetElementsNumber; i++)
            {
                Vector3 pos = streetElements[i].transform.localPosition;
                // With length 4 and tiles at -8.1, -4.1, -0.1 and 3.9, the first tile is at or
                // below -8 and moves to 3.9 + 4 = 7.9.
                if (pos.x <= -(streetElementLength * 2))
                {
                    tempPosition = streetElements[i].transform.localPosition;
                    tempPosition.x = (streetElements[furthestStreetElement].transform.localPosition.x) + streetElementLength;
                    streetElements[i].transform.localPosition = tempPosition;
                }
            }
        }
    }
}
