/*
 * Groups the pooled pieces of one road vehicle: truck, trailers, police car, plus an optional
 * extra object. It exposes one transform for the group and returns each piece to its MobManager
 * container.
 */
using UnityEngine;

public class ActiveMob
{
	public Mob truck;
	public Mob trailer;
	public Mob droppingTrailer;
	public Mob police;
    private GameObject additionalObject;
	
	public Transform transform
	{
        // The truck's transform is preferred, then the police car's, then the extra object's.
        get{return truck != null ? truck.transform : (police != null ? police.transform : additionalObject.transform);}
	}	
	
	public void Discharge()
	{     
		if (truck != null)
		{	
			// A truck pulling either kind of trailer goes back to the semi-truck pool, and a lone
			// truck to the plain truck pool.
			if (trailer != null || droppingTrailer != null)
			{
				MobManager.instance.semiTrucksContainer.Discharge(truck);
			}
			else
			{
				MobManager.instance.trucksContainer.Discharge(truck);
			}
		}
		
		if (trailer != null)
		{ 
			MobManager.instance.trailersContainer.Discharge(trailer);
		}
		
		if (droppingTrailer != null)
		{ 
			MobManager.instance.droppingTrailersContainer.Discharge(droppingTrailer);
		}
		
		if (police != null)
		{ 
			MobManager.instance.policeContainer.Discharge(police);
		}

        if (additionalObject != null)
        {
            Object.Destroy(additionalObject);            
        }
	}
}
