/// <summary>
/// Element colours. Config parses them by name, and Attribute.property stores the int, from blue 0
/// to green 3.
/// </summary>
public enum Property
{
	blue,
	red,
	yellow,
	green
}
