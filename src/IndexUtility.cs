/*
 * Index helpers for arrays and lists. Bounds checks are built on Last, which is the Length or
 * Count minus one. Add and Remove step forward or back and wrap around, and the pause screen's
 * weapon carousel uses them to find the neighbours of its centre weapon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IndexUtility
{
	//---------------------------------------------------------------------------------------------------------
	public static int Clamp(this Array arr, int value)
	{
		// Pins value into 0..Last; for a 5-element array, 7 becomes 4 and -2 becomes 0.
		return Mathf.Clamp(value, 0, Last(arr));
	}

	//---------------------------------------------------------------------------------------------------------
	public static bool OutOfBounds(this Array arr, int index)
	{
		// For an empty array Last is -1, so every index counts as out of bounds.
		return index < 0 || index > Last(arr);
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Last(this Array arr)
	{
		return arr.Length - 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Last<T>(this List<T> list)
	{
		return list.Count - 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Add(int index, Array arr)
	{
		// Steps forward and wraps past the end to 0: with Last 2, index 1 gives 2 and index 2
		// gives 0.
		if (index + 1 > Last(arr))
			return 0;

		return index + 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Add<T>(int index, List<T> list)
	{
		if (index + 1 > Last(list))
			return 0;

		return index + 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Remove(int index, Array arr)
	{
		// Steps back and wraps below 0 to the last index: index 0 in a 3-element array gives 2,
		// and an empty collection gives -1.
		if (index - 1 < 0)
			return Last(arr);

		return index - 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static int Remove<T>(int index, List<T> list)
	{
		if (index - 1 < 0)
			return Last(list);

		return index - 1;
	}

	//---------------------------------------------------------------------------------------------------------
	public static bool Left(int index)
	{
		// True when a slot exists before index; Right checks the slot after it against Last.
		return index - 1 >= 0;
	}

	//---------------------------------------------------------------------------------------------------------
	public static bool Right(int index, Array arr)
	{
		return index + 1 <= Last(arr);
	}

	//---------------------------------------------------------------------------------------------------------
	public static bool Left(this Array arr, int index, int spaces)
	{
		// Same checks as Left and Right but moved by spaces: index 2 with 3 spaces fails, since 2
		// - 3 is negative.
		return index - spaces >= 0;
	}

	//---------------------------------------------------------------------------------------------------------
	public static bool Right(this Array arr, int index, int spaces)
	{
		return index + spaces <= Last(arr);
	}
}
