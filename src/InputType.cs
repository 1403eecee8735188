/// <summary>
/// Two input sources, KEY and PHONE, with values 0 and 1.
/// </summary>
public enum InputType
{
	KEY,
	PHONE
}
