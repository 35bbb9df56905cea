/*
 * The base of Enemy: the states, kinds and animation names an enemy works with, and the
 * serializable tuning groups (behaviour, speeds, squared distances) that compare by value.
 */
using System;
using UnityEngine;

public class BaseEnemy : MonoBehaviour
{
	public enum State { Init, Idle, Roam, Follow, Attack, Dead }

	public enum BehaviourType { Stand, Roam }

	public enum AnimationName { Idle, Walk, Run }

	public enum Type { Human, Spider }

	[Serializable]
	public struct Behaviour
	{
		public BehaviourType type;

		public bool Equals(Behaviour other)
		{
			return type == other.type;
		}
		public override bool Equals(object obj)
		{
			return obj is Behaviour && Equals((Behaviour)obj);
		}
	}

	[Serializable]
	public struct Speed
	{
		public float walk;
		public float run;

		public bool Equals(Speed other)
		{
			return walk == other.walk && run == other.run;
		}
		public override bool Equals(object obj)
		{
			return obj is Speed && Equals((Speed)obj);
		}
	}

	[Serializable]
	public struct Distance
	{
		public float pow2Follow;
		public float pow2Attack;
		public float pow2Stop;

		public bool Equals(Distance other)
		{
			return pow2Follow == other.pow2Follow && pow2Attack == other.pow2Attack && pow2Stop == other.pow2Stop;
		}
		public override bool Equals(object obj)
		{
			return obj is Distance && Equals((Distance)obj);
		}
	}
}
