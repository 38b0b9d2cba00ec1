using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    [SerializeField]
    private string AdGameId = "YOUR_UNITY_ADS_GAME_ID";
    private int countAds = 1;
    private int adsCount = 1;
    
    public UnityEvent AdFinishedEvent;   // событие - удачный просмотр рекламы
    public UnityEvent AdSkippedEvent;    // событие - реклама пропущена
    // Счетчики
    public int finishedCounter;
    public int skippedCounter;
    private bool IsInterstisialsAdReady;    // готов ли Interstisials
    string place;
    private bool startAdShown;

    /// <summary>
    /// The listener is tied to enable and disable, so a disabled manager gets no adsAction messages
    /// and re-enabling never registers it twice.
    /// </summary>
    private void OnDisable()
    {
        Messenger<string>.RemoveListener("adsAction", ActionManager);
    }

    private void OnEnable()
    {
        Messenger<string>.AddListener("adsAction", ActionManager);
    }

    private void ActionManager(string action)
    {
        switch (action)
        {
            case "show int":                             // Показ видео картинки - в процессе гоночных ивентов
                ShowAds();
                break;
            
            case "load":
                LoadInterstitialAd();
                break;
            
            case "show video":                           // Показ обычного видео
                ShowRewarded();
                place = string.Empty;
                break;
            
            case "can show video":                       // Испускается сообщение о том, что Видео можно запускать
                Messenger<bool>.Broadcast("videoReady", Advertisement.IsReady());
                break;
        }
    }

    private void Start()
    {
        // The manager survives scene loads, so its rotation counters and reward place persist
        // between scenes.
        DontDestroyOnLoad(this);
        InitAdmob();

        // Проверка состония Unity Ads
        if (Advertisement.isSupported && !Advertisement.isInitialized)
            Advertisement.Initialize(AdGameId, false);
    }

    /// <summary>
    /// Once Unity Ads is first ready, one interstitial is shown through the rotation and the no-ads
    /// setting of ShowAds.
    /// </summary>
    private void Update()
    {
        if (!startAdShown && Advertisement.IsReady())
        {
            startAdShown = true;
            ShowAds();
        }
    }

    private void InitAdmob()
    {
        AndroidAdMob.Client.Init(MY_INTERSTISIALS_AD_UNIT_ID);
        AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        AndroidAdMob.Client.SetGender(GoogleGender.MALE);
        AndroidAdMob.Client.SetBirthday(1989, AndroidMonth.FEBRUARY, 18);
        AndroidAdMob.Client.TagForChildDirectedTreatment(false);
        // Handlers are attached before the first load request so an early load completion is not
        // missed.
        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
        AndroidAdMob.Client.LoadInterstitialAd();
    }

    /// <summary> Запуск рекламы вручную </summary>
    public void ShowRewarded()
    {
        string zoneId = "rewardedVideoZone";
        if (Advertisement.IsReady())
        {
            // pause halts the game while the video plays. The outcome is handled in
            // ShowAdsResults.
            var options = new ShowOptions
            {
                pause = true,
                resultCallback = ShowAdsResults
            };
            Advertisement.Show(zoneId, options);
        }
    }

    /// <summary> Запуск рекламы автоматически </summary>
    public void ShowAds()
    {
        // With noAds set nothing is shown and countAds stays where it is.
        if (!ObscuredPrefs.GetBool("noAds"))
        {
            // countAds cycles 1, 2, 3. On 2 it always shows an AdMob interstitial. On 1 and 3 it
            // shows Unity Ads when ready and otherwise falls back to AdMob.
            if (countAds == 2)
            {
                ShowInterstitialAd();
            }
            else
            {
                if (Advertisement.IsReady())
                    Advertisement.Show("defaultVideoAndPictureZone");
                else
                    ShowInterstitialAd();
            }

            countAds++;

            if (countAds > 3)
                countAds = 1;

            adsCount++;
        }
        else
        {
            if (adsCount > 1)
                adsCount = 1;
        }
    }

    /// <summary>
    /// Only a finished video grants the reward, and skips are counted. Whatever the result, the
    /// place is cleared, so it never carries over to the next video.
    /// </summary>
    private void ShowAdsResults(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AdFinishedEvent.Invoke();
            finishedCounter++;

            // "roulette" opens the prize roulette. Any other place, including empty, moves the car
            // to the garage.
            if (place == "roulette")
            {
                // включить рулетку
                if (FindObjectOfType<SmartLocalization.menuGUI>())
                    FindObjectOfType<SmartLocalization.menuGUI>().GoRoulette();
            }
            else
                // убрать баннер "отправить в гараж" и перенести машину
                Messenger.Broadcast("ididSowVideo");
        }
        else if (result == ShowResult.Skipped)
        {
            AdSkippedEvent.Invoke();
            skippedCounter++;
        }
        place = string.Empty;
    }
    /// <summary>
    /// Must be set before the rewarded video finishes, or the reward goes to the garage branch.
    /// </summary>
    public void SetPlace(string _place)
    {
        place = _place;
    }



    /// <summary> MOBILE or PC (AndroidAdMob-Master)
    /// AndroidAdMob-Master начало ****************************************
    /// </summary>
    private void StartInterstitialAd()
    {
        AndroidAdMob.Client.StartInterstitialAd();
    }

    private void LoadInterstitialAd()
    {
        AndroidAdMob.Client.LoadInterstitialAd();
    }

    private void ShowInterstitialAd()
    {
            AndroidAdMob.Client.ShowInterstitialAd();
    }
    
    private void OnInterstisialsLoaded()
    {
        // Cleared again when the interstitial opens, so it reflects only a loaded, unshown ad.
        IsInterstisialsAdReady = true;
    }

    /// <summary>
    /// This event is called when the Interstitial is opened. The shown ad is used up, so the next
    /// one is loaded at once for a later show.
    /// </summary>
    private void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
        LoadInterstitialAd();
    }
    /// AndroidAdMob-Master конец ****************************************
}
