/*
 * Per-level statistics stored in PlayerPrefs under keys made from the level's name plus a fixed
 * suffix, so each level keeps separate values across sessions. Nothing is cached: every get reads
 * preferences and every set writes them directly. The Top and Longest setters write only when the
 * new value is larger than the stored one, so they keep running maximums.
 */
using UnityEngine;

public class LevelStatistic
{
	Level level;

	public LevelStatistic( Level level ) {
		this.level = level;
	}

	public int Attempts {
		get{ return PlayerPrefs.GetInt( level.name + "attempts", 0 ); }
		set{ PlayerPrefs.SetInt( level.name + "attempts", value ); }
	}

	public bool IsFirstTime {
		// True only while exactly one attempt is stored, which depends on Level.Run incrementing
		// Attempts before the level ends.
		get{ return Attempts == 1; }
	}

	public float FirstTime {
		// Defaults to 1, not 0, when nothing has been stored yet.
		get{ return PlayerPrefs.GetFloat( level.name + "_firstTime", 1f ); }
		set{ PlayerPrefs.SetFloat( level.name + "_firstTime", value ); }
	}

	public int TopScore {
		get{ return PlayerPrefs.GetInt( level.name + "_topScore", 0 ); }
		set{
			// Example: with 500 stored, setting 400 leaves 500 and setting 700 stores 700. The
			// stored default is 0, so a negative value is never saved.
			if( TopScore < value )
				PlayerPrefs.SetInt( level.name + "_topScore", value );
		}
	}

	public int FirstTimeCashEarned {
		get{ return PlayerPrefs.GetInt( level.name + "_firstCashEarned", 0 ); }
		set{ PlayerPrefs.SetInt( level.name + "_firstCashEarned", value ); }
	}

	public int TopCashErned {
		get{ return PlayerPrefs.GetInt( level.name + "_topCashErned", 0 ); }
		set{
			if( TopCashErned < value )
				PlayerPrefs.SetInt( level.name + "_topCashErned", value );
		}
	}

	public float TopSpeed {
		get{ return PlayerPrefs.GetFloat( level.name + "_topSpeed", 0f ); }
		set{
			if( TopSpeed < value )
				PlayerPrefs.SetFloat( level.name + "_topSpeed", value );
		}
	}

	public int TopStar {
		get{ return PlayerPrefs.GetInt( level.name + "_topStar", 0 ); }
		set{
			if( TopStar < value )
				PlayerPrefs.SetInt( level.name + "_topStar", value );
		}
	}

	public float LongestTime {
		get{ return PlayerPrefs.GetFloat( level.name + "_longestTime", 0f ); }
		set{
			if( LongestTime < value )
				PlayerPrefs.SetFloat( level.name + "_longestTime", value );
		}
	}

	public bool IsMemorableEventShown {
		// Flags are stored as 1 or 0, and any nonzero stored value reads as true.
		get{ return PlayerPrefs.GetInt( level.name + "_memorableEvent", 0 ) != 0; }
		set{ PlayerPrefs.SetInt( level.name + "_memorableEvent", value ? 1 : 0 ); }
	}

	public bool IsRewardReceived {
		get{ return PlayerPrefs.GetInt( level.name + "_rewardReceived", 0 ) != 0; }
		set{ PlayerPrefs.SetInt( level.name + "_rewardReceived", value ? 1 : 0 ); }
	}
}
