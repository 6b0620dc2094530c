/*
 * Holds static tuning values for dialogs, pickups, damage and fuel, plus properties that derive
 * spawn rates and the fuel burn rate from them.
 */
using UnityEngine;

public class ResourcesManager : SingletonBehaviour<ResourcesManager> 
{
	public static string M_OutOfHP_D__tittle = "Your Car is Smashed!";
	public static float M_OutOfHP_D__time_counter = 10;

	public static string M_CarIsSmashed_D__tittle = "Your Car is Smashed!";
	public static float M_CarIsSmashed_D__time_counter = 10;

	public static float DifficultyProperty = 0.33f;
	public static float DamageChestDistribution
	{
		get{
			// Lerp clamps its factor, so a frequency of 0 gives 0.001 and any frequency above
			// about 3.03 gives 1.
			return Mathf.Lerp(0.001f,1,0.33f * SkullboxFrequencyProperty);
		}
	}

	public static float DamageChestDMG
	{
		get{
			return SkullboxDMGProperty;
		}
	}

	public static float HealthPacksDistribution
	{
		get{		

			// Health of 0 or 1 doubles the rate: 0.0027 × 0.3 / 0.1 = 0.0081 above 1, and 0.0054 ×
			// 0.3 / 0.1 = 0.0162 otherwise.
			if(GameSettings.health > 1)
			{
				return 1*HealthPackDistributionProperty * Mathf.Lerp(0.002f,0.003f,0.7f)/0.1f;
			}
			else
			{
				return 1*HealthPackDistributionProperty * Mathf.Lerp(0.004f,0.006f,0.7f)/0.1f;
			}
		}
	}

	public static float HealthPackDistributionProperty = 3.0f/10.0f;
	
	public static float PlaneHardness
	{
		get{
			return Mathf.Lerp(0.55f,0.9f,0.33f);
		}
	}

	public static float FuelProperty = 5.0f;
	public static float FuelBurning
	{
		get{		
			// Clamp keeps the divisor at least 0.1, so burning tops out at 300; the default of 5
			// gives 6.
			return 30.0f/Mathf.Clamp (FuelProperty, 0.1f, 1000f);
		}
	}
	public static float SkullboxDMGProperty;
	public static float SkullboxFrequencyProperty;

    public static float TruckRearDMG = 1.0f;
    public static float TruckSideDMG = 1.0f;
}
