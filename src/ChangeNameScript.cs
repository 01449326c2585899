/*
 * Shows a name prompt until a non-Guest name is saved in PlayerPrefs; submitting stores the
 * trimmed name, or Guest if empty, then submits a score of 0 and hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeNameScript : MonoBehaviour
{
	public InputField _inputName;
	void Awake ()
	{
		if (PlayerPrefs.HasKey("NameOfMe"))
		{
			string _name = PlayerPrefs.GetString("NameOfMe");
			if (!_name.Equals("Guest") && !_name.Equals("guest"))
			{
				gameObject.SetActive(false);
			}
		}
	}
	public void CompleteChangeName()
	{
		string _name = _inputName.text.Trim();
		if (_name.Equals(string.Empty))
			_name = "Guest";
		PlayerPrefs.SetString("NameOfMe", _name);

		StartCoroutine(HTTPControllerScript.SubmitScore(0));
		gameObject.SetActive(false);
	}
}
