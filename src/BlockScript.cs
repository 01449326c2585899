using UnityEngine;

/// <summary>
/// A block below the board: picked up, dragged over the board with the grey preview under it, and
/// placed where it fits, else sent back to its slot.
/// </summary>
public class BlockScript : MonoBehaviour
{
	// The scale of a held block: its prefab's cells, 80 units apart, then lie on the board's 68-unit step.
	public static float ClickScale = 0.85f;
	public static float startY = -430f;
	public int idBlock;
	public int indexColor;
	public bool isMagicBlock;
	private static float _restScale = 0.5f;
	private Vector3 _slotPosition;
	private int _speed;
	private int _idSlot;
	private bool _isHold;
	private int _indexCell = -1;

	public void CreateMoveForMe(Vector3 position, int speed, int id)
	{
		_slotPosition = position;
		_speed = speed;
		_idSlot = id;
		transform.localScale = Vector3.one * _restScale;
	}

	void Update()
	{
		if (!_isHold && !isMagicBlock)
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, _slotPosition, _speed);
	}

	public void checkAvailabe()
	{
		for (int i = 0; i < 100; i++)
		{
			if (GameController.instance.isAvailablePickDown(idBlock, i, indexColor, false))
			{
				GenerateTemplateBlocks.countAvailablePosi++;
				return;
			}
		}
	}

	Vector3 FirstCell()
	{
		return transform.GetChild(0).localPosition;
	}

	void OnMouseDown()
	{
		if (isMagicBlock || GameController.isEndGame) return;
		_isHold = true;
		_indexCell = -1;
		transform.localScale = Vector3.one * ClickScale;
		GameController.instance.BlockSound(0);
	}

	void OnMouseDrag()
	{
		if (!_isHold) return;
		transform.localPosition = Input.mousePosition;
		_indexCell = GameController.instance.getIndexOfBlock(transform.localPosition, FirstCell());
		GameController.instance.ShowMagicBlock(GameController.instance.isAvailablePickDown(idBlock, _indexCell, indexColor, false), idBlock, _indexCell, FirstCell());
	}

	void OnMouseUp()
	{
		if (!_isHold) return;
		_isHold = false;
		GameController.instance.ShowMagicBlock(false, idBlock, _indexCell, FirstCell());
		if (GameController.instance.isAvailablePickDown(idBlock, _indexCell, indexColor))
		{
			if (GuideController.isGuide != 0)
			{
				if (_idSlot == 0) GuideController.isFirstBlock = true;
				if (_idSlot == 1) GuideController.isSecondBlock = true;
			}
			GameController.instance._generates.CompleteBlock(_idSlot);
			Destroy(gameObject);
		}
		else
		{
			transform.localScale = Vector3.one * _restScale;
		}
	}
}
