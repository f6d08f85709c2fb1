/*
 * Runs the menu scene's pointer and key input. Each frame it raycasts the pointer from cameraView
 * and acts on the collider that was pressed or released: share and invite, the gift board, the
 * quit popup, the difficulty buttons and the map tiles. Two panels, pobUp (quit) and boardGift,
 * slide by Lerp coroutines between posEnablePobUp (resting) and posAppearPobUp (shown), and most
 * buttons respond only while both rest. Picking a map goes through ChooseMap, which writes the
 * index to PlayerPrefs and sets isLoadScene so Update stops reading input. An idle timer shows a
 * full-screen ad after a stretch with no touch.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;

public class ButtonSceneBegin : MonoBehaviour {
	/// <summary>
	/// Read in Start: when set, or when GameData.isSetSelectLevelMap is set, the map selector opens
	/// already in its "isSelectMap" state.
	/// </summary>
	public static bool isBackFromGamePlay;

	[SerializeField] private GameObject pobUp;
	[SerializeField] private GameObject objIconIlienWar;
	[SerializeField] private GameObject boardGift;
	[SerializeField] private GameObject textGift;
	[SerializeField] private GameObject textGiftEven;
	[SerializeField] private GameObject textDegreaseTime;
	[SerializeField] private GameObject objHack;
	[SerializeField] private Transform posAppearPobUp;
	[SerializeField] private Transform posEnablePobUp;
	[SerializeField] private AudioClip clipButton;
	[SerializeField] private GameObject SelectMap;
	[SerializeField] private GameObject target;
	[SerializeField] private Camera cameraView;
	[SerializeField] private GameObject obj_WhenScreenShot;
	[SerializeField] private AudioClip clipTakeScreenShot;
	[SerializeField] private BtnChooseLevelMap btnChooseLevelMap;
	[SerializeField] private GameObject objInfo;

	/// <summary>
	/// Each handle is stopped before a new slide of the same panel starts, so two Lerp loops never
	/// pull one transform toward different targets.
	/// </summary>
	private Coroutine corPobUpQuit;
	private Coroutine corPobUpGift;
	/// <summary>
	/// Realtime deadline for the next full-screen ad. It starts 60 s after Start, and every frame
	/// with the mouse held, or after an ad, it moves to now + 28 s.
	/// </summary>
	private float timeCheckIntertitial;
	/// <summary>
	/// World point of the last press. A release within 0.1 world units of it counts as a tap rather
	/// than a drag.
	/// </summary>
	private Vector3 posClickDown;
	private bool isLoadScene;
	/// <summary>
	/// Cleared by every button that leads out of the app (share, invite, gift, store page), so
	/// returning from it does not trigger an ad in OnApplicationPause.
	/// </summary>
	private bool isShowWhenContunueGame = true;
	/// <summary>
	/// Set on a press over anything but ButtonPlay; the matching release reads it to decide whether
	/// a map tile was picked.
	/// </summary>
	private bool isChoseMap = false;
	private RaycastHit hit;
	private Vector3 posMouseOld ;
	private float timeNextEscape;
	/// <summary>
	/// Starts at 0, so the first tap on a difficulty button only highlights it (e.g. 0 -&gt; 2 for
	/// hard) and a second tap on the same button applies it.
	/// </summary>
	private int levelIndexChoosed;

	/// <summary>
	/// Static, so it keeps its value across menu reloads; it is true until the first held press,
	/// and no ad is shown while it is true.
	/// </summary>
	private static bool isStartGame = true;
	void Start () {
		SetBtnChooseLevelMap ();
		isShowWhenContunueGame = true;
		timeCheckIntertitial = Time.realtimeSinceStartup + 60;
		if (isBackFromGamePlay || GameData.isSetSelectLevelMap) {
			SelectMap.GetComponent<Animator> ().SetBool ("isSelectMap", true);
		}

		// The extra icon only appears once the highest reached map is above 18.
		if (GameState.GetMapMax () > 18) {
			objIconIlienWar.SetActive (true);
		}
	}

	/// <summary>
	/// A difficulty button unlocks when GetMapMax for the given argument is above 10 (11 or more).
	/// Enabling its BoxCollider makes it clickable and is also the flag ResetSpriteBtnLevel checks
	/// later.
	/// </summary>
	void SetBtnChooseLevelMap()
	{
		
		if (GameState.GetMapMax(1) > 10) {
			btnChooseLevelMap.objBtnHard.GetComponent<BoxCollider> ().enabled = true;
			btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnHard;
		}

		if (GameState.GetMapMax(2) > 10) {
			btnChooseLevelMap.objBtnVeryHard.GetComponent<BoxCollider> ().enabled = true;
			btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnVeryHard;
		}

		SetUIObjLevelChoosing ();
	}

	/// <summary>
	/// Restores the unselected sprites; a button whose collider is still disabled keeps the sprite
	/// it already has.
	/// </summary>
	void ResetSpriteBtnLevel()
	{
		btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnNormal;
		if (btnChooseLevelMap.objBtnHard.GetComponent<BoxCollider> ().enabled) {
			btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnHard;
		}
		if (btnChooseLevelMap.objBtnVeryHard.GetComponent<BoxCollider> ().enabled) {
			btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnVeryHard;
		}
	}
	/// <summary>
	/// levelGcoin 1, 2 and 3 highlight normal, hard and very hard and move the selection marker
	/// onto that button; any other value leaves all three unhighlighted and the marker where it
	/// was.
	/// </summary>
	void SetUIObjLevelChoosing()
	{
		ResetSpriteBtnLevel ();
		switch (GameData.levelGcoin) {
		case 1:
			btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnChooseNormal;
			btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnNormal.transform.position;
			break;

		case 2:
			btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnChooseHard;
			btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnHard.transform.position;
			break;

		case 3:
			btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseVeryHard;
			btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnVeryHard.transform.position;
			break;
		}
	}
		
	/// <summary>
	/// Pausing clears the bonus flag. On resume a full-screen ad shows only in the "Menu" scene,
	/// only after the first touch, and only if no outbound button cleared isShowWhenContunueGame.
	/// </summary>
	void OnApplicationPause (bool isPause) {
		if (isPause) {
			GameData.isBonus = false;
		}
		else {
			if (isShowWhenContunueGame) {
				if (SceneManager.GetActiveScene ().name == "Menu" && !isStartGame && isShowWhenContunueGame) {
					AdMobClass.instan.ShowFullBanner ();
				}
			}
		}
	}

	/// <summary>
	/// Applies the level only when it differs from the stored one: it saves it, updates the
	/// highlight and closes SelectMap. If the level is the same, it clears isSetSelectLevelMap,
	/// which the callers set just before, so Update takes input again.
	/// </summary>
	void LevelMap(EnumLevelMap level)
	{
		if (GameData.GetLevelMap() != level) {
			switch (level) {
			case EnumLevelMap.normal:
				GameData.SetLevelMap (EnumLevelMap.normal);
				break;
			case EnumLevelMap.hard:
				GameData.SetLevelMap (EnumLevelMap.hard);
				break;
			case EnumLevelMap.veryHard:
				GameData.SetLevelMap (EnumLevelMap.veryHard);
				break;
			}
			SetUIObjLevelChoosing ();
			SelectMap.GetComponent<Animator>().SetBool("isClose",true);
		}
		else {
			GameData.isSetSelectLevelMap = false;
		}
	}
	/// <summary>
	/// The early returns come in order. The info panel blocks everything, then loading or a level
	/// change in progress blocks input, then the hack warning takes every click until dismissed.
	/// </summary>
	void Update () {
		if (objInfo.activeInHierarchy) {
			return;
		}
		if (isLoadScene || GameData.isSetSelectLevelMap) {
			return;
		}
		if (objHack.activeInHierarchy) {
			Ray ray = cameraView.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonUp (0)) {
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.gameObject.name == "BtnOffWarning") {
						objHack.SetActive (false);
					}
				}
			}
			return;
		}

		// The gift countdown text is refreshed every frame, except while the highest map is 1.
		if (GameState.GetMapMax () != 1) {
			Gift.instan.DisplayTexTimeRemain ();
		}

		// Holding a press counts as activity: it ends the start state and pushes the ad deadline
		// 28 s further out.
		if (Input.GetMouseButton(0)){
			isStartGame = false;
			timeCheckIntertitial = Time.realtimeSinceStartup + 28f;
		}
		else {
			if (Time.realtimeSinceStartup > timeCheckIntertitial && !isStartGame) {
				// Exceptions from the ad call are swallowed, so the rest of Update still runs.
				try{
					AdMobClass.instan.ShowFullBanner ();
					timeCheckIntertitial = Time.realtimeSinceStartup + 28f;
				}catch{
				}
			}
		}

		// Escape works only while the gift board is parked. The 0.3 s gate on timeNextEscape keeps
		// one held press from toggling the quit popup every frame.
		if (boardGift.transform.position == posEnablePobUp.position) {
			if (Time.time > timeNextEscape) {
				if (Input.GetKey (KeyCode.Escape)) {
					timeNextEscape = Time.time + 0.3f;
					if (corPobUpQuit != null) {
						StopCoroutine (corPobUpQuit);
					}
					if (pobUp.transform.position == posEnablePobUp.position) {
						corPobUpQuit = StartCoroutine (PobQuitGame (posAppearPobUp));
						isChoseMap = false;
					} else {
						corPobUpQuit = StartCoroutine (PobQuitGame (posEnablePobUp));
					}
				}
			}
		}
		// A fresh ray for the remaining input; the hit is kept in the shared field.
		Ray r = cameraView.ScreenPointToRay (Input.mousePosition);

		if (Physics.Raycast (r, out hit)) {
			GameObject objRay = hit.collider.gameObject;

			if (Input.GetMouseButtonDown (0)) 
			{	
				try{
					// Called on every press, ahead of the invite branch that reads
					// AdMobClass.instan.isInternet.
					AdMobClass.instan.CheckInternet();
				}catch{
				}
				posClickDown = cameraView.ScreenToWorldPoint (Input.mousePosition);

				if (objRay.name == NameButtonFaceSceneBegin.btnScreenShot) 
				{	
					isShowWhenContunueGame = false;
					OnShareFriendFace ();
					return;
				}
				// When not logged in, OnInviteFriendFace is registered as the login callback, so
				// the invite goes on after FBLogin succeeds.
				if (objRay.name == NameButtonFaceSceneBegin.btnInvite) {
					isShowWhenContunueGame = false;
					if(AdMobClass.instan.isInternet)
					{
						if(FB.IsLoggedIn)
						{
							OnInviteFriendFace();
						}
						else{
							FBManager.instan.loginCallBack = new FBManager.VoidDelegetate(OnInviteFriendFace);
							FBManager.instan.FBLogin();
						}
					}
					else{
						Pobup.instan.DisplayPobupInternet();
					}
					return;
				}
				// Opens the gift board only while the quit popup rests. If time remains on the
				// gift wait, the decrease-time text shows; otherwise the plain gift text shows
				// when xGcoin is 5 after SetXGcoin(5), and textGiftEven shows for any other value.
				if (objRay.name == NameButtonFaceSceneBegin.btnGift) {
					if (pobUp.transform.position == posEnablePobUp.position) {
						isShowWhenContunueGame = false;
						Gift.instan.SetXGcoin (5);
						if (corPobUpGift != null) {
							StopCoroutine (corPobUpGift);
						}
						corPobUpGift = StartCoroutine (PobGift (posAppearPobUp));
						textGift.SetActive (false);
						textGiftEven.SetActive (false);
						textDegreaseTime.SetActive (false);
						TimeMobie timeR = Gift.instan.GetTimeRemain ();
						if (timeR.hour > 0 || timeR.minute > 0 || timeR.second > 0) {
							textDegreaseTime.SetActive (true);
						} else {
							if (GameData.xGcoin == 5) {
								textGift.SetActive (true);
							} else {
								textGiftEven.SetActive (true);
							}
						}
						return;
					}
				}

				if (objRay.name == NameButtonFaceSceneBegin.btnGiftNo) {
					isShowWhenContunueGame = false;
					if (corPobUpGift != null) {
						StopCoroutine (corPobUpGift);
					}
					corPobUpGift = StartCoroutine (PobGift (posEnablePobUp));
					return;
				}

				// With a gift text visible, the gift map is picked at once and
				// NextTimeTarget(-9999) is called. With the decrease-time text visible, an ad is
				// shown and DecreaseTimeGift is registered as its callback.
				if (objRay.name == NameButtonFaceSceneBegin.btnGiftYes) {
					isShowWhenContunueGame = false;
					if (textGift.activeInHierarchy || textGiftEven.activeInHierarchy) {
						ChooseMap (GameData.GetMapGift ());
						Gift.instan.NextTimeTarget (-9999);
					} else {
						AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate (DecreaseTimeGift);
						AdColonyControllerB.instan.ShowAdColony ();
					}
					return;
				}

				if (objRay == objIconIlienWar) {
					isShowWhenContunueGame = false;
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.towergame");
					return;
				}

			}
			// Taps on a release count only while the gift board rests. For example, a press at
			// (1.00, 2.00) and a release at (1.05, 2.00) give a distance of 0.05, which is under
			// 0.1, so it is a tap.
			if (Input.GetMouseButtonUp (0)) {
				Vector3 posClickUp = cameraView.ScreenToWorldPoint (Input.mousePosition);
				if (boardGift.transform.position == posEnablePobUp.position) {
					if (Vector2.Distance (posClickUp, posClickDown) < 0.1f) {
						if (objRay == btnChooseLevelMap.objBtnNormal) {
							if (levelIndexChoosed != 1) {
								levelIndexChoosed = 1;
								ResetSpriteBtnLevel ();
								btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnChooseNormal;
								return;
							}
							// Update returns early while this flag is true; LevelMap clears it
							// again only when the level is unchanged.
							GameData.isSetSelectLevelMap = true;
							LevelMap (EnumLevelMap.normal);
							return;
						}
						if (objRay == btnChooseLevelMap.objBtnHard) {
							if (levelIndexChoosed != 2) {
								levelIndexChoosed = 2;
								ResetSpriteBtnLevel ();
								btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnChooseHard;
								return;
							}
							GameData.isSetSelectLevelMap = true;
							LevelMap (EnumLevelMap.hard);
							return;
						}
						if (objRay == btnChooseLevelMap.objBtnVeryHard) {
							if (levelIndexChoosed != 3) {
								levelIndexChoosed = 3;
								ResetSpriteBtnLevel ();
								btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer> ().sprite = btnChooseLevelMap.spr_BtnChooseVeryHard;
								return;
							}
							GameData.isSetSelectLevelMap = true;
							LevelMap (EnumLevelMap.veryHard);
							return;
						}
						// The bonus tile sets xGcoin to 2 and clears isBonus before its map is
						// chosen.
						if (objRay.name == "MapBonus") {
							GameData.isBonus = false;
							GameData.xGcoin = 2;
							target.transform.position = objRay.transform.position;
							ChooseMap (GameData.GetMapBouseIndex ());
						}
					}
				}
			}

			Vector3 pos = cameraView.ScreenToWorldPoint (Input.mousePosition);

			// Both panels resting means the normal menu state; otherwise presses go to the quit
			// popup branch below.
			if (pobUp.transform.position == posEnablePobUp.position && boardGift.transform.position == posEnablePobUp.position) {
				if (Input.GetMouseButtonDown (0)) {
					string s = objRay.name;
					// The Play collider is disabled so a second press cannot fire it again while
					// the selector opens.
					if (s == "ButtonPlay") {
						objRay.GetComponent<BoxCollider> ().enabled = false;
						PlaySoundSingle (clipButton);
						SelectMap.GetComponent<Animator> ().SetBool ("isSelectMap", true);
					} else {
						isChoseMap = true;
						posMouseOld = pos;
					}
				}

				if (SetAnimationNextScene.instan.isSelectMap) {
					if (Input.GetMouseButtonUp (0)) {
						if (isChoseMap) {
							// Both axes must move less than 0.1 world units between press and
							// release. A tile named "7" parses to mapIndex 7. A name that does not
							// parse leaves 0, which fails the range check and returns.
							if (Mathf.Abs (posMouseOld.x - pos.x) < 0.1f && Mathf.Abs (posMouseOld.y - pos.y) < 0.1f) {
								int mapIndex = 1;
								int.TryParse (objRay.name, out mapIndex);
								if (mapIndex > 0 && mapIndex < 1000) {
									isChoseMap = false;
								} else {
									return;
								}
								// Only maps up to the highest reached map can be picked, and only
								// while the selector's animator reports "isSelectMap".
								if (mapIndex <= GameState.GetMapMax ()) {
									if (SelectMap.GetComponent<Animator> ().GetBool ("isSelectMap")) {
										target.transform.position = objRay.transform.position;
										GameData.xGcoin = 1;
										ChooseMap (mapIndex);
									}
								}
							}
						}
					}
				}
			}
			else {
				// "Yes" quits and "Moregame" opens a store page. A press on any other collider
				// slides the quit popup back to its resting position.
				if (Input.GetMouseButtonDown (0)) {
					string s = objRay.name;
					if (s == "Yes") {
						Application.Quit ();
					} else if (s == "Moregame") {
						Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
					} else {
						if (corPobUpQuit != null) {
							StopCoroutine (corPobUpQuit);
						}
						corPobUpQuit = StartCoroutine (PobQuitGame (posEnablePobUp));
					}
				}
			}
		}
		else {
			// A press that hits no collider flashes the mission text.
			if (Input.GetMouseButtonDown (0)) {
				Pobup.instan.FlickerTextMission ();
			}
		}
	}
	/// <summary>
	/// Ad callback for the gift: it shortens the wait, then slides the gift board back to rest.
	/// </summary>
	void DecreaseTimeGift()
	{
		Gift.instan.DegreaseTimeWait ();
		if (corPobUpGift != null) {
			StopCoroutine (corPobUpGift);
		}
		corPobUpGift = StartCoroutine (PobGift (posEnablePobUp));
	}
	/// <summary>
	/// Prepares the scene change: it stores the map under the "Map" PlayerPrefs key, starts the
	/// target and close animations, and sets isLoadScene so Update ignores further input.
	/// </summary>
	void ChooseMap(int map)
	{
		GameData.isSetSelectLevelMap = false;
		PlaySoundSingle (clipButton);
		target.GetComponent<Animator> ().SetBool ("isClicktarget", true);
		SelectMap.GetComponent<Animator> ().SetBool ("isClose", true);
		isLoadScene = true;
		PlayerPrefs.SetInt ("Map", map);
	}
		
	IEnumerator StartScreenShot(){
		yield return (UploadPNG ());
	}
	/// <summary>
	/// Waits for the end of the frame, then flashes obj_WhenScreenShot. Alpha starts at 0.2 and
	/// rises 0.2 per frame; once above 0.4 (0.6 - 0.2) the step becomes -0.2 and the threshold
	/// becomes 0.8, so it never flips back. The flash goes roughly 0.2, 0.4, 0.6, 0.4, 0.2, 0
	/// before the overlay hides and sharing starts.
	/// </summary>
	IEnumerator UploadPNG() {
		yield return new WaitForEndOfFrame ();
		PlaySoundSingle (clipTakeScreenShot);
		obj_WhenScreenShot.SetActive (true);
		float speedA = 0.2f;
		float speedADown = -0.2f;
		SpriteRenderer sprRenderer = obj_WhenScreenShot.GetComponent<SpriteRenderer> ();
		sprRenderer.color = new Color (1, 1, 1, 0.2f);

		while (sprRenderer.color.a > 0f ) {
			sprRenderer.color += new Color (0, 0, 0, speedA);
			if (sprRenderer.color.a > 0.6f - speedA) {
				speedA = speedADown;
			}
			yield return null;
		}
		obj_WhenScreenShot.SetActive (false);
		GeneralSharing.instance.OnShareTextWithImage ();
	}

	/// <summary>
	/// Registers DisplayIconFriend as the invite callback, then starts the flash-and-share
	/// coroutine.
	/// </summary>
	void OnShareFriendFace () {
		FBManager.instan.buttonInviteCallBack = new FBManager.VoidDelegetate(DisplayIconFriend);
		StartCoroutine(StartScreenShot());
	}
	void OnInviteFriendFace () {
		FBManager.instan.buttonInviteCallBack = new FBManager.VoidDelegetate (DisplayIconFriend);
		FBManager.instan.OnInviteFriendClicked ();
		FBLoginAndGetFriend.GetInfomationUser1 ();
	}
	void DisplayIconFriend () {
		ControllerSeneBegin.instan.DelaySetFriend ();
	}

	/// <summary>
	/// Each frame covers 68% of the remaining gap, so a gap of 10 becomes 3.2, then 1.02, and so
	/// on. The loop stops when Unity's approximate Vector3 comparison reports equality, about a
	/// dozen frames later. The == checks in Update rely on that same tolerance.
	/// </summary>
	IEnumerator PobQuitGame(Transform tPos) {
		while (pobUp.transform.position != tPos.position) {
			Vector3 pos = Vector3.Lerp (pobUp.transform.position, tPos.position,0.68f);
			pobUp.transform.position = pos;
			yield return null;
		}
	}
	/// <summary>
	/// Same easing as PobQuitGame but slower: 48% of the gap per frame, leaving 52% of it each
	/// step.
	/// </summary>
	IEnumerator PobGift(Transform tPos) {
		while (boardGift.transform.position != tPos.position) {
			Vector3 pos = Vector3.Lerp (boardGift.transform.position, tPos.position, 0.48F);
			boardGift.transform.position = pos;
			yield return null;
		}
	}

	void PlaySoundSingle(AudioClip clip){
		SoundSceneBegin.instan.PlaySingle(clip);
	}
}
/// <summary>
/// Map containers, one per difficulty; ControllerSeneBegin.SetMap picks one from
/// GameData.GetLevelMap.
/// </summary>
[System.Serializable]
public class SelectMap {
	public GameObject mapNormal;
	public GameObject mapHard;
	public GameObject mapVeryHard;
}

[System.Serializable]
public class SpriteMapFinish{
	public Sprite spr_FinishNormal;
	public Sprite spr_FinishHard;
	public Sprite spr_FinishVeryHard;
}
/// <summary>
/// The children of objParentPos are the slots where the bonus tile can be placed, indexed 0 to 9 by
/// ControllerSeneBegin.SetMapBonus.
/// </summary>
[System.Serializable]
public class MapBonus {
	public GameObject objMapBonusInNormal;
	public GameObject objMapBonusInHard;
	public GameObject objMapBonusInVeryHard;
	public GameObject objParentPos;
}
