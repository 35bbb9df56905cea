/*
 * An empty class with no members, state or behavior.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HookManager
{
  
}
