/*
 * Drives the travel screen's clock and motion. Move hides active overlay elements, sets
 * Statics.TravelMoveSpeed, which MoveableBackground scrolls by, and starts StopAfterDelay, which
 * pushes the clock forward, waits out the trip, then zeroes the speed and restores the elements.
 * Time requests move destinationTimeOfTheDay, and a single LoopDayCycle walks currentTimeOfTheDay
 * toward it a minute per step, redrawing the sun, moon and background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TravelManager : ManagerBase<TravelManager> {
    public int StartingTimeOfTheDay;
    public List<GameObject> FadeOutElements;
    public GameObject SunObject;
    public GameObject MoonObject;
    public GameObject TravelBackGround;
    public GameObject RandomBackgroundStuff;
    public int MinMinutesAfterEvent = 30;
    public int MaxMinutesAfterEvent = 90;
    public int MinRandomBgEventDelay = 5;
    public int MaxRandomBgEventDelay = 10;
    public float MetersToPixelsRatio = 500;
    public float MoveSpeedMPerHour = 6000;
    /// <summary>
    /// With the defaults this is 6000*500/3600 ≈ 833.3 pixels per second.
    /// </summary>
    private float MoveSpeedPixelPerSecond { get { return MoveSpeedMPerHour * MetersToPixelsRatio / 3600; } }
    [SerializeField]
    private List<GameObject> fadedOut = new List<GameObject>();
    private Animator randomBackgroundStuffAnimController;
    private DateTime currentTimeOfTheDay;
    private DateTime destinationTimeOfTheDay;
    /// <summary>
    /// Keeps a second LoopDayCycle from starting while one still runs.
    /// </summary>
    private bool cycleIsRunning;
    private Image travelBgImage;

    public void Move(float meters)
    {
        HideElements();
        // Math.Round rounds halves to even, so 1500 m adds 2 km and 2500 m also adds 2.
        Statics.DistanceInKm += (int)Math.Round(meters / 1000);
        Debug.Log("Move speed: " + MoveSpeedPixelPerSecond);
        Statics.TravelMoveSpeed = MoveSpeedPixelPerSecond;
        // With the defaults, 5000 m gives 5000/833.3 = 6 seconds of scrolling.
        var howLong = meters / MoveSpeedPixelPerSecond;

        StartCoroutine(StopAfterDelay(howLong));
    }

    public void TimePassed()
    {
        TimePassed(UnityEngine.Random.Range(MinMinutesAfterEvent, MaxMinutesAfterEvent));
    }

    public void SetTime(int hour)
    {
        // Whole hours from the start of the current hour.
        var minutesFromNowToDestination = (hour - currentTimeOfTheDay.Hour) * 60;

        if(minutesFromNowToDestination < 0)
        {
            minutesFromNowToDestination = ((24 - currentTimeOfTheDay.Hour) + hour) * 60;
        }
        // Subtracting the current minutes lands on the hour: at 20:15 with hour 6 the wrap gives
        // 600, and 20:15 plus 585 minutes is 06:00 the next day. An equal hour targets the start
        // of this hour, which is behind the clock, so nothing advances.
        destinationTimeOfTheDay = currentTimeOfTheDay.AddMinutes(minutesFromNowToDestination - currentTimeOfTheDay.Minute);

        if (!cycleIsRunning)
        {
            StartCoroutine(LoopDayCycle());
        }
    }

    public void TestCycle()
    {
        currentTimeOfTheDay = new DateTime(2018, 1, 1, 0, 0, 0);
        destinationTimeOfTheDay = new DateTime(2018, 1, 1, 23, 59, 0);

        if (!cycleIsRunning)
        {
            StartCoroutine(LoopDayCycle());
        }
    }

    protected override void Awake()
    {
        travelBgImage = TravelBackGround.GetComponent<Image>();
        randomBackgroundStuffAnimController = RandomBackgroundStuff.GetComponent<Animator>();
        // StartingTimeOfTheDay must be 0 to 23, or the DateTime constructor throws.
        destinationTimeOfTheDay = new DateTime(2018, 1, 1, StartingTimeOfTheDay, 0, 0);
        currentTimeOfTheDay = destinationTimeOfTheDay;
        DayNightCycle();
        RandomBackgroundEvents();
    }

    private void TimePassed(int minutes)
    {
        // Adds to the destination, not the current time, so requests made while the clock is
        // catching up add together.
        destinationTimeOfTheDay = destinationTimeOfTheDay.AddMinutes(minutes);

        if (!cycleIsRunning)
        {
            StartCoroutine(LoopDayCycle());
        }
    }

    private void HideElements()
    {
        foreach (var fadeOutElement in FadeOutElements)
        {
            if (fadeOutElement.activeSelf)
            {
                fadedOut.Add(fadeOutElement);
                fadeOutElement.SetActive(false);
            }
        }
    }

    private void ShowElements()
    {
        foreach (var fadeOutElement in fadedOut)
        {
            fadeOutElement.SetActive(true);
        }
        fadedOut = new List<GameObject>();
    }

    private IEnumerator StopAfterDelay(float howLong)
    {
        Debug.Log("Waiting for: " + howLong);
        // Ten game minutes per real second of travel, rounded up: 6 seconds become 60 minutes.
        TimePassed(Mathf.CeilToInt(howLong * 10));
        yield return new WaitForSeconds(howLong);
        Statics.TravelMoveSpeed = 0;
        ShowElements();
    }

    private IEnumerator LoopDayCycle()
    {
        cycleIsRunning = true;

        while (currentTimeOfTheDay < destinationTimeOfTheDay)
        {
            DayNightCycle();
            currentTimeOfTheDay = currentTimeOfTheDay.AddMinutes(1);
            // WaitForSeconds resumes no sooner than the next frame, so the clock moves about one
            // minute per frame in practice.
            yield return new WaitForSeconds(0.002f);
        }
        cycleIsRunning = false;
    }

    private void DayNightCycle()
    {
        // The sun's x is 720 minus the minutes since midnight: 0 at noon, 360 at 06:00, -360 at
        // 18:00.
        var sunX = 720 - (currentTimeOfTheDay.Hour * 60) - currentTimeOfTheDay.Minute;
        var moonX = sunX - 720;
        var bgAlpha = 0f;

        if (currentTimeOfTheDay.Hour >= 18 && currentTimeOfTheDay.Hour <= 23)
        {
            // In the evening the moon sits 720 to the right: at 23:00 sunX is -660, so moonX is
            // 60, and it reaches 0 at midnight.
            moonX = sunX + 720;
        }
        if(currentTimeOfTheDay.Hour >= 6 && currentTimeOfTheDay.Hour <= 18)
        {
            // At 06:30 sunX is 330, giving 40/100 = 0.4. Around noon the cap of 100 gives full
            // opacity.
            bgAlpha = Math.Min(370 - Math.Abs(sunX), 100) / 100f;
        }
        SunObject.transform.localPosition = new Vector3(sunX, CalculateY(sunX));
        MoonObject.transform.localPosition = new Vector3(moonX, CalculateY(moonX));
        
        travelBgImage.SetTransparency(bgAlpha);
    }

    private float CalculateY(float x)
    {
        // A downward parabola with its peak at 163.1 when x is 0, crossing y 0 near x ±267.
        return -0.002285f * Mathf.Pow(x, 2) + 163.1f;
    }

    private void RandomBackgroundEvents()
    {
        StartCoroutine(TriggerBackgroundEvents());
    }

    private IEnumerator TriggerBackgroundEvents()
    {
        while (true)
        {
            // Integer Range excludes the maximum, so with the defaults the waits are 5 to 9 whole
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinRandomBgEventDelay, MaxRandomBgEventDelay));

            if (UnityEngine.Random.value > 0.5)
            {
                randomBackgroundStuffAnimController.SetTrigger("Birds");
            }
            else
            {
                randomBackgroundStuffAnimController.SetTrigger("Clouds");
            }
        }
    }
}
