/*
 * Supplies the radius of a minimap's inner image from its RectTransform, fetched once and cached.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[AddComponentMenu("MiniMap/Inner map")]
public class InnerMap : MonoBehaviour
{
		private RectTransform _innerMapRect;

		public RectTransform InnerMapRect {
				get {
						if (!_innerMapRect) {
								_innerMapRect = GetComponent<RectTransform> ();
						}
						return _innerMapRect;
				}
		}

		/// <summary>
		/// The bottom-left local corner's smaller absolute coordinate is returned; for a centred
		/// 200×100 rect, (-100,-50) gives 50.
		/// </summary>
		public float getMapRadius ()
		{
				var corners = new Vector3[4];
				InnerMapRect.GetLocalCorners (corners);
				if (Mathf.Abs (corners [0].x) < Mathf.Abs (corners [0].y)) {
						return Mathf.Abs (corners [0].x);
				} else {
						return Mathf.Abs (corners [0].y);
				}
		}

}
