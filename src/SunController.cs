using GameEvents;
using UnityEngine;

/// <summary>
/// Day and night. The hour comes from TOD_Sky when the scene has one, else from its own clock of
/// dayLong seconds a day; EventManager.nextDay is raised when a new day begins.
/// </summary>
public class SunController : MonoBehaviour
{
    /// <summary>
    /// Seconds of play in one game day. PlayerStats sizes the water bar from it (maxWater =
    /// dayLong * 3 - maxHealth = 1500, as maxEat).
    /// </summary>
    public static float dayLong = 700f;

    static float hour = 12f;
    int day;

    /// <summary>
    /// Night lasts from 20:00 to 6:00.
    /// </summary>
    public static bool isNight()
    {
        float now = TOD_Sky.Instance ? TOD_Sky.Instance.Cycle.Hour : hour;
        return now < 6f || now >= 20f;
    }

    void Start()
    {
        if (TOD_Sky.Instance)
            day = TOD_Sky.Instance.Cycle.Day;
    }

    void Update()
    {
        TOD_Sky sky = TOD_Sky.Instance;
        if (sky)
        {
            // The day may also be set back (the tutorial does); only a later day counts.
            if (sky.Cycle.Day > day)
                EventManager.Instance.NextDay();
            day = sky.Cycle.Day;
            return;
        }
        hour += 24f * Time.deltaTime / dayLong;
        if (hour >= 24f)
        {
            hour -= 24f;
            EventManager.Instance.NextDay();
        }
    }
}
