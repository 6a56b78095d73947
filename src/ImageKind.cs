/*
 * The sixteen pieces of a window's glow frame, each drawn from its own bundled PNG named after the
 * value (BitmapHandle.CreateTinted): four outer corners and, along each side, the piece at either
 * end and the stretching middle. BitmapHandle caches one image per value, so the values stay
 * below 16.
 */
internal enum ImageKind
{
	CornerTopLeft,
	CornerTopRight,
	CornerBottomLeft,
	CornerBottomRight,
	TopLeft,
	Top,
	TopRight,
	LeftTop,
	Left,
	LeftBottom,
	BottomLeft,
	Bottom,
	BottomRight,
	RightTop,
	Right,
	RightBottom
}
