/*
 * Switches two light layers on or off each frame from the sky light's intensity, skipping this
 * while the Controller is paused. Layer 1 shows at intensity 0.4 or below and layer 2 at 0.6 or
 * below, so as the sky dims layer 2 comes on first.
 */
using UnityEngine;

public class CityLights : MonoBehaviour {

    public GameObject skyLight;
    private Light skyLt;
    public GameObject lightLayer1;
    public GameObject lightLayer2;
    private Controller ctrl;

    private bool paused;
	// Use this for initialization
	void Start () {
        skyLt = skyLight.GetComponent<Light>();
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
            if (skyLt.intensity > .4f)
            {
                lightLayer1.SetActive(false);
            }
            else
            {
                lightLayer1.SetActive(true);
            }

            if (skyLt.intensity > .6f)
            {
                lightLayer2.SetActive(false);
            }
            else
            {
                lightLayer2.SetActive(true);
            }
        }
    }
}
