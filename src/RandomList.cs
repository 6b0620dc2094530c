using UnityEngine;

public class RandomList : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
			
	}

	void Start ()
	{
		int childCnt = transform.childCount;

		// The integer overload excludes childCnt, so n is always a valid child index; with no
		// children the loop does nothing.
		int n = Random.Range(0, childCnt);

		for(int i = 0; i < childCnt; i++)
		{
			if(i == n)
			{
				// The picked child is centred on the parent and left in its current active state.
				transform.GetChild(i).localPosition = Vector3.zero;
				continue;
			}

			if(transform.GetChild(i).gameObject.activeSelf == true)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}	
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
