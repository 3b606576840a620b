/// <summary>
/// Lists the twelve months in calendar order, with January as 0.
/// </summary>
public enum AndroidMonth {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
