/// <summary>
/// Gives activity result codes explicit values, with OK as -1 and canceled as 0.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
