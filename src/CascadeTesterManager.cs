/*
 * Test screen that plays ads by placement name and shows or hides a left column. Each time the
 * column changes, it refits the debugging panel to the remaining width.
 */
using UnityEngine;

public class CascadeTesterManager : MonoBehaviour {
	[SerializeField] RectTransform debuggingRect;
	[SerializeField] RectTransform leftColumnRect;
	[SerializeField] GameObject leftColumn;

	void Start(){
		ActiveToggleLeftColumn (false);
	}
	public void PlayAd(string placement){
		AdCentral.ShowAd (placement.ToString ());
	}
	public void ToggleLeftColumn(){
		leftColumn.SetActive (!leftColumn.activeSelf);
		UpdateDebugginRect ();
	}
	void ActiveToggleLeftColumn(bool value){
		leftColumn.SetActive (value);
		UpdateDebugginRect ();

	}
	/// <summary>
	/// With the column visible, the panel's left edge starts at the column's right anchor; when it
	/// is hidden, the edge starts at 10% of the width. Zeroing offsetMin.x puts the edge exactly on
	/// that anchor.
	/// </summary>
	void UpdateDebugginRect(){
		if (leftColumn.activeSelf) {
			debuggingRect.anchorMin = new Vector2 (leftColumnRect.anchorMax.x, debuggingRect.anchorMin.y);
			debuggingRect.offsetMin = new Vector2 (0, debuggingRect.offsetMin.y);
		} else {
			debuggingRect.anchorMin = new Vector2 (0.1f, debuggingRect.anchorMin.y);
			debuggingRect.offsetMin = new Vector2 (0, debuggingRect.offsetMin.y);		
		}
	}
}
