using UnityEngine;

//odpowiada za koniec wyswietlania postu na fb za odpowiednia ilosc punktow zgromadzonych przez gracza
public class turnoff : MonoBehaviour {
	public bool us;
	/// <summary>
	/// The post button hides once its post is recorded. us selects the unlocked-modes flag;
	/// otherwise the 10000-points flag is used. Both are checked only at Start.
	/// </summary>
	void Start () {
		if(us)												//czy wyswietlac post za odblokowanie trybow gry na fb
		{
			if (PlayerSettings.postedus == 1) 
			{
				gameObject.SetActiveRecursively(false);
			}
		} 
		else 												//czy wyswietlac post za zdobycie 10000 punktów
		{
			if (PlayerSettings.afterk == 1)
			{
				gameObject.SetActiveRecursively(false);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
