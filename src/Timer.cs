/*
 * Countdown helper. Set stores a deadline of Time.time plus time, and Over returns true once that
 * deadline is reached and clears set. SetFrame and FrameOver do the same with frame counts. The
 * nested IntRange and FloatRange pick a random element from a pool, and inside Timer they hide the
 * top-level types of the same names.
 */
using UnityEngine;

[System.Serializable]
public class Timer
{
  private float
        _time;
  private int
        _frame;

  [HideInInspector]
  public bool
    set;

  public float
    time;
  public int
    frame;

  public Timer()
  {
    time = 0f;
    frame = 0;
  }

  public Timer(float timeDelayed, int frameDelayed = 0)
  {
    time = timeDelayed;
    frame = frameDelayed;
  }
  [System.Serializable]
  public struct IntRange
  {
    public int[] pool;
    
    public int Get()
    {
      // An empty pool throws, since the index is 0.
      return pool[Random.Range(0, pool.Length)];
    }
  }
  
  [System.Serializable]
  public struct FloatRange
  {
    public float[] pool;
    
    public float Get()
    {
      return pool[Random.Range(0, pool.Length)];
    }
  }

  /// <summary>
  /// Before any Set the deadline is 0, so Over is true at once.
  /// </summary>
  public bool Over { get { if (Time.time >= _time) { set = false; return true; } return false; } }
  public bool FrameOver { get { if (Time.frameCount >= _frame) { set = false; return true; } return false; } }

  public float RealTime { get { return _time - Time.time; } }

  /// <summary>
  /// Truncates the configured duration to whole seconds.
  /// </summary>
  public int secs { get { return ((int)time); } }
  /// <summary>
  /// Frames left until the frame deadline; the value goes negative once the deadline has passed.
  /// </summary>
  public int frames { get { return _frame - Time.frameCount; } }

  public void Set()
  {
    _time = Time.time + time;
    set = true;
  }
  public void Set(float time)
  {
    this.time = time;
    Set();
  }
  
  public void SetFrame()
  {
    _frame = Time.frameCount + frame;
  }
  public void SetFrame(int frame)
  {
    this.frame = frame;
    SetFrame();
  }
}
