/*
 * Holds ad-slot configuration text: a fixed fallback that sends all eight slots to Unity, and a
 * builder that points selected slots at one given source.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct AdCentralUtility {
	public static string Fallback = @"{
        ""Cascade1"":{""Stack Order"":""Unity""},
        ""Cascade2"":{""Stack Order"":""Unity""},
        ""Cascade3"":{""Stack Order"":""Unity""},

        ""StackPos1"":{""Stack Order"":""Unity""},
        ""StackPos2"":{""Stack Order"":""Unity""},
        ""StackPos3"":{""Stack Order"":""Unity""},
        ""StackPos4"":{""Stack Order"":""Unity""},
        ""StackPos5"":{""Stack Order"":""Unity""}
    }";
	/// <summary>
	/// For adSource "AppLovin", the result is an object with Cascade1, Cascade2, StackPos1 and
	/// StackPos2, each set to {"Stack Order": "AppLovin"}. The last entry has no trailing comma, so
	/// the object stays valid JSON.
	/// </summary>
	public static string OverrideJsonForOneAdSource (string adSource) {
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.AppendLine("{");
		builder.Append ("\"Cascade1\": {\"Stack Order\": \"");
		builder.Append (adSource);
		builder.AppendLine("\"}, ");

		builder.Append ("\"Cascade2\": {\"Stack Order\": \"");
		builder.Append (adSource);
		builder.AppendLine("\"}, ");

		builder.Append ("\"StackPos1\": {\"Stack Order\": \"");
		builder.Append (adSource);
		builder.AppendLine("\"}, ");

		builder.Append ("\"StackPos2\": {\"Stack Order\": \"");
		builder.Append (adSource);
		builder.AppendLine("\"}");

		builder.AppendLine("}");
		return builder.ToString ();
	}
}
