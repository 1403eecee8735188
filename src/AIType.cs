/// <summary>
/// Defines two AI type values, Vertical (0) and Chanage (1).
/// </summary>
public enum AIType
{
	Vertical,
	Chanage
}
