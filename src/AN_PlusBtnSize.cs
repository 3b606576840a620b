/// <summary>
/// Lists the four size choices that a plus button can use.
/// </summary>
public enum AN_PlusBtnSize {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
