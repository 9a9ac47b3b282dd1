// The globals that every script reads and writes.
public class COMMONDATA
{
	public static int[,] g_mapInfo;			// map cells, 0 is a wall
	public static int[,] g_playerInfo;		// player cells
	public static int g_selectMapNumber;
	public static int g_sceneState;			// 0 title, 1 map select, 2 back from play
	public static float g_scale_x;
	public static float g_scale_y;
	public static int g_screen_width;
	public static int g_screen_height;
	public static int g_state_showInterstitial;	// 0 none, 1 loaded, 2 showing, 3 closed
	public static bool g_onInterstitial;
	public static int g_maxStage = 84;		// 3 worlds of 28 stages
	public static bool g_onPause;
	public static bool g_onContinue;
	public static int g_purchaseState;		// 0 none, 1 purchased, 2 failed
	public static bool g_onRePlay;
	public static bool g_onClearStage;
	public static int g_curMapNumber;		// highest unlocked stage
	public static bool g_onGoogleLogin;
	public static bool g_onPopup;
	public static bool g_onOpenDoor;
	public static bool g_onTutorial;
	public static int g_soundState;			// 1 on, 0 off
	public static bool g_onBlined;
	public static int g_selectWroldIndex;
}
