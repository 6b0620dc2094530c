/*
 * Defines the game's levels and the static registry that tracks them. Each Level adds itself, when
 * constructed, to the list for its type and takes its position in that list as its id.
 * LevelsManager.Awake therefore builds the registry just by constructing levels in order: three
 * career levels and three endless ones, each numbered 0 to 2. The selected id for each mode is
 * kept in PlayerPrefs, and currentLevel picks from the list matching CurrentMode. Run records an
 * attempt and loads the loading scene; End saves statistics and reports tracking events.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Level
{
	public string mission_name;
	public string mission_past;

	LevelType _type;
	public ScenarioType scenario;

	/// <summary>
	/// Position in the list for this level's type, set in the constructor; the same id appears once
	/// in each type.
	/// </summary>
	public int id;
	public enum LevelType  { endless, career, multiplayer };
	public enum ScenarioType  { Normal, PursuitRun, GoldRun, EscapeRun, Test };

	public int rewardCashValue = 0;
	/// <summary>
	/// Shared by all levels: counts consecutive runs of the same level and is reset when a
	/// different level runs.
	/// </summary>
	public static int Replay_attempts = 0;
	
	public LevelType type { 
		get{
			return _type;
		}
		set{
			_type = value;
		}
	}
	/// <summary>
	/// One-based number for display, e.g. id 2 gives 3.
	/// </summary>
	public int number { get {
			return id +1;
		} }
	public string scene_name;
	
	/// <summary>
	/// Prefix for statistic keys, e.g. an endless level with id 1 gives "level_endless_1"; ids
	/// restart per type, so the type name keeps keys apart.
	/// </summary>
	public string name { get
		{ return "level_" + type.ToString( "G" ) + "_" + id;
		}
	}
	
	
	
	LevelStatistic _levelStatistic;
	public LevelStatistic levelStatistic
	{
		get{
			// Returns a new wrapper whenever the field is unset. The wrapper holds only the level
			// and reads PlayerPrefs directly, so separate instances see the same values.
			if (_levelStatistic == null) return new LevelStatistic( this );
			return _levelStatistic;
		}
	}
	
	
	
	public Level(	string _scene_name, 
	             LevelType _type = LevelType.endless,
	             	 ScenarioType _scenario = ScenarioType.Normal, string mss_name="MISSION NAME", string mss_past="MISSION NAME", int rewardCash=0) {
		
		scene_name = _scene_name;
		type = _type;
		scenario = _scenario;

		mission_name = mss_name;
		mission_past = mss_past;
		rewardCashValue = rewardCash;
		
		// Constructing a Level is enough to register it; the id is read before Add, so the first
		// career level gets 0.
		switch( _type ){
		case Level.LevelType.endless :
			id = LevelsManager.Levels_Endless.Count;
			LevelsManager.Levels_Endless.Add( this );
			break;
		case Level.LevelType.career :
			id = LevelsManager.Levels_Career.Count;
			LevelsManager.Levels_Career.Add( this );
			break;
		case Level.LevelType.multiplayer :
			id = LevelsManager.Levels_Multiplayer.Count;
			LevelsManager.Levels_Multiplayer.Add( this );
			break;
		}
	}
	
	/// <summary>
	/// Passes n to both the last-stars and the best-stars settings.
	/// </summary>
	public static void SaveStars(int n)
	{
		GameSettings.lastStars=n;
		GameSettings.Stars_BestScore=n;
	}
	
	public bool GetLevel_accesible()
	{
		// The first level of every type is always open. Other levels read a flag for their type,
		// where any nonzero stored value means open.
		if( id == 0 ) return true;
		switch( type ){
		case Level.LevelType.endless :
			return ( PlayerPrefs.GetInt( "levelChBLOCK" + id, 0) == 0)?(false):(true);
		case Level.LevelType.career :
			return ( PlayerPrefs.GetInt( "levelChCareerBLOCK" + id, 0) == 0)?(false):(true);
		case Level.LevelType.multiplayer :
			return ( PlayerPrefs.GetInt( "levelChMultiplayerBLOCK" + id, 0) == 0)?(false):(true);
		}
		return false;
	}
	
	/// <summary>
	/// Writes the flag read by GetLevel_accesible; for id 0 the flag has no effect, because that
	/// check returns true first.
	/// </summary>
	public void SetLevel_accesible( bool acces = true)
	{
		switch( type ){
		case Level.LevelType.endless :
			PlayerPrefs.SetInt( "levelChBLOCK" + id,  ((acces)?1:0));
			break;
		case Level.LevelType.career :
			PlayerPrefs.SetInt( "levelChCareerBLOCK" + id,  ((acces)?1:0));
			break;
		case Level.LevelType.multiplayer :
			PlayerPrefs.SetInt( "levelChMultiplayerBLOCK" + id,  ((acces)?1:0));
			break;
		}
	}
	
	public void Run()
	{
		if( type == LevelType.career)
		{
			GameSettings.LastCareerLevelPlayed=id;
		}
		
		GameSettings.isCareerComplete = false;
		GameSettings.isProgressCleared = false;
		// Counted before the level is played, so IsFirstTime in End is true after the first run.
		levelStatistic.Attempts ++;

		EventTrackManager.instance.LevelBegins();
		// Replay compares the current selection with the level that ran last, so it has to be read
		// before last_level is updated below.
		if(LevelsManager.Replay) {
			EventTrackManager.instance.ActionAfterRoadBlock("restart");
			Replay_attempts ++;
		}else{
			EventTrackManager.instance.ActionAfterRoadBlock("run_another_level");
			Replay_attempts = 0;
		}
		
		LevelsManager.last_level = this;
		GameSettings.previousLevel = this;
		// The loader in the loading scene picks the scene from LevelsManager.currentLevel, not
		// from this level.
		Application.LoadLevel( "loadingScene" );
	}
	
	public void End()
	{	
		// First-run time and cash are recorded only when exactly one attempt is stored.
		if( levelStatistic.IsFirstTime ){
			levelStatistic.FirstTime = Time.timeSinceLevelLoad;
			levelStatistic.FirstTimeCashEarned = GameSettings.CashErnedForNewScore;
		} 
		// These setters keep maximums, so each one writes only if this run beat the stored value.
		levelStatistic.LongestTime	= Time.timeSinceLevelLoad;
		levelStatistic.TopScore 	= GameSettings.score;
		levelStatistic.TopSpeed		= GameSettings.speed;
		levelStatistic.TopStar 		= GameSettings.lastStars;
		
		levelStatistic.TopCashErned = GameSettings.CashErnedForNewScore;

		EventTrackManager.instance.LevelEnds(true);
		SWRVE_Attributes_Manager.instance.UpdateUserAttributes();
		SWRVE_Attributes_Manager.instance.UpdateUserCurrencies();
		GameSettings.previousLevel = this;
	}
	
	public void Exit()
	{
	}
}

/// <summary>
/// Closed set of named modes: the private constructor allows only these three instances, so modes
/// can be compared by reference.
/// </summary>
public class LevelMode
{
	string name;
	private LevelMode( string name ) {
		this.name = name;
	}
	public static LevelMode Endless = new LevelMode( "endless" );
	public static LevelMode Career = new LevelMode( "career" );
	public static LevelMode Multiplayer = new LevelMode( "multiplayer" );
	/// <summary>
	/// Declared without override, so it replaces object.ToString only when called through a
	/// LevelMode reference, as currentLevel does.
	/// </summary>
	public string ToString() {
		return name;
	}
}

public class LevelsManager : MonoBehaviour {

	public class ModeStat
	{
		Level.LevelType type;
		private ModeStat() { }
		private ModeStat( Level.LevelType type ) {
			this.type = type;
		}
		public static ModeStat Career = new ModeStat( Level.LevelType.career );
		public static ModeStat Endless = new ModeStat( Level.LevelType.endless );
		public static ModeStat Multiplayer = new ModeStat( Level.LevelType.multiplayer );

		/// <summary>
		/// Scans the levels of all modes for those of this stat's type.
		/// </summary>
		public int TopReachedLevel{
			get{
				// Returns the highest id with at least one attempt, or 0 when there is none; e.g.
				// attempts on career ids 0 and 2 give 2.
				int max = 0;
				foreach( Level level in LevelsManager.Levels_Endless.Concat(LevelsManager.Levels_Career).Concat(LevelsManager.Levels_Multiplayer) ){
					if( level.type == type && level.levelStatistic.Attempts > 0 ){
						max = (level.id > max)? level.id : max;
					}
				}
				return max;
			}

		}
	}

	public static string MainMenuName = "main_menu";


	/// <summary>
	/// Filled by Level constructors; an index into each list equals that level's id.
	/// </summary>
	public static List< Level > Levels_Endless 		= new List<Level>();
	public static List< Level > Levels_Career 		= new List<Level>();
	public static List< Level > Levels_Multiplayer 	= new List<Level>();


	public static LevelMode CurrentMode = LevelMode.Endless;
	
	public static Level last_level = null;
	/// <summary>
	/// True when the selected level is the same object that ran last.
	/// </summary>
	public static bool Replay
	{
		get {
			return (currentLevel == last_level);
		}
	}
	
	public static int currentEndlessLevelId
	{
		get{ return PlayerPrefs.GetInt("levelCh", 0); }
		set{ PlayerPrefs.SetInt("levelCh", value); }
	}
	public static int currentCareerLevelId
	{
		get{ return PlayerPrefs.GetInt("levelChCareerId", 0); }
		set{ PlayerPrefs.SetInt("levelChCareerId", value); }
	}
	public static int currentMultiplayerLevelId
	{
		get{ return PlayerPrefs.GetInt("levelChMultiplayerId", 0); }
		set{ PlayerPrefs.SetInt("levelChMultiplayerId", value); }
	}

	/// <summary>
	/// Uses the endless id whatever the current mode is.
	/// </summary>
	public static int currentLevelNumber
	{
		get{return currentEndlessLevelId + 1; }
	}
	
	public static Level currentLevel
	{
		get
		{
			switch( CurrentMode.ToString() ){
			case "endless":
			// Any unknown mode name falls through to the endless list. Stored ids are used as
			// indexes, so they must be below the list's count.
			default:
				return Levels_Endless[currentEndlessLevelId];
			case "career" :
				return Levels_Career[currentCareerLevelId];
			case "multiplayer":
				return Levels_Multiplayer[currentMultiplayerLevelId];
			}

		}
		
		
		
	}
	
	public static bool IsInMainMenu{
		get{
			return (Application.loadedLevelName == LevelsManager.MainMenuName);
		}
	}

	/// <summary>
	/// The lists are static, so each run of this Awake appends further levels with higher ids.
	/// </summary>
	void Awake()
	{
		new Level("level_fast_road", Level.LevelType.career, Level.ScenarioType.PursuitRun,		"Outrun The Cops!", 				"Outran The Cops", 15000);
		// The reward works out to 25000.
		new Level("level_road_66", 	 Level.LevelType.career, Level.ScenarioType.GoldRun, 		"Hijack the Truck Full Of Gold", 	"Hijacked the Truck Full Of Gold", 50000/2);
		new Level("level_fast_road", Level.LevelType.career, Level.ScenarioType.EscapeRun,		"Get Away With The Gold", 			"Got Away With The Gold" ,  50000);
		
		new Level("level_fast_road", 	Level.LevelType.endless);
		new Level("level_night",    	Level.LevelType.endless);
		new Level("level_storm_drains",	Level.LevelType.endless);
	}
}
