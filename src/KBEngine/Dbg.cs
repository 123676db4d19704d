/*
 * Writes level-gated messages to the Unity console, each prefixed by getHead's tag. The single
 * static debugLevel decides which of the four message methods write.
 */
namespace KBEngine
{
using UnityEngine; 
 	
/// <summary>
/// Debug levels in rising order; a message passes where debugLevel is above its threshold.
/// </summary>
public enum DEBUGLEVEL
{
	SKIP,
	INFO,
	DEBUG,
	WARNING,
	ENGINE
}

/*
	KBEngine插件debug类
*/
public class Dbg
{
	public const string LOG_TAG = "Game"; 
	
	/// <summary>
	/// The default is ENGINE, the highest level, so all four methods log; SKIP silences every one
	/// of them.
	/// </summary>
	public static KBEngine.DEBUGLEVEL debugLevel = DEBUGLEVEL.ENGINE;
	
	static public string getHead()
	{
		return "[" + LOG_TAG + "] ";
	}
	
	static public void INFO_MSG(object s)
	{
		if (debugLevel > DEBUGLEVEL.SKIP)
		{
			Debug.Log(getHead() + "" + s);
		}
	}
	
	static public void DEBUG_MSG(object s)
	{
		if (debugLevel > DEBUGLEVEL.INFO)
		{
			Debug.Log(getHead() + "" + s);
		}
	}
	
	static public void WARNING_MSG(object s)
	{
		if (debugLevel > DEBUGLEVEL.DEBUG)
		{
			Debug.LogWarning(getHead() + "" + s);
		}
	}
	
	static public void ERROR_MSG(object s)
	{
		// Only ENGINE passes this check, so WARNING still mutes errors.
		if (debugLevel > DEBUGLEVEL.WARNING)
		{
			Debug.LogError(getHead() + "" + s);
		}
	}
	
}

} 
