/*
 * Five countries, valued 0 to 4 in declaration order.
 */
using UnityEngine;

public enum Country
{
    Mexico,
    Brazil,
    Canada,
    Macedonia,
    Norway
}
