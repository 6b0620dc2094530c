/*
 * Turns game, store, tutorial, social and settings actions into dotted analytics event names and
 * sends them through the Swrve SDK and, when enabled and started, Leanplum, logging each one as
 * well. The public methods on the singleton build the path segments and hand them to one of the
 * static EventSender instances, whose fixed prefix (such as "gameplay" or "ui") becomes the first
 * segment. The static fields last_roadblock and last_video_try carry context between calls, so a
 * later purchase or video result is reported against the roadblock or zone recorded earlier.
 * UiEvent sends nothing, and no timed or gameplay-count events fire, until Update sees the Swrve
 * SDK initialised and sets Inicialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using ExtensionMethods;
using LeanplumSDK;

public class EventTrackManager : SingletonBehaviour<EventTrackManager> {

	public enum ExtraArea{
		none,
		enhance_your_car
	}
	public enum UiInterfaceSufix{
		Enter,
		Exit,
		Clicked,
		Unlocked
	}

	/// <summary>
	/// Index of the next entry of times to report; static, so it is shared across instances, and it
	/// moves forward by at most one per SendInapTimeEvent call.
	/// </summary>
	public static int time_event_iterator;
	public bool isLeanplumActive = false;
	/// <summary>
	/// Dotted path of the latest roadblock, without the "roadblock" prefix; "none" means none has
	/// been recorded, and ActionAfterRoadBlock and BuyHealth_HardCurrency send nothing tied to a
	/// roadblock while it holds that value. Nothing in this class sets it back to "none".
	/// </summary>
	public static string last_roadblock = "none";
	/// <summary>
	/// Zone passed to the latest WatchVideoSpecifed call; OnVideo reports the result against it and
	/// does nothing while it is still "none".
	/// </summary>
	public static string last_video_try = "none";
	/// <summary>
	/// Seconds since startup at which an inapp_time event fires; each entry pairs by index with the
	/// label in times_to_string, so the two lists must stay the same length and in ascending order.
	/// </summary>
	List<int> times = new List<int>() { 60, 120, 180, 240, 480, 600, 900};
	/// <summary>
	/// Day thresholds for the not_buy_for event, ascending; Send_Dont_Buy_For scans them from the
	/// end to pick the largest one exceeded.
	/// </summary>
	List<int> not_buy_days = new List<int>() { 1,3,5,7,15,30,45,60,90 };
	List<string> times_to_string = new List<string>() { "1mn", "2mn", "3mn", "4mn", "8mn", "10mn", "15mn"};
	/// <summary>
	/// Game-count thresholds, paired by index with the labels in totalGameplayTimesToString.
	/// </summary>
	List<int> totalGameplayTimes = new List<int>(){ 5, 10, 15, 25, 50, 100, 200, 500};
	List<string> totalGameplayTimesToString = new List<string>(){ "5", "10", "15", "25", "50", "100", "200", "500" };

	/// <summary>
	/// Sends one total_gameplays.more_than.&lt;n&gt; event for every threshold strictly below
	/// GameSettings.totalGames, largest first, with no break; e.g. 12 games sends the 10 event and
	/// then the 5 event, while exactly 5 games sends none. Runs on each level load once
	/// initialised.
	/// </summary>
	private void SendTotalGameplayEvent(){
		for (int i = totalGameplayTimes.Count - 1;i >= 0; i--)
			if (GameSettings.totalGames> totalGameplayTimes[i]){
				EventTrackManager.EventSender.NamedEvent.Send("total_gameplays","more_than",totalGameplayTimesToString[i]);
			}
	}

	/// <summary>
	/// Reports how long the player has gone without buying, measured from a time stored in
	/// PlayerPrefs.
	/// </summary>
	public void Send_Dont_Buy_For(){
		
		SingleEvent dont_by_event_sended = new SingleEvent("dont_buy_for","0");
		// The DontBuyFor timestamp is written only in this first-time branch, as DateTime.ToBinary
		// text, so later calls count days from that moment.
		if (dont_by_event_sended.firstTime){
			PlayerPrefs.SetString("DontBuyFor", DateTime.Now.ToBinary().ToString());
			dont_by_event_sended.Consume();
		}
		string time_tics_not_buy = PlayerPrefs.GetString("DontBuyFor","0");

		DateTime date_time_not_buy;

		// With no stored timestamp the span is zero days and no threshold is exceeded.
		if (time_tics_not_buy == "0"){
			date_time_not_buy = DateTime.Now;
		} else{
			date_time_not_buy = DateTime.FromBinary(Convert.ToInt64(time_tics_not_buy));
		}
		int days_from_last_buy = (DateTime.Now - date_time_not_buy).Days;

		// Scans from the largest threshold down and stops at the first one exceeded, so only one
		// event is sent; e.g. 10 days passes over 90 to 15, matches 7 and sends
		// monetization.not_buy_for_7_days, while 1 day or less sends nothing.
		for (int i = not_buy_days.Count - 1; i >= 0; i--)
			if ( days_from_last_buy > not_buy_days[i] ){
				EventTrackManager.EventSender.NamedEvent.Send("monetization","not_buy_for_" + not_buy_days[i] + "_days");
				break;
			}
	}

	public void SendInapTimeEvent(){

		// Checks only the next pending threshold, so when several have passed they are reported
		// one per call; e.g. at 130 s with the index at 0, one call sends 1mn and the next sends
		// 2mn. Once the index reaches the end of times nothing more is sent.
		if (time_event_iterator < times.Count && Time.realtimeSinceStartup > times[time_event_iterator]){
			// times and times_to_string pair by index.
			if (time_event_iterator < times_to_string.Count){
				EventTrackManager.EventSender.NamedEvent.Send("time_event","inapp_time", times_to_string[time_event_iterator]);
			}
			time_event_iterator ++;
		}
	}

	private void GameplayEvent(params string[] url){
		EventTrackManager.EventSender.GameplayEvent.Send(url);
	}

	/// <summary>
	/// Records the roadblock path joined with dots but without a prefix, then sends it under
	/// roadblock; e.g. Crash stores "crash" and sends "roadblock.crash".
	/// </summary>
	public void RoadBlock(params string[] url){
		last_roadblock = EventTrackManager.EventSender.AddPrefix(string.Empty,url);
		EventTrackManager.EventSender.RoadBlockEvent.Send(last_roadblock);
	}

	/// <summary>
	/// Appends the player's response to the recorded roadblock, e.g. "roadblock.crash.video".
	/// </summary>
	public void ActionAfterRoadBlock(string name){
		if (last_roadblock != "none")
			EventTrackManager.EventSender.RoadBlockEvent.Send(last_roadblock,name);
	}

	public void LevelBegins(){
		Dictionary<string,string> level_start_properties = PayloadsAssembler.From_Params(PayloadsType.RETURNING_USER,PayloadsType.LEVEL_RESTARTED);

		// Sends gameplay.<mode>.level_<n>.begin carrying the returning-user and level-restarted
		// payload.
		EventTrackManager.EventSender.GameplayEvent.SendWithPayload(level_start_properties,LevelsManager.CurrentMode.ToString(), "level_" + LevelsManager.currentLevelNumber.ToString(), "begin");
	}

	/// <summary>
	/// Sends two events for one result, the first with the star count; e.g. level 3 won with 2
	/// stars gives gameplay.&lt;mode&gt;.stars_2.level_3.success and then
	/// gameplay.&lt;mode&gt;.level_3.success.
	/// </summary>
	public void LevelEnds(bool succes = true){

		string result = succes? "success" : "failure";
		Dictionary<string,string> payload = new Dictionary<string, string>();
		EventTrackManager.EventSender.GameplayEvent.Send(LevelsManager.CurrentMode.ToString(), "stars_"+GameSettings.lastStars.ToString(), "level_" + LevelsManager.currentLevelNumber.ToString(), result);
		EventTrackManager.EventSender.GameplayEvent.Send(LevelsManager.CurrentMode.ToString(), "level_" + LevelsManager.currentLevelNumber.ToString(), result);
	}

	public void OutOfGas(){
		// The assignment inside the call both stores out_of_gas as the roadblock and sends
		// gameplay.out_of_gas, so a following BuyGas reports roadblock.out_of_gas.buy_gas_soft; no
		// roadblock event is sent here.
		EventTrackManager.EventSender.GameplayEvent.Send(last_roadblock = "out_of_gas");
	}

	public void OutOfGasFirstTime(){
		EventTrackManager.EventSender.GameplayEvent.Send(last_roadblock = "out_of_gas_first_time");
	}

	public void OutOfHealth(){
		EventTrackManager.EventSender.GameplayEvent.Send("out_of_health");
	}

	/// <summary>
	/// Unlike OutOfHealth, this goes through RoadBlock, so the roadblock is recorded and sent as
	/// roadblock.out_of_health.
	/// </summary>
	public void OutOfHealthToContinue(){
		RoadBlock("out_of_health");
	}

	public void OutOfHealth_WhenPlayer_TryTo_Fix(){
		EventTrackManager.EventSender.GameplayEvent.Send("out_of_health_to_fix");
	}

	public void Crash(){
		RoadBlock("crash");
	}

	public void WatchVideo(){
		ActionAfterRoadBlock("video");
		UiEvent("watch_video");
	}

	/// <summary>
	/// Remembers the zone for OnVideo and sends a clicked event; outside the main menu the current
	/// mode is placed in front, giving ui.gameplay.&lt;mode&gt;.earn_&lt;zone&gt;.clicked, and in
	/// the main menu ui.main_menu.earn_&lt;zone&gt;.clicked.
	/// </summary>
	public void WatchVideoSpecifed(string zone_name){
		last_video_try = zone_name;
		string zone_prefix = string.Empty;
		if (!LevelsManager.IsInMainMenu){
			zone_prefix+= LevelsManager.CurrentMode + ".";
		}
		UiEvent(zone_prefix + "earn_" + zone_name + ".clicked");
	}

	/// <summary>
	/// Reports the result for the zone last tried, using the same name shape as WatchVideoSpecifed
	/// but ending in .success or .failure.
	/// </summary>
	public void OnVideo(bool status){
		if (last_video_try == "none")
			return;
		string zone_prefix = string.Empty;
		if (!LevelsManager.IsInMainMenu){
			zone_prefix+= LevelsManager.CurrentMode + ".";
		}
		string result = status ? "success" : "failure";
		UiEvent(zone_prefix + "earn_" + last_video_try + "." + result);
	}

	public void BuyMysteryBox(){
		EventTrackManager.EventSender.UpsellEvent.Send("mysterybox","buy_hard");
	}

	public void BuyPowerup(string name,bool hard){
		EventTrackManager.EventSender.UpsellEvent.Send("powerup", name,"buy_" +(hard?"hard":"soft"));
	}

	public void EarnPowerup(string name){
		EventTrackManager.EventSender.UpsellEvent.Send("powerup" ,name, "earn");
	}

	public void BuyGas(){
		ActionAfterRoadBlock("buy_gas_soft");
	}

	public void GetFirstFreeGas(){
		UiEvent("first_free_gas.clicked");
	}

	/// <summary>
	/// The roadblock event goes out only when a roadblock was recorded and the shop has a last
	/// bought item; the monetization and upsell events are sent in every case.
	/// </summary>
	public void BuyHealth_HardCurrency(string productId){
		if (last_roadblock != "none" && ShopController.instance.last_bought_item != "none"){
			Dictionary<string,string> last_bough_item_payload = PayloadsAssembler.From_Params(PayloadsType.LAST_BOUGHT_ITEM );
			EventTrackManager.EventSender.RoadBlockEvent.SendWithPayload(last_bough_item_payload,last_roadblock,"buy_health_hard");
		}

		Dictionary<string,string> productIdPayload = PayloadsAssembler.SimplePayload("productId",productId);
		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(productIdPayload,"buy_health_hard");
		EventTrackManager.instance.BuyPowerup("health",true);
	}

	public void BuyGold(){
		ActionAfterRoadBlock("buy_gold");
	}

	public void BuyComboPack(){
		ActionAfterRoadBlock("buy_combo_pack");
	}

	public void RepairAfterRoadblock(){
		ActionAfterRoadBlock("repair");
	}

	/// <summary>
	/// Keeps a per-store entry counter in PlayerPrefs under storeentered&lt;name&gt;, then sends
	/// four monetization events: store.&lt;name&gt;.enter, store.some_store.enter, and the same two
	/// with the area (main_menu or gameplay) after store.
	/// </summary>
	public void EnterToStore(string store_name){

		int store_entered = PlayerPrefs.GetInt("storeentered" + store_name,0);
		store_entered ++;
		PlayerPrefs.SetInt("storeentered" + store_name,store_entered);

		EventTrackManager.EventSender.MonetizationEvent.Send("store",store_name,"enter");
		EventTrackManager.EventSender.MonetizationEvent.Send("store","some_store","enter");

		EventTrackManager.EventSender.MonetizationEvent.Send("store",area_in_game,store_name,"enter");
		EventTrackManager.EventSender.MonetizationEvent.Send("store",area_in_game,"some_store","enter");

		UiEvent(store_name + ".enter");

		// The updated count goes out as a user attribute only when the Swrve flag is on.
		if (DebugManager.SWRVE_ON){
			Dictionary<string,string> user_attributes = new Dictionary<string, string>();
			user_attributes.Add("number_of_times_entered_to_store_" + store_name, store_entered.ToString());
			SwrveComponent.Instance.SDK.UserUpdate(user_attributes);
		}
	}

	public void ExitFromStore(string store_name){

		EventTrackManager.EventSender.MonetizationEvent.Send("store",store_name,"exit");
		EventTrackManager.EventSender.MonetizationEvent.Send("store","some_store","exit");

		EventTrackManager.EventSender.MonetizationEvent.Send("store",area_in_game,store_name,"exit");
		EventTrackManager.EventSender.MonetizationEvent.Send("store",area_in_game,"some_store","exit");

		UiEvent(store_name + ".exit");
	}

	public void ItemViewedInStore(string item_name){
		Dictionary<string,string> user_properties_payload = PayloadsAssembler.From_Params(PayloadsType.RETURNING_USER);
		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(user_properties_payload,"store","viewed",item_name);
	}

	/// <summary>
	/// The first event is sent before productId is added to the payload, so only the second,
	/// store.start_purchase_something, carries it.
	/// </summary>
	public void StartPurchase(string item_name){
		Dictionary<string,string> payload = PayloadsAssembler.From_Params(PayloadsType.RETURNING_USER);

		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(payload,"store","start_purchase",item_name);

		payload.AddRange(PayloadsAssembler.SimplePayload("productId",item_name));
		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(payload,"store","start_purchase_something");
	}

	/// <summary>
	/// The gold store is checked before the health store; e.g. in the main menu with the gold shop
	/// on this gives main_menu.gold_store, and with neither on it gives &lt;area&gt;.offer.
	/// </summary>
	public string CurrentStoreName{
		get {
			if (MorePacks.ShopGoldOn)
				return area_in_game + ".gold_store";
			if (MorePacks.ShopHealthOn)
				return area_in_game + ".health_store";
			return area_in_game + ".offer";
		}
	}

	/// <summary>
	/// Sends the purchase by item name without productId, then store.buy_something and
	/// store.&lt;current store&gt;.buy_something with productId added, and finally updates user
	/// attributes.
	/// </summary>
	public void CompletePurchase(string item_name){
		Dictionary<string,string> payload = PayloadsAssembler.From_Params(PayloadsType.RETURNING_USER);

		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(payload,"store","complete_purchase",item_name);

		payload.AddRange(PayloadsAssembler.SimplePayload("productId",item_name));

		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(payload,"store","buy_something");
		EventTrackManager.EventSender.MonetizationEvent.SendWithPayload(payload,"store",CurrentStoreName,"buy_something");

		Dictionary<string,string> update_user_information = new Dictionary<string, string>();

		update_user_information.Add("last_time_when_purchased_" + item_name, TimeManager.instance.TotalTimeSpendedInInapp.ToString());
		// The <item>_ft PlayerPrefs flag lets the first-purchase attributes go out only once per
		// item name; the last-purchase time is added on every call.
		if (PlayerPrefs.GetInt(item_name + "_ft",0) == 0){
			PlayerPrefs.SetInt(item_name + "_ft",1);
			update_user_information.Add("first_time_when_first_purchased_" + item_name, TimeManager.instance.TotalTimeSpendedInInapp.ToString());
			update_user_information.Add("career_level_when_first_purchased_" + item_name, LevelsManager.ModeStat.Career.TopReachedLevel.ToString());
			update_user_information.Add("endless_level_when_first_level_purchased_" + item_name, LevelsManager.ModeStat.Endless.TopReachedLevel.ToString());
			update_user_information.Add("gold_when_first_purchased_" + item_name, GameSettings.Cash.ToString());
			update_user_information.Add("number_of_sessions_when_first_purcahsed" + item_name, GameSettings.Number_of_sessions.ToString());
		}
		SwrveComponent.Instance.SDK.UserUpdate(update_user_information);
	}

	/// <summary>
	/// Only steps 0, 1 and 2 map to start, middle_step and end; any other value sends nothing.
	/// </summary>
	public void Tutorial(int step){
		Dictionary<string,string> user_properties_payload = PayloadsAssembler.From_Params(PayloadsType.RETURNING_USER);

		if (step == 0)
			EventTrackManager.EventSender.TutorialEvent.SendWithPayload(user_properties_payload,"start");
		if (step == 1)
			EventTrackManager.EventSender.TutorialEvent.SendWithPayload(user_properties_payload,"middle_step");
		if (step == 2)
			EventTrackManager.EventSender.TutorialEvent.SendWithPayload(user_properties_payload,"end");
	}

	private string area_in_game{ 
		get{ 
			return LevelsManager.IsInMainMenu ? "main_menu" : "gameplay";
		}
	}

	public void SimpleEvent(string eventName){

		EventTrackManager.EventSender.NamedEvent.Send(eventName);
	}

	public void Exit(){
		// Sends the last composed event name as last_event, so it reports whatever was sent just
		// before exit.
		UiEventWithPayload(PayloadsAssembler.SimplePayload("last_event",EventTrackManager.EventSender.lastEventSended),"exit_from_application");
	}

	/// <summary>
	/// Drops the event until initialisation and when the name is null or empty; the other UI
	/// senders below do not check Inicialized.
	/// </summary>
	public void UiEvent(string eventName){
		if(Inicialized==false)
			return;
		if (string.IsNullOrEmpty(eventName))
			return;
		EventTrackManager.EventSender.UserInterfaceEvent.Send(area_in_game,eventName);
	}

	public void UiEventWithPayload(Dictionary<string,string> payload, string eventName){
		EventTrackManager.EventSender.UserInterfaceEvent.SendWithPayload(payload,area_in_game,eventName);
	}

	public void CrossPromotion(string area){
		EventTrackManager.EventSender.UserInterfaceEvent.Send("cross_promo",area);
	}

	/// <summary>
	/// Each social action updates a last-session attribute every time and a first-session attribute
	/// once, guarded by its own _ft PlayerPrefs flag; the flag is set even when the Swrve flag is
	/// off and the update is not sent.
	/// </summary>
	public void FbShareScore(){
		Dictionary<string,string> update_user_information = new Dictionary<string, string>();

		update_user_information.Add("last_session_when_facebook.share_score", GameSettings.Number_of_sessions.ToString());
		if (PlayerPrefs.GetInt("share_score_ft",0) == 0){
			PlayerPrefs.SetInt("share_score_ft",1);
			update_user_information.Add("session_when_first_facebook.share_score", GameSettings.Number_of_sessions.ToString());
		}
		if (DebugManager.SWRVE_ON)
			SwrveComponent.Instance.SDK.UserUpdate(update_user_information);

		EventTrackManager.EventSender.SocialEvent.Send("facebook","share_score");
	}

	public void TellYourFriends(){
		Dictionary<string,string> update_user_information = new Dictionary<string, string>();

		update_user_information.Add("last_session_when_facebook.tell_your_friends", GameSettings.Number_of_sessions.ToString());
		if (PlayerPrefs.GetInt("tell_your_friends_ft",0) == 0){
			PlayerPrefs.SetInt("tell_your_friends_ft",1);
			update_user_information.Add("session_when_first_facebook.tell_your_friends", GameSettings.Number_of_sessions.ToString());
		}
		if (DebugManager.SWRVE_ON)
			SwrveComponent.Instance.SDK.UserUpdate(update_user_information);
		
		EventTrackManager.EventSender.SocialEvent.Send("facebook","tell_your_friends");
	}

	public void BecomeAFan(){
		Dictionary<string,string> update_user_information = new Dictionary<string, string>();
		update_user_information.Add("last_session_when_facebook.become_a_fan", GameSettings.Number_of_sessions.ToString());
		if (PlayerPrefs.GetInt("become_a_fan_ft",0) == 0){
			PlayerPrefs.SetInt("become_a_fan_ft",1);
			update_user_information.Add("session_when_first_facebook.become_a_fan", GameSettings.Number_of_sessions.ToString());
		}
		if (DebugManager.SWRVE_ON)
			SwrveComponent.Instance.SDK.UserUpdate(update_user_information);

		EventTrackManager.EventSender.SocialEvent.Send("facebook","become_a_fan");
	}

	/// <summary>
	/// Sends ui.music.turn_on or ui.music.turn_off directly, without the area segment that UiEvent
	/// adds.
	/// </summary>
	public void Music(bool on){
		if (on)
			EventTrackManager.EventSender.UserInterfaceEvent.Send("music","turn_on");
		else
			EventTrackManager.EventSender.UserInterfaceEvent.Send("music","turn_off");
	}

	public void Vibration(bool on){
		if (on)
			EventTrackManager.EventSender.UserInterfaceEvent.Send("vibration","turn_on");
		else
			EventTrackManager.EventSender.UserInterfaceEvent.Send("vibration","turn_off");
	}

	public void Controls(bool on){
		if (on)
			EventTrackManager.EventSender.UserInterfaceEvent.Send("swipe","turn_on");
		else
			EventTrackManager.EventSender.UserInterfaceEvent.Send("swipe","turn_off");
	}

	/// <summary>
	/// Static, so it is shared by all instances; this class only ever sets it to true, in Update.
	/// </summary>
	public static bool Inicialized = false;

	/// <summary>
	/// Polls the Swrve SDK each frame until it reports initialised; the frame that sees it sends
	/// the don't-buy event and an enter event for the current menu camera, and every later frame
	/// checks the in-app time milestones.
	/// </summary>
	void Update(){
		if (!Inicialized){
			if (SwrveComponent.Instance.SDK.Initialised){
				Inicialized = true;
				Send_Dont_Buy_For();
				SingletonBehaviour<EventTrackManager>.instance.UiEvent(SingletonBehaviour<MainMenuCameraManager>.instance.CurrentMenuCamera.SWRVE_EventName + ".enter");
			}
		}else {
			SendInapTimeEvent();
		}
	}
	void OnLevelWasLoaded(int level){
		if (Inicialized)
			SendTotalGameplayEvent();
	}



	//////////////// Event Sender /////////////////

	public class EventSender{
		/// <summary>
		/// First path segment added to every event this sender builds; empty for NamedEvent, so its
		/// events start with the caller's first segment.
		/// </summary>
		string prefix;

		/// <summary>
		/// Optional parent sender: when set, this sender's composed string is passed to the parent,
		/// which adds its own prefix and sends. Every sender created below uses the one-argument
		/// constructor, so for these it stays null.
		/// </summary>
		EventTrackManager.EventSender PrefixSender;

		EventSender(){}
		private EventSender(string _prefix) {prefix = _prefix;}
		private EventSender(string _prefix, EventTrackManager.EventSender _PrefixSender){prefix = _prefix; PrefixSender = _PrefixSender;}

		public static EventTrackManager.EventSender NamedEvent = new EventSender(string.Empty);
		public static EventTrackManager.EventSender GameplayEvent = new EventSender("gameplay");
		public static EventTrackManager.EventSender RoadBlockEvent = new EventSender("roadblock");
		public static EventTrackManager.EventSender MonetizationEvent = new EventSender("monetization");
		public static EventTrackManager.EventSender UserInterfaceEvent = new EventSender("ui");
		public static EventTrackManager.EventSender TutorialEvent = new EventSender("tutorial");
		public static EventTrackManager.EventSender SocialEvent = new EventSender("social");
		public static EventTrackManager.EventSender UpsellEvent = new EventSender("upsell");

		public static string lastEventSended = string.Empty;

		/// <summary>
		/// Joins the prefix and parts with dots, adding a dot after the prefix only when it is
		/// non-empty; e.g. ("gameplay", ["a","b"]) gives gameplay.a.b, ("", ["a"]) gives a, and
		/// ("ui", []) gives ui.
		/// </summary>
		public static string AddPrefix(string _prefix,string[]url){
			string final = _prefix;
			if (url.Length > 0){
				if (final != string.Empty) final+= ".";
				final += url[0];
			}
			for (int i = 1; i < url.Length; i++){
				final += "." + url[i];
			}

			return final;
		}

		/// <summary>
		/// Builds the final name, records it in lastEventSended and sends it; a null payload falls
		/// through to the plain-name branch.
		/// </summary>
		private void SendArray (Dictionary<string,string> payload, string[] url){
			string sendString = AddPrefix(prefix, url);
			lastEventSended = sendString;


			if (PrefixSender != null){
				PrefixSender.SendWithPayload(payload, sendString);
			}else if (payload!= null){
				if (DebugManager.SWRVE_ON)
					SwrveComponent.Instance.SDK.NamedEvent(sendString,payload);

				// Leanplum takes object values, so the string payload is copied into a new
				// dictionary; Leanplum is used only when its flag is on and it has started.
				if (DebugManager.LEANPLUM_ON && Leanplum.HasStarted){
					Dictionary<string,object> payloadLeanplum = new Dictionary<string, object>();
					foreach(string key in payload.Keys){
						payloadLeanplum[key] = payload[key];
					}
					Leanplum.Track(sendString,payloadLeanplum);
				}
				Debug.Log("SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_" + sendString);
				string kvString = string.Empty;
				// The key-value pairs are logged as one string with no separator between pairs.
				foreach (string key in payload.Keys){
					kvString += "key: " + key + " v: " + payload[key];
				}
				Debug.Log(kvString);
			}else{
				if(DebugManager.SWRVE_ON)
					SwrveComponent.Instance.SDK.NamedEvent (sendString);

				if (DebugManager.LEANPLUM_ON && Leanplum.HasStarted){
					Leanplum.Track(sendString);
				}

				Debug.Log("SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_" + sendString);
			}

		}


		private void SendArray(string[] url){
			string sendString = AddPrefix(prefix, url);
			lastEventSended = sendString;

			if (PrefixSender != null){
				PrefixSender.Send(sendString);
			}else{
				if (DebugManager.SWRVE_ON)
					SwrveComponent.Instance.SDK.NamedEvent (sendString);

				if (DebugManager.LEANPLUM_ON && Leanplum.HasStarted){
					Leanplum.Track(sendString);
				}

				Debug.Log("SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_SWRVE_" + sendString);
			}
		}

		/// <summary>
		/// Without a parent this goes to SendArray; with one, the parent receives this sender's
		/// composed string as a single part.
		/// </summary>
		public void SendWithPayload(Dictionary<string,string> payload, params string[] url){
			if (PrefixSender != null){
				PrefixSender.SendWithPayload(payload, AddPrefix(prefix, url));
			}else{
				SendArray(payload,url);
			}
		}

		public void Send(params string[] url){
			if (PrefixSender != null){
				PrefixSender.Send(AddPrefix(prefix, url));
			}else{
				SendArray(url);
			}
		}
	}
}
