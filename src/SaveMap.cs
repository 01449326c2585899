/*
 * Keeps a saved game in static fields and in PlayerPrefs as semicolon-separated strings: a
 * 100-cell map, the score and three pending block ids, where -1 marks an empty slot. SaveData
 * copies the board, sets isSaveData and calls SaveRegister, which writes both strings and quits
 * the application. When isSaveData is false, SaveRegister blanks the strings instead. ReadRegister
 * parses them back and treats fewer than 100 map fields as no save. GenerateTemplateBlocks reads
 * blockIngame while isSaveData is set.
 */
using UnityEngine;
using System.Text;
using System.Linq;

class SaveMap
{

	public static int[] mapInGame = new int[100];
	/// <summary>
	/// tempData = [0]check Save, [1],[2],[3] -> id block
	/// </summary>
	public static int[] blockIngame = new int[3];
	//	Kiemt tra neu game thoat ra giua chung
	public static bool isSaveData = false;
	public static int curScore = 0;
	/// <summary>
	/// Functions to save data
	/// </summary>
	/// <param name="cell">Cell.</param>
	/// <param name="curscore">Curscore.</param>
	/// <param name="blocks">Blocks.</param>
    public static void SaveData(int[] cell, int curscore, int[] blocks)
    {
        isSaveData = true;
        for (int i = 0; i < 100; i++)
        {
            mapInGame[i] = cell[i];
        }
		curScore = curscore;
        // The caller's array is kept by reference rather than copied, so later changes to it also
        // appear here.
        blockIngame = blocks;
        SaveRegister();
    }

    public static void SaveRegister()
    {
        if (isSaveData)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < 100; i++)
            {
                s.Append(mapInGame[i] + ";");
            }
            PlayerPrefs.SetString("SaveData_map", s.ToString());
            s = new StringBuilder();
			s.Append(isSaveData.ToString()+";");
            s.Append(curScore.ToString() + ";");
            s.Append(blockIngame[0].ToString() + ";");
            s.Append(blockIngame[1].ToString() + ";");
            s.Append(blockIngame[2].ToString() + ";");
            PlayerPrefs.SetString("SaveData_tempData", s.ToString());
			Debug.Log ("Save game");
            Application.Quit();
        }
        else
        {
            PlayerPrefs.SetString("SaveData_map", string.Empty);
            PlayerPrefs.SetString("SaveData_tempData", string.Empty);
        }
    }

    public static void ReadRegister()
    {
        //check isSaveData --> Flase if no save buit
        string[] ss = PlayerPrefs.GetString("SaveData_map", string.Empty).Split(';');
        // An empty preference splits into a single field and so counts as no save; a full save has
        // 100 values plus the trailing separator, which splits into 101 fields.
        if (ss.Length < 100)
        {
            isSaveData = false;
        }
        else
        {
            for (int i = 0; i < 100; i++)
            {
                mapInGame[i] = System.Convert.ToInt16(ss[i]);
            }
            string[] sstemp = PlayerPrefs.GetString("SaveData_tempData", string.Empty).Split(';');
            isSaveData = System.Convert.ToBoolean(sstemp[0]);
            curScore = System.Convert.ToInt32(sstemp[1]);
            blockIngame[0] = System.Convert.ToInt32(sstemp[2]);
            blockIngame[1] = System.Convert.ToInt32(sstemp[3]);
            blockIngame[2] = System.Convert.ToInt32(sstemp[4]);
			Debug.Log ("Read game");
        }
    }
}
