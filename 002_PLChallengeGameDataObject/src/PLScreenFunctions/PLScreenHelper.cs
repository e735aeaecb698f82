/*
 * Converts positions and sizes given on a 1920×1080 design canvas into screen pixels for
 * immediate-mode GUI. Width scales with screen width. Height is scaled by the screen's aspect
 * compared to 16:9 and shifted by YOffset to center it vertically.
 */
using UnityEngine;
using PLPlayerDataObject;

namespace PLScreenFunctions
{
	static class PLScreenHelper
	{
		public static float ScaleHeight ()
		{
			float scaleHeight = 16.0f / 9.0f;                   //the original height ratio
			// Example on a 2048×1536 screen: 1.333 / 1.778 gives 0.75, so YScale is 1536 × 0.75 /
			// 1080 ≈ 1.07 and YOffset is (1536 − 1152) / 2 = 192.
			float heightRatio = (float)Screen.width / (float)Screen.height;
			return heightRatio / scaleHeight;
		}

		public static float XScale ()
		{
			return Screen.width / 1920.0f;
		}

		public static float YScale ()
		{
			return Screen.height * ScaleHeight () / 1080.0f;
		}

		public static float YOffset ()
		{
			return (Screen.height - Screen.height * ScaleHeight ()) / 2.0f;
		}

		public static int FontSize (int fontRatio)
		{
			return (int)(Mathf.Min (Screen.width, Screen.height * ScaleHeight ()) / fontRatio);
		}

		/* Returns rect based on comparison between screen resolution and the 1920x1080 scene */
		public static Rect PLRect (float left, float top, float width, float height)
		{
			left = left * XScale ();
			top = top * YScale () + YOffset ();
			width = width * XScale ();
			height = height * YScale ();

			return new Rect (left, top, width, height);
		}

		/* Returns rect based on comparison between screen resolution and the 1920x1080 scene */
		public static Rect PLRectRow (float left, float top, float width, float height, float rowOffset)
		{
			left = left * XScale ();
			// rowOffset is added as-is and YOffset is left out, since rows are drawn in
			// scroll-view content coordinates that are relative to the window.
			top = rowOffset + top * YScale ();
			width = width * XScale ();
			height = height * YScale ();

			return new Rect (left, top, width, height);
		}

		public static float PLHeight (float h)
		{
			return h * YScale ();
		}

		public static float PLWidth (float w)
		{
			return w * XScale ();
		}
	}
}
