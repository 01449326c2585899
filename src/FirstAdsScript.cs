/*
 * Runs a start-up scene that picks an ad and then loads scene 1. Start goes straight to scene 1 on
 * later visits or when FenvoRoManage.isAds is false; otherwise getIdAds fetches an ad id and sets
 * isReadComplete, so LateUpdate calls LoadFirstAds on the main loop. LateUpdate also fades the
 * main image, animates a dot countdown and leaves after about 10 seconds, on the X key, or when
 * isCompleteView is set. The static isLoadFirst persists across scene loads, so this path plays
 * once per run.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FirstAdsScript : MonoBehaviour {

	public static bool isCompleteView, isLoadFirst;
	public GameObject adsAbbudiz,_applovinObject,_chartbootObject, _mostRewardObject;
	private int number, oldnumber;
	public Text mynumber;
    public Image _main;
    private bool isReadComplete;
	private float timeCount;
    private int countColor;
    /// <summary>
    /// Subtracting 3 alpha per frame for 85 frames takes an opaque image to transparent; the
    /// countdown text only starts changing after that.
    /// </summary>
    private Color32 deltaColor = new Color32(0, 0, 0, 3);
    void Awake ()
	{

		Screen.SetResolution (720,1280, true, 30);
	}
	IEnumerator WaitForScreenChange(bool fullscreen)
	{
		int width = Screen.width;
		int height = Screen.height;
		Screen.fullScreen = fullscreen;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Screen.SetResolution (width,height, Screen.fullScreen);
	}

	void Start ()
	{
		if (isLoadFirst)
        {
			closeAds();
            return;
        }

        FenvoRoManage.StartService();
        if (!FenvoRoManage.isAds)
        {
            closeAds();
            return;
        }

        FenvoRoManage.ShowAds(true, true, false);
        number = 10;
		oldnumber = 10;
		isCompleteView = false;
		isReadComplete = false;
		StartCoroutine (getIdAds ());

	}
    void LateUpdate()
    {
		if (Input.GetKeyDown(KeyCode.X))
		{
			closeAds();
		}
        if (isReadComplete)
        {
            LoadFirstAds();
            isReadComplete = false;
        }
        if (isCompleteView)
        {
            closeAds();
        }        
        timeCount += Time.deltaTime;
		// Counts down from 10 in whole seconds: a timeCount of 3.4 gives 6, because the cast
		// truncates.
		number = (int)(10f - timeCount);
        if (countColor < 255)
        {
            _main.color -= deltaColor;
            countColor += 3;
        }       
        else if(oldnumber!= number)
        	{
        		if(number%3==0)
        		{

        			mynumber.text=". .";
        		}
        		else if(number%3==1)
        		{
        			mynumber.text=". . .";
        		}else{
        			mynumber.text=".";
        		}
        		oldnumber=number;
                if (number<=0)
        		{
        			closeAds();
        		}
		}

        

	}
	void closeAds()
	{
       isLoadFirst = true;
		isCompleteView = false;
		SceneManager.LoadScene(1);
	}

	IEnumerator getIdAds ()
	{
		WWW www = new WWW("http://games.example/manager/index.php/services/getads?comid="+Application.bundleIdentifier);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
    		FenvoRoManage.myAds = PlayerPrefs.GetInt("ID_ADS",1);
			isReadComplete = true;
		}
		else
		{
			try{
				// Takes the single character just before the last double quote as the ad id; any
				// parse failure falls back to the saved value, or 1 if none.
				int myLastIndex = www.text.LastIndexOf ('"');
				FenvoRoManage.myAds = Convert.ToInt32 (www.text.Substring (myLastIndex - 1, 1));
    		PlayerPrefs.SetInt("ID_ADS",FenvoRoManage.myAds);
			}
			catch (Exception error)
			{
				Debug.Log(error.Data.ToString());
    		FenvoRoManage.myAds = PlayerPrefs.GetInt("ID_ADS",1);
			}
			finally
			{
				isReadComplete = true;
			}
		}
	}
    void LoadFirstAds()
    {
        Debug.Log("My Ads : " + FenvoRoManage.myAds);
        if (FenvoRoManage.myAds == 2)
        {
            _chartbootObject.SetActive(true);
        }
        else if (FenvoRoManage.myAds == 3)
        {
            adsAbbudiz.SetActive(true);
		}else if (FenvoRoManage.myAds == 6)
        {
            _mostRewardObject.SetActive(true);
        }
        else
        {
            _applovinObject.SetActive(true);
        }
        // On the very first launch the chosen ad object is activated but the scene is left at
        // once; the stored flag makes later launches call ShowAds instead.
        if (PlayerPrefs.GetInt("isFirst", 0) == 0)
        {
            PlayerPrefs.SetInt("isFirst", 1);
            closeAds();
        }
        else
        {
            FenvoRoManage.ShowAds(false, false, true);
        }        
	}
}
