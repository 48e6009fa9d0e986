/// <summary>
/// Names of the banner animations that GUIGame.configureAnimations adds, for AnimManager.getAnimation.
/// </summary>
public static class GUIGameAnimation {
	public const string STAY_IN		= "stayIN";
	public const string STAY		= "stay";
	public const string MOVE_IN		= "moveIN";
	public const string MOVE_OUT	= "moveOUT";
}
