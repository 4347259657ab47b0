/*
 * Nine screen regions: three rows, with corners and middle sides.
 */
using UnityEngine;

public enum  TouchPosition {
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight,
};
