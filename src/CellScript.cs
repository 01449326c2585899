/*
 * Shows one board cell's sprite; removal either asks CellsManager for a particle burst at its
 * index or runs a shrink-and-spin in Update, chosen by the static isUseEffect flag shared by every
 * cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellScript : MonoBehaviour
{
	private Image _image;
	private int _myIndex=-1;
	public static bool isUseEffect;
	private int counter;
	private bool isCustomEff;
	void Update()
	{
		if (!isUseEffect && isCustomEff)
		{
			// Starting from 30, this runs for 31 frames, so scale falls to about 0.11 before being
			// reset.
			counter--;
			transform.localScale -= Vector3.one /35f;
			transform.Rotate(0,0,12);
			if (counter<0)
			{
				isCustomEff=false;
				transform.localScale=Vector3.one;
				transform.localRotation=Quaternion.identity;
				gameObject.SetActive(false);
			}
		}
	}

	public void ResetImg ()
	{
		if (isUseEffect)
		{
			CellsManager._instance.ActiveParticle(_myIndex);
			gameObject.SetActive(false);
		}
		else
		{
			counter=30;
			isCustomEff=true;
		}
	}
	public void UpdateImg(Sprite sprite, int _myIndex)
	{
		if (_image ==null)
			_image = GetComponent<Image>();
		_image.sprite = sprite;
		this._myIndex = _myIndex;
	}
	public bool DisableImg(int _LookIndex)
	{
		if (_myIndex.Equals(_LookIndex))
		{
			ResetImg();
			return true;
		}
		return false;
	}
}
