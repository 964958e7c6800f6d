/*
 * Static helpers that scale coordinates laid out for an 800×480 screen to the current screen size.
 */
using UnityEngine;

public class Utils
{

	public Utils ()
	{
	}

	public static float percX (float valX)
	{
		// Equals valX / 800 × Screen.width, so 400 on a 1600-pixel-wide screen gives 800; getX and
		// getY repeat percX and percY.
		float calcVal = valX / 800f * 100f;
		return (calcVal / 100) * UnityEngine.Screen.width; 
	}

	public static float percY (float valY)
	{
		float calcVal = valY / 480f * 100f;
		return (calcVal / 100) * UnityEngine.Screen.height; 
	}

	public static float getX (float valX)
	{
		float calcVal = valX / 800f * 100f;
		return (calcVal / 100) * UnityEngine.Screen.width; 
	}

	public static float getY (float valY)
	{
		float calcVal = valY / 480f * 100f;
		return (calcVal / 100) * UnityEngine.Screen.height; 
	}

	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

}
