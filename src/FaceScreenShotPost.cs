/*
 * Reads a screenshot saved earlier under the persistent data path and posts it to Facebook through
 * Prime31 with a fixed caption. The completion handler logs either the error or the result.
 */
using UnityEngine;
using System.IO;

#pragma warning disable 0414

public class FaceScreenShotPost : MonoBehaviour {
	
	private static FaceScreenShotPost _instance;

	public static FaceScreenShotPost instance{
	
	get 
	{
		return _instance;
	}
	
	}

	public static string screenshotFilename = "someScreenshot.png";

	void Awake() {

		_instance = this;
	}

	private bool isAvable;

	public void PostSS()
	{
		if (SingletonBehaviour<FacebookController>.instance.loggedIn) 
		{
			string path = Application.persistentDataPath + "/" + screenshotFilename;

			// Nothing happens, and nothing is reported, when the user is not logged in or the file
			// is absent.
			if(File.Exists(path))
			{
				byte[] bytes = File.ReadAllBytes(path);
				Prime31.Facebook.instance.postImage(bytes, "This is my car in Fast Outlaw game. www.fanpage.example", completionHandler);
			}

		}
	}
	
	static void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}

}
