/*
 * Runs in the loading scene: starts an asynchronous load of the current level's scene with
 * activation held back. Update allows activation once progress reaches 0.9, and progress is
 * published in a static field for the loading bar.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAsynchronic : MonoBehaviour {

    public AsyncOperation loadOp;

    public static float progress = 0;

	IEnumerator StartSync()
	{
		Debug.Log ("StartSync Couroutine Started");
        loadOp = Application.LoadLevelAsync(LevelsManager.currentLevel.scene_name);
		loadOp.allowSceneActivation = false;
		Debug.Log ("LoadLevelAsync Initiated");
		yield return loadOp;
	}

    void Start()
    {
        Time.timeScale = 1;

		Debug.Log ("LoadLevelAsynchronic");
        StartCoroutine("StartSync");
    }

	void Update()
	{
        if( loadOp != null)
        {
            // With activation held back, Unity's progress stops at 0.9, so reaching that value
            // means the data has loaded.
            if( (progress = loadOp.progress) >= 0.9f )
            {
                loadOp.allowSceneActivation = true;
				Debug.Log ("progres LoadOp >= 0");
            }
        }
	}
}
