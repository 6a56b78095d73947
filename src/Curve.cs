/// <summary>
/// Why a walk along a SplineCurve (SegmentMath.ProcessSegments) stopped at a SegmentPart.
/// </summary>
internal enum Curve
{
	/// <summary>
	/// The distance asked for has been walked.
	/// </summary>
	Sample,
	/// <summary>
	/// A vertex where the polyline turns by more than the corner angle was reached before the
	/// distance asked for; GetOffset is what is still left of it.
	/// </summary>
	Corner,
	/// <summary>
	/// The polyline ended before the distance asked for; GetOffset is what was left over.
	/// </summary>
	End
}
