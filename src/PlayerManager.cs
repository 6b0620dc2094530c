/*
 * Runs one driving session for the player's car. Start spawns the car from the chosen prefab,
 * applies saved paint and parts, resets score and nitro, and places the car on the road. Each
 * frame, Update feeds Speed into the car and the score, fires speed milestone alerts that raise
 * the chest multiplier and save stars, burns gas, and raises Speed in steps that shrink as it
 * grows. Writes to damage decide crashes: a full hit starts a coroutine that swaps in a dummy,
 * shows the end menu and waits for Respawn or Quit. Score keeps its state in static fields, so
 * that state outlives this component.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerManager : SingletonBehaviour < PlayerManager >
{
    /// <summary>
    /// The car parameters.
    /// </summary>
    public Parametrs _parametrs ;    
    public GameObject carPrefab;
    /// <summary>
    /// Allerts
    /// </summary>
    public GameObject allerter;
    public AudioSource EngineSound;
    public AudioSource Tires;

    /// <summary>
    /// Количество просмотров рекламы, ли провайдинга Save Me - Death to continue
    /// </summary>
    public int number_of_saveMeUsed = 0;
    /// <summary>
    /// Drops with each time-shift charge that timeShift spends in this run.
    /// </summary>
    public int TimeShiftIs = 0;
    /// <summary>
    /// Base speed in world units. The milestone and achievement checks compare Speed times
    /// GameSettings.convert, and Update copies Speed into carMovement every frame.
    /// </summary>
    public float Speed = 25f;
    /// <summary>
    /// The car dummy prefab.
    /// </summary>
    public GameObject carDummyPrefab;
    /// <summary>
    /// The _damage.
    /// </summary>
    private float _damage;

    /// <summary>
    /// The player.
    /// </summary>
    [HideInInspector] public GameObject player;
    /// <summary>
    /// The _respawn.
    /// </summary>
    private bool _respawn = true;

    
    /// <summary>
    /// Called only on the first damage of a run, guarded by untouchable_so_far at each caller, and
    /// awards the highest tier reached. The converted speed is rounded to nearest, so 249.6 becomes
    /// 250 and picks 6.
    /// </summary>
    private void AchievementNODMGcheck() {
      int val = (int)(Speed*GameSettings.convert+0.5f);
             if(val >= 330) Achievements.checkAndSet(7);
    	else if(val >= 250) Achievements.checkAndSet(6);
    	else if(val >= 185) Achievements.checkAndSet(5);
    }
    
    /// <summary>
    /// Gets or sets the damage.
    /// </summary>
    /// <value>The damage.</value>
    public float damage
    {
        get { return _damage; }
        // Three cases: a value of 1 or more is a crash, 0 or less clears damage, and anything
        // between is a partial hit that shakes only when damage rises. Quit relies on the crash
        // case by writing a large value.
        set
        {
            bool hit = false;

            // In career mode, a crash whose killerTag is PoliceCar ends the level through
            // DestroyAtCareer with no respawn; every other crash goes through NewCar.
            if (value >= 1f)
            {
              if(untouchable_so_far){AchievementNODMGcheck();untouchable_so_far=false;}
                // Clamped to 1, so readers such as Smoke see damage in the range 0..1.
                _damage = 1f;
                SingletonBehaviour<EventTrackManager>.instance.Crash();
                if (LevelsManager.currentLevel.type == Level.LevelType.career && GameSettings.killerTag == "PoliceCar")
                {
                    StartCoroutine(DestroyAtCareer());
                }
                else
                {
                    if(LevelsManager.CurrentMode==LevelMode.Endless && GameSettings.health == 0)
                    {
                        SingletonBehaviour<EventTrackManager>.instance.OutOfHealthToContinue();
                    }
                    NewCar();
                    CameraManager.instance.Shake(0.3f, 8, 0.925f);
                    SingletonBehaviour<GuiManager>.instance.damageShake = 1f;
                    // hit stays false in the career police branch, so that crash does not vibrate.
                    hit = true;
                }
            }
            else if (value <= 0)
            {
                _damage = 0f;
            }
            else
            {
                if (_damage < value)
                {
                  if(untouchable_so_far){AchievementNODMGcheck();untouchable_so_far=false;}
                    // _damage is still the old value here: a rise of more than 0.2 picks 5.
                    CameraManager.instance.Shake(0.2f, value - _damage > 0.2f ? 5 : 3, 0.7f);
                    SingletonBehaviour<GuiManager>.instance.damageShake = 0.04f;
                }
                // Stored even when lower than the current value, so a partial value can also lower
                // damage, with no shake.
                _damage = value;
                hit = true;
            }

          if (GameSettings.vibration && hit)
          {
            Handheld.Vibrate();
          }
        }
    }
    /// <summary>
    /// Gets the car movement.
    /// </summary>
    /// <value>The car movement.</value>
    public CarMovement carMovement
    {
        // Looked up on whatever object player holds now, so after the swap in DestroyAndCreate
        // these calls reach the dummy car.
        get
        {
            return player.GetComponent<CarMovement>();
        }
    }
    /// <summary>
    /// Gets the car collisions.
    /// </summary>
    /// <value>The car collisions.</value>
    public CarCollisions carCollisions
    {
        get
        {
            return player.GetComponent<CarCollisions>();
        }
    }
    /// <summary>
    /// Gets a value indicating whether this <see cref="PlayerManager"/> is alive.
    /// </summary>
    /// <value><c>true</c> if is alive; otherwise, <c>false</c>.</value>
    public bool IsAlive
    {
        get
        {
            // False from a crash until Respawn; Update uses it to stop gas burning and speed
            // growth while the end menu waits.
            return _respawn;
        }
    }

    /// <summary>
    /// The player is killed.
    /// </summary>
    private bool playerIsKilled;

    /// <summary>
    /// Keeps the run score as a double so small per-frame gains add up; value truncates it to int.
    /// Its fields are static, and Start clears the score and Multiplier through ClearScore.
    /// </summary>
    public class Score
    {
        static double _Score;
        public static int Multiplier = 1;
        public static bool collected;

        /// <summary>
        /// Product of the milestone Multiplier, the current value of abilities[3] and 1 +
        /// doublePack; for example 4 * 2 * (1 + 1) = 16 points per chest unit.
        /// </summary>
        public static int ChestMultiplier
        {
            get
            {
                return Multiplier *
                        GameSettings.abilities[3].currentVal() *
                       (1 + GameSettings.doublePack);
            }
        }

        public static int value
        {
            get
            {
                return (int)_Score;
            }
        }
        public static void AddVelocityScore(float value)
        {
            // Scaled by frame time: Update passes Speed / 50, so at Speed 25 the score grows by
            // 0.5 per second.
            _Score += Time.deltaTime * value;
            
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateScore();
        }
        public static void ClearScore()
        {
            _Score = 0f;
            Multiplier = 1;

            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateScore();
        }
        public static void AddChestScore(int _value= 1)
        {
            Debug.Log("DOUBLE PACK : " + Multiplier + " " + GameSettings.abilities[3].currentVal());
            
          // For example, _value 3 with ChestMultiplier 16 adds 48.
          _Score += _value * ChestMultiplier;
            
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateScore();
            collected = true;
        }
    }
    /// <summary>
    /// Holds boost as a float. addNitro clamps it to boostCapacity and writes a rounded copy to
    /// GameSettings.nitro. burn drains it by the car's turboBurning rate and notifies the UI, and
    /// clearNitro leaves GameSettings.nitro untouched.
    /// </summary>
    public class __Nitro
    {
        float _Nitro;
        public int boostCapacity;

        public void clearNitro()
        {
            _Nitro = 0f;
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateBoost();
        }

       public void setCapacity(int val){boostCapacity=val;}
        
        public void addNitro(int _val = 1)
        {
            _Nitro += _val;  
            
            // Only the upper bound is clamped: capacity 10, nitro 8, add 5 gives 10.
            if(_Nitro>boostCapacity) _Nitro = boostCapacity;
            
            // Rounded to nearest, so 7.5 is stored as 8.
            GameSettings.nitro = (int)(_Nitro+0.5f);
        }
        public float getNitro()
        {
            return _Nitro;
        }
        public void burn(float delta)
        {
            _Nitro -= SingletonBehaviour<PlayerManager>.instance._parametrs.turboBurning * delta; 
            // Anything below 0.01 counts as empty and snaps to 0, so an overshoot from the last
            // burn step is not kept.
            if (isEmpty) _Nitro = 0f;
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateBoost();
        }
        public bool isEmpty
        {
            get
            {
                return _Nitro < 0.01f;
            }
        }
    }

    /// <summary>
    /// Nitro
    /// </summary>
    public __Nitro Nitro = new __Nitro();

    private bool exit;
    bool first_star;
    private float startTime;

    /// <summary>
    /// True until the first damage of this run, so the no-damage achievement check runs once, at
    /// that moment.
    /// </summary>
    private bool untouchable_so_far=true;

    /// <summary>
    /// Destroys every CarMovement object already in the scene before Start spawns the new car.
    /// </summary>
    void Awake()
    {
        GameSettings.number_of_games_played_from_startup++;

        foreach (CarMovement car in FindObjectsOfType(typeof(CarMovement)) as CarMovement[])
        {
            Destroy(car.gameObject);
        }
    }

    #region Unity Methods

    /// <summary>
    /// Read the Setting.
    /// </summary>
    /// <returns></returns>
    private void readCarPrefabSettings()
    {
        // Applies the saved paint for this prefab id. Certain paints on ids 0..3 add 1 or 2 to
        // damageResistance; for example, id 1 with paint 9 adds 2. SetUpPlayer reads _parametrs
        // from a freshly instantiated car, so the bonus applies to that car only, and
        // SetupChestDamage is called after the bonus is added.
        int id = _parametrs.prefabId;
        int index = GameSettings.loadCarpaint(id);

        player.GetComponent<CarPaintChange>().setFromIndex(index);
        switch (id)
        {
            case 0: if (index == 9) _parametrs.damageResistance += 1;
                if (index == 10) _parametrs.damageResistance += 2;
                break;
            case 1: if (index == 8) _parametrs.damageResistance += 1;
                if (index == 9) _parametrs.damageResistance += 2;
                break;
            case 2: if (index == 9) _parametrs.damageResistance += 1;
                if (index == 10) _parametrs.damageResistance += 2;
                break;
            case 3: if (index == 8) _parametrs.damageResistance += 1;
                if (index == 9) _parametrs.damageResistance += 2;
                break;
        }
        carCollisions.SetupChestDamage();

        player.GetComponent<AttachWheels>().setFromIndex(GameSettings.loadRims(id));
        player.GetComponent<AttachSpoiler>().setFromIndexFrontSpoiler(GameSettings.loadFrontSpoiler(id));
        player.GetComponent<AttachSpoiler>().setFromIndexRearSpoiler(GameSettings.loadRearSpoiler(id));
        player.GetComponent<AttachNeon>().setFromIndex(GameSettings.loadNeon(id));
    }

    /// <summary>
    /// Sets up player.
    /// </summary>
    /// <returns></returns>
    private void SetUpPlayer()
    {
        // Readies a freshly instantiated car: enables driving, hides the smoke until Smoke's own
        // check shows it, frees the rigidbody constraints and applies the saved customisation.
        // Start and the respawn in DestroyAndCreate both use it.
        player.GetComponent<CarMovement>().enabled = true;

        player.GetComponent<Smoke>().smoke.SetActive(false);
        player.GetComponent<Smoke>().enabled = true;

        // Must come before readCarPrefabSettings, which reads prefabId from it.
        _parametrs = player.GetComponent<Parametrs>();

        player.rigidbody.constraints = RigidbodyConstraints.None;

        readCarPrefabSettings();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    /// <returns></returns>
    private void Start()
    {
        // Order matters. The car must exist before SetUpPlayer and the carMovement getter run, and
        // setCapacity must come before addNitro, whose clamp would otherwise cut the saved nitro
        // to the default capacity of 0.
        GameSettings.speed = 0;
        GameSettings.score = 0;
        GameSettings.zeroOnLevelCollected();
        CarPrefabsContainer.instance.load();
        carPrefab = CarPrefabsContainer.instance[GameSettings.carPrefab].gameObject;
        // Spawned at the x given by CarMovement.TrackToX(2), just above the ground; MoveForward
        // then moves it to its start position on the road.
        player = Instantiate(carPrefab, Vector3.zero + Vector3.right*CarMovement.TrackToX(2) + Vector3.up * 0.001f, Quaternion.Euler(0, 0, 0)) as GameObject;
        SetUpPlayer();
        Score.ClearScore();
        Nitro.clearNitro();
        Nitro.setCapacity(GameSettings.abilities[1].currentVal());
        Nitro.addNitro(GameSettings.nitro);
        player.GetComponent<CarMovement>().speed = Speed;

        carMovement.setLive();

        MoveForward();
        // Sets the rigidbody velocity directly to 60 forward, apart from Speed, which Update
        // writes into carMovement.speed.
        carMovement.rigidbody.velocity = Vector3.forward * 60;

        // Stores 0 stars at the start of the run, before any milestone saves more.
        Level.SaveStars(0);

        FlurryController.LevelBegins(false);
    }

    /// <summary>
    /// Moves the forward.
    /// </summary>
    /// <returns></returns>
    private void MoveForward()
    {
        player.transform.position = Vector3.right * (1.25f) + Vector3.forward * 75;
    }

    /// <summary>
    /// News the car.
    /// </summary>
    /// <returns></returns>
    private void NewCar()
    {
        // DestroyAndCreate does nothing while killed is set, so a repeated crash during the death
        // sequence starts no second respawn.
        StartCoroutine("DestroyAndCreate");
    }

    public bool killed
    {
        get
        {
            return playerIsKilled;
        }
        // Copied into ChopperBehavior when an instance exists, so that object shares the same
        // state.
        set
        {
            playerIsKilled = value;
            if (SingletonBehaviour<ChopperBehavior>.instance != null)
            {
                SingletonBehaviour<ChopperBehavior>.instance.playerIsKilled = value;
            }
        }
    }

    #endregion

    /// <summary>
    /// Sets exit, which the crash coroutines poll. If the car is already dead, their wait loops
    /// pick it up; otherwise a damage of 1 or more forces a crash that then sees exit and skips the
    /// end menu.
    /// </summary>
    public void Quit()
    {
        exit = true;
        if (killed)
            return;
        
        damage = 666;
    }

	/// <summary>
	/// Records the finished run. It counts games for the games-played achievements (the 21st game
	/// passes the &gt; 20 test and awards 18), stores the score, speed, cash earned and leftover
	/// nitro truncated to int, then persists the settings and ends the level.
	/// </summary>
	public void Save(){

		GameSettings.totalGames ++;
    	if(GameSettings.totalGames >  20)Achievements.checkAndSet( 18);
    	if(GameSettings.totalGames >  50)Achievements.checkAndSet( 19);
    	if(GameSettings.totalGames > 100)Achievements.checkAndSet(20);
    	if(GameSettings.totalGames >1000)Achievements.checkAndSet(21);

		GameSettings.NewScore(Score.value);
		GameSettings.NewSpeed();
        GameSettings.Cash += GameSettings.CashErnedForNewScore;
        GameSettings.nitro = (int)(Nitro.getNitro());
        GameSettings.summary = true;

		GameSettings.Save();

		LevelsManager.currentLevel.End();
	}

    /// <summary>
    /// Destroies the and create.
    /// </summary>
    /// <returns></returns>
    private IEnumerator DestroyAndCreate()
    {
        // Freezes curve changes and traffic, marks the car killed, leaves the wreck in place and
        // spawns a dummy at its position, then waits frame by frame for Respawn. After 1.5 s more
        // it destroys both cars, spawns a fresh one on track 2 at the dummy's z, restores traffic
        // and curves, and sets the speed one physics step later.
        if (!killed)
        {
          number_of_saveMeUsed++;
            GetComponent<CurvatureManager>().Parameters.ChangeCurveSpeed = 0;
            MobManager.instance.generationOn = false;
            killed = true;
            carMovement.EndTurbo();
            carMovement.enabled = false;
            int track = carMovement.track;
            // Clamps the lane into 0..3: -1 becomes 0 and 5 becomes 3.
            track = track < 0 ? 0 : track > 3 ? 3 : track;
            GameObject oldCar = player;
            carMovement.track = track; 

            carMovement.setDeath();
          
            // From here on, player and carMovement refer to the dummy, and oldCar keeps the wreck
            // until it is destroyed after the respawn.
            player = Instantiate(carDummyPrefab, player.transform.position, Quaternion.identity) as GameObject;
            player.rigidbody.constraints = RigidbodyConstraints.None;
            carMovement.setDeath();

            _respawn = false;
            if (!exit)
                SingletonBehaviour<GuiManager>.instance.EndGameMenu();

            allerter.GetComponent<Allerts>().ClearAll();

            // Polls once per frame and sets steerBlock on each pass. When exit is set, Save is
            // called from inside this loop.
            while(!_respawn)
            {
                carMovement.steerBlock = true;
                yield return new WaitForEndOfFrame();
                if (exit)
                    Save();
            }

            // Cleared on the field rather than through the property, so no shake, vibration or
            // crash logic runs.
            _damage = 0f;

            yield return new WaitForSeconds(1.5f);
            Destroy(oldCar);
            track = 2;

            // Lane x is -3.75 + 2.5 * track, so track 2 gives 1.25, the same x that MoveForward
            // uses; the car drops in from 2 units up.
            Vector3 position = Vector3.up * 2f + Vector3.right * (-3.75f + 2.5f*track) + Vector3.forward * player.transform.position.z;
            Destroy(player);
            player = Instantiate(carPrefab, position, Quaternion.identity) as GameObject;
            SetUpPlayer();
            MobManager.instance.generationOn = true;

            killed = false;
            GetComponent<CurvatureManager>().Parameters.ChangeCurveSpeed = 3;

            // Calls SetSpeed one fixed timestep later, after the new car has had a physics step.
            Invoke("SetSpeed", Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Career crash by a police car: the same shutdown as DestroyAndCreate, but the car is kept,
    /// the career end menu is shown and there is no respawn. The coroutine then only waits for
    /// exit.
    /// </summary>
    private IEnumerator DestroyAtCareer()
    {
        if (!killed)
        {
            GetComponent<CurvatureManager>().Parameters.ChangeCurveSpeed = 0;
            MobManager.instance.generationOn = false;
            killed = true;

            carMovement.EndTurbo();
            carMovement.enabled = false;
            int track = carMovement.track;
            track = track < 0 ? 0 : track > 3 ? 3 : track;
            carMovement.track = track;
            carMovement.setDeath();

            _respawn = false;
            if (!exit)
                SingletonBehaviour<GuiManager>.instance.EndGameMenuAtCareer();

            allerter.GetComponent<Allerts>().ClearAll();

            carMovement.steerBlock = true;

            // Wait for game end
            while (!exit)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// With the default 4, steering locks at 2 s and the check at 4 s shows the success menu unless
    /// the Busted screen is active.
    /// </summary>
    public IEnumerator FinishCareerLevel(float time = 4)
    {
        yield return new WaitForSeconds(time - 2);

        carMovement.steerBlock = true;
        yield return new WaitForSeconds(2);

        if (!SingletonBehaviour<GuiManager>.instance.Busted.activeSelf)
        {
            SingletonBehaviour<GuiManager>.instance.SuccessfulLevelMenuAtCareer();
        }
    }

    /// <summary>
    /// Sets the speed.
    /// </summary>
    /// <returns></returns>
    private void SetSpeed()
    {
        // Gives the fresh car a forward velocity of Speed and stops any spin left from spawning.
        player.rigidbody.velocity = Vector3.forward * Speed;
        player.rigidbody.angularVelocity = Vector3.zero;
    }

    public void Respawn(){
        // Ends the wait loop in DestroyAndCreate and, through IsAlive, resumes gas burning and
        // speed growth.
        _respawn = true;
    }

    /// <summary>
    /// Compares the truncated converted speed with an exact target, so it fires only on frames
    /// where the value lands on velocity. The multiplier can only rise here.
    /// </summary>
    void velocityAllertIF(int velocity, int chestVal, string extra =""){
        if((int)(Speed*GameSettings.convert) == velocity){
            allerter.GetComponent<Allerts>().speedAllert(velocity, extra);
          if(chestVal > Score.Multiplier){
            Score.Multiplier = chestVal;

            StartCoroutine(ChestMultiplyAlert());
            }
        }
    }

    /// <summary>
    /// Saves stars if needed.
    /// </summary>
    /// <returns></returns>
    void ChestValChange_And_UpdateStars(int chestVal, int starIndex){
        
        // Takes a higher multiplier, or any value while first_star is false. Career mode returns
        // before first_star is set, so there every milestone passes this test.
        if(chestVal > Score.Multiplier || !first_star)
        {        
          Score.Multiplier = chestVal;
          
          StartCoroutine(ChestMultiplyAlert());   
          
          // Career levels get the multiplier and its alert but save no stars.
          if (LevelsManager.currentLevel.type == Level.LevelType.career)
              return;

          // Milestones with starIndex = -1 only raise the multiplier; the others save starIndex + 1
          // stars.
          if (starIndex >= 0) Level.SaveStars(starIndex + 1);
          first_star = true;
        }
    }
    /// <summary>
    /// Shows the chest multiplier alert after a delay.
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChestMultiplyAlert()
    {
        // Shows the multiplier alert 2 s after the milestone that raised it.
        yield return new WaitForSeconds(2);
        allerter.GetComponent<Allerts>().ChestMultiplier();
    }

    /// <summary>
    /// Rounds Speed in display units and in its KMtoMIL form, and alerts only when both are
    /// multiples of 5. Speed rises slowly, so it can stay on a milestone for several frames, and
    /// each of those frames calls speedAllert again.
    /// </summary>
    void velocityAllert(){
        float val = Speed;
        int intV = (int)(val*GameSettings.convert+0.5f);
        int mphV = (int)(val*GameSettings.convert*GameSettings.KMtoMIL+0.5f);
        if(intV%5 == 0 && mphV%5 == 0)
        {
            // Named milestones set the chest multiplier and, where starIndex is 0 or more, save
            // stars; for example, 250 gives multiplier 4 and 3 stars. Any other round speed gets a
            // plain alert.
            switch(intV)
            {
                case 185: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "\nHARD llll"); 
                          ChestValChange_And_UpdateStars(1, 0);
                          break;
                
                case 225: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "\nStill warming up");
                          ChestValChange_And_UpdateStars(3, 1);
                          break;
                
                case 250: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "\nLITTLE HARDER");
                          ChestValChange_And_UpdateStars(4, 2);
                          break;
                
                case 290: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString());
                          ChestValChange_And_UpdateStars(5, -1);
                          break;
                
                case 305: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString());
                          ChestValChange_And_UpdateStars(8, -1);
                          break;
                
                case 330: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "\n HARDER");
                          ChestValChange_And_UpdateStars(10, 3);
                          break;
                
                case 370: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "\n HARDEST? NO!");
                          ChestValChange_And_UpdateStars(12, 4);
                          break;
                
                case 410: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString() + "HAAARR...DD...EE...ST?");
                          ChestValChange_And_UpdateStars(14, 5); 
                          break;

                default: allerter.GetComponent<Allerts>().speedAllert(val, " " + GameSettings.UnitString());
                         break;

            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    /// <returns></returns>
    void Update()
    {
        // Runs even while the car is dead: the score keeps growing and alerts still fire; only gas
        // burning and speed growth wait for _respawn.
        carMovement.speed = Speed;
        Score.AddVelocityScore((Speed / 50));
        velocityAllert();

        if (IsAlive)
        {
            // With gasDebug, gas drains by Speed / 100 per second; otherwise by FuelBurning *
            // Speed / 100000 per second.
            if (SingletonBehaviour<DebugManager>.instance.gasDebug)
            {
                GameSettings.gas -= Speed * Time.deltaTime / 100;
            }
            else
                GameSettings.gas -= ResourcesManager.FuelBurning * Speed * Time.deltaTime / 100000;

            // OutOfGas is an exact test against 0, and OnOutOfGas runs on every frame it holds
            // while the car is alive.
            if (OutOfGas)
            {
                OnOutOfGas();
            }
        }

        #region Speed enhancer
        if (_respawn)
        {
            // Rounded like the other checks but kept as a float. Higher bands add smaller steps:
            // at 120 display units Speed gains 0.04 * 50 = 2 per second, and from 500 up it stops
            // rising.
            float speed = Speed*GameSettings.convert+0.5f;

            if(speed < 100)Speed += 0.07f * Time.deltaTime * 50;
            else
            if(speed < 110)Speed += 0.06f * Time.deltaTime * 50;
            else
            if (speed < 130)Speed += 0.04f * Time.deltaTime * 50;
            else
            if (speed < 150)Speed += 0.017f * Time.deltaTime * 50;
            else
            if (speed < 200)Speed += 0.009f * Time.deltaTime * 50;
            else
            if (speed < 250)Speed += 0.006f * Time.deltaTime * 50;
            else
            if (speed < 300)Speed += 0.003f * Time.deltaTime * 50;
            else
            if (speed < 350)Speed += 0.002f * Time.deltaTime * 50;
            else
            if (speed < 450)Speed += 0.0011f * Time.deltaTime * 50;
            else
            if (speed < 500)Speed += 0.0003f * Time.deltaTime * 50;
            
                // Shake grows with speed and the square of turbo; speed 300 with turbo 1 gives
                // 0.003.
                SingletonBehaviour<GuiManager>.instance.speedShake = 0.005f * ((speed) * Mathf.Pow(carMovement.turbo, 2)) / 500;
        }
        // GameSettings.speed keeps the highest Speed of the run; Start reset it to 0.
        if (GameSettings.speed < Speed)
            GameSettings.speed = Speed;
#endregion
        // Once the car is more than 210 units past the current node, the WorldManager object
        // advances to the next node.
        if (player.transform.position.z - 210 > WorldManager.instance.currentNode.transform.position.z)
            GameObject.Find("WorldManager").GetComponent<WorldManager>().moveToNextNode();

    }
	public bool OutOfGas
    {
        get
        {
            return GameSettings.gas == 0;
        }
    }
    public int AmountOfTimeToWaitForGas 
    {
        get
        {
            // Seconds left until the stored last-gas time plus 600 s, or plus 30 s with gasDebug.
            // Anything under 5 s, negative values included, reports 0, and 12.7 s reports 12.
            TimeSpan t;
            if (!SingletonBehaviour<DebugManager>.instance.gasDebug)
                t = GameSettings.GetLastTimeForGas().AddSeconds(600 /* 10 * 60 */) - DateTime.Now;
            else
                t = GameSettings.GetLastTimeForGas().AddSeconds(30) - DateTime.Now;

            return t.TotalSeconds < 5 ? 0 : (int)t.TotalSeconds;
        }
    }

    /// <summary>
    /// Gas alert.
    /// </summary>
    /// <returns></returns>
    void OnOutOfGas()
    {
        // Skipped while timeScale is 0.1 or less. The preference flag makes the refill timer start
        // only once, not on every frame gas stays at 0.
        if (Time.timeScale > 0.1f)
        {
            if (!GameSettings.IsGasRestartedTimerPreff)
            {
                GameSettings.SetLastTimeForGas();
                GameSettings.SetGasRestartedTimerPreff();
            }

            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateFillGas();

            // The key defaults to 1 and is not written here, so the first-time path repeats until
            // other code sets it to 0.
            if (PlayerPrefs.GetInt("firstTimeGass", 1) == 1)
            {
                FillGasButton.first_free_gas = true;
                SingletonBehaviour<GuiManager>.instance.GasOutFirstTime();
                SingletonBehaviour<EventTrackManager>.instance.OutOfGasFirstTime();
            }
            else
            {
                SingletonBehaviour<GuiManager>.instance.GasOut(AmountOfTimeToWaitForGas);
                SingletonBehaviour<EventTrackManager>.instance.OutOfGas();
            }
        }
    }

    /// <summary>
    /// Destroy this instance.
    /// </summary>
    /// <returns></returns>
    void OnDestroy()
    {
        // On the first play of a level, stores the current time since level load; later plays read
        // the stored value instead.
        int levelID = LevelsManager.currentEndlessLevelId;
        bool first_time_played_level = PlayerPrefs.GetInt("firstLL" + levelID, 1) == 1;

        PlayerPrefs.SetInt("firstLL" + levelID, 0);

        float firstTimeLevelLoad = 0f;
        if (first_time_played_level)
            PlayerPrefs.SetFloat("fristTLL" + levelID, firstTimeLevelLoad = Time.timeSinceLevelLoad);
        else
            firstTimeLevelLoad = PlayerPrefs.GetFloat("fristTLL" + levelID, Time.timeSinceLevelLoad);


        // 1 plus one for each score or speed record, so both records with a score of 500 report
        // 1500.
        int recordNumber = 1;
        recordNumber = GameSettings.isScoreRecord ? recordNumber + 1 : recordNumber;
        recordNumber = GameSettings.isSpeedRecord ? recordNumber + 1 : recordNumber;

        FlurryController.LevelEnds
            (Time.timeSinceLevelLoad,
            firstTimeLevelLoad,
            Score.value,
            recordNumber * Score.value);
    }
  }
