/*
 * Contract for objects with a settable 3D clipping rectangle that Unclip removes.
 */
using UnityEngine;

public interface Clippable
{
	Rect3D ClippingRect {
		get;
		set;
	}

	void Unclip ();
}
