public class Constant
{
	public static int theme;
	/// <summary>The per-frame scroll step of hurdles and background; more negative is faster.</summary>
	public static float SPEED_COUNT = -0.15f;
	/// <summary>The speed kept while paused.</summary>
	public static float orignalSpeed;
	/// <summary>The ball's x limit either side of the centre.</summary>
	public const float LEFT_RIGHT_BORDER_POSITION = 7f;
	public const int DEFAULT_POWER_TIME = 5;
}
