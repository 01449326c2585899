/*
 * Pools board cells and particle effects under one shared instance, mapping a board index to a
 * 10-column grid position. ActiveCell reuses the first inactive cell or instantiates one from
 * Resources, while DeActiveCell and DeActiveAll ask active cells to remove themselves, which may
 * call back into ActiveParticle. ActiveParticle likewise reuses or creates particle systems and
 * keeps one CollectPar coroutine pending to hide stopped ones. Start must run before these calls
 * because it creates the lists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class CellsManager : MonoBehaviour //Cell trên toàn bộ board
{
	static public CellsManager _instance;
	private Object _cellPrefabs, ParticlePrefabs;
	private List<CellScript> _mycells;
	private List<ParticleSystem> _myPars;
	private CellScript _tempScript;
	private ParticleSystem _tempPar;
	private bool isNeedNew;
	private Vector3 _tempPosi;
	GameObject tempObject;
	/// <summary>
	/// Grid origin and spacing in local units: index 23 gives column 3 and row 2, so x = -305 +
	/// 3*68 = -101 and y = 417 - 2*68 = 281.
	/// </summary>
	private int startBlockX = -305, startBlockY = 417, deltaBlock = 68;
	private WaitForSeconds shortWait = new WaitForSeconds(1.4f);
	private bool isCalledCollectPar;
	public AudioSource _myaudio;
	public Sprite _defaultSprite;
	void Awake ()
	{
		_instance=this;

	}
	// Use this for initialization
	void Start () {
		_myaudio.Play();
		_mycells = new List<CellScript>();
		_myPars = new List<ParticleSystem>();
		_tempPosi = Vector3.zero;
	}

	public void StartGame (int i)
	{
		ActiveCell(_defaultSprite,i);
	}
	public void ActiveCell(Sprite sprite, int _myIndex)
	{
		// Cleared once a pooled cell is reused; if it is still true after the loop, the pool had
		// no free cell.
		isNeedNew = true;
		_tempPosi.x =startBlockX + _myIndex%10 * deltaBlock;
		_tempPosi.y =startBlockY - _myIndex/10 * deltaBlock;
		for (int a=0;a<_mycells.Count;a++)
		{
			if (!_mycells[a].gameObject.activeInHierarchy)
			{
				_mycells[a].transform.localPosition = _tempPosi;
				_mycells[a].gameObject.SetActive(true);
				_mycells[a].UpdateImg(sprite,_myIndex);
				isNeedNew = false;
				break;
			}
		}
		if (isNeedNew)
		{
			if (_cellPrefabs == null)
				_cellPrefabs = Resources.Load("Prefabs/Cell");
			tempObject =(GameObject)GameObject.Instantiate(_cellPrefabs);
			tempObject.transform.SetParent(transform);
			tempObject.transform.localPosition = _tempPosi;
			tempObject.transform.localScale = Vector3.one;
			_tempScript = tempObject.GetComponent<CellScript>();
			_tempScript.UpdateImg(sprite, _myIndex);
			_mycells.Add(_tempScript);
			tempObject.name = _mycells.Count.ToString();

		}
	}

	public void DeActiveCell (int index)
	{

		for (int a=0;a<_mycells.Count;a++)
		{
			if (_mycells[a].gameObject.activeInHierarchy)
			{
				// Stops at the first active cell whose index matches, so each call removes at most
				// one cell even if several share the index.
				if (_mycells[a].DisableImg(index))
					break;
			}
		}
	}
	public void DeActiveAll ()
	{
		for (int a=0;a<_mycells.Count;a++)
		{
			if (_mycells[a].gameObject.activeInHierarchy)
				_mycells[a].ResetImg();
		}
	}

	public void ActiveParticle(int index)
	{
		isNeedNew = true;
		_tempPosi.x =startBlockX + index%10 * deltaBlock;
		_tempPosi.y =startBlockY - index/10 * deltaBlock;
		for (int a=0;a<_myPars.Count;a++)
		{
			if (!_myPars[a].gameObject.activeSelf)
			{
				_myPars[a].gameObject.SetActive(true);
				_myPars[a].transform.localPosition = _tempPosi;
				_myPars[a].Play();
				isNeedNew = false;
				break;
			}
		}
		if (isNeedNew)
		{
			if (ParticlePrefabs == null)
				ParticlePrefabs =Resources.Load("Prefabs/Particle");

			tempObject = (GameObject) GameObject.Instantiate(ParticlePrefabs);
			tempObject.transform.SetParent(transform);
			tempObject.transform.localPosition = _tempPosi;
			_tempPar = tempObject.GetComponent<ParticleSystem>();
			_myPars.Add(_tempPar);
			tempObject.name = _myPars.Count.ToString();
			_tempPar.Play();

		}
		// Only one CollectPar runs at a time; effects still playing when it wakes stay active
		// until a later ActiveParticle call starts another sweep.
		if (!isCalledCollectPar)
		{
			isCalledCollectPar = true;
			StartCoroutine(CollectPar());
		}
	}
	IEnumerator CollectPar()
	{
		yield return shortWait;
		for (int i=0;i<_myPars.Count;i++)
		{
			if (_myPars[i].isStopped)
				_myPars[i].gameObject.SetActive(false);
		}
		isCalledCollectPar = false;
	}
}
