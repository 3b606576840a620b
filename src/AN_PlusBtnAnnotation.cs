/// <summary>
/// Lists the annotation styles a plus button can show: none, bubble or inline.
/// </summary>
public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
