/*
 * When touched, starts a coroutine that fetches a fixed web page and logs its text; Start and
 * Update are empty.
 */
using System.Collections;
using UnityEngine;

public class urlCheck : MenuButton
{
	public int i;
	private void Start()
	{
	}
	private void Update()
	{
	}
	private IEnumerator GetUrl()
	{
		WWW www = new WWW("http://www.gamesite.example/check/test.html");
		yield return www;
		Debug.Log(www.text);
	}
	public override void OnTouch()
	{
		base.StartCoroutine(this.GetUrl());
	}
}
