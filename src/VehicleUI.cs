/*
 * Runs one level of a timed driving game. On start it reads the saved sound and control-mode
 * settings, routes its buttons to one click handler, picks the level's obstacle set and countdown,
 * and starts a once-per-second timer coroutine. The match ends in one of two ways: in LateUpdate,
 * when the shared GameConstant.winner flag turns true and the star rating and unlocked level are
 * saved, or in the timer, when the countdown reaches zero. Both paths set GameConstant.gameFinish,
 * which stops the timer, make the vehicle's rigidbody kinematic, and show a result screen.
 */
using UnityEngine;
using System.Collections;

public class VehicleUI : MonoBehaviour {
	public GameObject currentvehicle;
	public GameObject gearBtn;
	public GameObject front;

	public GameObject backBtn;
	public GameObject playBtn;
	public GameObject pauseBtn;
	public GameObject camChangeBtn;
	public GameObject pauseCollider;
	public GameObject timerTxt;

	
	private RaycastHit hit;
	public Camera cm;

	private VehicleController vhCtr;
	public UILabel dlog;
	
	private GameObject firstCam;
	private GameObject secondCam;
	
	public GameObject music;
	public GameObject soundAcc;
	public GameObject breaksnd;
	public GameObject engineSnd;
	public GameObject crashSnd;
	public GameObject timeOutSnd;
	public GameObject levelUpSnd;
	public GameObject gameFinishSnd;

	public GameObject scrPanel;
	public GameObject crashScr;
	public GameObject winnerScr;
	public GameObject timeOutScr;
	public GameObject loading;

	public GameObject homeBtn;
	public GameObject moreGameBtn;
	public GameObject closeBtn;
	public GameObject tryAgainBtn;
	public GameObject NextLvlBtn;
	public GameObject[] obsArr;
	public UILabel lvlTxt;
	public UILabel popUpLvlTxt;

	public GameObject topmoreGameBtn;
	public ArrowDirection arrowObj;
	public GameObject[] lightArr;
	/// <summary>
	/// A value of -1 means no finger is tracked; OnApplicationPause sets the throttle and brake ids
	/// back to -1.
	/// </summary>
	private bool mouseIsUp = true;
	private int acciFingId = -1;
	private int steerFingId = -1;
	private int brkFingId = -1;
	public Transform rightPivat;
	public Transform leftPivat;
	/// <summary>
	/// Counts down. Start sets it to the level's starting seconds and timeIEnum lowers it by one
	/// each second, so at a win it holds the seconds left.
	/// </summary>
	private int baseTime=150;
	/// <summary>
	/// Keeps the starting value of baseTime so postStarData can size its star bands after the
	/// countdown has run.
	/// </summary>
	private int levelTime;
	public GameObject sndOffBtn;
	public GameObject sndOnBtn;

	/// <summary>
	/// Saves the current level's star rating into the PlayerPrefs string "starData", which holds
	/// one entry per level separated by '|'. With no saved string it works from a 9-slot array of
	/// nulls, which concatenate as empty text, so a first win on level 2 stores "|2|||||||". The
	/// number of entries written follows the length of the stored array.
	/// </summary>
	private void postStarData(int remTime){
				string[] oldStarDataArr = new string[9];
				string oldStarData=PlayerPrefs.GetString("starData");
				
				if (oldStarData != string.Empty) {				
						char[] splitChars = "|".ToCharArray ();
						oldStarDataArr = oldStarData.Split (splitChars);						
						print (oldStarDataArr.Length);	
				} 
				// The level's countdown start (60 at level 1, then 140 down to 70 at level 9). Each
				// third of it is one star band: level 3 gives 130/3, which is 43, so up to 43 seconds
				// left is 1 star, 44 to 86 is 2 and 87 to 129 is 3.
				int levelDur=Mathf.RoundToInt(levelTime/3);
				// This starting value is kept when none of the three bands below matches remTime.
				string starLevelData = "1";
				if (levelDur >= remTime) {
					starLevelData="1";
				} else if ((levelDur * 2) >= remTime && levelDur < remTime) {
					starLevelData="2";
				} else if ((levelDur * 3) >= remTime && ((levelDur * 2) < remTime)) {
					starLevelData="3";
				}
				 string newStarData=string.Empty;
				// Rebuilds the whole string, putting the new rating at index levelNo-1, copying
				// every other entry back, and adding a '|' after every entry except the last.
				for(int i=0;i<oldStarDataArr.Length;i++){
					if(i==(GameConstant.levelNo-1)){
						newStarData+=starLevelData;
					}else{
						newStarData+=oldStarDataArr[i];
					}
					if(i<oldStarDataArr.Length-1){
						newStarData+="|";
					}
				}				
				print("result"+newStarData);
				
				PlayerPrefs.SetString("starData",newStarData);
			}
	
	AdmobMIRETRA bannerAd;
	AdmobMIRETRA_Interstitial interstitialAd;
	/// <summary>
	/// Order matters here. baseTime must be set before timeIEnum first runs, and levelNo selects
	/// both the obstacle set and its "park" child, so it must lie between 1 and the length of
	/// obsArr.
	/// </summary>
	void Start () {
		GameConstant.moveDic = 1;
		// Game mode 1 places the gear button relative to the left pivot; any other mode places it
		// relative to the right pivot.
		if(PlayerPrefs.GetInt("gameMode")==1){
			gearBtn.transform.localPosition=new Vector3(leftPivat.transform.localPosition.x+300,leftPivat.transform.localPosition.y+700,leftPivat.transform.localPosition.z);
		}else{
			gearBtn.transform.localPosition=new Vector3(rightPivat.transform.localPosition.x,rightPivat.transform.localPosition.y+1050,rightPivat.transform.localPosition.z);
		}
		GameConstant.winner = false;
		GameConstant.wl1 = false;
		GameConstant.wl2 = false;
		GameConstant.wl3 = false;
		GameConstant.wl4 = false;
		GameConstant.gameFinish = false;
		// Every button shares OnBtnClick, which tells them apart by GameObject name.
		UIEventListener.Get(playBtn).onClick += OnBtnClick;
		UIEventListener.Get(pauseBtn).onClick += OnBtnClick;
		UIEventListener.Get(camChangeBtn).onClick += OnBtnClick;
		UIEventListener.Get(gearBtn).onClick += OnBtnClick;
	

		UIEventListener.Get(homeBtn).onClick += OnBtnClick;
		UIEventListener.Get(NextLvlBtn).onClick +=OnBtnClick;
		UIEventListener.Get(tryAgainBtn).onClick += OnBtnClick;
		UIEventListener.Get(closeBtn).onClick += OnBtnClick;
		UIEventListener.Get(moreGameBtn).onClick += OnBtnClick;
		UIEventListener.Get(topmoreGameBtn).onClick += OnBtnClick;
		UIEventListener.Get(sndOnBtn).onClick += OnBtnClick;
		UIEventListener.Get(sndOffBtn).onClick += OnBtnClick;
		// A stored 0 turns that sound off, and an unset key also reads as 0.
		if(PlayerPrefs.GetInt("music")==0){
			music.GetComponent<AudioSource>().enabled=false;
		}else
		{
			music.GetComponent<AudioSource>().enabled=true;
		}
		if(PlayerPrefs.GetInt("snd")==0){
			sndOnBtn.SetActive(false);
			sndOffBtn.SetActive(true);
			AudioListener.volume=0f;
			soundAcc.GetComponent<AudioSource>().enabled=false;
			breaksnd.GetComponent<AudioSource>().enabled=false;
			engineSnd.GetComponent<AudioSource>().enabled=false;
			crashSnd.GetComponent<AudioSource>().enabled=false;
			timeOutSnd.GetComponent<AudioSource>().enabled=false;
			levelUpSnd.GetComponent<AudioSource>().enabled=false;
			gameFinishSnd.GetComponent<AudioSource>().enabled=false;
		}else
		{
			sndOnBtn.SetActive(true);
			sndOffBtn.SetActive(false);
			AudioListener.volume=1f;
			soundAcc.GetComponent<AudioSource>().enabled=true;
			breaksnd.GetComponent<AudioSource>().enabled=true;
			engineSnd.GetComponent<AudioSource>().enabled=true;
			crashSnd.GetComponent<AudioSource>().enabled=true;
			timeOutSnd.GetComponent<AudioSource>().enabled=true;
			levelUpSnd.GetComponent<AudioSource>().enabled=true;
			gameFinishSnd.GetComponent<AudioSource>().enabled=true;
		}
		engineSnd.GetComponent<AudioSource>().Play();
		GameConstant.finishType=0;
		// Both cameras are found by path under the vehicle's name, so the vehicle needs children
		// called backCam and frontCam. The back camera starts active.
		firstCam = GameObject.Find(currentvehicle.name + "/backCam");
		secondCam = GameObject.Find(currentvehicle.name + "/frontCam");
		secondCam.SetActive(false);

		vhCtr = currentvehicle.GetComponent<VehicleController>();
		 // Level 1 overrides the computed 150 with 60 seconds; the star bands follow the same start.
		 baseTime =baseTime-((GameConstant.levelNo-1)*10);	
		 switch (GameConstant.levelNo) {
		 case 1:
			baseTime=60;
			break;
		default:
			break;
		}
		levelTime=baseTime;
		
		obsArr[GameConstant.levelNo-1].SetActive(true);
		GameObject obj = GameObject.Find(obsArr[GameConstant.levelNo-1].name+"/park");
		lvlTxt.text="Level  "+GameConstant.levelNo.ToString();
		arrowObj.currentPark(obj);
		// Both coroutines are started by method name, so the string must match the method.
		StartCoroutine("timeIEnum");
		StartCoroutine("showBanerCor");
	}
	/// <summary>
	/// Waits half a second, then, on Android only, finds the ad object by name and shows its
	/// banner.
	/// </summary>
	IEnumerator showBanerCor(){
		yield return new WaitForSeconds(0.5f);
		if(Application.platform==RuntimePlatform.Android){
				bannerAd=(AdmobMIRETRA)GameObject.Find("AdmobMIRETRAObject").GetComponent("AdmobMIRETRA");					
				bannerAd.showBanner();
		}
	}
	/// <summary>
	/// Dispatches on the clicked object's name, so a button renamed in the scene falls to the
	/// default case and does nothing.
	/// </summary>
	void OnBtnClick(GameObject obj){
		print(obj.name);
		switch (obj.name) {		
		case "moregame":
			Application.OpenURL("market://search?q=pub:LanroRex");
		break;	
	// Toggles the front object and flips GameConstant.moveDic between 1 and -1; backBtn is shown
	// while moveDic is -1.
	case "garebase":
		if(front.activeSelf){
			front.SetActive(false);
			GameConstant.moveDic=-1;
			backBtn.SetActive(true);
		}else{
			front.SetActive(true);
			GameConstant.moveDic=1;
			backBtn.SetActive(false);
		}
		break;
	case "cameraBtn":
		if (firstCam.activeSelf) {
			firstCam.SetActive(false);
			secondCam.SetActive(true);
		} else {
			firstCam.SetActive(true);
			secondCam.SetActive(false);
		}
		break;
	case "playBtn":
		playBtn.SetActive(false);
		pauseBtn.SetActive(true);		
			Time.timeScale = 1;
		pauseCollider.SetActive(false);
		if(PlayerPrefs.GetInt("snd")==1){
			AudioListener.volume=1f;
		}
		break;
	// A timeScale of 0 also halts timeIEnum, since WaitForSeconds runs on scaled time. Volume
	// changes only when sound is on, so a muted setting stays muted on resume.
	case "pauseBtn":		
		playBtn.SetActive(true);
		pauseCollider.SetActive(true);
		pauseBtn.SetActive(false);
			Time.timeScale = 0;
		if(PlayerPrefs.GetInt("snd")==1){
			AudioListener.volume=0f;
		}
		break;		
	// All three of these buttons go to loadingPage. After a win, LateUpdate has already advanced
	// GameConstant.levelNo.
	case "tryAgain":
		Application.LoadLevel("loadingPage");
		break;
	case "nextBtn":
				 Application.LoadLevel("loadingPage");
		break;	
	case "mainMenu":
		Application.LoadLevel("menuPage");
		break;
	case "close":
		Application.LoadLevel("loadingPage");
		break;
	// sndOn is the button shown while sound is on, so clicking it turns sound off and saves 0;
	// sndOff does the reverse.
	case "sndOn":
			sndOnBtn.SetActive(false);
			sndOffBtn.SetActive(true);		
			AudioListener.volume=0f;	
			PlayerPrefs.SetInt("snd", 0);
			soundAcc.GetComponent<AudioSource>().enabled=false;
			breaksnd.GetComponent<AudioSource>().enabled=false;
			engineSnd.GetComponent<AudioSource>().enabled=false;
			crashSnd.GetComponent<AudioSource>().enabled=false;
			timeOutSnd.GetComponent<AudioSource>().enabled=false;
			levelUpSnd.GetComponent<AudioSource>().enabled=false;
			gameFinishSnd.GetComponent<AudioSource>().enabled=false;
		break;
	case "sndOff":
			sndOnBtn.SetActive(true);
			sndOffBtn.SetActive(false);
			AudioListener.volume=1f;
			PlayerPrefs.SetInt("snd", 1);
			soundAcc.GetComponent<AudioSource>().enabled=true;
			breaksnd.GetComponent<AudioSource>().enabled=true;
			engineSnd.GetComponent<AudioSource>().enabled=true;
			crashSnd.GetComponent<AudioSource>().enabled=true;
			timeOutSnd.GetComponent<AudioSource>().enabled=true;
			levelUpSnd.GetComponent<AudioSource>().enabled=true;
			gameFinishSnd.GetComponent<AudioSource>().enabled=true;
		break;
	default:
		break;
	}
	}
	/// <summary>
	/// Latches the win so LateUpdate handles GameConstant.winner only once.
	/// </summary>
	private bool winSt;
	/// <summary>
	/// Checks each frame for a win raised elsewhere through GameConstant.winner. It sets finishType
	/// to 2, while the timer's zero path uses 3.
	/// </summary>
	void LateUpdate () {
		if (GameConstant.winner && !winSt) {
			winSt=true;
			currentvehicle.rigidbody.isKinematic = true;
			GameConstant.gameFinish = true;
			GameConstant.finishType = 2;
			GameConstant.wl1 = false;
			GameConstant.wl2 = false;
			GameConstant.wl3 = false;
			GameConstant.wl4 = false;
			// baseTime here is the number of seconds left on the countdown.
			postStarData(baseTime);
			popUpLvlTxt.text = "Level " + GameConstant.levelNo;
			soundAcc.GetComponent<AudioSource>().enabled=false;
			breaksnd.GetComponent<AudioSource>().enabled=false;
			engineSnd.GetComponent<AudioSource>().enabled=false;
			// Below level 9, the saved "level" unlock is raised only when this was the highest
			// unlocked level, so replaying an earlier level unlocks nothing new. Level 9 wraps
			// levelNo back to 1.
			if (GameConstant.levelNo < 9) {
				
				if(PlayerPrefs.GetInt("level")==GameConstant.levelNo){
							levelUpSnd.GetComponent<AudioSource>().Play();
							PlayerPrefs.SetInt("level",GameConstant.levelNo+1);
						}
				GameConstant.levelNo++;
						
						NextLvlBtn.SetActive (true);
						tryAgainBtn.SetActive (false);
					} else if (GameConstant.levelNo == 9) {	
						gameFinishSnd.GetComponent<AudioSource>().Play();
						GameConstant.levelNo = 1;
			}
			bannerAd=(AdmobMIRETRA)GameObject.Find("AdmobMIRETRAObject").GetComponent("AdmobMIRETRA");					
			bannerAd.hideBanner();
			scrPanel.SetActive (true);
			winnerScr.SetActive (true);
		}
	}
	/// <summary>
	/// Each run lowers and shows the countdown, waits one scaled second, then either ends the match
	/// at zero or starts a fresh copy of itself. Once gameFinish is set, no new copy starts. At
	/// level 1 it shows 59 at once and times out about 60 seconds later.
	/// </summary>
	IEnumerator timeIEnum(){
		baseTime--;
		timerTxt.GetComponent<UILabel>().text=baseTime.ToString();
		yield return new WaitForSeconds(1);
		if (!GameConstant.gameFinish) {
			
			if (baseTime==0) {
				soundAcc.GetComponent<AudioSource>().enabled=false;
				breaksnd.GetComponent<AudioSource>().enabled=false;
				engineSnd.GetComponent<AudioSource>().enabled=false;
				timeOutSnd.GetComponent<AudioSource>().Play();
				currentvehicle.rigidbody.isKinematic=true;
				GameConstant.gameFinish=true;			
				GameConstant.finishType=3;
				scrPanel.SetActive (true);
				bannerAd=(AdmobMIRETRA)GameObject.Find("AdmobMIRETRAObject").GetComponent("AdmobMIRETRA");					
				bannerAd.hideBanner();
				timeOutScr.SetActive (true);
			}else{
				StartCoroutine("timeIEnum");
			}
		}
	}
	/// <summary>
	/// Forces a garbage collection before starting the asynchronous load, and finishes when the
	/// load does.
	/// </summary>
	IEnumerator loadScene(string loadscene){
		System.GC.Collect();
		AsyncOperation async = Application.LoadLevelAsync(loadscene);
		yield return async;
	}
		/// <summary>
		/// When the app goes to the background, throttle is set to 0, full brake is applied, the
		/// acceleration sound is stopped and both finger ids are cleared.
		/// </summary>
		void OnApplicationPause(bool pause) {
			if (pause) {
				vhCtr.updateVert(0);
				soundAcc.GetComponent<AudioSource>().Stop();
				acciFingId=-1;
				vhCtr.updateBrake (1);
				soundAcc.GetComponent<AudioSource>().Stop();
				brkFingId=-1;
			}
		}
}
