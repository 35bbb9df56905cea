/*
 * Three members valued 0 to 2 in declaration order.
 */
using UnityEngine;

public enum ObjectList {
	Element3, //0
	Element4,
	Element5,
}
