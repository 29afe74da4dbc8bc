/*
 * Puts a marker for its object on the scene's minimap (the InnerMap image). The map is north up and
 * centred on the player: the marker sits at the object's x/z offset from the player, scaled so
 * that MapRange world units reach the map's edge, and is held inside getMapRadius(). It is
 * markerSize units square, green for allies and markerColor otherwise. hide() takes it off the
 * map for good; it also goes when its object is destroyed. The map's arrow is turned to the
 * player's heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour {

	public float markerSize = 10f;
	public Color markerColor = Color.red;
	public float MapRange = 250f;

	InnerMap innerMap;
	MapArrow mapArrow;
	RectTransform markerRect;
	Transform player;
	bool isHidden;

	void Start () {
		innerMap = FindObjectOfType<InnerMap> ();
		mapArrow = FindObjectOfType<MapArrow> ();
		if (innerMap == null || isHidden) {
			return;
		}
		GameObject marker = new GameObject (gameObject.name + " Marker", typeof(RectTransform), typeof(Image));
		markerRect = marker.GetComponent<RectTransform> ();
		markerRect.SetParent (innerMap.InnerMapRect, false);
		marker.GetComponent<Image> ().color = GetComponent<AlliesScript> () != null ? Color.green : markerColor;
		LateUpdate ();
	}

	void LateUpdate () {
		if (markerRect == null) {
			return;
		}
		if (player == null) {
			GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
			if (playerObj == null) {
				return;
			}
			player = playerObj.transform;
		}
		float radius = innerMap.getMapRadius ();
		Vector2 offset = new Vector2 (transform.position.x - player.position.x, transform.position.z - player.position.z) * (radius / MapRange);
		float limit = Mathf.Max (radius - markerSize / 2f, 0f);
		if (offset.magnitude > limit) {
			offset = offset * (limit / offset.magnitude);
		}
		markerRect.localPosition = new Vector3 (offset.x, offset.y, 0f);
		markerRect.sizeDelta = new Vector2 (markerSize, markerSize);
		if (mapArrow != null) {
			mapArrow.rotate (Quaternion.Euler (0f, 0f, -player.eulerAngles.y));
		}
	}

	void OnEnable () {
		if (markerRect != null) {
			markerRect.gameObject.SetActive (true);
		}
	}

	void OnDisable () {
		if (markerRect != null) {
			markerRect.gameObject.SetActive (false);
		}
	}

	void OnDestroy () {
		hide ();
	}

	public void hide () {
		isHidden = true;
		if (markerRect != null) {
			Destroy (markerRect.gameObject);
			markerRect = null;
		}
	}
}
