/*
 * Pauses and resumes by setting Unity's timeScale to 0 or 1. deltaTime passes Unity's frame time
 * through.
 */
using UnityEngine;

public class TimeManager : SingletonNoMono<TimeManager>
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }

    public void GamePause()
    {
        Time.timeScale = 0f;
    }

    public void GameResume()
    {
        Time.timeScale = 1f;
    }
}
