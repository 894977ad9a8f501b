/*
 * A one-shot countdown. Start and Stop gate Update, which adds each delta and, once elapsed time
 * reaches the duration, stops and calls the action. Neither Stop nor Start resets the elapsed
 * time, so a stopped timer resumes where it left off.
 */
using System;

public class ParamTable
{
}

/// <summary>
/// Fires its action once when the running time reaches its duration; the owner drives Update.
/// </summary>
public class Timer
{
    private float mDuration;
    private float mElapsed;
    private bool mRunning;
    private Action<ParamTable> mAction;
    private ParamTable mParam;

    public static Timer CreateTimer(float duration, Action<ParamTable> action, ParamTable param)
    {
        return new Timer { mDuration = duration, mAction = action, mParam = param };
    }

    public void Start()
    {
        mRunning = true;
    }

    public void Stop()
    {
        mRunning = false;
    }

    public void Destroy()
    {
        mRunning = false;
        mAction = null;
    }

    public void Update(float deltaTime)
    {
        if (!mRunning) return;
        mElapsed += deltaTime;
        if (mElapsed < mDuration) return;
        // Running is cleared before the action, so the action may call Start again. Because
        // elapsed time is kept, the timer then fires on the very next Update.
        mRunning = false;
        if (mAction != null) mAction(mParam);
    }
}
