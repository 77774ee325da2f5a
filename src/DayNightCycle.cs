/*
 * Advances a normalised time of day each frame, looping from 0 to 1 over secondsInFullDay seconds,
 * and turns the sun's pitch through a full circle with it. Sun intensity is zero at night, full by
 * day, and ramps over 0.02-wide windows at dawn and dusk. Entering night or day toggles the extra
 * moons and firefly spawns once per change, tracked by isNight. At night the moon light's range
 * grows by moonShift each frame, and in full day it shrinks, clamped between minMoonRange and
 * maxMoonRange.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour
{
    public float secondsInFullDay = 120f;
    [Range(0, 1)]
    public float currentTimeOfDay = 0;
    private float timeScale = 1;

    public Light sun;
    public Light moon;

    float sunInitialIntensity;

    public Material nightSky;

    private ParticleSystem.Particle[] points;
    public ParticleSystem starParticleSystem;
    public int maxMoonRange = 3200;
    public int minMoonRange = 1;
    public int moonShift = 100;

    private GameObject ExtraMoons;
    private GameObject FireflySpawns;

    public int maxStars = 1000;
    [HideInInspector]
    public int universeSize = 10;
    /// <summary>
    /// Starts true, so the first full-day frame hides the moons and fireflies.
    /// </summary>
    [HideInInspector]
    public bool isNight = true;

    void Start()
    {
        sunInitialIntensity = sun.intensity;
        ExtraMoons = GameObject.Find("Moons");
        FireflySpawns = GameObject.Find("FireflySpawns");
    }

    private void Update()
    {
        // At 0 the sun's pitch is -90 degrees, at 0.25 it is 0, and at 0.5 it is 90.
        sun.transform.localRotation = Quaternion.Euler((currentTimeOfDay * 360f) - 90, 170f, 0);

        float intensityMultiplier = 1;

        // The night test comes first, so from 0.75 upward it is night even though the dusk ramp
        // begins at 0.73.
        if (currentTimeOfDay <= 0.23f || currentTimeOfDay >= 0.75f)
        {
            intensityMultiplier = 0;

            if (!isNight)
            {
                isNight = true;
                ExtraMoons.SetActive(true);
                FireflySpawns.SetActive(true);
            }

            AdjustMoon(moonShift);
        }
        else if (currentTimeOfDay <= 0.25f)
        {
            // Example: at 0.24, (0.24 - 0.23) * 50 = 0.5, giving half intensity.
            intensityMultiplier = Mathf.Clamp01((currentTimeOfDay - 0.23f) * (1 / 0.02f));
        }
        else if (currentTimeOfDay >= 0.73f)
        {
            intensityMultiplier = Mathf.Clamp01(1 - ((currentTimeOfDay - 0.73f) * (1 / 0.02f)));
        }
        else
        {
            if (isNight)
            {
                isNight = false;
                ExtraMoons.SetActive(false);
                FireflySpawns.SetActive(false);
            }

            AdjustMoon(-moonShift);
        }

        sun.intensity = sunInitialIntensity * intensityMultiplier;

        currentTimeOfDay += (Time.deltaTime / secondsInFullDay) * timeScale;

        // The value resets to exactly 0, dropping any overshoot past 1.
        if (currentTimeOfDay >= 1)
            currentTimeOfDay = 0;
    }

    private void AdjustMoon(int adjst)
    {
        moon.GetComponent<Light>().range += adjst;

        if (moon.GetComponent<Light>().range > maxMoonRange)
        {
            moon.GetComponent<Light>().range = maxMoonRange;
        }
        else if (moon.GetComponent<Light>().range < minMoonRange)
        {
            moon.GetComponent<Light>().range = minMoonRange;
        }
    }
    void CreateStars()
    {
        points = new ParticleSystem.Particle[maxStars];

        for (int i = 0; i < maxStars; i++)
        {
            points[i].position = Random.insideUnitSphere * universeSize;
            points[i].startSize = UnityEngine.Random.Range(0.05f, 0.05f);

            points[i].startColor = new Color(1, 1, 1, 1);

        }

        starParticleSystem.SetParticles(points, points.Length);
    }
}
