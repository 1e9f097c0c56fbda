/*
 * Moves the sun from its rise point up to its peak, then toward its set point, at speed units per
 * second, and sets the sky light's intensity from the sun's vertical distance to the peak. Once
 * the sun has passed the peak and the intensity equals zero, it activates the bomb on the first
 * level or asks the Controller for the next level on any other. Everything stops while the
 * Controller is paused.
 */
using UnityEngine;

public class DayCycle : MonoBehaviour {

    public GameObject sunLight;
    public GameObject skyLight;
    private Light skyLt;
    public float speed;

    private bool isRising;

    private Vector3 tempPosition;
    private Vector3 sunRise;
    private Vector3 sunPeak;
    private Vector3 sunSet;
    private float minIntensity;
    private float maxIntensity;
    private float risePercentSun;
    private float risePercentBG;

    private Controller ctrl;

    private bool paused;
    public GameObject atomBomb;
    private AtomBomb aBomb;
    public bool firstLevel;

    // Use this for initialization
    void Start()
    {
        sunRise = new Vector3(8, -6, -1f);
        sunPeak = new Vector3(-1f, 2.8f, -1f);
        sunSet = new Vector3(-10, -6, -1f);

        sunLight.transform.position = sunRise;
        isRising = true;

        paused = false;

        minIntensity = 0f;
        maxIntensity = .7f;
        // One percent of the vertical rise, (6 + 2.8) / 100 = 0.088, and one percent of the
        // intensity range, 0.7 / 100 = 0.007.
        risePercentSun = (Mathf.Abs(sunRise.y) + sunPeak.y) / 100;
        risePercentBG = Mathf.Abs(minIntensity + maxIntensity) / 100;

        skyLt = skyLight.GetComponent<Light>();
        aBomb = atomBomb.GetComponent<AtomBomb>();
        ctrl = GameObject.Find("GameController").GetComponent<Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        if (ctrl != null)
        {
            paused = ctrl.getPause();
        }
        if (!paused)
        {
            if (isRising)
            {
                float step = speed * Time.deltaTime;
                tempPosition = sunLight.transform.position;
                tempPosition = Vector3.MoveTowards(tempPosition, sunPeak, step);
            }
            else
            {
                float step = speed * Time.deltaTime;
                tempPosition = sunLight.transform.position;
                tempPosition = Vector3.MoveTowards(tempPosition, sunSet, step);
            }

            sunLight.transform.position = tempPosition;
            // Intensity is 0.007 * (100 - distance / 0.088): at the peak the distance is 0, giving
            // 0.7; at y = -1.6 the distance is 4.4, giving 0.35; at y = -6 the distance is 8.8,
            // giving 0.
            skyLt.intensity = risePercentBG * (100 - (Mathf.Abs(sunPeak.y - sunLight.transform.position.y) / risePercentSun));

            if (isRising)
            {
                if (sunLight.transform.position.y >= sunPeak.y)
                {
                    // isRising changes only once, at the peak, and never goes back to true.
                    isRising = false;
                }
            }

            // This check repeats each frame while intensity stays at zero, and both callees only
            // set flags, so the repeats have no further effect.
            if (!isRising && skyLt.intensity == 0 && firstLevel)
            {
                //start countdown
                aBomb.activateBomb();
            }
            else if (!isRising && skyLt.intensity == 0 && !firstLevel)
            {
                ctrl.NextLevel();
            }
        }
    }
}
