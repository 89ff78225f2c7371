/*
 * Schedules delayed and repeating callbacks on game time. timerManager is a lazily created host
 * that survives scene loads and calls mTask.updateAll on each FixedUpdate; Timer is an mTask whose
 * onUpdate fires its callback when due. addTimer returns the value of start(), which cancelTimer
 * later hands to mTask.remove.
 */
using UnityEngine;

public class timerManager : MonoBehaviour
{
    static timerManager instance;
    void Awake()
    {

    }
    static public timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("timerManager");
            instance = go.AddComponent(typeof(timerManager)) as timerManager;
            // Keeps the host, and with it the FixedUpdate ticking, alive across scene loads.
            DontDestroyOnLoad(go);
        }
        return instance;
    }
    public int addTimer(float start, float interval, Timer.TimerCallback function, object userdata)
    {
        Timer timer = new Timer(start, interval, function, userdata);

        return timer.start();
    }

    public int addTimer(float start, float interval, Timer.TimerCallback function)
    {
        Timer timer = new Timer(start, interval, function, null);

        return timer.start();
    }

    /// <summary>
    /// Overloads without an interval pass 0, which makes a one-shot timer.
    /// </summary>
    public int addTimer(float start, Timer.TimerCallback function)
    {
        Timer timer = new Timer(start, 0, function, null);
        return timer.start();
    }

    public int addTimer(float start, Timer.TimerCallback function, object userdata)
    {
        Timer timer = new Timer(start, 0, function, userdata);
        return timer.start();
    }

    public void cancelTimer(int timerID)
    {
        mTask.remove(timerID);
    }

    void FixedUpdate()
    {
        mTask.updateAll();
    }
}

public class Timer : mTask
{
    private float _start;
    private float _interval;
    private TimerCallback _callback;
    private object _userdata;
    float _next;

    public delegate void TimerCallback(int timerID, object userData);

    public Timer(float start, float interval, TimerCallback function, object userdata)
    {
        _start = start;
        _interval = interval;
        _callback = function;
        _userdata = userdata;
        // The first call is due start seconds after construction: start 2 at Time.time 10 fires at
        // 12.
        _next = Time.time + _start;
    }

    protected override void onUpdate()
    {
        if (_next > Time.time)
            return;

        _callback(this.id, _userdata);

        // Adding the interval to _next rather than to the current time avoids drift: interval 0.5
        // fires at 12, 12.5, 13. An interval of 0 or less stops after one call.
        if (_interval > 0)
        {
            _next += _interval;
        }
        else
        {
            stop();
        }
    }
}
