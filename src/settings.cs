/// <summary>
/// Game-wide options kept in static fields, so they last across scene loads.
/// </summary>
public class settings
{
	public static int gameLevel = 1;
	// The last level setupscene builds; clearing it wraps to level 1.
	public static int maxLevel = 20;
	public static bool soundOn = true;
	// 0 joystick and fire button, 1 tilt and fire button, 2 no on-screen controls.
	public static int controls = 0;
	// 2 is the keyboard; any other value reads touches and tilt, as on a phone.
	public static int platformVersion = 2;
}
