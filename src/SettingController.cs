/*
 * Settings panel. Opening it reads the MyMusic preference into the toggle, plays sound 1 and calls
 * FenvoRoManage.ShowAds; Resume calls it with other flags and closes the panel. The toggle is
 * inverted, so on means music off, and BtnMusic saves 1 or 0 and sets the global volume to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
	bool isMusic;
    public Toggle _btnMusic;
    // Use this for initialization
    void OnEnable()
    {
		isMusic = (PlayerPrefs.GetInt("MyMusic", 1) == 1);
		_btnMusic.isOn = !isMusic;
		SoundController.instance.PlayMusic (1, false);
        FenvoRoManage.ShowAds(false, true, false);
    }

    public void Resume()
    {
        SoundController.instance.PlayMusic(1, false);
        FenvoRoManage.ShowAds(false, false, false);
        gameObject.SetActive(false);
    }

    public void ViewRank()
    {
        SoundController.instance.PlayMusic(1, false);
		GameController.instance.panelRanking.SetActive (true);
    }

    public void BtnMusic()
    {
		isMusic = !_btnMusic.isOn;
		PlayerPrefs.SetInt("MyMusic", isMusic ? 1 : 0);
		SoundController.instance.PlayMusic (1, false);
		AudioListener.volume = isMusic ? 1 : 0;
    }

    public void SaveGame()
    {
        GameController.instance.SaveAndExit();
    }
}
