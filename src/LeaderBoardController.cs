/*
 * Fills the leaderboard panel from a top-score response fetched by HTTPControllerScript. OnEnable
 * subscribes ReceiveData to OnReceived, loads the row prefab once, blanks the player's fields and
 * any existing rows, then starts the request. OnDisable unsubscribes and hides the rename panel.
 * ReceiveData parses the shared response string as JSON and walks its data array. The entry
 * flagged me fills the player's rank, score and name and can raise the stored BEST_SCORE, while
 * entries ranked up to 10 fill rows.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class LeaderBoardController : MonoBehaviour
{
    public Text _myScore;
    public Text _myRank;
    public Text _myName;
    public GameObject  _changename;
    private Object _itemLeadBoardPrefabs = null;
    private GameObject _tempItem;
    private LeaderBoardItem[] _myItems = new LeaderBoardItem[10];

    void OnEnable()
    {
        HTTPControllerScript.OnReceived += ReceiveData;
        if (_itemLeadBoardPrefabs == null)
        {
            Debug.Log("Load item leaderboard");
            _itemLeadBoardPrefabs = Resources.Load("Prefabs/ItemLeaderBoard");
        }
        _myScore.text = string.Empty;
        _myRank.text = string.Empty;
        for (int i = 0; i < 10; i++)
        {
            if (_myItems[i] != null)
            {
                _myItems[i].ResetData();
            }
        }
        Debug.Log("Load data");
        StartCoroutine(HTTPControllerScript.getTopScore(true));
    }

    void OnDisable()
    {
        HTTPControllerScript.OnReceived -= ReceiveData;
        _changename.SetActive(false);
    }

    void ReceiveData()
    {
        string sData = HTTPControllerScript.data;
        // Removes the first character and then the original second-to-last character, keeping the
        // last one, before the text is parsed.
        sData = sData.Remove(0, 1);
        sData = sData.Remove(sData.Length - 2, 1);

        JSONNode jSon = JSONNode.Parse(sData);
        JSONArray arrayResult = jSon["data"].AsArray;
        foreach (JSONNode node in arrayResult.Childs)
        {
            int userId = node["stt"].AsInt;
            if (node["me"].AsBool)
            {
                int rank = int.Parse(node["stt"].Value);
		        int lastDigit = rank % 10;
		        // Chooses the ordinal suffix: 21 gives 21st and 22 gives 22nd, but 11, 12, 13 and
		        // 111 take th because rank%100 excludes the teens.
		        if (lastDigit == 1 && rank%100 != 11)
			        _myRank.text = node["stt"].Value + "st";
		        else if (lastDigit == 2 && rank%100 != 12)
			        _myRank.text = node["stt"].Value + "nd";
		        else if (lastDigit == 3 && rank%100 != 13)
			        _myRank.text = node["stt"].Value + "rd";
		        else
                    _myRank.text = node["stt"].Value + "th";
                _myScore.text = node["score"].Value;
                _myName.text = node["name"].Value;
                int bestScore = PlayerPrefs.GetInt("BEST_SCORE", 0);
                int currentScore = int.Parse(node["score"].Value);
                if (currentScore > bestScore)
                {
                    PlayerPrefs.SetInt("BEST_SCORE", currentScore);
                }
            }
			//	item
			if (userId <= 10)
			{
                // Rank r uses slot r-1; each slot's row is created on first use and reused by
                // later responses.
                if (_myItems[userId - 1] == null)
				{
					_tempItem = (GameObject)Instantiate(_itemLeadBoardPrefabs);
					_tempItem.transform.SetParent(gameObject.transform);
					_myItems[userId - 1] = _tempItem.GetComponent<LeaderBoardItem>();
                    _myItems[userId - 1].SetMyData(userId - 1);
				}
				_myItems[userId - 1].SetData(node["name"].Value, node["score"].Value);
			}
        }
    }

    public void BackBtn()
    {
        SoundController.instance.PlayMusic(0, false);
        gameObject.SetActive(false);
    }
    public void BtnEdit()
    {
        _changename.SetActive(true);
    }
}
