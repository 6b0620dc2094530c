/*
 * Grants cash or health of a set amount, shows the amount on a text mesh and saves the settings;
 * any other reward type does nothing.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
	public RewardType type;
	public TextMesh text;

	public int amount; 

	void RewardPlayerWithCash()
	{
		text.text = DotString.Convert(amount);

		if(amount == 0)
		{
			text.text = string.Empty;
		}

		GameSettings.Cash += amount;
		GameSettings.Save();
	}

	void RewardPlayerWithHp()
	{
		text.text = DotString.Convert(amount);

		// Here the label blanks for an amount of exactly 1, while the cash label blanks only on 0.
		if(amount == 1)
		{
			text.text = string.Empty;
		}

		GameSettings.health += amount;
		GameSettings.Save();
	}

	public void RewardPlayer()
	{
		switch(type)
		{
			case RewardType.CASH:
				RewardPlayerWithCash();
			break;

			case RewardType.HP:
				RewardPlayerWithHp();
			break;
		}
	}
}
