/*
 * Serializable value types for random numbers set in the inspector. FloatRange and IntRange draw
 * between two bounds through UnityEngine.Random.Range, and FloatGroupRange returns one element of
 * a fixed list. Each type compares by value and prints its contents.
 */
using UnityEngine;
using System.Linq;
using System.Text;

[System.Serializable]
public struct FloatRange
{
  [SerializeField]
  private float 
    min, 
    max;

  public FloatRange(float min, float max)
  {
    this.min = min;
    this.max = max;
  }

  public float Min { get { return min; } set { min = value; } }
  public float Max { get { return max; } set { max = value; } }

  /// <summary>
  /// Sets the minimum and maximum value of the range.
  /// </summary>
  /// <param name="min">The minimum value to set.</param>
  /// <param name="max">The maximum value to set.</param>
  public void Set(float min, float max)
  {
    this.min = min;
    this.max = max;
  }

  /// <summary>
  /// Gets a random float value between the minimum and maximum values.
  /// </summary>
  public float Get()
  {
    // The float overload of Random.Range can return either bound.
    return Random.Range(min, max);
  }

  public override bool Equals(object obj)
  {
    // Unboxing throws when obj is null or is another type.
    return Equals((FloatRange)obj);
  }

  public bool Equals(FloatRange other)
  {
    return this.min == other.min && this.max == other.max;
  }

  public override string ToString()
  {
    return string.Format("[FloatRange: Min={0}, Max={1}]", Min, Max);
  }
}

[System.Serializable]
public struct IntRange
{
  [SerializeField]
  private int 
    min, 
    max;
  
  public IntRange(int min, int max)
  {
    this.min = min;
    this.max = max;
  }
  
  public int Min { get { return min; } set { min = value; } }
  public int Max { get { return max; } set { max = value; } }
  
  /// <summary>
  /// Sets the minimum and maximum value of the range.
  /// </summary>
  /// <param name="min">The minimum value to set.</param>
  /// <param name="max">The maximum value to set.</param>
  public void Set(int min, int max)
  {
    this.min = min;
    this.max = max;
  }
  
  /// <summary>
  /// Gets a random int value between the minimum and maximum values.
  /// </summary>
  public int Get()
  {
    // The int overload leaves out max: IntRange(1, 4) returns 1, 2 or 3, and IntRange(2, 2)
    // returns 2.
    return Random.Range(min, max);
  }
  
  public override bool Equals(object obj)
  {
    return Equals((IntRange)obj);
  }
  
  public bool Equals(IntRange other)
  {
    return this.min == other.min && this.max == other.max;
  }
  
  public override string ToString()
  {
    return string.Format("[IntRange: Min={0}, Max={1}]", Min, Max);
  }
}

[System.Serializable]
public struct FloatGroupRange
{
  public float[] value;

  public FloatGroupRange(params float[] value)
  {
    // Copies the params array, so later changes to the caller's array leave this group unchanged.
    this.value = new float[value.Length];
    for (int i = 0; i < this.value.Length; i++)
      this.value[i] = value[i];
  }
  
  /// <summary>
  /// Gets a random float value out of the group.
  /// </summary>
  public float Get()
  {
    // An empty array gives index 0 and the lookup throws, so the group needs at least one value.
    int index = Random.Range(0, value.Length);
    return value[index];
  }
  
  public override bool Equals(object obj)
  {
    return Equals((FloatGroupRange)obj);
  }
  
  public bool Equals(FloatGroupRange other)
  {
    // Null and zero-length groups count as equal to each other, but never to a group that has
    // values.
    if (Empty || other.Empty)
      return Empty && other.Empty;
    
    return value.SequenceEqual(other.value);
  }
  
  public override string ToString()
  {
    if (Empty)
      return "FloatGroupRange with no values";
    
    StringBuilder sb = new StringBuilder();
    sb.AppendFormat("FloatGroupRange with values: ");
    // Writes every value but the last with a trailing comma: {1, 2, 3} prints "FloatGroupRange
    // with values: 1, 2, 3".
    for (int i = 0; i < value.Length - 1; i++)
      sb.AppendFormat("{0}, ", value[i]);
    if (value.Length > 0)
      sb.AppendFormat("{0}", value[value.Length - 1]);
    
    return sb.ToString();
  }
  
  public bool Empty { get { return value == null || value.Length == 0; } }
}
