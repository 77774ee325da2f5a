/// <summary>
/// Static holder for one global setting, SmoothRotationOn, which starts false.
/// </summary>
public static class GameSettings
{
	public static bool SmoothRotationOn = false;
}
