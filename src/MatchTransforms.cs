/*
 * Round-trips target's transform through JSON without type hints, applies it to subject, and
 * reports whether their local values now match.
 */
using UnityEngine;
using LitJson;

public class MatchTransforms : MonoBehaviour {
	public Transform subject;
	public Transform target;

	void Start () {
		string json = JsonMapper.ToJson (new TransformProxy (target), JsonOptions.None);
		TransformProxy transformProxy = JsonMapper.ToObject<TransformProxy> (json, JsonOptions.None);
	
		subject.Set (transformProxy);

		IntegrationTestEx.ReportIfPasses(target, subject, subject.Matches (target) );
	}

}
