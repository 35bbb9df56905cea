/*
 * Generic base that keeps one static instance, which a subclass registers by calling SetInstance.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : Object 
{
  protected static T instance;

  public static bool Exists { get { return instance; } }
  public static T I { get { return instance; } }

  protected virtual void SetInstance()
  {
    instance = this as T;
  }
}
