/*
 * Empty PropertyAttribute marker, placed on fields such as the health values in Stats.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute 
{
}
