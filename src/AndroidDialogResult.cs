/// <summary>
/// Lists the ways a dialog can be answered or dismissed, including rate and remind.
/// </summary>
public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
