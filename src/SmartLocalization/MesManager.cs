/*
 * Drives the on-screen overlay of a driving game with Unity's immediate-mode GUI: a job briefing,
 * a job result with its reward, a pause screen that edits settings, a coin shop with a free-coins
 * tab, and a prompt to get into a car. Messenger events subscribed in OnEnable set the boolean
 * screen flags, and OnGUI draws one screen each frame, picked by the first true flag. The coin
 * balance lives in ObscuredPrefs under "Many" and is mirrored in the many field: SetMany adds to
 * it and GetMany reloads it. Start must run first, because it scales the styles once, loads the
 * balance and sets langManager, which every screen uses for its text.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace SmartLocalization
{
	public class MesManager : MonoBehaviour {
		private List<SmartCultureInfo> availableLanguages;   // A list of all languages available to switch to.
		private LanguageManager langManager;                 // A reference to the language manager
		
		
		private string nameJob = string.Empty;
		private string aboutJob = string.Empty;
		/// <summary>
		/// Base reward of the current job. BeginGUI shows it, ResultGUI shows it in the result
		/// table, and IShowedVideo doubles it for display after an x2 video.
		/// </summary>
		ObscuredInt reward = 0;
		/// <summary>
		/// Time bonus of the last result, taken from ResultManager's promotion argument and
		/// truncated to an int.
		/// </summary>
		ObscuredInt bonus = 0;
		/// <summary>
		/// Cached coin balance. Start replaces this starting value by calling GetMany before any
		/// screen is drawn.
		/// </summary>
		ObscuredInt many = 12345;
		/// <summary>
		/// Job code from 1 to 4. The Start and Restart buttons use it to choose which begin event
		/// to broadcast.
		/// </summary>
		private int codeJob;
		private string strWin = string.Empty;
		private string strLose = string.Empty;
		private string strFree = string.Empty;
		/// <summary>
		/// Screen flags. OnGUI checks them in the order beginGUI, resultGUI, freeMany, buyMany,
		/// pauseGUI, so when several are true only the first one's screen is drawn.
		/// </summary>
		private bool beginGUI = false;
		private bool resultGUI = false;
		private bool freeMany = false;
		private bool buyMany = false;
		/// <summary>
		/// Font multiplier picked from Screen.width by SetFontSize and GetFontSize, from 1 at 480
		/// px or less up to 3.6 for the widest screens.
		/// </summary>
		private float coofSizeFont = 1f;
		public GUIStyle stlPlaneBlack;
		public GUIStyle stlPlaneBlackLight;
		public GUIStyle stlNameJob;
		public GUIStyle stlWin;
		public GUIStyle stlAboutJob;
		public GUIStyle stlFonBlack;
		public GUIStyle stlButtonBack;
		public GUIStyle stlButtonStart;
		public GUIStyle stlButtonX2;
		public GUIStyle stlRewardUnder;
		public GUIStyle stlBuyMany;
		public GUIStyle stlBackBuyMany;
		public GUIStyle stlMany;
		public GUIStyle stlResult;
		public GUIStyle stlResultAll;
		public GUIStyle stlResultLight;
		public GUIStyle stlResultAllLight;
		public GUIStyle stlLightFon;
		public GUIStyle strBuyManyPlane1;
		public GUIStyle strBuyManyImg;
		public GUIStyle strNowPrice;
		public GUIStyle strSalePrice;
		public GUIStyle stlBuyPrice;
		public GUIStyle stlEmpty;
		public GUIStyle stlRuletkaMany;
		public GUIStyle stlManyLight;
		public GUIStyle stlManyNoLight;
		public GUIStyle stlButtonSeeAds;
		public GUIStyle stlFreeManyAbout;
		public GUIStyle stlFreeManyLogo;
		public GUIStyle stlSettingName;
		/// <summary>
		/// Result of the last job from ResultManager. IShowedVideo uses it together with videoX2 to
		/// choose between doubling the reward and a flat grant.
		/// </summary>
		private bool win = false;
		/// <summary>
		/// Set only by the x2 button on the result screen and cleared by IShowedVideo and
		/// ResultManager, so any other video counts as a free-coins video.
		/// </summary>
		private bool videoX2 = false;
		private bool UnityAdsReady = false;
		private bool ChartBoostReady = false;
		private bool AdmobAdsReady = false;
		/// <summary>
		/// Set for a result with loseMes 2. While it is set, the result screen hides the reward
		/// table, the x2 button and Restart, and it stays set until Continue is pressed.
		/// </summary>
		private bool killMan = false;
		private int RaceReward = 3000;
		private int DeveleryReward = 3000;
		private int InstReward = 3000;
		private int TaxiReward = 3000;
		/// <summary>
		/// Which screen the shop's back button reopens: 1 the briefing, 2 or 4 the result screen (4
		/// also keeps the pause screen closed), 3 the pause screen.
		/// </summary>
		private int backMes = 0;
		private bool pauseGUI = false;
		/// <summary>
		/// Updated by the "videoReady" event and cleared whenever a video is requested, so each
		/// video button works once until the next ready event.
		/// </summary>
		private bool canShowVideo = false;
		/// <summary>
		/// Selected shop tab: true shows the coin packages, false shows the watch-a-video offer.
		/// </summary>
		private bool paidCoins = true;
		private bool sound = true;
		private bool music = true;
		private bool shadows = false;
		private bool bloom = false;
		private string lang = "en";
		
		/// <summary>
		/// Control scheme from 1 to 3. The pause screen cycles it, and it is broadcast zero-based.
		/// </summary>
		private int typeControl = 1;
		/// <summary>
		/// Graphics quality from 1 to 3. SetSettings maps it to a Unity quality level.
		/// </summary>
		private int quality = 2;
		
		/// <summary>
		/// These point at either stlOn or stlOff, so each toggle button's look follows its flag.
		/// </summary>
		private GUIStyle stlBloom;
		private GUIStyle stlShadows;
		private GUIStyle stlSound;
		private GUIStyle stlMusic;
		
		public GUIStyle stlNameSettings;
		public GUIStyle stlValueSettings;
		
		public GUIStyle stlOn;
		public GUIStyle stlOff;
		
		public GUIStyle stlButtonMenu;
		public GUIStyle stlSitInCar;
		/// <summary>
		/// Set by the "sitInCar?" event together with CarSit. While it is true and the pause screen
		/// is closed, OnGUI draws the sit-in-car button.
		/// </summary>
		private bool GUISitInCAr = false;
		private GameObject CarSit;
		
		/// <summary>
		/// Order in which the language button cycles, indexed by counLang - 1.
		/// </summary>
		private string[] nameLang = new string[2]{"en","ru"};
		private string qualityName = string.Empty;
		private string controlName = string.Empty;
		
		
		/// <summary>
		/// Seconds counted while showIntNow is true. At 400 it broadcasts "show int" and starts
		/// again from zero.
		/// </summary>
		private float timeInt = 0;
		private bool showIntNow = false;
		
		/// <summary>
		/// Time.deltaTime is scaled, so this counter stands still while Time.timeScale is 0, as it
		/// is on the briefing screen. Because showIntNow stays true after firing, the broadcast
		/// repeats every 400 seconds of game time.
		/// </summary>
		void Update(){
			if(showIntNow){
				timeInt += Time.deltaTime;
				if(timeInt >= 400){
					Messenger<string>.Broadcast ("adsAction", "show int");
					timeInt = 0;
					showIntNow = true;
				}
			}			
		}
		
		/// <summary>
		/// Loads every setting from ObscuredPrefs. A missing key gets its default written first
		/// (sound and music on, "en", quality 2, bloom and shadows off, control 1). All of them are
		/// saved in one call, and then the values are applied to the language, the toggle styles,
		/// the localized value names, the scene's lights, bloom effects and audio sources.
		/// </summary>
		void GetSettings(){
			if(!ObscuredPrefs.HasKey("sound")){
				ObscuredPrefs.SetBool("sound",true);
				sound = true;
			}else{
				sound = ObscuredPrefs.GetBool("sound");
			}
			if(!ObscuredPrefs.HasKey("music")){
				ObscuredPrefs.SetBool("music",true);
				music = true;
			}else{
				music = ObscuredPrefs.GetBool("music");
			}
			if(!ObscuredPrefs.HasKey("lang")){
				ObscuredPrefs.SetString("lang","en");
				lang = "en";
			}else{
				lang = ObscuredPrefs.GetString("lang");
			}
			// langManager is first assigned here. ShowPause and every screen call GetTextValue on
			// it, so this method must have run, as Start ensures, before any of them.
			langManager = LanguageManager.Instance; 
			langManager.ChangeLanguage(lang);
			if(!ObscuredPrefs.HasKey("quality")){
				ObscuredPrefs.SetInt("quality",2);
				quality = 2;
			}else{
				quality = ObscuredPrefs.GetInt("quality");
			}
			
			if(!ObscuredPrefs.HasKey("bloom")){
				ObscuredPrefs.SetBool("bloom",false);
				bloom = false;
			}else{
				bloom = ObscuredPrefs.GetBool("bloom");
			}
			if(!ObscuredPrefs.HasKey("shadows")){
				ObscuredPrefs.SetBool("shadows",false);
				shadows = false;
			}else{
				shadows = ObscuredPrefs.GetBool("shadows");
			}
			
			if(!ObscuredPrefs.HasKey("typeControl")){
				ObscuredPrefs.SetInt("typeControl",1);
				typeControl = 1;
			}else{
				typeControl = ObscuredPrefs.GetInt("typeControl");
			}
			ObscuredPrefs.Save(); 
			if(music){
				stlMusic = stlOn;
			}else{
				stlMusic = stlOff;
			}
			if(sound){
				stlSound = stlOn;
			}else{
				stlSound = stlOff;
			}
			if(shadows){
				stlShadows = stlOn;
			}else{
				stlShadows = stlOff;
			}
			if(bloom){
				stlBloom = stlOn;
			}else{
				stlBloom = stlOff;
			}
			
			// A stored value outside 1 to 3 matches no case and leaves qualityName as it was, an
			// empty string on first load. The control switch below behaves the same way.
			switch(quality){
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
			switch(typeControl){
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
			
			// Every object tagged "dl" is expected to carry a Light. GetComponent returns null on
			// one that doesn't, and setting shadows would then throw.
			GameObject[] childss = GameObject.FindGameObjectsWithTag ("dl");
			foreach (GameObject ch in childss)
			{
				if(shadows){
					ch.GetComponent<Light>().shadows = LightShadows.Hard;
				}else{
					ch.GetComponent<Light>().shadows = LightShadows.None;
				}
			}
			UnityStandardAssets.ImageEffects.BloomOptimized[] camers = FindObjectsOfType <UnityStandardAssets.ImageEffects.BloomOptimized>();
			foreach(UnityStandardAssets.ImageEffects.BloomOptimized i in camers){
				if(bloom){
					i.enabled = true;
				}else{
					i.enabled = false;
				}
			}
			// Mutes or unmutes every AudioSource found in the scene, including the click source
			// that Start added.
			AudioSource[] childs = FindObjectsOfType  <AudioSource>();
			
			foreach (AudioSource ch in childs)
			{
				if(sound == true){
					
					ch.mute = false;
				}else{
					
					ch.mute = true;
				}
			}
		}
		
		/// <summary>
		/// Writes the pause-screen settings back and applies them. typeControl is not written here,
		/// because its button saves it as soon as it is pressed. lang is saved here too, which
		/// ChoseLang relies on when it rereads the language.
		/// </summary>
		void SetSettings(){
			ObscuredPrefs.SetBool("sound",sound);
			ObscuredPrefs.SetBool("shadows",shadows);
			ObscuredPrefs.SetBool("bloom",bloom);
			ObscuredPrefs.SetInt("quality",quality);
			ObscuredPrefs.SetBool("music",music);
			ObscuredPrefs.SetString("lang",lang);
			ObscuredPrefs.Save();
			
			// Maps quality 1, 2 and 3 to Unity quality levels 0, 2 and 5. Any other value keeps 1.
			// The false argument sets the level without applying expensive changes.
			int x = 1;
			if(quality == 1){
				x = 0;
			}else if(quality == 2){
				x = 2;
			}else if(quality == 3){
				x = 5;
			}
			QualitySettings.SetQualityLevel(x,false);
			
			// Same lighting, bloom and mute pass as GetSettings, so changes made on the pause
			// screen take effect when it closes.
			foreach(GameObject dl in GameObject.FindGameObjectsWithTag("dl")){
			Light dlight = dl.GetComponent<Light>(); 
			if(shadows){
				dlight.shadows = LightShadows.Hard;
			}else{
				dlight.shadows = LightShadows.None;
			}
			}
			UnityStandardAssets.ImageEffects.BloomOptimized[] camers = FindObjectsOfType <UnityStandardAssets.ImageEffects.BloomOptimized>();
			foreach(UnityStandardAssets.ImageEffects.BloomOptimized i in camers){
				if(bloom){
					i.enabled = true;
				}else{
					i.enabled = false;
				}
			}
			AudioSource[] childs = FindObjectsOfType  <AudioSource>();
			
			foreach (AudioSource ch in childs)
			{
				if(sound == true){
					
					ch.mute = false;
				}else{
					
					ch.mute = true;
				}
			}
			
			ObscuredPrefs.Save();
		}
		/// <summary>
		/// Handler for "videoReady". It enables or hides the video buttons on the result screen and
		/// in the shop.
		/// </summary>
		void ReadyVideo(bool ready){
			canShowVideo = ready;
		}
		
		/// <summary>
		/// Runs after a rewarded video. After the x2 button of a win the same reward plus bonus is
		/// credited a second time, and only then are both values doubled for display. For example,
		/// with reward 3000 and bonus 500, 3500 more is added and the screen shows +6000, +1000 and
		/// +7000. Doubling first would credit 7000. Any other video, a loss's or the shop's free
		/// coins, grants a flat 2000, which a lost result shows as its reward.
		/// </summary>
		void IShowedVideo(){
			
			
			if(win && videoX2){
				SetMany(reward+bonus);
				reward = reward*2;
				bonus = bonus*2;
			}else{
				SetMany(2000);
				if(!win) reward = 2000;
			}
			// Cleared so that a later video, such as one from the shop, takes the flat-grant
			// branch. GetMany then reloads the balance that SetMany just stored.
			videoX2 = false;
			GetMany ();
		}
		/// <summary>
		/// Subscribes the handlers. OnDisable removes each one with the same event name and
		/// delegate, so a disabled object gets no more callbacks.
		/// </summary>
		void OnEnable () {
			Messenger<int>.AddListener("beginJob",JobsManager);
			Messenger<float,bool,int>.AddListener("resultJob",ResultManager);
			Messenger<bool>.AddListener("guipause",ShowPause);
			Messenger<bool>.AddListener("videoReady",ReadyVideo);
			Messenger.AddListener("ididSowVideo",IShowedVideo);
			Messenger<bool>.AddListener("mute",SetMute);
			Messenger.AddListener("reloadMany",GetMany);
			Messenger<GameObject,bool>.AddListener("sitInCar?",showSitInCar);
			Messenger.AddListener("choseLang",ChoseLang);
		}
		
		void OnDisable () {
			Messenger<int>.RemoveListener("beginJob",JobsManager);
			Messenger<float,bool,int>.RemoveListener("resultJob",ResultManager);
			Messenger<bool>.RemoveListener("guipause",ShowPause);
			Messenger<bool>.RemoveListener("videoReady",ReadyVideo);	
			Messenger.RemoveListener("ididSowVideo",IShowedVideo);
			Messenger<bool>.RemoveListener("mute",SetMute);
			Messenger.RemoveListener("reloadMany",GetMany);
			Messenger<GameObject,bool>.RemoveListener("sitInCar?",showSitInCar);
			Messenger.RemoveListener("choseLang",ChoseLang);
		}
		/// <summary>
		/// Handler for "choseLang". It reloads the saved language into the localization manager.
		/// The pause screen's back button saves the language with SetSettings before it broadcasts
		/// this event, so the new choice is read here.
		/// </summary>
		void ChoseLang () {
			if(!ObscuredPrefs.HasKey("lang")){
				ObscuredPrefs.SetString("lang","en");
				lang = "en";
				// The language stays "en" until the player picks another one.
			}else{
				lang = ObscuredPrefs.GetString("lang");
			}
			langManager = LanguageManager.Instance; 
			langManager.ChangeLanguage(lang);
		}
		/// <summary>
		/// Stores the car and whether to offer the prompt. OnGUI later sends this same object back
		/// with "sitInCar" when the button is pressed.
		/// </summary>
		void showSitInCar(GameObject carSit,bool showSitIncarGUI){
			GUISitInCAr = showSitIncarGUI;
			CarSit = carSit;
		}
		/// <summary>
		/// Acts only while the sound setting is on. A broadcast of "mute" false therefore cannot
		/// unmute audio the player switched off, while a broadcast of true still mutes it.
		/// </summary>
		void SetMute(bool mute){
			if(sound){
			AudioSource[] childs = FindObjectsOfType   <AudioSource>();
			
			foreach (AudioSource ch in childs)
			{
					ch.mute = mute;
			}
			}
		}
		/// <summary>
		/// Handler for "guipause". It opens the pause screen and first rereads the control scheme
		/// from prefs, so the control button shows the saved value.
		/// </summary>
		void ShowPause(bool showPause){
			if(!ObscuredPrefs.HasKey("typeControl")){
				ObscuredPrefs.SetInt("typeControl",1);
				typeControl = 1;
			}else{
				typeControl = ObscuredPrefs.GetInt("typeControl");
			}
			switch(typeControl){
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
			pauseGUI = true;
		}
		/// <summary>
		/// Handler for "resultJob". It opens the result screen and credits a win at once, and asks
		/// the ad layer whether a video can be shown.
		/// </summary>
		void ResultManager (float promotion,bool success,int loseMes)  
		{
			
			Messenger<string>.Broadcast ("adsAction", "can show video");
			// The cast truncates toward zero, so a promotion of 512.9 becomes a bonus of 512.
			bonus = (int)promotion;
			resultGUI = true;
			win = success;
			videoX2 = false;
			if(win == true){
				Messenger<string>.Broadcast ("adsAction", "show int");
				strWin = langManager.GetTextValue ("jobWin");
				strLose = string.Empty;
				strFree = langManager.GetTextValue ("btnX2Reward");
				// A win always uses RaceReward, whatever the job was. With reward 3000 and bonus
				// 250, SetMany adds 3250 and the table shows +3000, +250 and +3250.
				reward = RaceReward;
				SetMany(reward+bonus);
			}else{
				strWin = langManager.GetTextValue ("jobLose");
				// loseMes 1 shows the time-out text and 2 the kill text, which also sets killMan.
				// Any other value leaves strLose as the last result left it.
				if(loseMes == 1){
					strLose = langManager.GetTextValue ("jobLoseTime");
				}else if(loseMes == 2){
					strLose = langManager.GetTextValue ("jobKillMan");
					killMan = true;
				}
				// A loss credits nothing here. The x2 button then offers 2000 coins, which
				// IShowedVideo grants because win is false.
				strFree = langManager.GetTextValue ("jobGet")+" 2000";
				reward = 0;
				
				
			}
		}
		/// <summary>
		/// The order matters. The click AudioSource must exist before SoundPlay is called,
		/// SetFontSize must scale the styles exactly once, and GetSettings sets langManager, which
		/// the screens need.
		/// </summary>
		void Start(){
			clickSound = gameObject.AddComponent<AudioSource>();
			clickSound.clip = clickClip;
			SetFontSize();
			GetMany();
			GetSettings();
		}
		
		/// <summary>
		/// Refreshes many from prefs. When no balance is stored yet, it stores and uses 0.
		/// </summary>
		void GetMany(){
			if(!ObscuredPrefs.HasKey("Many")){
				  ObscuredPrefs.SetInt("Many",0);
					ObscuredPrefs.Save();
				  many = 0;
				}else{ 
					many = ObscuredPrefs.GetInt("Many");
				}
		}
		
		/// <summary>
		/// Adds countMany to the stored balance and saves it. For example, a stored 1000 plus 3500
		/// saves 4500. With no stored key the balance simply becomes countMany. Nothing limits the
		/// amount, so a negative value lowers the balance.
		/// </summary>
		void SetMany(ObscuredInt countMany){
			if(!ObscuredPrefs.HasKey("Many")){
				  ObscuredPrefs.SetInt("Many",countMany);
					ObscuredPrefs.Save();
				  many = countMany;
				}else{
					many = ObscuredPrefs.GetInt("Many");
					many = many + countMany;
					ObscuredPrefs.SetInt("Many",many);
					ObscuredPrefs.Save();
				}
		}
		
		/// <summary>
		/// Picks the multiplier from Screen.width and multiplies each style's current font size by
		/// it, truncating. For example, at 1280 px the factor is 2.2 and size 20 becomes 44. The
		/// multiply works from the current size, so a second call would scale the styles again.
		/// </summary>
		void SetFontSize(){
			
			int s = Screen.width;
			
			if( s <= 480){
				coofSizeFont = 1f;
			}else if( s <= 800){
				coofSizeFont 	= 1.4f;
			}else if( s <= 854){
				coofSizeFont 	= 1.4f;
			}else if( s <= 960){
				coofSizeFont 	= 1.8f;
			}else if( s <= 1024){
				coofSizeFont	= 2f;
			}else if( s <= 1136){
				coofSizeFont	= 2f;
			}else if( s <= 1280){
				coofSizeFont	= 2.2f;
			}else if( s <= 1920){
				coofSizeFont = 2.6f;
			}else if( s <= 2560){
				coofSizeFont = 3f;
			}else if( s <= 100000){
				coofSizeFont = 3.6f;
			}
			// These styles are scaled inline, and the rest below go through GetFontSize, which
			// repeats the same width brackets.
			stlAboutJob.fontSize = (int)(stlAboutJob.fontSize*coofSizeFont);
			stlButtonStart.fontSize = (int)(stlButtonStart.fontSize*coofSizeFont);
			stlButtonBack.fontSize = (int)(stlButtonBack.fontSize*coofSizeFont);
			stlButtonX2.fontSize = (int)(stlButtonX2.fontSize*coofSizeFont);
			stlBuyMany.fontSize = (int)(stlBuyMany.fontSize*coofSizeFont);
			stlMany.fontSize = (int)(stlMany.fontSize*coofSizeFont);
			stlNameJob.fontSize = (int)(stlNameJob.fontSize*coofSizeFont);
			stlResult.fontSize = (int)(stlResult.fontSize*coofSizeFont);
			stlResultAll.fontSize = (int)(stlResultAll.fontSize*coofSizeFont);
			stlResultAllLight.fontSize = (int)(stlResultAllLight.fontSize*coofSizeFont);
			stlResultLight.fontSize = (int)(stlResultLight.fontSize*coofSizeFont);
			stlRewardUnder.fontSize = (int)(stlRewardUnder.fontSize*coofSizeFont);
			stlWin.fontSize = (int)(stlWin.fontSize*coofSizeFont);
			
			GetFontSize (stlLightFon);
			GetFontSize (strBuyManyPlane1);
			GetFontSize (strBuyManyImg);
			GetFontSize (strNowPrice);
			GetFontSize (strSalePrice);
			GetFontSize (stlBuyPrice);
			GetFontSize (stlEmpty);
			GetFontSize (stlRuletkaMany);
			GetFontSize (stlManyLight);
			GetFontSize (stlManyNoLight);
			GetFontSize (stlButtonSeeAds);
			GetFontSize (stlFreeManyAbout);
			GetFontSize (stlFreeManyLogo);
			GetFontSize (stlSettingName);
			GetFontSize (stlNameSettings);
			GetFontSize (stlValueSettings);
			GetFontSize (stlSitInCar);
			GetFontSize (stlButtonMenu);
		}
		
		/// <summary>
		/// Scales one style by the width bracket. It also overwrites coofSizeFont, but with the
		/// same value SetFontSize chose.
		/// </summary>
		void GetFontSize(GUIStyle stl){
			
			int s = Screen.width;
			
			if( s <= 480){
				coofSizeFont = 1f;
			}else if( s <= 800){
				coofSizeFont 	= 1.4f;
			}else if( s <= 854){
				coofSizeFont 	= 1.4f;
			}else if( s <= 960){
				coofSizeFont 	= 1.8f;
			}else if( s <= 1024){
				coofSizeFont	= 2f;
			}else if( s <= 1136){
				coofSizeFont	= 2f;
			}else if( s <= 1280){
				coofSizeFont	= 2.2f;
			}else if( s <= 1920){
				coofSizeFont = 2.6f;
			}else if( s <= 2560){
				coofSizeFont = 3f;
			}else if( s <= 100000){
				coofSizeFont = 3.6f;
			}
			stl.fontSize = (int)(stl.fontSize*coofSizeFont);
			
		}
		/// <summary>
		/// Handler for "beginJob". It freezes the game and fills the briefing for job codes 1 to 4
		/// (race, delivery, inst, taxi). Any other code still broadcasts "load" and sets the time
		/// scale to 0, but opens no screen.
		/// </summary>
		void JobsManager(int codeJobs)  
		{
			Messenger<string>.Broadcast ("adsAction", "load");
			Time.timeScale = 0;
			switch(codeJobs){
				case 1:
					reward = RaceReward;
					nameJob = langManager.GetTextValue ("jobRaceToPoint"); 
					aboutJob = langManager.GetTextValue ("jobRaceToPointAbout"); 
					codeJob = 1;
					beginGUI = true;
				break;
				case 2:
					reward = DeveleryReward;
					nameJob = langManager.GetTextValue ("jobDevelery"); 
					aboutJob = langManager.GetTextValue ("jobDeveleryAbout"); 
					codeJob = 2;
					beginGUI = true;
				break;
				case 3:
					reward = InstReward;
					nameJob = langManager.GetTextValue ("jobInst"); 
					aboutJob = langManager.GetTextValue ("jobInstAbout"); 
					codeJob = 3;
					beginGUI = true;
				break;
				case 4:
					reward = TaxiReward;
					nameJob = langManager.GetTextValue ("jobTaxi"); 
					aboutJob = langManager.GetTextValue ("jobTaxiAbout"); 
					codeJob = 4;
					beginGUI = true;
				break;
				
			}
		}
		
		
		/// <summary>
		/// The sit-in-car button is drawn first and can appear together with any screen except the
		/// pause screen. Its rectangle is centered: at 1920x1080 it is 1080 wide at x 420 and y
		/// 432.
		/// </summary>
		void OnGUI() 
		{
			
			if(GUISitInCAr)
			{
				if(!pauseGUI){
					if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.5f,Screen.height *0.4f,Screen.height,Screen.height*0.2f), langManager.GetTextValue ("txtSitInCar"), stlSitInCar))
					{
						
						GUISitInCAr = false;
						Messenger<GameObject>.Broadcast ("sitInCar",CarSit);
						
						// FindGameObjectWithTag returns null when no active object is tagged
						// "fpc", so such an object must exist when this button is pressed.
						GameObject.FindGameObjectWithTag("fpc").SetActive(false);
						
					} 
				}
			}
			if(beginGUI){
				BeginGUI();
			}else if(resultGUI){
				ResultGUI();
			}else if(freeMany){
				FreeMany ();
			}else if(buyMany){
				BuyMany ();
			}else if(pauseGUI){
				GUIPause ();
			}
			
			 
		}
		
		/// <summary>
		/// Pause screen. The left column holds the four toggles and the right column the language,
		/// control and quality buttons. Only the control choice is saved right away. The others are
		/// applied by SetSettings when the player leaves through Back, Restart or Menu.
		/// </summary>
		void GUIPause(){
			
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height), string.Empty , stlFonBlack);
			
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height*0.08f), string.Empty , stlPlaneBlack);
			GUI.Box (new Rect(0, Screen.height*0.9f, Screen.width ,Screen.height*0.1f), string.Empty , stlPlaneBlack);
			
			GUI.Box (new Rect(0, 0, Screen.width-Screen.height*0.18f ,Screen.height*0.08f), string.Empty + many  , stlMany);
			
			GUI.Box (new Rect(0, Screen.height*0.1f, Screen.width*0.49f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(0, Screen.height*0.3f, Screen.width*0.49f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(0, Screen.height*0.5f, Screen.width*0.49f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(0, Screen.height*0.7f, Screen.width*0.49f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(Screen.width*0.5f, Screen.height*0.1f, Screen.width*0.5f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(Screen.width*0.5f, Screen.height*0.3f, Screen.width*0.5f ,Screen.height*0.18f), string.Empty , stlLightFon);
			GUI.Box (new Rect(Screen.width*0.5f, Screen.height*0.5f, Screen.width*0.5f ,Screen.height*0.18f), string.Empty , stlLightFon);
			
			
			
			// Opens the shop and sets backMes to 3, so the shop's back button returns here.
			// pauseGUI is cleared because OnGUI would otherwise keep drawing the shop, which comes
			// earlier in its order.
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.16f, 0,Screen.height*0.16f,Screen.height*0.08f), string.Empty, stlBuyMany))
			{
				beginGUI = false;
				buyMany = true;
				backMes = 3;
				pauseGUI = false;
			}
			
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnRestart"), stlButtonBack))
			{
				
				Messenger<string>.Broadcast ("adsAction", "show int");
				SetSettings();
				// Time.timeScale is global and is not reset by loading a scene, so it is restored
				// before the scene reloads.
				Time.timeScale = 1.0f;
				Application.LoadLevel(Application.loadedLevelName);
			}  
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnBack"), stlButtonStart))
			{
				Time.timeScale = 1.0f;
				Messenger<bool>.Broadcast("guipause",false);
				// Cleared after the broadcast because ShowPause, which handles "guipause" on this
				// object, sets pauseGUI to true.
				pauseGUI = false;
				SetSettings();
				Messenger.Broadcast("choseLang");
			}  
			 
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.175f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnInMenu"),stlButtonMenu))
			{
				SetSettings();
				Time.timeScale = 1.0f;
				Application.LoadLevel("load");
			} 
			
			GUI.Box(new Rect((Screen.width *0.01f),Screen.height*0.1f,Screen.width *0.4f,Screen.height*0.18f),langManager.GetTextValue ("setMusic"),stlNameSettings);
			GUI.Box(new Rect((Screen.width *0.01f),Screen.height*0.3f,Screen.width *0.4f,Screen.height*0.18f),langManager.GetTextValue ("setSound"),stlNameSettings);
			GUI.Box(new Rect((Screen.width *0.01f),Screen.height*0.5f,Screen.width *0.4f,Screen.height*0.18f),langManager.GetTextValue ("setShadows"),stlNameSettings);
			GUI.Box(new Rect((Screen.width *0.01f),Screen.height*0.7f,Screen.width *0.4f,Screen.height*0.18f),langManager.GetTextValue ("setBloom"),stlNameSettings);
			
			GUI.Box(new Rect((Screen.width *0.51f),Screen.height*0.1f,Screen.width *0.25f,Screen.height*0.18f),langManager.GetTextValue ("setLang"),stlNameSettings);
			GUI.Box(new Rect((Screen.width *0.51f),Screen.height*0.3f,Screen.width *0.25f,Screen.height*0.18f),langManager.GetTextValue ("setTypeControl"),stlNameSettings);
			GUI.Box(new Rect((Screen.width *0.51f),Screen.height*0.5f,Screen.width *0.25f,Screen.height*0.18f),langManager.GetTextValue ("setQuality"),stlNameSettings);
			
			// These toggles change only the flag and its style. The game state is updated when
			// SetSettings runs.
			if(GUI.Button(new Rect(Screen.width *0.5f - Screen.height*0.2f,Screen.height*0.12f,Screen.height*0.14f,Screen.height*0.14f),string.Empty,stlMusic)){
				if(music){
					music = false;
					stlMusic = stlOff;
				}else{
					music = true;
					stlMusic = stlOn;
				}
			}
			if(GUI.Button(new Rect(Screen.width *0.5f - Screen.height*0.2f,Screen.height*0.32f,Screen.height*0.14f,Screen.height*0.14f),string.Empty,stlSound)){
				if(sound){
					sound = false;
					stlSound = stlOff;
				}else{
					sound = true;
					stlSound = stlOn;
				}
			}
			if(GUI.Button(new Rect(Screen.width *0.5f - Screen.height*0.2f,Screen.height*0.52f,Screen.height*0.14f,Screen.height*0.14f),string.Empty,stlShadows)){
				if(shadows){
					shadows = false;
					stlShadows = stlOff;
				}else{
					shadows = true;
					stlShadows = stlOn;
				}
			}
			if(GUI.Button(new Rect(Screen.width *0.5f - Screen.height*0.2f,Screen.height*0.72f,Screen.height*0.14f,Screen.height*0.14f),string.Empty,stlBloom)){
				if(bloom){
					bloom = false;
					stlBloom = stlOff;
				}else{
					bloom = true;
					stlBloom = stlOn;
				}
			}
			
			// Cycles through nameLang using counLang, which is 1-based. If the language is "ru",
			// counLang is forced to 2 and the increment to 3 wraps it to 1, giving "en". From "en"
			// with counLang 1 it moves to 2, giving "ru". The control and quality names are
			// fetched again in the new language.
			if(GUI.Button(new Rect(Screen.width *0.75f,Screen.height*0.12f,Screen.width *0.24f,Screen.height*0.14f),langManager.GetTextValue ("setLangName"),stlValueSettings)){
				if(lang == "ru"){
					counLang = 2;
				}
				counLang++;
				if(counLang > nameLang.Length){
					counLang = 1;
				}
				langManager = LanguageManager.Instance; 
				langManager.ChangeLanguage(nameLang[(counLang-1)]);
				lang = nameLang[(counLang-1)];
				
				
				switch(typeControl){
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
				switch(quality){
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
			// Cycles 1, 2, 3 and back to 1, saves the value at once and broadcasts it zero-based,
			// so scheme 3 is sent as 2.
			if(GUI.Button(new Rect(Screen.width *0.75f,Screen.height*0.32f,Screen.width *0.24f,Screen.height*0.14f),controlName,stlValueSettings)){
				typeControl++;
				if(typeControl > 3){
					typeControl = 1;
				}
				switch(typeControl){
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
				Debug.LogError(typeControl);
				ObscuredPrefs.SetInt("typeControl",typeControl);
				ObscuredPrefs.Save();
				Messenger<int>.Broadcast("typeControl", (typeControl-1)); 
			}
			// Cycles 1, 2, 3 and back to 1. The level is applied by SetSettings when the pause
			// screen closes.
			if(GUI.Button(new Rect(Screen.width *0.75f,Screen.height*0.52f,Screen.width *0.24f,Screen.height*0.14f),qualityName,stlValueSettings)){
				quality++;
				if(quality > 3){
					quality = 1;
				}
				switch(quality){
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
		}
		/// <summary>
		/// Current 1-based position in nameLang, used only by the language button.
		/// </summary>
		private int counLang = 1;
		/// <summary>
		/// Job briefing, shown while the game is frozen by JobsManager. Back resumes play without
		/// starting the job. Start resumes play and broadcasts the begin event for codeJob.
		/// </summary>
		void BeginGUI() 
		{
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height), string.Empty , stlFonBlack);
			
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height*0.08f), string.Empty , stlPlaneBlack);
			GUI.Box (new Rect(0, Screen.height*0.9f, Screen.width ,Screen.height*0.1f), string.Empty , stlPlaneBlack);
			
			GUI.Box (new Rect(0, Screen.height*0.15f, Screen.width ,Screen.height*0.15f), nameJob , stlNameJob);
			GUI.Box (new Rect(Screen.width*0.1f, Screen.height*0.3f, Screen.width*0.8f ,Screen.height*0.67f), aboutJob , stlAboutJob); 
			GUI.Box (new Rect(Screen.width*0.2f, Screen.height*0.9f, Screen.width*0.6f,Screen.height*0.1f), langManager.GetTextValue ("txtReward")+": "+reward , stlRewardUnder);
			GUI.Box (new Rect(0, 0, Screen.width-Screen.height*0.18f ,Screen.height*0.08f), string.Empty + many , stlMany);
			
			// Shop button. backMes 1 makes the shop's back button reopen this briefing.
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.16f, 0,Screen.height*0.16f,Screen.height*0.08f), string.Empty, stlBuyMany))
			{
				beginGUI = false;
				buyMany = true;
				backMes = 1;
			}
			
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnBack"), stlButtonBack))
			{
				beginGUI = false;
				pauseGUI = false;
				Messenger<bool>.Broadcast("showCarGUI",true);
				Time.timeScale = 1.0f;
				Messenger<bool>.Broadcast("mute",false);
			}  
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnStart"), stlButtonStart))
			{
				Messenger<bool>.Broadcast("mute",false);
				pauseGUI = false;
				Messenger<bool>.Broadcast("showCarGUI",true);
				
				// For a codeJob outside 1 to 4 no case matches, so the briefing stays open and the
				// time scale stays 0, although the mute and car GUI broadcasts above have already
				// gone out.
				switch(codeJob){
					case 1:
						beginGUI = false;
						Time.timeScale = 1.0f;
						Messenger.Broadcast("raceToPointBegin");
						Messenger<bool>.Broadcast("showCarGUI",true);
					break;
					case 2:
						beginGUI = false;
						Time.timeScale = 1.0f;
						Messenger.Broadcast("DeveleryBegin");
						Messenger<bool>.Broadcast("showCarGUI",true);
					break;
					case 3:
						beginGUI = false;
						Time.timeScale = 1.0f;
						Messenger.Broadcast("InstBegin");
						Messenger<bool>.Broadcast("showCarGUI",true);
					break;
					case 4:
						beginGUI = false;
						Time.timeScale = 1.0f;
						Messenger.Broadcast("TaxiBegin");
						Messenger<bool>.Broadcast("showCarGUI",true);
					break;
				}
			}  
		}
		/// <summary>
		/// Job result screen. The x2 button asks for a rewarded video and sets videoX2, which
		/// IShowedVideo reads later. Continue resumes play. Restart broadcasts the begin event for
		/// the same codeJob. A kill result shows only the headline texts and Continue.
		/// </summary>
		void ResultGUI() 
		{
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height), string.Empty , stlFonBlack);
			GUI.Box (new Rect(0, Screen.height*0.9f, Screen.width ,Screen.height*0.1f), string.Empty , stlPlaneBlack);
			
			if(!killMan && canShowVideo){
				if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.7f, Screen.height*0.1f), strFree, stlButtonX2))
				{
					canShowVideo = false;
					// On a loss this flag is also set, but IShowedVideo still grants the flat 2000
					// because win is false.
					videoX2 = true;
					Messenger<string>.Broadcast ("adsAction", "show video");
				}  
			}
			
			
			
			GUI.Box (new Rect(0, Screen.height*0.02f, Screen.width ,Screen.height*0.15f), strWin , stlWin);
			GUI.Box (new Rect(0, Screen.height*0.17f, Screen.width ,Screen.height*0.1f), strLose , stlResultLight); 
			if(!killMan){
				GUI.Box (new Rect(Screen.width*0.2f, Screen.height*0.28f, Screen.width*0.4f,Screen.height*0.15f), string.Empty , stlPlaneBlack);
				GUI.Box (new Rect(Screen.width*0.2f, Screen.height*0.45f, Screen.width*0.4f,Screen.height*0.15f), string.Empty , stlPlaneBlack);
				GUI.Box (new Rect(Screen.width*0.2f, Screen.height*0.62f, Screen.width*0.4f,Screen.height*0.15f), string.Empty , stlPlaneBlack); 
				
				
				GUI.Box (new Rect(Screen.width*0.22f, Screen.height*0.28f, Screen.width*0.38f,Screen.height*0.15f), langManager.GetTextValue ("txtReward") , stlResult);
				GUI.Box (new Rect(Screen.width*0.22f, Screen.height*0.45f, Screen.width*0.38f,Screen.height*0.15f), langManager.GetTextValue ("txtBonusTime") , stlResult);
				GUI.Box (new Rect(Screen.width*0.22f, Screen.height*0.62f, Screen.width*0.38f,Screen.height*0.15f), langManager.GetTextValue ("txtResult") , stlResultAll); 
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.28f, Screen.width*0.18f,Screen.height*0.15f), string.Empty , stlPlaneBlackLight);
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.45f, Screen.width*0.18f,Screen.height*0.15f), string.Empty , stlPlaneBlackLight);
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.62f, Screen.width*0.18f,Screen.height*0.15f), string.Empty , stlPlaneBlackLight);
				
				
				// The displayed values come from reward and bonus, so after an x2 video they show
				// the doubled figures that IShowedVideo set.
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.28f, Screen.width*0.18f,Screen.height*0.15f),"+"+ reward , stlResultLight);
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.45f, Screen.width*0.18f,Screen.height*0.15f), "+"+bonus , stlResultLight);
				GUI.Box (new Rect(Screen.width*0.62f, Screen.height*0.62f, Screen.width*0.18f,Screen.height*0.15f),"+"+ (reward+bonus) , stlResultAllLight);
			}
				 
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnContinue"), stlButtonStart))
			{
				Messenger<bool>.Broadcast("mute",false);
				Time.timeScale = 1.0f;
				Messenger<bool>.Broadcast("showCarGUI",true);
				resultGUI = false;
				// Cleared here so the next result shows the reward table and the x2 and Restart
				// buttons again.
				killMan = false;
				pauseGUI = false;
				
			}  
			if(!killMan){
				if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnRestart"), stlButtonBack))
				{
					Messenger<string>.Broadcast ("adsAction", "load");
					resultGUI = false;
					Messenger<bool>.Broadcast("mute",false);
					pauseGUI = false;
					Messenger<bool>.Broadcast("showCarGUI",true); 
					// Same begin events as the briefing's Start button, so a finished job is
					// repeated with the same codeJob.
					switch(codeJob){
						case 1:
							beginGUI = false;
							Time.timeScale = 1.0f;
							Messenger.Broadcast("raceToPointBegin");
							Messenger<bool>.Broadcast("showCarGUI",true);
						break;
						case 2:
							beginGUI = false;
							Time.timeScale = 1.0f;
							Messenger.Broadcast("DeveleryBegin");
							Messenger<bool>.Broadcast("showCarGUI",true);
						break;
						case 3:
							beginGUI = false;
							Time.timeScale = 1.0f;
							Messenger.Broadcast("InstBegin");
							Messenger<bool>.Broadcast("showCarGUI",true);
						break;
						case 4:
							beginGUI = false;
							Time.timeScale = 1.0f;
							Messenger.Broadcast("TaxiBegin");
							Messenger<bool>.Broadcast("showCarGUI",true);
						break;
					}
				}   
			} 
		}
		/// <summary>
		/// Free-coins offer screen. Both watch-ad buttons reopen the result screen, mark the video
		/// as used and request a video. The grant of 2000 is made in IShowedVideo when the video
		/// ends.
		/// </summary>
		void FreeMany() 
		{
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height), string.Empty , stlFonBlack);
			
			GUI.Box (new Rect(0, Screen.height*0.9f, Screen.width ,Screen.height*0.1f), string.Empty , stlPlaneBlack);
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height*0.08f), string.Empty , stlPlaneBlack);
			
				
			GUI.Box (new Rect(0, 0, Screen.width-Screen.height*0.18f ,Screen.height*0.08f), string.Empty + many , stlMany);
			// Opens the shop with backMes 4, so its back button reopens the result screen with the
			// pause screen closed.
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.16f, 0,Screen.height*0.16f,Screen.height*0.08f), string.Empty, stlBuyMany))
			{
				freeMany = false;
				resultGUI = false;
				buyMany = true;
				backMes = 4;
			}  
			
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnBack"), stlButtonBack))
			{
				freeMany = false;
				resultGUI = true;
			}  
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.35f, Screen.height*0.9f, Screen.height*0.35f, Screen.height*0.1f), langManager.GetTextValue ("btnSeeAds"), stlButtonStart))
			{
				freeMany = false;
				resultGUI = true;
				SoundPlay("click",true);
				paidCoins = true;
				canShowVideo = false;
				Messenger<string>.Broadcast ("adsAction", "show video");
			}
			if(GUI.Button(new Rect(Screen.width*0.5f + (Screen.width*0.5f - Screen.height*0.6f)/2f, Screen.height*0.9f - Screen.width*0.11f, Screen.height*0.6f, Screen.height*0.15f), langManager.GetTextValue ("btnSeeAds"), stlButtonSeeAds))
			{
				freeMany = false;
				resultGUI = true;
				SoundPlay("click",true);
				paidCoins = true;
				canShowVideo = false;
				Messenger<string>.Broadcast ("adsAction", "show video");
			}  
			
			
			GUI.Box (new Rect(0,(Screen.height-Screen.width*0.5f)/2f, Screen.width*0.5f ,Screen.width*0.5f), string.Empty , stlFreeManyLogo);
			GUI.Box (new Rect(Screen.width*0.5f,Screen.height*0.1f, Screen.width*0.5f ,Screen.height*0.82f - Screen.width*0.1f), langManager.GetTextValue ("txtSeeAdsGetFreeMany")+" "+2000 , stlFreeManyAbout);
		}
		
		/// <summary>
		/// Coin shop. The back button reopens the screen recorded in backMes. The paid tab draws
		/// the packages through PaidCoints. The free tab offers a video worth 2000 coins.
		/// </summary>
		void BuyMany() 
		{
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height), string.Empty , stlFonBlack);
			
			GUI.Box (new Rect(0, 0, Screen.width ,Screen.height*0.08f), string.Empty , stlPlaneBlack);
			GUI.Box (new Rect(0, Screen.height*0.9f, Screen.width ,Screen.height*0.1f), string.Empty , stlPlaneBlack);
			
			GUI.Box (new Rect(0, 0, Screen.width-Screen.height*0.18f ,Screen.height*0.08f), string.Empty + many , stlMany);
			if(GUI.Button(new Rect(Screen.width- Screen.height*0.16f, 0,Screen.height*0.16f,Screen.height*0.08f), string.Empty, stlBackBuyMany))
			{
				if(backMes == 1){
					beginGUI = true;
				}else if(backMes == 2){
					resultGUI = true;
				}else if(backMes == 3){
					pauseGUI = true;
				}else if(backMes == 4){
					resultGUI = true;
					pauseGUI = false;
				}
				buyMany = false;
			}
			
			
			
			// On the paid tab, the free tab's button only appears while a video is ready.
			// Otherwise the free tab is reached through the free tile in PaidCoints, which has the
			// same condition.
			if(paidCoins){
				if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue ("btnBuyCoints"), stlManyLight))
				{
					SoundPlay("click",true);
					paidCoins = true;
				} 
				if(canShowVideo){
					if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue ("btnFreeCoints"), stlManyNoLight))
					{
						SoundPlay("click",true);
						paidCoins = false;
					} 
				}
				PaidCoints ();
			}else{
				if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue ("btnBuyCoints"), stlManyNoLight))
				{
					SoundPlay("click",true);
					paidCoins = true;
				} 
				if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.9f, Screen.width*0.5f, Screen.height*0.1f), langManager.GetTextValue ("btnFreeCoints"), stlManyLight))
				{
					SoundPlay("click",true);
					paidCoins = false;
				} 
				// Switches back to the paid tab before requesting the video. videoX2 is false at
				// this point, so IShowedVideo grants the flat 2000.
				if(GUI.Button(new Rect(Screen.width*0.5f + (Screen.width*0.5f - Screen.height*0.6f)/2f, Screen.height*0.9f - Screen.width*0.11f, Screen.height*0.6f, Screen.height*0.15f), langManager.GetTextValue ("btnSeeAds"), stlButtonSeeAds))
				{
					SoundPlay("click",true);
					paidCoins = true;		
					canShowVideo = false;
					Messenger<string>.Broadcast ("adsAction", "show video"); 
				}  
				GUI.Box (new Rect(0,(Screen.height-Screen.width*0.5f)/2f, Screen.width*0.5f ,Screen.width*0.5f), string.Empty , stlFreeManyLogo);
				GUI.Box (new Rect(Screen.width*0.5f,Screen.height*0.1f, Screen.width*0.5f ,Screen.height*0.82f - Screen.width*0.1f), langManager.GetTextValue ("txtSeeAdsGetFreeMany")+" "+2000 , stlFreeManyAbout);
			}
		}
		
		
		/// <summary>
		/// Draws a grid of up to six tiles, three columns by two rows, each 0.3 by 0.2 of the
		/// screen width. Columns are spaced by a gap of (W - 0.9W) / 4 = 0.025W, so at W = 1920 the
		/// tiles start at x 48, 672 and 1296. Each package tile only broadcasts "buy" with its id
		/// string and credits no coins here.
		/// </summary>
		void PaidCoints() 
		{
			float s  = (Screen.width - Screen.width*0.9f)/4f;
			// Splits the height left between the top bar and the bottom bar, after two tile rows,
			// into thirds. At 1920x1080 that is (885.6 - 768) / 3 = 39.2, so row one starts at
			// 39.2 + 86.4 = 125.6.
			float s1 = (Screen.height*0.82f - Screen.width*0.4f)/3f +  Screen.height*0.08f;
			GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
			GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
			GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.05f, Screen.width*0.1f ,Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.008f, Screen.width*0.292f ,Screen.width*0.05f), "1,500,000" , strNowPrice);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), "1,000,000" , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), string.Empty , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.1f, Screen.width*0.2f ,Screen.width*0.1f), "7$" , stlBuyPrice); 
			if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
			{
				SoundPlay("click",true);
				Messenger<string>.Broadcast ("buy", "1500k");
			} 
			s  = (Screen.width - Screen.width*0.9f)/4f*2f + Screen.width*0.3f;
			GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
			GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
			GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.05f, Screen.width*0.1f ,Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.008f, Screen.width*0.292f ,Screen.width*0.05f), "500,000" , strNowPrice);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), "400,000" , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), string.Empty , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.1f, Screen.width*0.2f ,Screen.width*0.1f), "4.9$" , stlBuyPrice); 
			if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
			{
				SoundPlay("click",true);
				Messenger<string>.Broadcast ("buy", "500k");
			} 
			s = (Screen.width - Screen.width*0.9f)/4f*3f  + Screen.width*0.6f;
			GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
			GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
			GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.05f, Screen.width*0.1f ,Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.008f, Screen.width*0.292f ,Screen.width*0.05f), "150,000" , strNowPrice);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), "120,000" , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), string.Empty , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.1f, Screen.width*0.2f ,Screen.width*0.1f), "2.5$" , stlBuyPrice); 
			if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
			{
				SoundPlay("click",true);
				Messenger<string>.Broadcast ("buy", "150k");
			} 
			
			s = (Screen.width - Screen.width*0.9f)/4f;
			// Second row: two gaps, the top bar and one tile height. At 1920x1080 that is 78.4 +
			// 86.4 + 384 = 548.8.
			s1 = (Screen.height*0.82f - Screen.width*0.4f)/3f*2f +  Screen.height*0.08f + Screen.width*0.2f;
			GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
			GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
			GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.05f, Screen.width*0.1f ,Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.008f, Screen.width*0.292f ,Screen.width*0.05f), "75,000" , strNowPrice);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), "50,000" , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), string.Empty , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.1f, Screen.width*0.2f ,Screen.width*0.1f), "1.5$" , stlBuyPrice); 
			if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
			{
				SoundPlay("click",true);
				Messenger<string>.Broadcast ("buy", "75k");
			} 
			s = (Screen.width - Screen.width*0.9f)/4f*2f + Screen.width*0.3f;
			GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
			GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
			GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.05f, Screen.width*0.1f ,Screen.width*0.15f), string.Empty, strBuyManyImg);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.008f, Screen.width*0.292f ,Screen.width*0.05f), "25,000" , strNowPrice);
			GUI.Box (new Rect(s+Screen.width*0.006f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), "20,000" , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.058f, Screen.width*0.15f ,Screen.width*0.05f), string.Empty , strSalePrice);
			GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.1f, Screen.width*0.2f ,Screen.width*0.1f), "0.99$" , stlBuyPrice); 
			if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
			{
				SoundPlay("click",true);
				Messenger<string>.Broadcast ("buy", "25k");
			} 
			// The sixth tile appears only while a video is ready and switches the shop to the free
			// tab instead of buying.
			if(canShowVideo){
				s = (Screen.width - Screen.width*0.9f)/4f*3f + Screen.width*0.6f;
				GUI.Box (new Rect(s, s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty , stlLightFon);
				GUI.Box (new Rect(s+Screen.width*0.002f, s1+Screen.width*0.002f, Screen.width*0.296f ,Screen.width*0.196f), string.Empty, strBuyManyPlane1);
				
				GUI.Box (new Rect(s+Screen.width*0.004f, s1+Screen.width*0.028f, Screen.width*0.2f ,Screen.width*0.1f), langManager.GetTextValue ("btnFreeCoints") , stlSettingName); 
				
				GUI.Box (new Rect(s+Screen.width*0.2f, s1+Screen.width*0.028f, Screen.width*0.1f ,Screen.width*0.1f), string.Empty, stlRuletkaMany);
				if(GUI.Button(new Rect(s,s1, Screen.width*0.3f ,Screen.width*0.2f), string.Empty, stlEmpty))
				{
					SoundPlay("click",true);
					paidCoins = false;
				} 
			}
		}
		/// <summary>
		/// Click sound clip. Start puts it on an AudioSource that it adds to this object.
		/// </summary>
		public AudioClip clickClip;
		AudioSource clickSound;
		/// <summary>
		/// Plays the named sound only while the sound setting is on. Only "click" is handled, and
		/// any other name does nothing.
		/// </summary>
		void SoundPlay(string nameSound,bool playStop){
			switch(nameSound){
				case "click":
					if(sound){
						clickSound.Play();
					}
				break;
			}
		}
	}
}
