using System.Collections.Generic;
using System.Text;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Shown in the board's place: one SameCharItem per hero on the field, whose button spends AP to
/// fire that hero's skill at once.
/// </summary>
public class SameCharViewer : MonoBehaviour
{
    public static SameCharViewer instance;

    public UIGrid sameCharGrid;

    private string _sameCharItemName = "SameCharItem";
    private readonly List<SameCharItem> _sameCharItemList = new List<SameCharItem>();
    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void AddSameChar(CharBase charBase)
    {
        Transform itemTr = PoolManager.Pools["UI"].Spawn(_sameCharItemName, sameCharGrid.transform);
        itemTr.localScale = Vector3.one;
        itemTr.localPosition = new Vector3(0f, 0f, -10f);

        SameCharItem item = itemTr.GetComponent<SameCharItem>();
        item.CharBaseS = charBase;
        item.StageUniqueNum = charBase.stageUniqueNum;
        item.CharSprite.spriteName = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(charBase._charInfo.CharId), charBase._charInfo.IsEvolve ? 2 : 1).ToString();
        _sb.Length = 0;
        item.CheckAp();

        _sameCharItemList.Add(item);
        sameCharGrid.Reposition();

        // An item added while the viewer is open starts its own check; the others already run.
        if (gameObject.activeSelf)
        {
            item.StartCheckAp();
        }
    }

    public void RemoveSameChar(CharBase charBase)
    {
        int index = _sameCharItemList.FindIndex(x => x.CharBaseS == charBase);
        if (index == -1)
        {
            return;
        }

        SameCharItem item = _sameCharItemList[index];
        item.CharBaseS = null;
        _sameCharItemList.RemoveAt(index);
        PoolManager.Pools["UI"].Despawn(item.transform, Pool_UI.instance.transform);

        sameCharGrid.Reposition();
    }

    public void ClearSameChar()
    {
        for (int i = 0; i < _sameCharItemList.Count; i++)
        {
            _sameCharItemList[i].CharBaseS = null;
            PoolManager.Pools["UI"].Despawn(_sameCharItemList[i].transform, Pool_UI.instance.transform);
        }
        _sameCharItemList.Clear();
    }

    /// <summary>
    /// Each item checks its AP and its hero every 0.1 s while the viewer is open.
    /// </summary>
    public void ShowSameCharViewer()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < _sameCharItemList.Count; i++)
        {
            _sameCharItemList[i].StartCheckAp();
        }
    }

    public void HideSameCharViewer()
    {
        gameObject.SetActive(false);
    }
}
