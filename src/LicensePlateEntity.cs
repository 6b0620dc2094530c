/*
 * Shows license plates on cars and holds the data for each selectable plate design. LicensePlate
 * components listen for LicensePlatesManager's change event; for each plate object they set its
 * visibility and shift its texture offset to the design's cell in a shared texture grid.
 * LicensePlateEntity instances register themselves in the manager's lists when constructed and
 * load their ownership from PlayerPrefs. SetPossesion saves ownership, announces a newly gained
 * plate and makes it the current one.
 */
using UnityEngine;

public class LicensePlate : MonoBehaviour {

	public GameObject[] licensePlates;

	void OnChangePlate( LicensePlateEntity obj ){

		foreach( GameObject plate in licensePlates ){
			plate.SetActive( obj.showPlate );
			obj.ChangeTexture( plate ); 
		}
	}

	/// <summary>
	/// Raises the manager event so every enabled LicensePlate updates; does nothing when no handler
	/// is attached.
	/// </summary>
	public static void ChangePlate( LicensePlateEntity obj ){

		if( LicensePlatesManager.OnChangePlateEvent != null )
			LicensePlatesManager.OnChangePlateEvent( obj );

	}

	void OnEnable(){
		LicensePlatesManager.OnChangePlateEvent += OnChangePlate;
		// Applies the current plate at once, so an object enabled after a change still shows the
		// right design.
		OnChangePlate (LicensePlatesManager.currentPlate);
	}

	void OnDisable(){
		LicensePlatesManager.OnChangePlateEvent -= OnChangePlate;
	}

	void Start(){
		foreach( var o in licensePlates ){
			o.SetActive(LicensePlatesManager.currentPlate.showPlate);
		}
	}
}

public class LicensePlateEntity {
	public float column;
	public float row;

	public int id;	

	public bool acces;
	public bool showPlate;
	
	public string info;
	public int starsNeeded;
	public bool likeFo;
	public bool likeAf;
	
	public LicensePlateEnum type;
	
	// acces - should the item be shown on beggining
	public LicensePlateEntity( LicensePlateEnum type, int column, int row, int id, string toUnlockInfo, bool defaultItem, int starsNeeded, bool likeAf, bool likeFo ){
		// Converts the grid cell to a texture offset: each column is a quarter of the texture and
		// each row an eighth going down; e.g. column 2, row 3 gives (0.5, -0.375).
		this.column = 0.25f * column;
		this.row = -0.125f * row;
		
		this.id = id;			
		this.info = toUnlockInfo;
		this.type = type;
		
		this.starsNeeded = starsNeeded;
		this.likeFo = likeFo;
		this.likeAf = likeAf;
		
		
		
		// Default items start owned; Load can only turn acces on, never off.
		this.acces = defaultItem;
		Load();
		
		
		// The plate with id 0 is hidden; every other plate is shown.
		showPlate = (id == 0)?(false):(true);
		
		LicensePlatesManager.ListOfLicensePlates.Add( this  );
		
		LicensePlatesManager.ListOfLicensePlate_SortedBy_Type[type].Add(this);
		// register object in its own group
	}
	
	public void ChangeTexture( GameObject obj )
	{
		obj.renderer.material.SetTextureOffset("_MainTex", new Vector2 (  column , row ));
	}
	
	public void ChangeTextureToMystery( GameObject obj ){
		// Fixed cell in the same grid (column 3, row 7) used for the mystery image.
		obj.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.75f, -0.875f)); 
	}
	
	public void Load()
	{
		// A saved value of 1 means owned.
		this.acces = this.acces || ( PlayerPrefs.GetInt( "licenpp"+id, 0)) == 1;
	}
	
	public void SetPossesion( bool acces = true )
	{
		bool newPlate = false;
		// newPlate becomes true only on a change from not owned to owned.
		if( this.acces != acces  ){
			if( acces )
				newPlate = true;
		}
		
		// announce the new license plate
		if (newPlate && acces) {
			// OnNewPlatesEvent is invoked without a null check, so a handler must be attached
			// before a plate is gained.
			LicensePlatesManager.NewLicensePlates.Add(this);
			LicensePlatesManager.OnNewPlatesEvent.Invoke();
		}
		
		
		// The in-memory flag follows acces, but id 0 is saved as owned even when acces is false.
		this.acces = acces;
		
		//Запишем новое состояние
		PlayerPrefs.SetInt( "licenpp" + id, (acces || id == 0)?(1):(0));
		//отправляем сообщение, что владение изменилось
		if( LicensePlatesManager.OnChangePossesionEvent != null ){
			LicensePlatesManager.OnChangePossesionEvent( this );
		}
		
		if( newPlate ){
			LicensePlatesManager.currentPlate = this;
		}
		
	}
}
