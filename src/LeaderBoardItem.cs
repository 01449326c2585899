/*
 * Shows one leaderboard row, placed by slot in a column that starts at y 300 and steps down 62
 * units per slot. Slots 0 to 2 show a rank image, loaded once per item; later slots show the rank
 * number, which is slot plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardItem : MonoBehaviour
{
    public Text _myName;
    public Text _myScore;
    public Text _mySTT;
	public Image _imgRank;
    private static int StartItemY = 300;
    private static int stepItem = 62;
	private Sprite _tempImgRank;

    internal void ResetData()
    {
        _myName.text = string.Empty;
        _myScore.text = string.Empty;
    }

    internal void SetData(string name, string score, string id = "")
    {
        _myName.text = name;
        _myScore.text = score;
    }

    internal void SetMyData(int slot)
    {
        transform.localScale = Vector3.one;
        // For example, slot 3 sits at y 300 - 3*62 = 114.
        transform.localPosition = new Vector3(0, StartItemY - slot * stepItem);

		if (slot > 2) {
			_mySTT.gameObject.SetActive (true);
			_mySTT.text = (slot + 1).ToString ();
			_imgRank.gameObject.SetActive(false);
		}
		else {
			if (_tempImgRank == null) {
				_tempImgRank = Resources.Load<Sprite> ("Image/ranking/" + slot);
			}
			_imgRank.sprite = _tempImgRank;
			_mySTT.gameObject.SetActive (false);
		}
    }



}
