/*
 * Runs a car game's main menu with Unity's immediate-mode GUI. OnGUI draws every screen whose bool
 * flag is set, and buttons move between screens by flipping those flags. Lasting state (the many
 * balance, tickets, unlocked cars, per-car upgrade levels, settings, daily-bonus streak, launch
 * count) is kept in ObscuredPrefs and copied into fields by Start, GetMany and GetCar. Update
 * treats Escape as a back key, moves the spinning reward strip and calls ControlTime every frame.
 * Other components reach it through Messenger events. Start must run first, because it loads the
 * language, spawns a car, scales fonts and creates the audio sources.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


namespace SmartLocalization
{
	/// <summary>
	/// MonoBehaviour whose public styles, clips, prefabs and respawn Transform come from the
	/// Inspector; the private stlMusic, stlSound, stlBloom and stlShadows are picked at runtime
	/// from stlOn and stlOff.
	/// </summary>
	public class menuGUI : MonoBehaviour {
		/// <summary>
		/// Store link passed to AndroidRateUsPopUp.Create when the player says yes to the like-game
		/// question in ExitGameScreen.
		/// </summary>
		private string rateUrl = "market://details?id=YOUR_APP_ID";
		private string rateOurGame = "https://vk.com/examplestudio";
		public Texture2D shareTexture;
		private List<SmartCultureInfo> availableLanguages;
		private LanguageManager langManager;
		/// <summary>
		/// Car prefabs indexed by car number minus one: car n, as used in prefs keys such as
		/// "carOpen" + n, is spawned from cars[n - 1].
		/// </summary>
		public GameObject[] cars;
		/// <summary>
		/// Most of these styles are passed to GetFontSize once in Start; a style that SetFontSize
		/// does not list keeps its Inspector font size on every screen width.
		/// </summary>
		public GUIStyle stlChoseCam, stlPlaneBlack, stlMany, stlBuyMany, stlBuyManyBack, stlStart, stlManyImg, stlLogo, stlButtonBack, stlButtonStart;
		public GUIStyle stlChoseLevel, stlMap1Img, stlMap2Img, stlMap1Txt, stlMap2Txt, stlSetting, stlRuletka, stlLeftButton, stlRightButton, stlManyLight, stlManyNoLight;
		public GUIStyle strBuyManyPlane1, strBuyManyPlane2, strBuyManyPlane3, strBuyManyPlane4, strBuyManyPlane5, strBuyManyPlane6;
		public GUIStyle stlPriceCar, strCarParametrs, strSlash, stlUpgradeSpeed, stlUpgradeEngine, stlUpgradeBrake, stlUpgradeKorpus, stlButtonUpdate, stlButtonUpdateMax, stlButtonUpdatePrice;
		public GUIStyle stlLightFon, stlBlackFon, stlSettingName, stlSettingSmallName, stlDailyBonus, stlOn, stlOff, stlButtonUpgrade, stlFreeManyLogo, stlJelPar, stlBlackPar, stlFreeManyAbout;
		/// <summary>
		/// Each points at stlOn or stlOff and is swapped together with the bool it mirrors, so a
		/// toggle button shows its current state.
		/// </summary>
		private GUIStyle stlMusic, stlSound;
		public GUIStyle stlRuletkaName, stlBuyBilet, stlBuyBiletName, stlBuyBiletNameGreen, stlEmpty, stlGetFree;
		public GUIStyle stlRuletkaFon1, stlRuletkaFon2, stlRuletkaFon3, stlRuletkaFon4, stlRuletkaFon5, stlRuletkaMany, stlRuletkaCar, stlRuletkaTicket, stlGL, stlRuletkaManyText, stlRuletkaCarText;
		public GUIStyle stlButtonSeeAds, stlButtonChoseSet, stlRealyExit, stlNo, stlYes;
		public GUIStyle strBuyManyImg, strBuyManyImg500, strBuyManyImg150, strBuyManyImg75, strBuyManyImg25, strNowPrice, strSalePrice, stlBuyPrice;
		public GUIStyle stlBonusMany, stlGetBonus, stlDailyBonusFon, stlDailyBonusImg, stlDailyBonusFonStart, stlArrowRoulete, stlWowDaily, stlRuletkaZakl, stlWelcom, stlNamePlayer, stlSaveLoad;
		private GUIStyle stlBloom, stlShadows;
		public GUIStyle stlBonusGameStartScreen, stlShareStartScreen, stlRouletePlane;
		/// <summary>
		/// Screen to restore when the buy screen closes: 1 start, 2 car, 3 level, 4 ruletkaScreen,
		/// 5 settings, 6 daily bonus. BuyManyScreen and the Escape handler switch on it, and any
		/// other value restores nothing.
		/// </summary>
		private int nowScreen;
		//========================Settings========================================
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] pricaCar = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{0, 40000, 60000, 55000, 45000, 50000, 45000, 75000, 85000, 200000};
		/// <summary>
		/// Language codes cycled by the settings language button. counLang is a 1-based index into
		/// this array, so a new code has to be added here and also be known to LanguageManager.
		/// </summary>
		string[] nameLang = new string[]{"en", "ru", "de","ja", "it", "id" , "fr"};
		/// <summary>
		/// Start value only; Start calls GetMany, which replaces it with the stored "Many" balance
		/// before anything is drawn.
		/// </summary>
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt many = 1750000;
		/// <summary>
		/// The only screen flag that is true at launch, so the first OnGUI pass draws StartScreen.
		/// </summary>
		bool startScreen = true;
		/// <summary>
		/// Chooses which of the two buy-screen panels BuyManyScreen draws; every path that closes
		/// the buy screen sets it back to true.
		/// </summary>
		private bool paidCoins = true;
		/// <summary>
		/// amountCar is set from cars.Length in Start and bounds the left/right wrap. numberCar is
		/// the car on display, which can be a locked car, while selectedCar is the last unlocked
		/// one saved.
		/// </summary>
		private int amountCar = 1;
		private int numberCar = 1;
		/// <summary>
		/// Whether the displayed car is unlocked, read in GetCar; it decides whether the car screen
		/// offers Next and Upgrade or Buy with a price.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool carOpen = true;
		private int selectedCar = 1;
		/// <summary>
		/// Fill fractions of the speed, power and brake bars on the car screen, computed in
		/// SetCoofCar; 1 fills the full 0.3-screen-height bar.
		/// </summary>
		private float coofSpeed = 0.5f, coofPower = 0.5f, coofBrake = 0.5f;
		/// <summary>
		/// carSpeed, carPower and carBrake are the spawned car's base stats cast to int. The four
		/// *Upgrade fields are that car's bought levels, 0 to 3.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt carSpeed, carPower, carBrake, carSpeedUpgrade, carPowerUpgrade, carBrakeUpgrade, carKorpusUpgrade;
		/// <summary>
		/// Cost step for upgrades: level k to k+1 costs (k + 1) * upgradePrice, so 1000, 2000 and
		/// 3000 for the three levels of one stat.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt upgradePrice = 1000;
		private bool sound = true;
		private bool music = true, bloom, shadows;
		private string lang = "en";
		/// <summary>
		/// Setting codes stored in prefs. Both run 1 to 3, and the settings buttons wrap them back
		/// to 1 after 3.
		/// </summary>
		private int quality = 2, typeControl = 1;
		/// <summary>
		/// Start text only; GetSettings and the settings buttons replace both with localized
		/// strings looked up by key.
		/// </summary>
		private string qualityName = "СРЕДНИЕ", controlName = "СТРЕЛКИ";
		/// <summary>
		/// Position in nameLang used by the language button; it is not derived from the loaded
		/// lang, so it starts at 1 on every launch.
		/// </summary>
		private int counLang = 1;
		/// <summary>
		/// Coins added by ManyPlus each time the "ididSowVideo" event arrives; also shown in the
		/// free-coins text.
		/// </summary>
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt freeMany = 2000;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ticket = 1;
		/// <summary>
		/// randomGift counts how many cells the strip still has to pass before it stops.
		/// randomGiftStart keeps the starting count, which both sets the slowdown and picks the
		/// prize in GetGift.
		/// </summary>
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt randomGift = 0, randomGiftStart = 0;
		/// <summary>
		/// One flag per screen or overlay. Normally only one full screen is set at a time, while
		/// goToBuyMany and upgradeScreen draw on top of the car screen.
		/// </summary>
		private bool carScreen, levelScreen, ruletkaScreen, buyManyScreen, upgradeScreen, settingsScreen, dailyBonusScreen, exitGameScreen, goToBuyMany, loadScreen;
		bool rotRoulete;
		/// <summary>
		/// coofRot is the strip speed in pixels per second; each spin resets it to coofRotStart and
		/// Update lowers it as randomGift falls.
		/// </summary>
		private float coofRot = 900, coofRotStart = 3000;
		public Transform respawn;
		/// <summary>
		/// Left x positions of the six roulette cells, 0.2 screen widths apart. StartScreen,
		/// GoRoulette and Update reset them to the layout 0, 0.2w, ..., 1.0w.
		/// </summary>
		private float w1, w2, w3, w4, w5, w6;
		/// <summary>
		/// Multiplier last chosen by GetFontSize from the screen width; shared by all styles
		/// because the width does not change between calls.
		/// </summary>
		private float coofSizeFont = 1;
		string nameLevel = string.Empty;
		/// <summary>
		/// Number of launches, raised once per Start. ExitGameScreen asks nothing before the fifth
		/// launch.
		/// </summary>
		int countStartGame = 0;
		/// <summary>
		/// Steps of the exit dialog: likeGame shows the like-game question, and rateGame hides the
		/// panel while the rate popup is open.
		/// </summary>
		bool likeGame = false, rateGame = false;
		/// <summary>
		/// Stored answers. When either is false, the exit dialog quits at once instead of asking
		/// again.
		/// </summary>
		bool AnswerLikeGame = true, AnswerRateGame = true;
		/// <summary>
		/// Anchor for the daily bonus, stored as "time". A bonus is ready between 24 and 48 hours
		/// after it.
		/// </summary>
		private DateTime timeLastVisit, nowTime;
		private string timer1, timer2, timer3;
		/// <summary>
		/// Current day of the bonus streak, 1 after a reset, raised by one on each claim;
		/// DayliBonusScreen picks its labels and rewards from it.
		/// </summary>
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt countBonusDaily = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool getBonus = false;
		private string namePlayer = "PLAYER";
		/// <summary>
		/// True while the spawned car's inner camera is the active one instead of the scene's
		/// MainCamera.
		/// </summary>
		bool innerCam = false;
		bool canShowVideo = false;

		/// <summary>
		/// Car instance spawned by the last GetCar; SetActiveCam reads its
		/// RCCCarControllerV2.innerCamera.
		/// </summary>
		private GameObject carNow;

		/// <summary>
		/// Handler for the "Connect" event. connected decides whether SettingScreen shows the load
		/// button.
		/// </summary>
		void ManagerConnect (bool isConnected, string playerName)
		{
			connected = isConnected;
			namePlayer = playerName;
		}
		
		/// <summary>
		/// Loads the daily-bonus anchor and streak. On first run it writes the current time and a
		/// streak of 1, so ControlTime always has a valid timeLastVisit to compare with.
		/// </summary>
		void InstDailyBonus(){
			if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("time")){
				// The pattern "yyyy-M-dd HH:mm:ss" is written here, in ControlTime and in
				// DayliBonusScreen, and parsed by ParseExact below; all four must match or parsing
				// throws.
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("time", DateTime.Now.ToString("yyyy-M-dd HH:mm:ss"));
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("countBonusDaily", 1);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				timeLastVisit = DateTime.Now;
			}else{
				timeLastVisit = DateTime.ParseExact(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("time"), "yyyy-M-dd HH:mm:ss", null);
			}
			// Read after the branch so the first-run value of 1 just written is also picked up.
			countBonusDaily = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("countBonusDaily");
			nowTime = DateTime.Now;
			DateTime timeForBonus = timeLastVisit + TimeSpan.FromDays(1);
			TimeSpan timeForBonusDay = timeForBonus - nowTime;
			if(timeForBonusDay.TotalSeconds > 0){
				
			}else{
				timeForBonus = timeForBonus + TimeSpan.FromDays(2);
				timeForBonusDay = timeForBonus - nowTime;
			}
		}

		/// <summary>
		/// Called from Update every frame: sets getBonus from the hours since timeLastVisit and
		/// rebuilds the three countdown strings shown on the daily-bonus cards.
		/// </summary>
		void ControlTime(){
			nowTime = DateTime.Now;
			TimeSpan diff1 = nowTime - timeLastVisit;
			// More than 48 hours (172800 s) since the anchor breaks the streak: the anchor moves
			// to now, the streak goes back to day 1 and nothing is claimable until 24 hours pass.
			if(diff1.TotalSeconds > 172800){
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("time", DateTime.Now.ToString("yyyy-M-dd HH:mm:ss"));
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("countBonusDaily", 1);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				timeLastVisit = DateTime.Now;
				countBonusDaily = 1;
				getBonus = false;
			}else if(diff1.TotalSeconds < 86400){
				getBonus = false;
			}else if(diff1.TotalSeconds >= 86400 && diff1.TotalSeconds < 172800){
				getBonus = true;
			}
			// Each countdown is the time left until the anchor plus one, two or three days.
			DateTime timeForBonus1 = timeLastVisit + TimeSpan.FromDays(1);
			TimeSpan timeForBonus2 = timeForBonus1 - nowTime;
			timer1 = timeForBonus2.Hours + ":" + timeForBonus2.Minutes+ ":" + timeForBonus2.Seconds;
			DateTime timeForBonus3 = timeForBonus1 + TimeSpan.FromDays(1);
			TimeSpan timeForBonus4 = timeForBonus3 - nowTime;
			// Whole days are folded into the hour figure and nothing is zero-padded: 41.5 hours
			// left gives Days 1, Hours 17, so 24 + 17 = 41 and the text "41:30:0".
			timer2 = timeForBonus4.Days*24 + timeForBonus4.Hours + ":" + timeForBonus4.Minutes+ ":" + timeForBonus4.Seconds;
			DateTime timeForBonus5 = timeForBonus3 + TimeSpan.FromDays(1);
			TimeSpan timeForBonus6 = timeForBonus5 - nowTime;
			timer3 = timeForBonus6.Days*24 + timeForBonus4.Hours + ":" + timeForBonus6.Minutes+ ":" + timeForBonus6.Seconds;
		}

		/// <summary>
		/// Scales each listed style's font once by the width-based factor from GetFontSize. A
		/// second call would multiply the sizes again, so it belongs only in Start.
		/// </summary>
		private void SetFontSize(){
			GetFontSize(stlMany);
			GetFontSize(stlBuyMany);
			GetFontSize(stlBuyManyBack);
			GetFontSize(stlStart);
			GetFontSize(stlManyImg);
			GetFontSize(stlLogo);
			GetFontSize(stlButtonBack);
			GetFontSize(stlButtonStart);
			GetFontSize(stlChoseLevel);
			GetFontSize(stlMap1Img);
			GetFontSize(stlMap2Img);
			GetFontSize(stlMap1Txt);
			GetFontSize(stlMap2Txt);
			GetFontSize(stlSetting);
			GetFontSize(stlRuletka);
			GetFontSize(stlLeftButton);
			GetFontSize(stlRightButton);
			GetFontSize(stlManyLight);
			GetFontSize(stlManyNoLight);
			GetFontSize(strBuyManyPlane1);
			GetFontSize(strBuyManyPlane2);
			GetFontSize(strBuyManyPlane3);
			GetFontSize(strBuyManyPlane4);
			GetFontSize(strBuyManyPlane5);
			GetFontSize(strBuyManyPlane6);
			GetFontSize(stlPriceCar);
			GetFontSize(strCarParametrs);
			GetFontSize(strSlash);
			GetFontSize(stlUpgradeSpeed);
			GetFontSize(stlUpgradeEngine);
			GetFontSize(stlUpgradeBrake);
			GetFontSize(stlButtonUpdate);
			GetFontSize(stlButtonUpdateMax);
			GetFontSize(stlButtonUpdatePrice);
			GetFontSize(stlLightFon);
			GetFontSize(stlBlackFon);
			GetFontSize(stlSettingName);
			GetFontSize(stlSettingSmallName);
			GetFontSize(stlDailyBonus);
			GetFontSize(stlButtonUpgrade);
			GetFontSize(stlJelPar);
			GetFontSize(stlFreeManyAbout);
			GetFontSize(stlRuletkaName);
			GetFontSize(stlBuyBilet);
			GetFontSize(stlBuyBiletName);
			GetFontSize(stlBuyBiletNameGreen);
			GetFontSize(stlEmpty);
			GetFontSize(stlRuletkaMany);
			GetFontSize(stlRuletkaCar);
			GetFontSize(stlRuletkaTicket);
			GetFontSize(stlGL);
			GetFontSize(stlRuletkaManyText);
			GetFontSize(stlRuletkaCarText);
			GetFontSize(stlButtonSeeAds);
			GetFontSize(stlButtonChoseSet);
			GetFontSize(stlRealyExit);
			GetFontSize(stlYes);
			GetFontSize(stlNo);
			GetFontSize(strNowPrice);
			GetFontSize(strSalePrice);
			GetFontSize(stlBuyPrice);
			GetFontSize(stlBonusMany);
			GetFontSize(stlGetBonus);
			GetFontSize(stlChoseCam);
			GetFontSize(stlBonusGameStartScreen);
			GetFontSize(stlShareStartScreen);
			GetFontSize(stlWelcom);
			GetFontSize(stlNamePlayer);
			GetFontSize(stlSaveLoad);
			GetFontSize(stlGetFree);
		}

		/// <summary>
		/// Multiplies one style's fontSize by a factor picked from Screen.width: up to 480 gives 1,
		/// 800 and 854 give 1.4, 960 gives 1.8, 1024 and 1136 give 2, 1280 gives 2.2, 1920 gives
		/// 2.6, 2560 gives 3, and up to 100000 gives 3.6.
		/// </summary>
		private void GetFontSize(GUIStyle stl)
		{
			int width = Screen.width;
			// Integer division sets a fallback factor that every width band below overwrites; it
			// only stays for widths over 100000.
			coofSizeFont = (width/480);
			if(width <= 480)
			{
				coofSizeFont = 1;
			}
			else if(width <= 800)
			{
				coofSizeFont = 1.4f;
			}
			else if(width <= 854)
			{
				coofSizeFont = 1.4f;
			}
			else if(width <= 960)
			{
				coofSizeFont = 1.8f;
			}
			else if(width <= 1024)
			{
				coofSizeFont = 2;
			}
			else if(width <= 1136)
			{
				coofSizeFont = 2;
			}
			else if(width <= 1280)
			{
				coofSizeFont = 2.2f;
			}
			else if(width <= 1920)
			{
				coofSizeFont = 2.6f;
			}
			else if(width <= 2560)
			{
				coofSizeFont = 3f;
			}
			else if(width <= 100000)
			{
				coofSizeFont = 3.6f;
			}
			// Truncates to int: at width 1280 a size of 14 becomes (int)(14 * 2.2) = 30.
			stl.fontSize = (int)(stl.fontSize*coofSizeFont);
		}

		/// <summary>
		/// Removes exactly the four handlers added in OnEnable, so a disabled menu gets no
		/// callbacks; the two lists have to change together.
		/// </summary>
		void OnDisable(){
			Messenger<bool>.RemoveListener("videoReady", ReadyVideo);
			Messenger.RemoveListener("ididSowVideo", ManyPlus);
			Messenger.RemoveListener("GetMany", GetMany);
			Messenger<bool, string>.RemoveListener("Connect", ManagerConnect);
		}

		/// <summary>
		/// Subscribes to the ad-ready, video-watched, balance-refresh and connection events for as
		/// long as the component is enabled.
		/// </summary>
		void OnEnable(){
			Messenger<bool>.AddListener("videoReady", ReadyVideo);
			Messenger.AddListener("ididSowVideo", ManyPlus);
			Messenger.AddListener("GetMany", GetMany);
			Messenger<bool, string>.AddListener("Connect", ManagerConnect);
		}

		/// <summary>
		/// Reward for the "ididSowVideo" event: adds freeMany to the stored balance, or stores
		/// freeMany when no "Many" key exists yet, saves, and then reloads both many and ticket
		/// through GetMany.
		/// </summary>
		void ManyPlus(){
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("Many"))
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", freeMany);
				many = freeMany;

			} else {
				many = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("Many") + freeMany;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
			}
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
			GetMany ();
		}
		
		/// <summary>
		/// Keeps the ad-ready flag sent with "videoReady"; the watch-ad button in BuyManyScreen
		/// clears it.
		/// </summary>
		void ReadyVideo(bool ready){
			canShowVideo = ready;
		}
		/// <summary>
		/// Purchase component found in Start; PaidCoints reads prices from it and sends purchases
		/// to it, so the scene needs one.
		/// </summary>
		private Pusharing purchase;
		
		/// <summary>
		/// Startup order matters. GetSettings sets langManager before any text is drawn, GetCar
		/// needs cars and respawn, SetFontSize runs once, and SoundInst creates the sources before
		/// any SoundPlay.
		/// </summary>
		void Start(){
			purchase = FindObjectOfType<Pusharing>();
			GetSettings ();
			// Resets time scale to normal on entering the menu, so Time.deltaTime keeps advancing
			// the roulette strip.
			Time.timeScale = 1f;
			// Both answers default to true when missing, which lets the exit dialog ask its
			// questions once the launch count is past four.
			if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("AnswerLikeGame")){
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerLikeGame", true);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				AnswerLikeGame = true;
			}else{
				AnswerLikeGame = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("AnswerLikeGame");
			}
			if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("AnswerRateGame")){
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerRateGame", true);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				AnswerRateGame = true;
			}else{
				AnswerRateGame = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("AnswerRateGame");
			}
			// Launch counter: set to 1 on first run, otherwise read, raised and saved again.
			if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("startGame")){
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("startGame", 1);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				countStartGame = 1;
			}else{
				countStartGame = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("startGame");
				countStartGame++;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("startGame", countStartGame);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
			}
			// Car 1 is marked unlocked on every launch, so there is always a car to fall back to;
			// it is written without a Save of its own.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("carOpen1",true);
			
			GetMany ();

			// The left/right buttons wrap numberCar between 1 and this count.
			amountCar = cars.Length;
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("selectedCar")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("selectedCar", 1);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				selectedCar = 1;
			} else {
				selectedCar = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("selectedCar");
			}
			// numberCar must be set before GetCar, because GetCar spawns cars[numberCar - 1] while
			// reading prefs keyed by its own argument.
			numberCar = selectedCar;
			GetCar (selectedCar);

			// Runs after langManager exists and before the first OnGUI that uses the scaled
			// styles.
			SetFontSize ();
			if (music) {
				stlMusic = stlOn;
			} else {
				stlMusic = stlOff;
			}
			if (sound) {
				stlSound = stlOn;
			} else {
				stlSound = stlOff;
			}
			// Music starts here if enabled; InstDailyBonus then sets timeLastVisit before the
			// first Update calls ControlTime.
			SoundInst();
			InstDailyBonus();
		}
		
		/// <summary>
		/// Loads sound, music, language, quality, control type, bloom and shadows, writing a
		/// default for each missing key. It then applies quality, shadows and bloom to the scene
		/// and resolves the localized setting names.
		/// </summary>
		void GetSettings(){
			//------------------sound-----------
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("sound")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("sound", true);
				sound = true;
			} else {
				sound = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("sound");
			}
			//-------------------music----------
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("music")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("music", true);
				music = true;
			} else {
				music = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("music");
			}
			
			//------------------------Language-----------
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("lang")) {
				// First-run language comes from Application.systemLanguage: Ukrainian, Russian and
				// Belarusian map to "ru", five more languages have their own code, and anything
				// else gets "en". Every branch overwrites the initial "ru".
				lang = "ru";
				string sys = Application.systemLanguage.ToString();
				if(sys == "Ukrainian" || sys == "Russian" || sys == "Belarusian"){
					lang = "ru";
				}else if(sys == "French"){
					lang = "fr";
				}else if(sys == "German"){
					lang = "de";
				}else if(sys == "Indonesian"){
					lang = "id";
				}else if(sys == "Japanese"){
					lang = "ja";
				}else if(sys == "Italian"){
					lang = "it";
				}else {
					lang = "en";
				}
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("lang", lang);
			} else {
				
				lang = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("lang");
			}
			// The language is set on LanguageManager before any GetTextValue call, so every text
			// drawn after this comes in that language.
			langManager = LanguageManager.Instance;
			langManager.ChangeLanguage(lang);
			
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("quality")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("quality", 2);
				quality = 2;
			} else {
				quality = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("quality");
			}
			// Maps quality code to a Unity quality level index: 1 to 0, 2 to 2, 3 to 5. Any other
			// stored code uses level 1.
			int s = 1;
			if (quality == 1) {
				s = 0;
			} else if (quality == 2) {
				s = 2;
			} else if (quality == 3) {
				s = 5;
			}
			// false asks Unity to skip expensive changes, such as anti-aliasing, when switching
			// levels.
			QualitySettings.SetQualityLevel(s, false);
			//------------set-get typeControl-------------

			
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("typeControl")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("typeControl", 1);
				typeControl = 1;
			} else {
				typeControl = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("typeControl");
			}
			
			
			// One Save after all the defaults above have been written.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
			// Localized names for the two cycling buttons; a code outside 1 to 3 leaves the
			// previous text.
			switch (quality) {
			case 1:
				qualityName = langManager.GetTextValue ("setQLow");
				break;
			case 2:
				qualityName = langManager.GetTextValue ("setQNorm");
				break;
			case 3:
				qualityName = langManager.GetTextValue ("setQHight");
				break;
			}
			switch (typeControl) {
			case 1:
				controlName = langManager.GetTextValue ("setArrow");
				break;
			case 2:
				controlName = langManager.GetTextValue ("setAks");
				break;
			case 3:
				controlName = langManager.GetTextValue ("setWheel");
				break;
			}
			//-----------------set-get bloom shadows----------------
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("bloom")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("bloom", true);
				bloom = true;
			} else {
				bloom = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("bloom");
			}
			
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("shadows")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("shadows", false);
				shadows = false;
			} else {
				shadows = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("shadows");
			}
			//----------------glow -----------
			if (shadows) {
				stlShadows = stlOn;
			} else {
				stlShadows = stlOff;
			}
			if (bloom) {
				stlBloom = stlOn;
			} else {
				stlBloom = stlOff;
			}
			//---------------shadows-bloom--------------
			GameObject[] dl = GameObject.FindGameObjectsWithTag("dl");
			// Each object tagged "dl" must carry a Light, otherwise GetComponent returns null and
			// the assignment throws; shadows become Hard when enabled and None otherwise.
			for (int i = 0; i < dl.Length; i++) {
				
				if (shadows) {
					dl[i].GetComponent<Light>().shadows = UnityEngine.LightShadows.Hard;
				} else {
					dl[i].GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
				}
			}
			// Enables or disables every BloomOptimized image effect in the scene to match the
			// bloom setting.
			UnityStandardAssets.ImageEffects.BloomOptimized[] bloomArray = FindObjectsOfType<UnityStandardAssets.ImageEffects.BloomOptimized>();
			for (int i = 0; i < bloomArray.Length; i++) {
				if (bloom) {
					bloomArray[i].enabled = true;
				} else {
					bloomArray[i].enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Called by Unity for each GUI event. It draws the shared top and bottom bars, then each
		/// screen whose flag is set, in a fixed order, so later screens draw over earlier ones.
		/// </summary>
		void OnGUI(){
			if (!settingsScreen && !exitGameScreen) {
				// The shared bars, balance and buy button are hidden on the settings and exit
				// screens; SettingScreen draws its own copy.
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height* 0.08f), string.Empty, stlPlaneBlack);
				GUI.Box(new Rect(0, Screen.height*0.9f, Screen.width, Screen.height* 0.1f), string.Empty, stlPlaneBlack);
				GUI.Box(new Rect(Screen.width - Screen.height*0.46f, 0, Screen.height* 0.2f, Screen.height* 0.08f), string.Empty + many, stlMany);
				GUI.Box(new Rect(Screen.width - Screen.height*0.24f, Screen.height*0.01f, Screen.height* 0.06f, Screen.height* 0.06f), string.Empty, stlManyImg);
				// Opening the buy screen clears the current screen flag and records its code in
				// nowScreen so the back button can restore it.
				if (!buyManyScreen && GUI.Button (new Rect (Screen.width - Screen.height*0.16f, 0, Screen.height* 0.16f, Screen.height* 0.08f), string.Empty, stlBuyMany)) {
					SoundPlay("click",true);
					Messenger<string>.Broadcast("adsAction","can show video");
					buyManyScreen = true;
					if (startScreen) {
						nowScreen = 1;
						startScreen = false;
					} else if (carScreen) {
						nowScreen = 2;
						carScreen = false;
					} else if (levelScreen) {
						nowScreen = 3;
						levelScreen = false;
					} else if (ruletkaScreen) {
						nowScreen = 4;
						ruletkaScreen = false;
					} else if (dailyBonusScreen) {
						nowScreen = 6;
						dailyBonusScreen = false;
					} else if(loadScreen) {
						LoadScreen();
					}
				}
			}
			if (startScreen) {
				StartScreen();
			}
			if (carScreen) {
				CarScreen();
			}
			if (levelScreen) {
				LevelScreen();
			}
			if (buyManyScreen) {
				BuyManyScreen();
			}
			if (settingsScreen) {
				SettingScreen();
			}
			if (ruletkaScreen) {
				RuletkaScreen();
			}
			if (dailyBonusScreen) {
				DayliBonusScreen();
			}
			if (exitGameScreen) {
				ExitGameScreen();
			}
			// Drawn after the screens so the not-enough-many popup sits on top of the car screen.
			if (goToBuyMany) {
				GoToBuyMany();
			}
			if (loadScreen) {
				LoadScreen();
			}
		}

		/// <summary>
		/// Exit dialog with three states. With likeGame and rateGame both false it asks to exit.
		/// With likeGame set it asks whether the player likes the game. With rateGame set only the
		/// dark backdrop remains while the rate popup is open.
		/// </summary>
		private void ExitGameScreen(){
			string nameScreen = string.Empty;
			string nameScreen1 = string.Empty;
			if (!likeGame) {
				nameScreen = langManager.GetTextValue ("txtExit");
				nameScreen1 = langManager.GetTextValue ("txtExitReally");
			} else {
				nameScreen = langManager.GetTextValue ("txtLikeGame");
				nameScreen1 = langManager.GetTextValue ("txtLikeGameReally");
			}
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, stlBlackFon);
			// The panel texts are hidden once the rate popup is open; the backdrop above still
			// covers the menu.
			if (!rateGame) {
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.5f, Screen.height*0.35f, Screen.height, Screen.height*0.4f), string.Empty, stlLightFon);
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.495f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.39f), string.Empty, stlBlackFon);
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.495f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.08f), string.Empty, stlPlaneBlack);
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.485f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.08f), nameScreen, stlSettingName);
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.50f, Screen.height*0.435f, Screen.height, Screen.height*0.2f), nameScreen1, stlRealyExit);
			}
		Debug.Log(likeGame);
			if(likeGame == false && rateGame==false){
				if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.49f, Screen.height*0.641f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnNo"), stlNo)){
					exitGameScreen = false;
					startScreen = true;
				}
				if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.29f, Screen.height*0.641f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnYes"), stlYes)){
					// Yes quits at once for the first four launches or when either stored answer
					// is false. Example: on the fifth launch with both answers true, Yes switches
					// to the like-game question instead.
					if(countStartGame <=4){
						Application.Quit();
					}else if(AnswerLikeGame && AnswerRateGame){
						likeGame = true;
					}else{
						Application.Quit();
					}
				}
			} else if(likeGame == true) {
				// A No answer is stored so later exits skip the question. A Yes answer is stored,
				// opens the rate popup, and leaves quitting to OnRatePopUpClose.
				if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.21f, Screen.height*0.63f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnNo"), stlNo)){
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerLikeGame", false);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					Application.Quit();
				}
				if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.01f, Screen.height*0.63f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnYes"), stlYes)){
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerLikeGame", true);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					rateGame = true;
					likeGame = false;
					AndroidRateUsPopUp pop = AndroidRateUsPopUp.Create(langManager.GetTextValue("txtRateGame"), langManager.GetTextValue("txtRateUs"),rateUrl); 
					pop.OnComplete += OnRatePopUpClose;
				}
			}
		}
		
		/// <summary>
		/// Map choice: the image and the caption of each map both set nameLevel to the scene name
		/// and start Loading; Back returns to the car screen.
		/// </summary>
		private void LevelScreen(){
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnBack"), stlButtonBack)){
				carScreen = true;
				levelScreen = false;
			}
			// These rects use Screen.width for y as well as x, so the map tiles stay square and
			// keep their place relative to the width.
			GUI.Box(new Rect(Screen.width*0.14f, Screen.width*0.09f, Screen.width*0.32f, Screen.width*0.31f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(Screen.width*0.54f, Screen.width*0.09f, Screen.width*0.32f, Screen.width*0.31f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(Screen.width - Screen.height*0.70f, Screen.height*0.9f, Screen.height*0.65f, Screen.height*0.1f), langManager.GetTextValue("txtChoseLevel"), stlChoseLevel);
			if(GUI.Button (new Rect (Screen.width*0.15f, Screen.width*0.10f, Screen.width*0.30f, Screen.width*0.30f), string.Empty, stlMap1Img)) {
				nameLevel = "map1";
				Loading();
			}
			if(GUI.Button(new Rect(Screen.width*0.14f, Screen.width*0.4f, Screen.width*0.32f, Screen.height*0.1f), langManager.GetTextValue("txtNameLevel1"), stlMap1Txt)){
				nameLevel = "map1";
				Loading();
			}
			if(GUI.Button (new Rect (Screen.width*0.55f, Screen.width*0.10f, Screen.width*0.30f, Screen.width*0.30f), string.Empty, stlMap2Img)) {
				nameLevel = "map2";
				Loading();
			}
			if(GUI.Button(new Rect(Screen.width*0.54f, Screen.width*0.4f, Screen.width*0.32f, Screen.height*0.1f), langManager.GetTextValue("txtNameLevel2"), stlMap1Txt)){
				nameLevel = "map2";
				Loading();
			}
		}
		
		/// <summary>
		/// Home screen. Play opens the car screen; other buttons lead to settings, the roulette
		/// screen, the daily bonus, and a store page listing this developer's apps.
		/// </summary>
		private void StartScreen(){
			GUI.Box(new Rect(Screen.width - Screen.height*0.85f, Screen.height*0.2f, Screen.height*0.8f, Screen.height*0.4f), string.Empty, stlLogo);
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.75f, Screen.height*0.7f, Screen.height*0.6f, Screen.height*0.15f), langManager.GetTextValue("btnPlayNow"), stlStart)) {
				SoundPlay("click",true);
				// Tells listeners to move to view point 2 on the way to car selection; the back
				// paths send 1.
				Messenger<int>.Broadcast("chosePoint", 2);
				startScreen = false;
				carScreen = true;
			}
			if(GUI.Button(new Rect(Screen.height*0.01f, Screen.height*0.9f, Screen.height*0.1f, Screen.height*0.1f), string.Empty, stlSetting)) {
				// Reloads settings before showing them, so the toggles start from the stored
				// values and not from unsaved edits.
				GetSettings();
				SoundPlay("click",true);
				startScreen = false;
				settingsScreen = true;
			}
			GUI.Box(new Rect(Screen.height*0.15f, Screen.height*0.9f, Screen.height*0.025f, Screen.height*0.1f), string.Empty, strSlash);
			if(GUI.Button(new Rect(Screen.height*0.21f, Screen.height*0.9f, Screen.height*0.1f, Screen.height*0.1f), string.Empty, stlRuletka)) {
				SoundPlay("click",true);
				startScreen = false;
				ruletkaScreen = true;
				// Three separate buttons open the roulette screen; each resets the strip to its
				// start layout, so the strip does not open mid-spin.
				w1 = 0;
				w2 = Screen.width * 0.2f;
				w3 = Screen.width * 0.4f;
				w4 = Screen.width * 0.6f;
				w5 = Screen.width * 0.8f;
				w6 = Screen.width;
			}
			// The small extra button is drawn only while at least one ticket is held.
			if (ticket >0) {
				if(GUI.Button(new Rect(Screen.height*0.27f, Screen.height*0.9f, Screen.height*0.05f, Screen.height*0.05f), string.Empty, stlGL)) {
					SoundPlay("click",true);
					startScreen = false;
					ruletkaScreen = true;
					w1 = 0;
					w2 = Screen.width * 0.2f;
					w3 = Screen.width * 0.4f;
					w4 = Screen.width * 0.6f;
					w5 = Screen.width * 0.8f;
					w6 = Screen.width;
				}
			}
			if(GUI.Button(new Rect(Screen.height*0.31f, Screen.height*0.9f, Screen.height*0.6f, Screen.height*0.1f), langManager.GetTextValue("txtBonusGame"), stlBonusGameStartScreen)) {
				SoundPlay("click",true);
				startScreen = false;
				ruletkaScreen = true;
				w1 = 0;
				w2 = Screen.width * 0.2f;
				w3 = Screen.width * 0.4f;
				w4 = Screen.width * 0.6f;
				w5 = Screen.width * 0.8f;
				w6 = Screen.width;
			}
			
			GUI.Box(new Rect(Screen.height*0.91f, Screen.height*0.9f, Screen.height*0.025f, Screen.height*0.1f), string.Empty, strSlash);
			
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.6f, Screen.height*0.9f, Screen.height*0.6f, Screen.height*0.1f), langManager.GetTextValue("ourGame"), stlShareStartScreen)) {
				// Hands a fixed store URL to AN_PoupsProxy.OpenAppRatePage.
				AN_PoupsProxy.OpenAppRatePage ("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			
			GUI.Box(new Rect(Screen.height*0.02f, Screen.height*0.78f, Screen.height*0.4f, Screen.height*0.1f), string.Empty, stlDailyBonusFonStart);
			GUI.Box(new Rect(Screen.height*0.02f, Screen.height*0.78f, Screen.height*0.3f, Screen.height*0.1f), langManager.GetTextValue ("btnDailyBonus"), stlDailyBonus);
			GUI.Box(new Rect(Screen.height*0.32f, Screen.height*0.78f, Screen.height*0.1f, Screen.height*0.1f), string.Empty, stlDailyBonusImg);
			// One transparent button covers the label and icon boxes drawn above, so a tap
			// anywhere on the daily-bonus strip opens that screen.
			if(GUI.Button(new Rect(Screen.height*0.02f, Screen.height*0.78f, Screen.height*0.45f, Screen.height*0.1f), string.Empty, stlEmpty)) {
				SoundPlay("click",true);
				startScreen = false;
				dailyBonusScreen = true;
			}
			// Extra marker shown only while ControlTime reports a claimable bonus; it opens the
			// same screen.
			if (getBonus) {
				if(GUI.Button (new Rect (Screen.height * 0.38f, Screen.height * 0.74f, Screen.height * 0.08f, Screen.height * 0.08f), string.Empty, stlWowDaily)) {
					SoundPlay("click",true);
					startScreen = false;
					dailyBonusScreen = true;
				}
			}
		}
		
		/// <summary>
		/// Stores the edited settings and applies them to the scene: quality level, shadows on "dl"
		/// lights, bloom effects and muting. Every way out of the settings screen calls it, so
		/// edits are only committed on leaving.
		/// </summary>
		private void SetSettings(){
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("sound", sound);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("shadows", shadows);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("bloom", bloom);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("quality", quality);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("music", music);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("lang", lang);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("typeControl", typeControl);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
			int s = 1;
			if (quality == 1) {
				s = 0;
			} else if (quality == 2) {
				s = 2;
			} else if (quality == 3) {
				s = 5;
			}
			QualitySettings.SetQualityLevel(s, false);
			//------------shadows bloom sound--------
			GameObject[] dl = GameObject.FindGameObjectsWithTag("dl");
			for (int i = 0; i < dl.Length; i++) {
				
				if (shadows) {
					dl[i].GetComponent<Light>().shadows = UnityEngine.LightShadows.Hard;
				} else {
					dl[i].GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
				}
			}
			UnityStandardAssets.ImageEffects.BloomOptimized[] bloomArray = FindObjectsOfType<UnityStandardAssets.ImageEffects.BloomOptimized>();
			for (int i = 0; i < bloomArray.Length; i++) {
				if (bloom) {
					bloomArray[i].enabled = true;
				} else {
					bloomArray[i].enabled = false;
				}
			}
			// Mutes or unmutes every AudioSource in the scene, the looping musicSound included, so
			// with sound off the music is silent even when music is on.
			AudioSource[] soundArray = FindObjectsOfType<AudioSource>();
			for (int i = 0; i < soundArray.Length; i++) {
				if (sound) {
					soundArray[i].mute = false;
				} else {
					soundArray[i].mute = true;
				}
			}
		}
		/// <summary>
		/// Set by ManagerConnect from the "Connect" event; false until that event arrives.
		/// </summary>
		bool connected = false;
		/// <summary>
		/// Settings screen. The toggles and cycling buttons only change fields and style pointers,
		/// and SetSettings applies them on exit. The music toggle alone acts at once by playing or
		/// stopping musicSound.
		/// </summary>
		private void SettingScreen(){
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, stlBlackFon);
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height* 0.08f), string.Empty, stlPlaneBlack);
			GUI.Box(new Rect(0, Screen.height*0.9f, Screen.width, Screen.height* 0.1f), string.Empty, stlPlaneBlack);
			GUI.Box(new Rect(Screen.width - Screen.height*0.46f, 0, Screen.height* 0.2f, Screen.height* 0.08f), string.Empty + many, stlMany);
			GUI.Box(new Rect(Screen.height*0.03f, 0, Screen.height* 1.19f, Screen.height* 0.08f), langManager.GetTextValue("setName"), stlSettingName);
			GUI.Box(new Rect(Screen.width - Screen.height*0.24f, Screen.height*0.01f, Screen.height* 0.06f, Screen.height* 0.06f), string.Empty, stlManyImg);
			if(GUI.Button (new Rect (Screen.width - Screen.height*0.16f, 0, Screen.height* 0.16f, Screen.height* 0.08f), string.Empty, stlBuyMany)) {
				Messenger<string>.Broadcast("adsAction","can show video");
				buyManyScreen = true;
				settingsScreen = false;
				// Settings are saved before switching, and code 5 sends the buy screen back here.
				SetSettings();
				nowScreen = 5;
			}
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnBack"), stlButtonBack)){
				startScreen = true;
				settingsScreen = false;
				SetSettings();
			}
			GUI.Box(new Rect(0, Screen.height*0.1f, Screen.width*0.49f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.1f, Screen.width*0.4f, Screen.height* 0.18f), langManager.GetTextValue("setMusic"), stlSettingSmallName);
			GUI.Box(new Rect(0, Screen.height*0.3f, Screen.width*0.49f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.3f, Screen.width*0.4f, Screen.height* 0.18f), langManager.GetTextValue("setSound"), stlSettingSmallName);
			GUI.Box(new Rect(0, Screen.height*0.5f, Screen.width*0.49f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.5f, Screen.width*0.4f, Screen.height* 0.18f), langManager.GetTextValue("setShadows"), stlSettingSmallName);
			GUI.Box(new Rect(0, Screen.height*0.7f, Screen.width*0.49f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.7f, Screen.width*0.4f, Screen.height* 0.18f), langManager.GetTextValue("setBloom"), stlSettingSmallName);
			
			GUI.Box(new Rect(Screen.width*0.5f, Screen.height*0.1f, Screen.width*0.5f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.51f, Screen.height*0.1f, Screen.width*0.25f, Screen.height* 0.18f), langManager.GetTextValue("setLang"), stlSettingSmallName);
			GUI.Box(new Rect(Screen.width*0.5f, Screen.height*0.3f, Screen.width*0.5f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.51f, Screen.height*0.3f, Screen.width*0.25f, Screen.height* 0.18f), langManager.GetTextValue("setTypeControl"), stlSettingSmallName);
			GUI.Box(new Rect(Screen.width*0.5f, Screen.height*0.5f, Screen.width*0.5f, Screen.height* 0.18f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width*0.51f, Screen.height*0.5f, Screen.width*0.25f, Screen.height* 0.18f), langManager.GetTextValue("setQuality"), stlSettingSmallName);
			
			// musicSound is created in SoundInst, which Start runs before any OnGUI, so it exists
			// by the time this button can be pressed.
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.20f, Screen.height*0.12f, Screen.height*0.14f, Screen.height*0.14f), string.Empty, stlMusic)) {
				if(music){
					music = false;
					stlMusic = stlOff;
					musicSound.Stop();
				}else{
					music = true;
					stlMusic = stlOn;
					musicSound.Play();
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.20f, Screen.height*0.32f, Screen.height*0.14f, Screen.height*0.14f), string.Empty, stlSound)) {
				if(sound){
					sound = false;
					stlSound = stlOff;
				}else{
					sound = true;
					stlSound = stlOn;
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.20f, Screen.height*0.52f, Screen.height*0.14f, Screen.height*0.14f), string.Empty, stlShadows)) {
				if(shadows){
					shadows = false;
					stlShadows = stlOff;
				}else{
					shadows = true;
					stlShadows = stlOn;
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.20f, Screen.height*0.72f, Screen.height*0.14f, Screen.height*0.14f), string.Empty, stlBloom)) {
				if(bloom){
					bloom = false;
					stlBloom = stlOff;
				}else{
					bloom = true;
					stlBloom = stlOn;
				}
			}
			
			// Steps through nameLang. With lang "ru" the index is forced to 2 and then raised to
			// 3, giving "de". Otherwise counLang goes up by one and wraps from 8 to 1. From the
			// launch value 1 the first press picks index 2, "ru", whatever language was loaded.
			if(GUI.Button(new Rect(Screen.width*0.75f, Screen.height*0.12f, Screen.width*0.24f, Screen.height*0.14f), langManager.GetTextValue("setLangName"), stlButtonChoseSet)) {
				if(lang == "ru"){
					counLang = 2;
				}
				counLang ++;
				if(counLang>nameLang.Length){
					counLang = 1;
				}
				langManager = LanguageManager.Instance;
				langManager.ChangeLanguage(nameLang[counLang - 1]);
				lang = nameLang[counLang - 1];
				
				// The cached button captions were built in the old language, so they are looked up
				// again.
				switch (typeControl) {
				case 1:
					controlName = langManager.GetTextValue ("setArrow");
					break;
				case 2:
					controlName = langManager.GetTextValue ("setAks");
					break;
				case 3:
					controlName = langManager.GetTextValue ("setWheel");
					break;
				}
				switch (quality) {
				case 1:
					qualityName = langManager.GetTextValue ("setQLow");
					break;
				case 2:
					qualityName = langManager.GetTextValue ("setQNorm");
					break;
				case 3:
					qualityName = langManager.GetTextValue ("setQHight");
					break;
				}
			}
			// Cycles 1, 2, 3, 1; only the caption changes here, and SetSettings stores the code.
			if(GUI.Button(new Rect(Screen.width*0.75f, Screen.height*0.32f, Screen.width*0.24f, Screen.height*0.14f), controlName, stlButtonChoseSet)) {
				typeControl++;
				if(typeControl>3){
					typeControl = 1;
				}
				switch (typeControl) {
				case 1:
					controlName = langManager.GetTextValue ("setArrow");
					break;
				case 2:
					controlName = langManager.GetTextValue ("setAks");
					break;
				case 3:
					controlName = langManager.GetTextValue ("setWheel");
					break;
				}
			}
			// The new quality level is applied in SetSettings when the screen closes, not on the
			// press.
			if(GUI.Button(new Rect(Screen.width*0.75f, Screen.height*0.52f, Screen.width*0.24f, Screen.height*0.14f), qualityName, stlButtonChoseSet)) {
				quality++;
				if(quality>3){
					quality = 1;
				}
				switch (quality) {
				case 1:
					qualityName = langManager.GetTextValue ("setQLow");
					break;
				case 2:
					qualityName = langManager.GetTextValue ("setQNorm");
					break;
				case 3:
					qualityName = langManager.GetTextValue ("setQHight");
					break;
				}
			}
			// Sends a "load" request on the "playServis" event; the button only appears while
			// connected is true.
			if (connected) {
				if (GUI.Button (new Rect (Screen.width * 0.51f, Screen.height * 0.72f, Screen.width * 0.48f, Screen.height * 0.14f), langManager.GetTextValue ("btnLoad"), stlSaveLoad)) {
					Messenger<string>.Broadcast ("playServis", "load");
				}
			}
			
		}
		/// <summary>
		/// Switches between the scene MainCamera and the spawned car's inner camera. setAct true
		/// turns on the main camera and off the inner one; innerCam records which is active, and
		/// the "innerCam" event tells listeners the same.
		/// </summary>
		private void SetActiveCam(bool setAct){
			GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
			cam.GetComponent<Camera>().enabled = setAct;
			carNow.GetComponent<RCCCarControllerV2>().innerCamera.GetComponent<Camera>().enabled = !setAct;
			innerCam = !setAct;
			Messenger<GameObject, bool>.Broadcast("innerCam", carNow.GetComponent<RCCCarControllerV2>().innerCamera, setAct);
		}
		/// <summary>
		/// Car selection screen: browse cars with wrap-around, show stat bars, and either proceed
		/// and upgrade an unlocked car or buy a locked one.
		/// </summary>
		private void CarScreen(){
			if(GUI.Button(new Rect(0, Screen.height*0.12f, Screen.height*0.5f, Screen.height*0.1f), langManager.GetTextValue("btnChoseCam"), stlChoseCam)){
				// Passing the current innerCam flips the view: with the main camera active
				// innerCam is false, so false turns the main camera off and the inner one on.
				SetActiveCam(innerCam);
			}

			if(GUI.Button (new Rect (0, Screen.height*0.4f, Screen.height*0.2f, Screen.height*0.2f), string.Empty, stlLeftButton)) {
				SoundPlay("click",true);
				numberCar--;
				// Left from car 1 goes to 0, which wraps to the last car; Right past amountCar
				// wraps to 1. Each change respawns the car and closes the upgrade and not-enough
				// popups.
				if(numberCar == 0){
					numberCar = amountCar;
				}
				GetCar(numberCar);
				upgradeScreen = false;
				goToBuyMany = false;
			}
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.20f, Screen.height*0.4f, Screen.height*0.2f, Screen.height*0.2f), string.Empty, stlRightButton)) {
				SoundPlay("click",true);
				numberCar++;
				if(numberCar > amountCar){
					numberCar = 1;
				}
				GetCar(numberCar);
				upgradeScreen = false;
				goToBuyMany = false;
			}
			
			//------------------back-----------------------
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnBack"), stlButtonBack)){
				SetActiveCam(true);
				SoundPlay("click",true);					
				Messenger<int>.Broadcast("chosePoint", 1);
				startScreen = true;
				carScreen = false;
				upgradeScreen = false;
				// Leaving while a locked car is on display reloads the saved selectedCar, so the
				// scene goes back to a car the player owns.
				if(!carOpen){
					numberCar = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("selectedCar");
					GetCar(numberCar);
				}
				goToBuyMany = false;
			}
			
			//------------------upgrade-----------------------
			GUI.Box(new Rect(Screen.height*0.02f, Screen.height*0.01f, Screen.height*0.3f, Screen.height*0.03f), langManager.GetTextValue("upgSpeed"), strCarParametrs);
			GUI.Box(new Rect(Screen.height*0.02f, Screen.height*0.05f, Screen.height*0.3f, Screen.height*0.02f),string.Empty,stlBlackPar);
			// The filled bar is 0.3 screen heights times the fraction: with coofSpeed 0.8 on a
			// 1080-pixel-high screen it is 259.2 pixels wide over the dark background bar.
			GUI.Box(new Rect(Screen.height*0.02f, Screen.height*0.05f, Screen.height*0.3f * coofSpeed, Screen.height*0.02f),string.Empty,stlJelPar);
			GUI.Box(new Rect(Screen.height*0.33f, 0, Screen.height*0.02f, Screen.height*0.08f), string.Empty, strSlash);
			GUI.Box(new Rect(Screen.height*0.36f, Screen.height*0.01f, Screen.height*0.3f, Screen.height*0.03f), langManager.GetTextValue("upgPower"), strCarParametrs);
			GUI.Box(new Rect(Screen.height*0.36f, Screen.height*0.05f, Screen.height*0.3f, Screen.height*0.02f),string.Empty,stlBlackPar);
			GUI.Box(new Rect(Screen.height*0.36f, Screen.height*0.05f, Screen.height*0.3f * coofPower, Screen.height*0.02f),string.Empty,stlJelPar);
			GUI.Box(new Rect(Screen.height*0.67f, 0, Screen.height*0.02f, Screen.height*0.08f), string.Empty, strSlash);
			GUI.Box(new Rect(Screen.height*0.7f, Screen.height*0.01f, Screen.height*0.3f, Screen.height*0.03f), langManager.GetTextValue("upgBrake"), strCarParametrs);
			GUI.Box(new Rect(Screen.height*0.7f, Screen.height*0.05f, Screen.height*0.3f, Screen.height*0.02f),string.Empty,stlBlackPar);
			GUI.Box(new Rect(Screen.height*0.7f, Screen.height*0.05f, Screen.height*0.3f * coofBrake, Screen.height*0.02f),string.Empty,stlJelPar);

			// Unlocked cars get Next (to the level screen) and an Upgrade button that shows or
			// hides UpgradeScreen.
			if (carOpen) {
					if (GUI.Button (new Rect (Screen.width - Screen.height * 0.35f, Screen.height * 0.9f, Screen.height * 0.35f, Screen.height * 0.1f), langManager.GetTextValue ("btnNext"), stlButtonStart)) {
							SoundPlay ("click", true);
							carScreen = false;
							levelScreen = true;
					}
					if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.9f, Screen.height * 0.4f, Screen.height * 0.1f), langManager.GetTextValue ("upgName"), stlButtonUpgrade)) {
							SoundPlay ("click", true);
							if (upgradeScreen) {
									upgradeScreen = false;
							} else {
									upgradeScreen = true;
							}
					}
					if (upgradeScreen) {
							UpgradeScreen ();
					}
			}
			if (!carOpen) {
					if (GUI.Button (new Rect (Screen.width - Screen.height * 0.35f, Screen.height * 0.9f, Screen.height * 0.35f, Screen.height * 0.1f), langManager.GetTextValue ("btnBuy"), stlButtonStart)) {
							SoundPlay ("click", true);
							// Price comes from pricaCar by car number minus one, so car 2 costs
							// 40000. Buying takes it off the balance, marks the car open, makes it
							// the selected car and saves. Without enough many the not-enough popup
							// opens.
							if (many >= pricaCar [numberCar - 1]) {
									many = many - pricaCar [numberCar - 1];
									carOpen = true;
									CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("carOpen" + numberCar, true);
									CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("selectedCar", numberCar);
									CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
									CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
							} else {
									goToBuyMany = true;
							}
					}
					GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.9f, Screen.height * 0.7f, Screen.height * 0.1f), langManager.GetTextValue ("txtPrice") + " " + pricaCar [numberCar - 1], stlPriceCar);
			}
		}
		/// <summary>
		/// Upgrade panel for the displayed car, one block per stat for power, speed, brake and
		/// body. A block at level 3 shows a max label with a button that does nothing; below 3 it
		/// shows the next cost.
		/// </summary>
		private void UpgradeScreen(){
			//--------------------------upgrade power------------------------
			if (carPowerUpgrade < 3) {
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeEngine);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgPower") + " +10% ", stlButtonUpdatePrice);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.84f, Screen.height * 0.03f, Screen.height * 0.03f), string.Empty, stlManyImg);
				// Next cost is (level + 1) * upgradePrice: a car with power level 1 shows 2000.
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.14f, Screen.height * 0.83f, Screen.height * 0.23f, Screen.height * 0.05f), string.Empty + ((carPowerUpgrade + 1) * upgradePrice), stlButtonUpdatePrice);
				if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlEmpty)) {
						SoundPlay ("click", true);
						if (many >= (carPowerUpgrade + 1) * upgradePrice) {
								many = many - (carPowerUpgrade + 1) * upgradePrice;
								carPowerUpgrade++;
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carPower" + numberCar, carPowerUpgrade);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
								// Stat bars are recomputed at once from the new level; the balance
								// is saved right after.
								SetCoofCar ();
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
						} else {
								goToBuyMany = true;
								upgradeScreen = false;
						}
				}
			} else {
					if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeEngine)) {
					}
					GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgPower") +" МАХ", stlButtonUpdatePrice);
			}
			//--------------------------upgrade speed------------------------
			if (carSpeedUpgrade < 3) {
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.62f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeSpeed);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.60f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgSpeed") + " +10%", stlButtonUpdatePrice);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.60f, Screen.height * 0.84f, Screen.height * 0.03f, Screen.height * 0.03f), string.Empty, stlManyImg);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.56f, Screen.height * 0.83f, Screen.height * 0.23f, Screen.height * 0.05f), string.Empty + ((carSpeedUpgrade + 1) * upgradePrice), stlButtonUpdatePrice);
				if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.62f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlEmpty)) {
						SoundPlay ("click", true);
						if (many >= (carSpeedUpgrade + 1) * upgradePrice) {
								many = many - (carSpeedUpgrade + 1) * upgradePrice;
								carSpeedUpgrade++;
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carSpeed" + numberCar, carSpeedUpgrade);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
								SetCoofCar ();
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
						} else {
								goToBuyMany = true;
								upgradeScreen = false;
						}
				}
			} else {
					if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.62f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeSpeed)) {
					}
					GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.60f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgSpeed") +" MAX", stlButtonUpdatePrice);
			}
			//--------------------------upgrade brake------------------------
			if (carBrakeUpgrade < 3) {
				GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.22f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeBrake);
				GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.24f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgBrake") + " +10% ", stlButtonUpdatePrice);
				GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.24f, Screen.height * 0.84f, Screen.height * 0.03f, Screen.height * 0.03f), string.Empty, stlManyImg);
				GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.28f, Screen.height * 0.83f, Screen.height * 0.23f, Screen.height * 0.05f), string.Empty + ((carBrakeUpgrade + 1) * upgradePrice), stlButtonUpdatePrice);
				if (GUI.Button (new Rect (Screen.width * 0.5f + Screen.height * 0.22f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlEmpty)) {
						SoundPlay ("click", true);
						if (many >= (carBrakeUpgrade + 1) * upgradePrice) {
								many = many - (carBrakeUpgrade + 1) * upgradePrice;
								carBrakeUpgrade++;
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carBrake" + numberCar, carBrakeUpgrade);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
								SetCoofCar ();
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
						} else {
								goToBuyMany = true;
								upgradeScreen = false;
						}
				}
			} else {
					if (GUI.Button (new Rect (Screen.width * 0.5f + Screen.height * 0.22f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeBrake)) {
					}
					GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.24f, Screen.height * 0.78f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgBrake") +" MAX", stlButtonUpdatePrice);
			}
			
			//--------------------------upgrade Korpus------------------------
			if (carKorpusUpgrade < 3) {
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.65f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeKorpus);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.65f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgKorpus"), stlButtonUpdatePrice);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.71f, Screen.height * 0.03f, Screen.height * 0.03f), string.Empty, stlManyImg);
				GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.14f, Screen.height * 0.7f, Screen.height * 0.23f, Screen.height * 0.05f), string.Empty + ((carKorpusUpgrade + 1) * upgradePrice), stlButtonUpdatePrice);
				if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.65f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlEmpty)) {
						SoundPlay ("click", true);
						if (many >= (carKorpusUpgrade + 1) * upgradePrice) {
								many = many - (carKorpusUpgrade + 1) * upgradePrice;
								carKorpusUpgrade++;
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carKorpus" + numberCar, carKorpusUpgrade);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", many);
								CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
								// The body upgrade has no bar, so instead of SetCoofCar the car is
								// respawned through GetCar, which also reloads balance and levels
								// from prefs.
								GetCar (numberCar);
						} else {
								goToBuyMany = true;
								upgradeScreen = false;
						}
				}
			} else {
					if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.20f, Screen.height * 0.65f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, stlUpgradeKorpus)) {
					}
					GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.18f, Screen.height * 0.65f, Screen.height * 0.4f, Screen.height * 0.05f), langManager.GetTextValue ("upgKorpus") +" MAX", stlButtonUpdatePrice);
	
			}
		}
		
		/// <summary>
		/// Copies the stored balance and ticket count into the fields, writing 99999999 for either
		/// key that is missing.
		/// </summary>
		private void GetMany(){
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("Many")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", 99999999);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				many = 99999999;
			} else {
				many = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("Many");
			}
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("ticket")) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("ticket", 99999999);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				ticket = 99999999;
			} else {
				ticket = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("ticket");
			}
		}
		
		/// <summary>
		/// Buy screen over the menu. The back button restores the screen coded in nowScreen. The
		/// paidCoins flag chooses between the purchase cards and the watch-an-ad panel.
		/// </summary>
		private void BuyManyScreen(){
			GUI.Box(new Rect(0, Screen.height*0.08f, Screen.width, Screen.height* 0.82f), string.Empty, stlBlackFon);
			if(GUI.Button (new Rect (Screen.width - Screen.height*0.16f, 0, Screen.height* 0.16f, Screen.height* 0.08f), string.Empty, stlBuyManyBack)) {
				SoundPlay("click",true);
				paidCoins = true;
				buyManyScreen = false;
				// Code 5 also clears startScreen so only the settings screen returns.
				switch (nowScreen) {
				case 1:
					startScreen = true;
					break;
				case 2:
					carScreen = true;
					break;
				case 3:
					levelScreen = true;
					break;
				case 4:
					ruletkaScreen = true;
					break;
				case 5:
					startScreen = false;
					settingsScreen = true;
					break;
				case 6:
					dailyBonusScreen = true;
					break;
				}
			}
			if(paidCoins){
				PaidCoints();
			}else{
				if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue("btnBuyCoints"), stlManyNoLight)) {
					SoundPlay("click",true);
					paidCoins = true;
				}
				if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue("btnFreeCoints"), stlManyLight)) {
					SoundPlay("click",true);
					paidCoins = false;
				}
				// Clears canShowVideo and asks the ads side to show a video; the coin reward is
				// given by ManyPlus when "ididSowVideo" arrives.
				if(GUI.Button (new Rect (Screen.width*0.5f + ((Screen.width*0.5f)-(Screen.height*0.6f))/2, Screen.height*0.9f - Screen.width*0.11f, Screen.height*0.6f, Screen.height*0.15f), langManager.GetTextValue("btnSeeAds"), stlStart)) {
					SoundPlay("click",true);
					paidCoins = true;
					canShowVideo = false;
					Messenger<string>.Broadcast("adsAction","show video");
				}
				GUI.Box(new Rect(Screen.width*0.1f, (Screen.height)/2 - Screen.width*0.15f, Screen.width*0.3f, Screen.width*0.3f), string.Empty, stlFreeManyLogo);
				GUI.Box(new Rect(Screen.width*0.5f, Screen.height*0.1f, Screen.width*0.5f, Screen.height*0.82f - Screen.width*0.10f), langManager.GetTextValue("txtSeeAdsGetFreeMany") + " "+ freeMany, stlFreeManyAbout);
			}
		}
		/// <summary>
		/// Draws three equal cards 0.3 screen widths wide with equal gaps: gap = (w - 0.9w) / 4 =
		/// 0.025w, so the cards start at 0.025w, 0.35w and 0.675w. z2 centres them vertically
		/// around half the screen height.
		/// </summary>
		void PaidCoints(){
			float z1 = (Screen.width - Screen.width*0.90f)/4;
			float z2 = Screen.height*0.5f - Screen.width*0.10f;
			GUI.Box(new Rect(z1, z2, Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlLightFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.002f, Screen.width*0.296f, Screen.width*0.11f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.188f, Screen.width*0.296f, Screen.width*0.01f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.2f, z2+Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.008f, Screen.width*0.292f, Screen.width*0.05f), "All cars", strNowPrice);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.058f, Screen.width*0.15f, Screen.width*0.05f), "+50.000 coins", strSalePrice);
			// Price text comes from purchase.GetPrice with product 1 for this card and 2 for the
			// next, and each card's invisible button starts the matching Pusharing purchase.
			GUI.Box(new Rect(z1+Screen.width*0.004f, z2+Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.1f), purchase.GetPrice(1), stlBuyPrice);
			if(GUI.Button (new Rect (z1, z2,Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlEmpty)) {
				SoundPlay("click",true);
				purchase.purchaseAllCar();
			}
			z1 = (Screen.width - Screen.width*0.90f)/4*2 + Screen.width*0.30f;
			GUI.Box(new Rect(z1, z2, Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlLightFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.002f, Screen.width*0.296f, Screen.width*0.11f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.188f, Screen.width*0.296f, Screen.width*0.01f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.2f, z2+Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.15f), string.Empty, strBuyManyImg500);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.008f, Screen.width*0.292f, Screen.width*0.05f), "No Ads", strNowPrice);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.058f, Screen.width*0.15f, Screen.width*0.05f), "Disable ads", strSalePrice);
			GUI.Box(new Rect(z1+Screen.width*0.004f, z2+Screen.width*0.058f, Screen.width*0.15f, Screen.width*0.05f), string.Empty, strSalePrice);
			GUI.Box(new Rect(z1+Screen.width*0.004f, z2+Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.1f), purchase.GetPrice(2), stlBuyPrice);
			if(GUI.Button (new Rect (z1, z2,Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlEmpty)) {
				SoundPlay("click",true);
				purchase.purchaseNoAds();
			}
			z1 = (Screen.width - Screen.width*0.90f)/4*3 + Screen.width*0.60f;
			GUI.Box(new Rect(z1, z2, Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlLightFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.002f, Screen.width*0.296f, Screen.width*0.11f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.002f, z2+Screen.width*0.188f, Screen.width*0.296f, Screen.width*0.01f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(z1+Screen.width*0.2f, z2+Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.15f), string.Empty, strBuyManyImg150);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.008f, Screen.width*0.292f, Screen.width*0.05f), "FREE COINS", strNowPrice);
			GUI.Box(new Rect(z1+Screen.width*0.006f, z2+Screen.width*0.058f, Screen.width*0.15f, Screen.width*0.05f), "+2000", strSalePrice);
			GUI.Box(new Rect(z1+Screen.width*0.004f, z2+Screen.width*0.058f, Screen.width*0.15f, Screen.width*0.05f), string.Empty, strSalePrice);
			GUI.Box(new Rect(z1+Screen.width*0.004f, z2+Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.1f), "Free", stlBuyPrice);
			if(GUI.Button (new Rect (z1, z2,Screen.width*0.3f, Screen.width*0.2f), string.Empty, stlEmpty)) {
				// The third card asks the scene's AdsManager for a rewarded ad; FindObjectOfType
				// returns null when no AdsManager exists.
				FindObjectOfType<AdsManager>().ShowRewarded();
			}
		}
		
		/// <summary>
		/// Three cards for today and the next two days. Labels depend on countBonusDaily: day 1
		/// shows 2000, 4000, 7000; day 2 shows 4000, 7000, 7000; later days show 7000 with two
		/// tickets on every card. Only the first card can be claimed.
		/// </summary>
		private void DayliBonusScreen(){
			string day1 = "2000";
			string day2 = "4000";
			string day3 = "7000";
			string txtAdd1 = "1 TICKET";
			string txtAdd2 = "1 TICKETS";
			string txtAdd3 = "2 TICKETS";
			// The declared defaults are overwritten in every branch below.
			if (countBonusDaily == 1) {
				day1 = "2000";
				day2 = "4000";
				day3 = "7000";
				txtAdd1 = string.Empty;
				txtAdd2 = "1 " + langManager.GetTextValue("txtTicketDaily");
				txtAdd3 = "2 " + langManager.GetTextValue("txtTicketsDaily");
			} else if (countBonusDaily == 2) {
				day1 = "4000";
				day2 = "7000";
				day3 = "7000";
				txtAdd1 = "1 " + langManager.GetTextValue("txtTicketDaily");
				txtAdd2 = "2 "+ langManager.GetTextValue("txtTicketsDaily");
				txtAdd3 = "2 "+ langManager.GetTextValue("txtTicketsDaily");
			}else {
				day1 = "7000";
				day2 = "7000";
				day3 = "7000";
				txtAdd1 = "2 " + langManager.GetTextValue("txtTicketsDaily");
				txtAdd2 = "2 " + langManager.GetTextValue("txtTicketsDaily");
				txtAdd3 = "2 " + langManager.GetTextValue("txtTicketsDaily");
			}

			GUI.Box(new Rect(0, Screen.height*0.08f, Screen.width, Screen.height* 0.82f), string.Empty, stlBlackFon);
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnBack"), stlButtonBack)){
				startScreen = true;
				dailyBonusScreen = false;
			}
			float daywidth = Screen.width*0.025f;
			float dayheight = (Screen.height - Screen.width*0.4f)/2;
			GUI.Box(new Rect(daywidth - Screen.width*0.005f, dayheight-Screen.width*0.005f, Screen.width*0.31f, Screen.width*0.41f), string.Empty, stlLightFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.05f, Screen.width*0.3f, Screen.width*0.15f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.3f, Screen.width*0.3f, Screen.width*0.1f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight, Screen.width*0.3f, Screen.width*0.05f), langManager.GetTextValue("txtDay") + " "+ countBonusDaily, stlRuletkaManyText);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.2f, Screen.width*0.3f, Screen.width*0.05f), txtAdd1, stlRuletkaManyText);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.25f, Screen.width*0.3f, Screen.width*0.05f), day1, stlBonusMany);
			GUI.Box(new Rect(daywidth+Screen.width*0.075f, dayheight+Screen.width*0.05f, Screen.width*0.15f, Screen.width*0.15f), string.Empty, stlDailyBonusImg);
			if (!getBonus) {
				GUI.Box (new Rect (daywidth, dayheight + Screen.width * 0.30f, Screen.width * 0.3f, Screen.width * 0.1f), timer1, stlRuletkaManyText);
			} else {
				if(GUI.Button(new Rect(daywidth, dayheight+Screen.width*0.30f, Screen.width*0.3f, Screen.width*0.1f), langManager.GetTextValue("btnGetBonus"), stlGetBonus)) {
					// Claiming moves the anchor forward by exactly one day rather than to now, so
					// the next bonus keeps the same time of day. Example: anchor Monday 10:00,
					// claim Tuesday 15:00, new anchor Tuesday 10:00, and ControlTime reports the
					// next bonus ready from Wednesday 10:00.
					getBonus = false;
					timeLastVisit = timeLastVisit + TimeSpan.FromDays(1);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("time", timeLastVisit.ToString("yyyy-M-dd HH:mm:ss"));
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					countBonusDaily ++;
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("countBonusDaily", countBonusDaily);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					// Reward follows the raised streak: day 2 gives 2000; day 3 gives 4000 and one
					// ticket; later days give 7000 and two tickets. The new balance is built from
					// the stored "Many" value, not from the many field.
					if(countBonusDaily == 2){
						many = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Many") + 2000;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Many", many);
					}else if(countBonusDaily == 3){
						ticket ++;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ticket", ticket);
						many = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Many") + 4000;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Many", many);
					}else if(countBonusDaily > 3){
						ticket = ticket + 2;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ticket", ticket);
						many = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Many") + 7000;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Many", many);
					}
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					
				}
			}
			
			// Second and third cards are display only, with the countdowns ControlTime prepared,
			// at x = 0.35w and 0.675w.
			daywidth = Screen.width*0.35f;
			GUI.Box(new Rect(daywidth - Screen.width*0.005f, dayheight-Screen.width*0.005f, Screen.width*0.31f, Screen.width*0.41f), string.Empty, stlLightFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.05f, Screen.width*0.3f, Screen.width*0.15f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.3f, Screen.width*0.3f, Screen.width*0.1f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight, Screen.width*0.3f, Screen.width*0.05f), langManager.GetTextValue("txtDay") + " "+ (countBonusDaily+1), stlRuletkaManyText);
			GUI.Box(new Rect(daywidth+Screen.width*0.075f, dayheight+Screen.width*0.05f, Screen.width*0.15f, Screen.width*0.15f), string.Empty, stlDailyBonusImg);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.2f, Screen.width*0.3f, Screen.width*0.05f), txtAdd2, stlRuletkaManyText);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.25f, Screen.width*0.3f, Screen.width*0.05f), day2, stlBonusMany);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.3f, Screen.width*0.3f, Screen.width*0.1f), timer2, stlRuletkaManyText);
			
			daywidth = Screen.width*0.675f;
			GUI.Box(new Rect(daywidth - Screen.width*0.005f, dayheight-Screen.width*0.005f, Screen.width*0.31f, Screen.width*0.41f), string.Empty, stlLightFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.05f, Screen.width*0.3f, Screen.width*0.15f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.3f, Screen.width*0.3f, Screen.width*0.1f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(daywidth, dayheight, Screen.width*0.3f, Screen.width*0.05f), langManager.GetTextValue("txtDay") + " "+ (countBonusDaily+2), stlRuletkaManyText);
			GUI.Box(new Rect(daywidth+Screen.width*0.075f, dayheight+Screen.width*0.05f, Screen.width*0.15f, Screen.width*0.15f), string.Empty, stlDailyBonusImg);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.2f, Screen.width*0.3f, Screen.width*0.05f), txtAdd3, stlRuletkaManyText);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.25f, Screen.width*0.3f, Screen.width*0.05f), day3, stlBonusMany);
			GUI.Box(new Rect(daywidth, dayheight+Screen.width*0.3f, Screen.width*0.3f, Screen.width*0.1f), timer3, stlRuletkaManyText);
		}
		
		/// <summary>
		/// Starts a spin: the strip will pass randomGift cells, 30 to 49 because the int Range
		/// excludes its upper bound, starting at coofRotStart pixels per second. Update does the
		/// moving and stopping.
		/// </summary>
		public void GoRoulette(){
			rotRoulete = true;
			randomGift = UnityEngine.Random.Range(30, 50);
			randomGiftStart = randomGift;
			coofRot = coofRotStart;
			SoundPlay("rotRolutka", true);
			w1 = 0;
			w2 = Screen.width * 0.2f;
			w3 = Screen.width * 0.4f;
			w4 = Screen.width * 0.6f;
			w5 = Screen.width * 0.8f;
			w6 = Screen.width;
		}
		
		/// <summary>
		/// Roulette screen. Back and the spin button are hidden while the strip moves. The spin
		/// button asks AdsManager for a rewarded ad placed as "roulette" instead of spinning
		/// directly.
		/// </summary>
		private void RuletkaScreen(){
			GUI.Box(new Rect(0, Screen.height*0.08f, Screen.width, Screen.height* 0.82f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(0, (Screen.height-Screen.width*0.2f)/2 - Screen.height*0.05f, Screen.width, Screen.height*0.05f), string.Empty, stlRouletePlane);
			GUI.Box(new Rect(0, (Screen.height-Screen.width*0.2f)/2 + Screen.width*0.2f, Screen.width, Screen.height*0.05f), string.Empty, stlRouletePlane);
			//================================back-playrotRoulete-buyTicket=========================
			if(!rotRoulete){
				if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnBack"), stlButtonBack)){
					SoundPlay("click",true);
					startScreen = true;
					ruletkaScreen = false;
				}
				if(GUI.Button (new Rect (Screen.width - Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue("btnRot"), stlButtonStart)) {
					SoundPlay("click",true);
					// SetPlace and ShowRewarded each look up AdsManager separately, so the scene
					// needs one.
					FindObjectOfType<AdsManager>().SetPlace("roulette");
					FindObjectOfType<AdsManager>().ShowRewarded();
				}
			}
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.5f, Screen.height*0.9f, Screen.height*1f, Screen.height*0.1f), langManager.GetTextValue("txtBonusGame"), stlRuletkaName);
			
			// Invisible button over the lower caption area; it broadcasts a "buy" request for
			// "3tickets".
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height* 0.24f, Screen.height*0.8f, Screen.height*0.48f, Screen.height*0.08f), string.Empty, stlEmpty)) {
				SoundPlay("click",true);
				Messenger<string>.Broadcast("buy", "3tickets");
			}
			
			//================================roulete-fon-========================
			GUI.Box(new Rect(w1, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon1);
			// Six cells at x = w1..w6, each 0.2 screen widths square and vertically centred. In
			// order they show 10,000, 2,000, a free car, 1 ticket, 20,000 and 1,000, which is the
			// order GetGift maps results 1 to 5 and 0 to.
			GUI.Box(new Rect(w1+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaMany);
			GUI.Box(new Rect(w1, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), "10,000", stlRuletkaManyText);
			
			GUI.Box(new Rect(w2, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon2);
			GUI.Box(new Rect(w2+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaMany);
			GUI.Box(new Rect(w2, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), "2,000", stlRuletkaManyText);
			
			GUI.Box(new Rect(w3, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon3);
			GUI.Box(new Rect(w3+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaCar);
			GUI.Box(new Rect(w3, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), langManager.GetTextValue("txtFreeCar"), stlRuletkaCarText);
			
			GUI.Box(new Rect(w4, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon4);
			GUI.Box(new Rect(w4+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaTicket);
			GUI.Box(new Rect(w4, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), "1", stlRuletkaManyText);
			
			GUI.Box(new Rect(w5, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon5);
			GUI.Box(new Rect(w5+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaMany);
			GUI.Box(new Rect(w5, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), "20,000", stlRuletkaManyText);
			
			GUI.Box(new Rect(w6, (Screen.height-Screen.width*0.2f)/2, Screen.width*0.2f, Screen.width*0.2f), string.Empty, stlRuletkaFon3);
			GUI.Box(new Rect(w6+Screen.width*0.05f, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.01f, Screen.width*0.1f, Screen.width*0.1f), string.Empty, stlRuletkaMany);
			GUI.Box(new Rect(w6, (Screen.height-Screen.width*0.2f)/2 +Screen.width*0.13f, Screen.width*0.2f, Screen.width*0.05f), "1,000", stlRuletkaManyText);
			
			// Small markers at the left edge of each cell, above and below the strip, so they move
			// with the cells.
			GUI.Box(new Rect(w1 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w1 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			GUI.Box(new Rect(w6 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w6 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			GUI.Box(new Rect(w5 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w5 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			GUI.Box(new Rect(w4 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w4 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			GUI.Box(new Rect(w3 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w3 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			GUI.Box(new Rect(w2 - Screen.width*0.005f, (Screen.height-Screen.width*0.15f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			GUI.Box(new Rect(w2 - Screen.width*0.005f, (Screen.height+Screen.width*0.14f)/2, Screen.width*0.01f, Screen.width*0.01f), string.Empty, stlRuletkaZakl);
			
			// Fixed arrow at the horizontal centre, just above the strip.
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.05f, (Screen.height-Screen.width*0.2f)/2 - Screen.height*0.05f, Screen.height*0.1f, Screen.height*0.1f), string.Empty, stlArrowRoulete);
		}
		
		/// <summary>
		/// Spawns car number i at respawn after removing every object tagged "car", then loads that
		/// car's open flag and upgrade levels, writing 0 or false for missing keys, and refreshes
		/// bars and camera.
		/// </summary>
		private void GetCar(int i){
			// Reloads balance and tickets first, so a purchase made elsewhere shows up when the
			// car changes.
			GetMany();
			GameObject[] carsGame = GameObject.FindGameObjectsWithTag("car");
			foreach(GameObject g1 in carsGame) 
			{g1.SetActive(false);
				// Deactivating before Destroy hides the old car in this frame, because Destroy
				// only takes effect at the end of the frame.
				Destroy(g1);
			}
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carKorpus" + i)) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carKorpus" + i, 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				carKorpusUpgrade = 0;
			} else {
				carKorpusUpgrade = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("carKorpus" + i);
			}


			// Spawns from numberCar, not i; every caller sets numberCar to i first, and a new
			// caller must do the same or the prefs and the spawned model will disagree.
			carNow = (GameObject)Instantiate(cars[numberCar - 1], respawn.position, respawn.rotation);
			Messenger<GameObject>.Broadcast("choseCar", carNow);
			// Car 1 is shrunk by 0.1 on each axis after spawning.
			if (i == 1) {
				carNow.transform.localScale -= new Vector3(0.1f, 0.1f ,0.1f);
			}
			// Cars without a stored flag count as locked, and the false value is written so the
			// key exists afterwards; car 1 is marked open in Start.
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carOpen" + i)) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("carOpen" + i, false);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				carOpen = false;
			} else {
				carOpen = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("carOpen" + i);
			}
			RCCCarControllerV2 gameController = carNow.GetComponent<RCCCarControllerV2>();
			// GarageKorpus is called on the locked car's controller before its stats are read.
			if(!carOpen){
				gameController.GarageKorpus();
			}
			// Base stats are read from the prefab's controller and cast to int; SetCoofCar turns
			// them into bar fractions.
			carSpeed = (int) gameController.maxspeed;
			carPower = (int)gameController.engineTorque;
			carBrake = (int)gameController.brake;
			
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carSpeed" + i)) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carSpeed" + i, 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				carSpeedUpgrade = 0;
			} else {
				carSpeedUpgrade = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("carSpeed" + i);
			}
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carPower" + i)) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carPower" + i, 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				carPowerUpgrade = 0;
			} else {
				carPowerUpgrade = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("carPower" + i);
			}
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carBrake" + i)) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("carBrake" + i, 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
				carBrakeUpgrade = 0;
			} else {
				carBrakeUpgrade = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("carBrake" + i);
			}
			// Only an unlocked car becomes the saved selectedCar, so browsing locked cars never
			// changes what the back paths restore.
			if (carOpen) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("selectedCar", i);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
			}
			// Each spawn resets the view to the main camera, because the inner camera of the
			// destroyed car no longer exists.
			SetCoofCar();
			SetActiveCam(true);
		}
		/// <summary>
		/// Turns base stat times upgrade bonus (+10% per level) into a fraction of a fixed
		/// reference: 70 for speed, 2200 for power, 9000 for brake.
		/// </summary>
		private void SetCoofCar(){
			float maxSpeed = 70;
			float maxPower = 2200;
			float maxBrake = 9000;
			// Example: carSpeed 56 at level 2 gives 56 * 1.2 / 70 = 0.96 of the bar.
			coofSpeed = (carSpeed * (1 + 0.1f*carSpeedUpgrade)) / maxSpeed;
			coofPower = (carPower * (1 + 0.1f*carPowerUpgrade))/ maxPower;
			coofBrake = (carBrake * (1 + 0.1f*carBrakeUpgrade)) / maxBrake;
		}
		
		/// <summary>
		/// Each frame: Escape acts as a back key for the current screen, the roulette strip
		/// advances if spinning, and ControlTime refreshes the daily-bonus state.
		/// </summary>
		void Update(){
			if(Input.GetKeyDown(KeyCode.Escape))
            {
				// Escape on the home screen opens the exit dialog after resetting the camera and
				// view point and reloading an owned car if a locked one is on display. The
				// branches are checked in order, so only the first set flag is handled.
				if(startScreen){
					SetActiveCam(true);
					SoundPlay("click",true);
					Messenger<int>.Broadcast("chosePoint", 1);
					startScreen = false;
					exitGameScreen = true;
					carScreen = false;
					upgradeScreen = false;
					if(!carOpen){
						numberCar = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("selectedCar");
						GetCar(numberCar);
					}
					goToBuyMany = false;
				}else if(settingsScreen){
					settingsScreen = false;
					startScreen = true;
					SetSettings();
				}else if(ruletkaScreen){
					ruletkaScreen = false;
					startScreen = true;
				}else if(levelScreen){
					levelScreen = false;
					carScreen = true;
				}else if(carScreen){
					SetActiveCam(true);
					SoundPlay("click",true);
					Messenger<int>.Broadcast("chosePoint", 1);
					startScreen = true;
					carScreen = false;
					upgradeScreen = false;
					if(!carOpen){
						numberCar = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("selectedCar");
						GetCar(numberCar);
					}
					goToBuyMany = false;
				}else if(exitGameScreen){
					exitGameScreen = false;
					startScreen = true;
				}else if(buyManyScreen){
					paidCoins = true;
					buyManyScreen = false;
					switch (nowScreen) {
					case 1:
						startScreen = true;
						break;
					case 2:
						carScreen = true;
						break;
					case 3:
						levelScreen = true;
						break;
					case 4:
						ruletkaScreen = true;
						break;
					case 5:
						settingsScreen = true;
						break;
					case 6:
						dailyBonusScreen = true;
						break;
					}
				}else if(dailyBonusScreen){
					dailyBonusScreen = false;
					startScreen = true;
				}
            }
			
			// Speed falls in proportion to the cells still to pass. Example: start 40, with 20
			// left the speed is 3000 * 20 / 40 = 1500 pixels per second. Once it is 150 or lower
			// it stops updating, so the last cells pass at a constant crawl.
			if(rotRoulete){
				if(coofRot > 150){
					coofRot = coofRotStart * randomGift/randomGiftStart;
				}
				
				// All six cells move left together by speed times frame time, which keeps their
				// spacing fixed.
				w1 = w1 - Time.deltaTime * coofRot;
				w2 = w2 - Time.deltaTime * coofRot;
				w3 = w3 - Time.deltaTime * coofRot;
				w4 = w4 - Time.deltaTime * coofRot;
				w5 = w5 - Time.deltaTime * coofRot;
				w6 = w6 - Time.deltaTime * coofRot;
				// When a cell is fully off the left edge (below -0.2w) the pass is counted and all
				// six positions snap to a fixed layout with that cell at the right edge and the
				// rest 0.2w apart, so rounding drift never builds up.
				if(w1 < - Screen.width*0.2f){
					randomGift --;
					w1 = Screen.width;
					w6 = Screen.width * 0.8f;
					w5 = Screen.width * 0.6f;
					w4 = Screen.width * 0.4f;
					w3 = Screen.width * 0.2f;
					w2 = 0;
				}
				if(w2 < - Screen.width*0.2f){
					randomGift --;
					w2 = Screen.width;
					w1 = Screen.width * 0.8f;
					w6 = Screen.width * 0.6f;
					w5 = Screen.width * 0.4f;
					w4 = Screen.width * 0.2f;
					w3 = 0;
				}
				if(w3 < - Screen.width*0.2f){
					randomGift --;
					w3 = Screen.width;
					w2 = Screen.width * 0.8f;
					w1 = Screen.width * 0.6f;
					w6 = Screen.width * 0.4f;
					w5 = Screen.width * 0.2f;
					w4 = 0;
				}
				if(w4 < - Screen.width*0.2f){
					randomGift --;
					w4 = Screen.width;
					w3 = Screen.width * 0.8f;
					w2 = Screen.width * 0.6f;
					w1 = Screen.width * 0.4f;
					w6 = Screen.width * 0.2f;
					w5 = 0;
				}
				if(w5 < - Screen.width*0.2f){
					randomGift --;
					w5 = Screen.width;
					w4 = Screen.width * 0.8f;
					w3 = Screen.width * 0.6f;
					w2 = Screen.width * 0.4f;
					w1 = Screen.width * 0.2f;
					w6 = 0;
				}
				if(w6 < - Screen.width*0.2f){
					randomGift --;
					w6 = Screen.width;
					w5 = Screen.width * 0.8f;
					w4 = Screen.width * 0.6f;
					w3 = Screen.width * 0.4f;
					w2 = Screen.width * 0.2f;
					w1 = 0;
				}
				// The spin ends after exactly randomGiftStart counted passes: the loop sound
				// stops, the win sound plays and the prize is awarded once.
				if(randomGift == 0){
					rotRoulete = false;
					SoundPlay("rotRolutka", false);
					SoundPlay("win", true);
					GetGift();
				}
			}
			// Runs on every screen, so getBonus and the countdowns stay current before the player
			// opens the daily-bonus screen.
			ControlTime ();
		}
		
		/// <summary>
		/// Picks the prize only from the spin's starting count: result = (randomGiftStart + 3) mod
		/// 6, using integer division. It then pays coins, a ticket, or a free car through OpenCar.
		/// </summary>
		private void GetGift(){
			// Example: start 40 gives 43 - 42 = 1, so 10000 coins; start 45 gives 48 - 48 = 0, so
			// 1000.
			int givGift = randomGiftStart + 3 - (randomGiftStart + 3)/6*6;
			int addMany = 0;
			switch (givGift) {
			case 0:
				addMany = 1000;
				break;
			case 1:
				addMany = 10000;
				break;
			case 2:
				addMany = 2000;
				break;
			case 3:
				OpenCar();
				break;
			case 4:
				ticket ++;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ticket", ticket);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				break;
			case 5:
				addMany = 20000;
				break;
			}
			// Coins are added to the many field and written back; the ticket and car cases save on
			// their own.
			if (addMany > 0) {
				if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("Many")) {
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", addMany);
					many = addMany;
				} else {
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Many", addMany + many);
					many = many + addMany;
				}
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
			}
		}
		
		/// <summary>
		/// Unlocks the lowest-numbered car that has no "carOpen" key or has it set to false, then
		/// stops; if every car is already open, nothing changes.
		/// </summary>
		private void OpenCar(){
			for (int i = 1; i <= cars.Length; i++) {
				bool add = false;
				if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("carOpen" + i)) {
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("carOpen" + i, true);
					
					break;
				} else {
					add = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("carOpen" + i);
					if (!add) {
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("carOpen" + i, true);
						
						break;
					}
				}
				// Reached only on iterations that did not unlock anything; the Save after the loop
				// persists the unlocked car.
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
			}
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
		}
		
		/// <summary>
		/// Popup shown over the car screen when a purchase or upgrade lacks many: No closes it; Yes
		/// opens the buy screen with code 2 so Back returns to the car screen.
		/// </summary>
		private void GoToBuyMany(){
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height*0.35f, Screen.height, Screen.height*0.4f), string.Empty, stlLightFon);
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.495f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.39f), string.Empty, stlBlackFon);
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.495f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.08f), string.Empty, stlPlaneBlack);
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.485f, Screen.height*0.355f, Screen.height*0.99f, Screen.height*0.08f), langManager.GetTextValue("txtNoMany"), stlSettingName);
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.50f, Screen.height*0.435f, Screen.height, Screen.height*0.2f), langManager.GetTextValue("txtBuyMany"), stlRealyExit);
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.21f, Screen.height*0.63f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnNo"), stlNo)){
				goToBuyMany = false;
			}
			if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.01f, Screen.height*0.63f, Screen.height*0.2f, Screen.height*0.1f), langManager.GetTextValue("btnYes"), stlYes)){
				Messenger<string>.Broadcast("adsAction","can show video");
				goToBuyMany = false;
				upgradeScreen = false;
				carScreen = false;
				buyManyScreen = true;
				nowScreen = 2;
			}
		}
		
		/// <summary>
		/// Sources created in SoundInst and played through SoundPlay.
		/// </summary>
		AudioSource clickSound, winSound, rotSound, musicSound;
		public AudioClip clickClip, winClip, rotClip, musicClip;
		
		/// <summary>
		/// Creates the four child audio sources; rotSound and musicSound loop. Music starts only if
		/// enabled, and SetSettings later mutes all of them when sound is off.
		/// </summary>
		private void SoundInst() {
			clickSound = CreateAudioSource("clickSound", 5f, 0.8f, clickClip, false, false, false);
			rotSound = CreateAudioSource("rotSound", 5f, 1f, rotClip, true, false, false);
			winSound = CreateAudioSource("winSound", 5f, 1f, winClip, false, false, false);
			musicSound = CreateAudioSource("musicSound", 5f, 1f, musicClip, true, false, false);
			if (music) {
				musicSound.Play();
			}
		}
		
		/// <summary>
		/// Creates a child GameObject of this menu carrying one configured AudioSource and returns
		/// it. With destroyAfterFinished it is destroyed after the clip length, which needs a
		/// non-null clip.
		/// </summary>
		public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {
			GameObject newAudio = new GameObject(audioName);
			newAudio.transform.position = this.transform.position;
			newAudio.transform.rotation = this.transform.rotation;
			newAudio.transform.parent = this.transform;
			newAudio.AddComponent<AudioSource>();
			newAudio.GetComponent<AudioSource>().minDistance = minDistance;
			newAudio.GetComponent<AudioSource>().volume = volume;
			newAudio.GetComponent<AudioSource>().clip = audioClip;
			newAudio.GetComponent<AudioSource>().loop = loop;
			// spatialBlend 0 makes the source fully 2D, so the position copied above does not
			// affect loudness.
			newAudio.GetComponent<AudioSource>().spatialBlend = 0f;
			if (playNow) {
				newAudio.GetComponent<AudioSource>().Play();
			}
			if (destroyAfterFinished) {
				Destroy(newAudio, audioClip.length);
			}
			
			return newAudio.GetComponent<AudioSource>();
		}
		
		/// <summary>
		/// Plays a named effect if sound is on; unknown names do nothing. playStop is only used for
		/// "rotRolutka", where false stops the loop.
		/// </summary>
		void SoundPlay(string nameSound, bool playStop){
			switch (nameSound) {
			case "click":
				if (sound) {
					clickSound.Play();
				}
				break;
			case "rotRolutka":
				if (playStop) {
					
					if (sound) {
						rotSound.Play();
					}
				} else {
					// Stopping does not check sound, so the spin loop is always silenced when a
					// spin ends.
					rotSound.Stop();
				}
				break;
			case "win":
				if (sound) {
					winSound.Play();
				}
				break;
			}
		}
		/// <summary>
		/// Swaps the level screen for the loading screen and starts loading nameLevel, which must
		/// already be set.
		/// </summary>
		private void Loading(){
			loadScreen = true;
			levelScreen = false;
			// The coroutine is started by its name as a string, so renaming launchLevel requires
			// changing this string.
			StartCoroutine("launchLevel");   
		}
		/// <summary>
		/// Full-screen dark cover with the localized loading text; OnGUI draws it while loadScreen
		/// is set.
		/// </summary>
		private void LoadScreen(){
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, stlBlackFon);
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height*0.4f, Screen.height, Screen.height*0.2f), langManager.GetTextValue("txtLoading"), stlRuletkaName);
		}
		/// <summary>
		/// Starts the async scene load and yields once per frame until it reports done, keeping the
		/// menu drawn meanwhile.
		/// </summary>
		private IEnumerator launchLevel()    
		{        
			AsyncOperation async = Application.LoadLevelAsync(nameLevel);        
			
			while (!async.isDone) 
			{            
				yield return true;        
			}    
		}

		/// <summary>
		/// Closes the exit flow after the rate popup: rated or declined stores false so the
		/// question is never asked again, remind keeps it true for a later exit, and the app then
		/// quits in every case.
		/// </summary>
		void OnRatePopUpClose(AndroidDialogResult result) {
			switch (result)
			{
			case AndroidDialogResult.RATED:
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerRateGame", false);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				break;
			case AndroidDialogResult.REMIND:
				Debug.Log ("REMIND button pressed");
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerRateGame", true);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				break;
			case AndroidDialogResult.DECLINED:
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AnswerRateGame", false);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				break;
			}
			Application.Quit ();
		}
	}
}
