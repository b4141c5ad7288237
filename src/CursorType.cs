/// <summary>
/// States of the reticle: default, or over something that can be used.
/// </summary>
public enum CursorType
{
	STATE_DEFAULT,
	STATE_OK
}
