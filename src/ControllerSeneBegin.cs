/*
 * Builds the menu's map strip for the current difficulty. Awake picks the container matching
 * GameData.GetLevelMap, moves the bonus anchor into it and places the target marker. Start then
 * paints finished tiles and stars, places the bonus tile and draws friend avatars. Tiles are
 * children of the container in map order, so map n is child n - 1. Friend avatars are rebuilt from
 * GameState's friend list, and DelaySetFriend is the delayed public entry used by the score and
 * invite callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ControllerSeneBegin : MonoBehaviour {
	public static ControllerSeneBegin instan;

	/// <summary>
	/// Map numbers whose target marker gets "isTargetNormal" set to false.
	/// </summary>
	[SerializeField]  List<int> lis_MapDifficle = new List<int> ();
	[SerializeField] private GameObject pre_ObjFace;
	[SerializeField] private GameObject objectTarget;
	[SerializeField] private Sprite spriteMapTarget;
	[SerializeField] private Sprite[] spriteStar;
	[SerializeField] private Transform positionDisplayTarget;
	[SerializeField] private MapBonus mapBonus;
	private GameObject objMapBonus;
	[SerializeField] private SpriteMapFinish spr_MapFinish;
	[SerializeField] private SelectMap selectMap;

	/// <summary>
	/// Static, so on the next menu load of the same difficulty the previous target tile is
	/// repainted as finished before the new target is marked.
	/// </summary>
	private static int targetOld = -1;
	/// <summary>
	/// Difficulty that targetOld belongs to; the old tile is repainted only when the difficulty is
	/// unchanged.
	/// </summary>
	private static EnumLevelMap levelOld;
	private Sprite spriteMapFinished;
	private GameObject objectSelectMap;
	private List<GameObject> lisFace = new List<GameObject> ();
	/// <summary>
	/// Runs before Start, so the container and target are in place before tiles are painted; xGcoin
	/// is reset to 1 on every menu load.
	/// </summary>
	void Awake () {
		SetMap ();
		GameData.xGcoin = 1;
	}

	/// <summary>
	/// Picks the bonus object for levelGcoin 1 to 3, then a slot from the highest map reached. For
	/// example, mapMax 12 falls in the "15 or less" bucket, giving slot 4; anything above 29 gives
	/// slot 9. The slot lies under the reparented anchor, so it moves with the strip.
	/// </summary>
	void SetMapBonus()
	{
		if (GameData.isBonus) {
			switch (GameData.levelGcoin) {
			case 1:
				objMapBonus = mapBonus.objMapBonusInNormal;
				break;
			case 2:
				objMapBonus = mapBonus.objMapBonusInHard ;
				break;
			case 3:
				objMapBonus = mapBonus.objMapBonusInVeryHard;
				break;
			}
			int indexMapCurrent = 0;
			int mapMax = GameState.GetMapMax ();
			if (mapMax <= 4) {
				indexMapCurrent = 0;
			}
			else if (mapMax <= 7) {
				indexMapCurrent = 1;
			}
			else if (mapMax <= 9) {
				indexMapCurrent = 2;
			}
			else if (mapMax <= 11) {
				indexMapCurrent = 3;
			}
			else if (mapMax <= 15) {
				indexMapCurrent = 4;
			}
			else if (mapMax <= 20) {
				indexMapCurrent = 5;
			}
			else if (mapMax <= 23) {
				indexMapCurrent = 6;
			}
			else if (mapMax <= 26) {
				indexMapCurrent = 7;
			}
			else if (mapMax <= 29) {
				indexMapCurrent = 8;
			}
			else {
				indexMapCurrent = 9;
			}
			objMapBonus.SetActive (true);
			objMapBonus.transform.position = mapBonus.objParentPos.transform.GetChild (indexMapCurrent).position;
		}
	}

	void SetMap()
	{
		switch (GameData.GetLevelMap ()) {
		case EnumLevelMap.normal:
			objectSelectMap = selectMap.mapNormal;
			break;
		case EnumLevelMap.hard:
			objectSelectMap = selectMap.mapHard;
			break;
		case EnumLevelMap.veryHard:
			objectSelectMap = selectMap.mapVeryHard;
			break;
		}
		// Reparenting the anchor keeps the bonus slots aligned when PosTarget shifts the
		// container.
		mapBonus.objParentPos.transform.SetParent(objectSelectMap.transform);
		objectSelectMap.transform.parent.gameObject.SetActive (true);
		PosTarget ();
	}

	void Start () {
		if (instan == null) {
			instan = this;
		}
		SetSpriteFinishMap ();
		DisPlayStar ();
		if (GameState.GetMapMax() > 1) {
			SetMapBonus ();
		}
		// Restores normal time, so a timeScale left at another value by another scene does not
		// carry over into the menu.
		Time.timeScale = 1;
		if (FB.IsLoggedIn) {
			// When scores arrive, DelaySetFriend is called, so avatars are redrawn with the new
			// data.
			FBLoginAndGetFriend.userFriend = new FBLoginAndGetFriend.useDelegate (DelaySetFriend);
			FBLoginAndGetFriend.GetScores ();
		}
	}
	void SetSpriteFinishMap()
	{
		switch (GameData.levelGcoin) {
		case 1:
			spriteMapFinished = spr_MapFinish.spr_FinishNormal;
			break;
		case 2:
			spriteMapFinished = spr_MapFinish.spr_FinishHard;
			break;
		case 3:
			spriteMapFinished = spr_MapFinish.spr_FinishVeryHard;
			break;
		}
	}
	/// <summary>
	/// Runs twice on a menu load, once from SetMap and once from DisPlayStar. The second call finds
	/// targetOld just set, paints that tile finished, then marks it again with spriteMapTarget. The
	/// strip then shifts so the target lands on positionDisplayTarget's x: a target at x = 8 with
	/// the display point at x = 2 moves the container by -6.
	/// </summary>
	void PosTarget(){
		if (targetOld != -1 && levelOld == GameData.GetLevelMap ()) {
			objectSelectMap.transform.GetChild(targetOld - 1).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapFinished;
		}
		int mapTarget = GameState.GetMapTarget (PosTarget);
		targetOld = mapTarget;
		levelOld = GameData.GetLevelMap ();

		objectTarget.transform.SetParent (objectSelectMap.transform); 
		Animator anim = objectTarget.GetComponent<Animator> ();
		if (lis_MapDifficle.Contains (mapTarget)) {
			anim.SetBool ("isTargetNormal",false);
		}
		anim.enabled = true;
		objectTarget.transform.position = objectSelectMap.transform.GetChild(mapTarget - 1).transform.position;
		objectSelectMap.transform.GetChild(mapTarget - 1).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapTarget;
		float distance = objectTarget.transform.position.x - positionDisplayTarget.position.x;
		Vector3 posTemp = objectSelectMap.transform.position;
		posTemp.x -= distance;
		objectSelectMap.transform.position = posTemp;
	}
	/// <summary>
	/// Tiles 0 to mapMax - 2 are enabled and get the finished sprite and a star sprite
	/// spriteStar[stars - 1], clamped to 0. For example, mapMax 5 finishes children 0 to 3 and
	/// leaves index at 4, the current map. The current tile is enabled and painted, and its star
	/// marker child shows only if it has at least one star.
	/// </summary>
	void DisPlayStar()
	{
		int index = 0;
		for (index = 0; index < GameState.GetMapMax() - 1; index++) {
			objectSelectMap.transform.GetChild (index).gameObject.GetComponent<BoxCollider> ().enabled = true;
			objectSelectMap.transform.GetChild (index).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteMapFinished;
			objectSelectMap.transform.GetChild (index).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteStar [(GameState.GetStar (index + 1) - 1 < 0 ? 0 : GameState.GetStar (index + 1) - 1)];
			objectSelectMap.transform.GetChild (index).transform.GetChild(1).gameObject.SetActive (true);
		}
		if (GameState.GetStar (GameState.GetMapMax()) > 0) {
			objectSelectMap.transform.GetChild (index).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteMapFinished;
			objectSelectMap.transform.GetChild (index).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteStar [GameState.GetStar (GameState.GetMapMax()) - 1];
			objectSelectMap.transform.GetChild (index).transform.GetChild(1).gameObject.SetActive (true);
		}
		objectSelectMap.transform.GetChild (index).gameObject.GetComponent<BoxCollider> ().enabled = true;
		objectSelectMap.transform.GetChild (index).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteMapFinished;
		// Repaints the star sprite only for 2 or more stars; a one-star tile keeps the sprite set
		// in the block above.
		if (GameState.GetStar (index + 1) - 1 > 0) {
			objectSelectMap.transform.GetChild (index).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteStar [(GameState.GetStar (index + 1) - 1 < 0 ? 0 : GameState.GetStar (index + 1) - 1)];
		}
		objectSelectMap.transform.GetChild (index).transform.GetChild(1).gameObject.SetActive (GameState.GetStar (GameState.GetMapMax()) > 0);
		PosTarget ();
		// The marker visibility is set again after PosTarget; it depends only on the current map's
		// star count.
		objectSelectMap.transform.GetChild (index).transform.GetChild(1).gameObject.SetActive (GameState.GetStar (GameState.GetMapMax()) > 0);
		SetFriend ();
	}

	/// <summary>
	/// Cancels any pending rebuild and schedules one 4 s later, so several calls within that window
	/// lead to a single SetFriend.
	/// </summary>
	public void DelaySetFriend()
	{
		CancelInvoke ("SetFriend");
		Invoke ("SetFriend", 4f);
	}
	/// <summary>
	/// Destroys the previous avatars first, so repeated calls do not stack them, and draws only in
	/// "Menu" while logged in.
	/// </summary>
	void SetFriend()
	{
		foreach (GameObject goOld in lisFace) {
			Destroy (goOld);
		}
		lisFace.Clear ();
		if (SceneManager.GetActiveScene ().name == "Menu") {
			if (FB.IsLoggedIn) {
				List<ObjFriend> lisObjF = GameState.GetLisObjFriend ();
				if (lisObjF != null) {
					if (lisObjF.Count > 0) {
						// Seeded with the player's highest map, so no friend is drawn on the
						// player's tile, and only the first friend per map is shown. For example,
						// with mapMax 6 and friend scores 3, 6, 3 and 0, a single avatar goes on
						// child 2.
						List<int> lisInt = new List<int> ();
						lisInt.Add (GameState.GetMapMax ());
						foreach (ObjFriend obj in lisObjF) {
							if (obj.score != 0) {
								if (!lisInt.Contains (obj.score)) {
									if (obj.id != GameState.GetUserID ()) {
										lisInt.Add (obj.score);
										int index = obj.score - 1;
										GameObject goFace = Instantiate (pre_ObjFace, objectSelectMap.transform.GetChild (index).position, Quaternion.identity);
										lisFace.Add (goFace);
										goFace.gameObject.transform.SetParent (objectSelectMap.transform.GetChild (index).transform);
										goFace.gameObject.transform.localPosition = new Vector3 (0, 0, 0);
										goFace.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = obj.sprite ;
										goFace.gameObject.transform.GetChild (1).GetComponent<TextMesh> ().text = obj.name;
									}
								}
							}
						}
					}
					// The player's own avatar goes on the highest reached map, but only when a
					// user sprite is present.
					if (GameState.GetMapMax () >= 1 && GameState.GetUserSprite () != null) {
						GameObject goFace = Instantiate (pre_ObjFace, objectSelectMap.transform.GetChild (GameState.GetMapMax () - 1).position, Quaternion.identity);
						lisFace.Add (goFace);
						goFace.gameObject.transform.SetParent (objectSelectMap.transform.GetChild (GameState.GetMapMax () - 1).transform);
						goFace.gameObject.transform.localPosition = new Vector3 (0, 0, 0);
						goFace.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = GameState.GetUserSprite ();
						goFace.gameObject.transform.GetChild (1).GetComponent<TextMesh> ().text = GameState.GetUserName ();
					}
				}
			}
		}
	}
}
