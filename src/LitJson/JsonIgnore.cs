/*
 * Defines LitJson attributes that mark fields and properties to be ignored, forced in or renamed
 * in JSON. A further attribute on classes and structs lists member names to skip. Each attribute
 * only stores its settings in properties that can be set only from within the attribute itself.
 */
using System;
using System.Collections.Generic;


namespace LitJson {

	// members can be forced to ignore
	[AttributeUsage(
		AttributeTargets.Field |
		AttributeTargets.Property
	)]
	public class JsonIgnore : Attribute {
		/// <summary>
		/// With no argument, the member is skipped both when writing and when reading, because the
		/// two flags are combined.
		/// </summary>
		public JsonIgnore () {
			Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
		}

		public JsonIgnore (JsonIgnoreWhen usage) {
			Usage = usage;
		}


		public JsonIgnoreWhen Usage
		{
			get;
			private set;
		}
	}

	[AttributeUsage(
		AttributeTargets.Class | AttributeTargets.Struct,
		AllowMultiple = true
	)]
	public class JsonIgnoreMember : Attribute {
		/// <summary>
		/// The params form forwards to the collection form; calling it with no names gives an empty
		/// set.
		/// </summary>
		public JsonIgnoreMember (params string[] members) : this(members as ICollection<string>) { }

		public JsonIgnoreMember (ICollection<string> members) {
			// Duplicate names collapse into a single entry, and AllowMultiple lets several of
			// these attributes on one type each hold their own set.
			Members = new HashSet<string>(members);
		}	

		public HashSet<string> Members {
			get;
			private set;
		}
	}

	// all members included unless ignore is set
	[AttributeUsage(
		AttributeTargets.Field |
		AttributeTargets.Property
	)]
	public class JsonInclude : Attribute {
		public JsonInclude () { }
	}

	[AttributeUsage(
		AttributeTargets.Field |
		AttributeTargets.Property
	)]
	public class JsonAlias : Attribute {
		/// <summary>
		/// By default only the alias is accepted as the name; passing true also allows the member's
		/// own name.
		/// </summary>
		public JsonAlias (string aliasName, bool acceptOriginalName = false) {
			Alias = aliasName;
			AcceptOriginal = acceptOriginalName;
		}


		public string Alias
		{
			get; private set;
		}

		public bool AcceptOriginal
		{
			get; private set;
		}
	}
}
