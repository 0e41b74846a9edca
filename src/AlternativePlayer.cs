using System.Collections;
using UnityEngine;

/// <summary>
/// Draws the rope back from the bow tip to the arrow for a moment after a landing or a failed one,
/// then hides the line and deactivates its own object.
/// </summary>
public class AlternativePlayer : MonoBehaviour {

	public LineRenderer lineRenderer;
	public Transform bowTip;
	public Transform arrow;
	public float drawTime = 0.3f;

	IEnumerator DrawlineRenderer () {
		return DrawLine ();
	}

	IEnumerator DrawlineRendererOnHit () {
		return DrawLine ();
	}

	IEnumerator DrawLine () {
		lineRenderer.enabled = true;
		lineRenderer.material.color = RopeGenerator.instance.chosenColor;
		for (float t = 0; t < drawTime; t += Time.deltaTime) {
			lineRenderer.SetVertexCount (2);
			lineRenderer.SetPosition (0, bowTip.position);
			lineRenderer.SetPosition (1, arrow.position);
			yield return null;
		}
		lineRenderer.enabled = false;
		gameObject.SetActive (false);
	}
}
