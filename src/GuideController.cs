/*
 * Runs a first-play tutorial around a shared static step counter, isGuide, which other code can
 * read. Awake deactivates the object when the SEEN_GUIDE preference is 1; otherwise the step
 * starts at 1. One second after Start, it posts NeedGuide with the step and tweens a hand sprite
 * across the board. Each GuideDone event advances the step, reposts NeedGuide and restarts the
 * hand from a point chosen by isFirstBlock and isSecondBlock. At step 4, the step returns to 0,
 * the preference is saved and the object deactivates.
 */
using UnityEngine;
using System.Collections;

public class GuideController : MonoBehaviour
{
	public static int isGuide = 0;
	public static bool isFirstBlock;
	public static bool isSecondBlock;
	public GameObject _myhand;

	void Awake () {
		isFirstBlock = false;
		isSecondBlock = false;
		isGuide = 0;
		int seenGuide = PlayerPrefs.GetInt("SEEN_GUIDE", 0);
		if (seenGuide == 1) {
			gameObject.SetActive(false);
		} else {
			isGuide = 1;
		}
	}

	void OnEnable () {
		this.RegisterListener(EventID.GuideDone, delegate(Component sender, object param) {
			GuideDone ();
		});
	}

	void Start()
	{
		StartCoroutine(Show());
	}

	IEnumerator Show()
	{
		yield return new WaitForSeconds(1f);
		this.PostEvent(EventID.NeedGuide, isGuide);
		_myhand.transform.localPosition = new Vector3 (-210f, BlockScript.startY);
		_myhand.SetActive (true);
		iTween.MoveTo(_myhand, iTween.Hash("x",-45,"y",60,"islocal", true,"time", 2,"delay", 1.0F,"oncompletetarget", this.gameObject, "oncomplete", "CompleteGuide"));
	}

	void GuideDone () {
		isGuide++;
		// Step 4 is reached after three GuideDone events from the starting step of 1.
		if (isGuide >= 4) {
			isGuide = 0;
			PlayerPrefs.SetInt("SEEN_GUIDE", 1);
			gameObject.SetActive(false);
		} else {
			this.PostEvent(EventID.NeedGuide, isGuide);
		}
		if (isGuide == 2) {
			if (_myhand.activeSelf) {
				iTween.Stop(_myhand);
				CompleteGuide();
			}
			if (isSecondBlock) {
				_myhand.transform.localPosition = new Vector3 (-210f, BlockScript.startY);
			} else {
				_myhand.transform.localPosition = new Vector3 (10f, BlockScript.startY);
			}
			_myhand.SetActive (true);
			iTween.MoveTo(_myhand, iTween.Hash("x",-45,"y",60,"islocal", true,"time", 2,"delay", 1.0F,"oncompletetarget", this.gameObject, "oncomplete", "CompleteGuide"));
		} else if( isGuide == 3) {
			if (_myhand.activeSelf) {
				iTween.Stop(_myhand);
				CompleteGuide();
			}
			if (isFirstBlock) {
				if (isSecondBlock) {
					_myhand.transform.localPosition = new Vector3 (230f, BlockScript.startY);
				} else {
					_myhand.transform.localPosition = new Vector3 (10f, BlockScript.startY);
				}
			} else {
				_myhand.transform.localPosition = new Vector3 (-210f, BlockScript.startY);
			}
			_myhand.SetActive (true);
			iTween.MoveTo(_myhand, iTween.Hash("x",65,"y",-35,"islocal", true,"time", 2,"delay", 1.0F,"oncompletetarget", this.gameObject, "oncomplete", "CompleteGuide"));
		}
	}

	void CompleteGuide() {
		_myhand.SetActive (false);
	}
}
