/*
 * Object pool of Mobs kept in two lists. GetFree moves a random discharged mob into use, and
 * Discharge moves it back and hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MobContainer
{	
	public List<Mob> mobsDischarged = new List<Mob>();
	public List<Mob> mobsInUse = new List<Mob>();	
		
	public void AddToContainer(Mob mob)
	{
		mobsDischarged.Add(mob);
		mob.SetActive(false);
	}
	
	public bool free
	{		
		get{return mobsDischarged.Count > 0;}
	}
	
	public void Discharge(Mob mob)
	{
		mob.Unparent();
		mobsDischarged.Add(mob);
		mobsInUse.Remove(mob);
		mob.SetActive(false);
	}
	
	/// <summary>
	/// Returns null when nothing is free. Passing false hands over the mob still hidden.
	/// </summary>
	public Mob GetFree(bool active = true)
	{
		if ( free )
		{
			Mob mob = mobsDischarged[UnityEngine.Random.Range(0, mobsDischarged.Count)];
			mobsInUse.Add(mob);
			mobsDischarged.Remove(mob);	
			mob.SetActive(active);		
			return mob;
		}
		else
		{
			return null;
		}
	}
}
