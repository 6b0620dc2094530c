/*
 * Stores one upgrade's price and value for each level. The current level indexes both lists and is
 * saved in PlayerPrefs under name + "abilities".
 */
using UnityEngine;
using System.Collections.Generic;

//this class is used for storing every player ability upgrade stats and current when needed
public class ability
{
	public List<int> price = new List<int>();
	public List<int> val = new List<int>();
	public string name;
	
	public string info;
	public string post_format;
	public string pre_format;
	public int level;
	
	public ability(string _name)
	{
		this.name = _name;
		this.load();
	}
	
	public int priceNext()
	{
		// At the top level, level+1 is past the end of the list, so this is valid only below max.
		return price[this.level+1];
	}
	
	public string stringA()
	{
		return this.info + " " + this.pre_format + this.val[level].ToString() + this.post_format;
	}
	
	public string stringB()
	{
		if(this.isMax()) return string.Empty;
		return "buy " + this.pre_format + this.val[level+1].ToString() + this.post_format + " for";
	}
	
	public void save()
	{
		PlayerPrefs.SetInt(name + "abilities", this.level);
	}
	
	public void load()
	{
		this.level = PlayerPrefs.GetInt(name + "abilities", 0);
	}
	
	public void addLevel(int _price, int _val)
	{
		price.Add(_price);
		val.Add(_val);
	}
	
	public int count()
	{
		return price.Count;
	}
	
	public bool isMax()
	{
		// With five levels added, isMax becomes true at level 4.
		return this.level == this.count()-1;
	}
	
	public void getNext()
	{
		if(!this.isMax())
		{
			this.level = this.level + 1;
			this.save();
		}
	}
	
	public int currentVal()
	{
		return this.val[level];
	}
}
