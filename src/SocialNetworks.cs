/*
 * Shares a title and link on Android by getting a plugin instance and passing both as one
 * newline-joined string.
 */
using UnityEngine;

public class SocialNetworks {

	public static AndroidJavaClass pluginClass;
	public static AndroidJavaObject jObject;

	public static void ShareURL (string title, string url)
	{		
		pluginClass = new AndroidJavaClass("com.myplugin.test.ShareClass");
		jObject = pluginClass.CallStatic<AndroidJavaObject> ("instance");
		jObject.Call ("ShareOnClick", title + "\n" + url);		
	}	
}
