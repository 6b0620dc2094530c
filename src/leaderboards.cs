/*
 * Shows Facebook friends' scores on up to five TextMesh rows, filled by facebookMgr's Leaderboards
 * event while the component is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

//kod odpowiedzialny za wyswietanie leaderboards
public class leaderboards : MonoBehaviour {
	public TextMesh[] users;
	public TextMesh[] points;
	void OnLeaderboards( List<StringPair> scores)
	{
		// Sorted by the numeric Value, highest first, so 900 is placed above 85 rather than by
		// text order.
		var list = scores.OrderByDescending(q => int.Parse(q.Value));
		Debug.Log("laduje LB");
		// Fills only as many rows as there are both scores and slots; with 3 scores and 5 slots,
		// rows 0 to 2 are shown and the loop below hides rows 3 and 4.
		int shown = Mathf.Min(scores.Count(), Mathf.Min(users.Length, points.Length));
		for(int i=0; i < shown; i++)
		{
			StringPair pair = list.ElementAt(i);
			users[i].text = pair.Key;
			points[i].text = pair.Value;
			users[i].GetComponent<MeshRenderer>().enabled = true;
			points[i].GetComponent<MeshRenderer>().enabled = true;
		}
		for(int i=scores.Count();i<5;i++)
		{			
			users[i].GetComponent<MeshRenderer>().enabled= false;
			points[i].GetComponent<MeshRenderer>().enabled= false;	
		}
	}

	void OnEnable () {
		facebookMgr.Leaderboards += OnLeaderboards;
	}

	void Start () {
		for(int i=0; i<5; i++)												//kasuje "pozycje" na leaderboard
		{
			users[i].GetComponent<MeshRenderer>().enabled= false;
			points[i].GetComponent<MeshRenderer>().enabled= false;		
		}
		users[0].text = "Waiting for Facebook...";										//diagnostyka
		users[0].GetComponent<MeshRenderer>().enabled = true;
	}

	void OnDisable () {
		facebookMgr.Leaderboards -= OnLeaderboards;
	}	
}
