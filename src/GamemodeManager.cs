using UnityEngine;

/// <summary>
/// Sets MobManager's generation mode as a run goes on, by the current level's scenario. An endless
/// (Normal) run turns through the traffic modes, modeTime seconds each. A mission drives modeTime
/// seconds in traffic, then starts its event: the police pursuit for PursuitRun and EscapeRun, the
/// gold truck for GoldRun; from then on MobManager ends it.
/// </summary>
public class GamemodeManager : SingletonBehaviour<GamemodeManager>
{
    /// <summary>
    /// Set while a mission's event runs; MobManager clears it when the pursuit is over.
    /// </summary>
    public bool bossActive;
    public float modeTime = 20f;

    private static readonly MobManager.GenerationMode[] EndlessModes =
    {
        MobManager.GenerationMode.NormalTrucks,
        MobManager.GenerationMode.DroppingTrucks,
        MobManager.GenerationMode.NormalTrucks,
        MobManager.GenerationMode.PolicePatrol
    };
    private int _endlessMode;
    private float _nextChange;
    private bool _eventStarted;

    void Start()
    {
        MobManager.instance.targetGenerationMode = EndlessModes[0];
        _nextChange = Time.timeSinceLevelLoad + modeTime;
    }

    void Update()
    {
        if (_eventStarted || Time.timeSinceLevelLoad < _nextChange)
            return;
        _nextChange += modeTime;
        switch (LevelsManager.currentLevel.scenario)
        {
            case Level.ScenarioType.PursuitRun:
            case Level.ScenarioType.EscapeRun:
                StartEvent(MobManager.GenerationMode.Pursuit);
                break;
            case Level.ScenarioType.GoldRun:
                StartEvent(MobManager.GenerationMode.GoldRun);
                break;
            default:
                _endlessMode = (_endlessMode + 1) % EndlessModes.Length;
                MobManager.instance.targetGenerationMode = EndlessModes[_endlessMode];
                break;
        }
    }

    private void StartEvent(MobManager.GenerationMode mode)
    {
        MobManager.instance.targetGenerationMode = mode;
        bossActive = true;
        _eventStarted = true;
    }
}
