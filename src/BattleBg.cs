/*
 * Builds the scrolling battle background for a battle of a given length out of pooled tk2d
 * sprites. _StartUpdateBattleBg waits for GameMaster, returns every earlier piece to the pool,
 * widens the world bounds to the battle length and then loads a sprite collection from an asset
 * bundle. The load callback lays down three tiled layers (main, top, bottom) and then a row of
 * shuffled object sprites, with optional accent sprites, until the row covers the battle. The name
 * helpers share one StringBuilder, so _StartUpdateBattleBg must create it before any of them run.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Linq;
using System;
using System.Text;
using System.Collections.Generic;
using PathologicalGames;
using MEC;

public class BattleBg : MonoBehaviour
{
    /// <summary>
    /// Holds the first BattleBg to wake; later instances leave it unchanged.
    /// </summary>
    public static BattleBg instance;

    public Transform bottomLeftTr;
    public Transform topRightTr;

    public GameObject bgTiledPrefab;
    public GameObject bgObjectPrefab;

    public Transform bgPivotTr;
    public Transform bgTopPivotTr;
    public Transform bgBottomPivotTr;
    public Transform bgObjStuffPivotTr;

    public bool isReady = false;

    GameMaster _gm;
    StringBuilder _sb;

    GameObject _bgObj;
    Transform _tr;

    Vector3 _orgTopRightPos;

    /// <summary>
    /// Every pooled piece spawned by the load callback, kept so the next rebuild can return it to
    /// the "Battle" pool.
    /// </summary>
    List<Transform> _spawnedObjList = new List<Transform>();

    public const string _stageBgBundleFormat1 = "BattleBgTotal1SC";
    public const string _stageBgBundleFormat2 = "BattleBgTotal2SC";

    public const string _stageBg_str_bg = "bg";
    public const string _stageBg_str_bg_top = "bg_top";
    public const string _stageBg_str_bg_bottom = "bg_bottom";

    public const string _object1 = "object1";
    public const string _object2 = "object2";
    public const string _object3 = "object3";
    public const string _object4 = "object4";
    public const string _object5 = "object5";

    public const string _sp1 = "sp1";
    public const string _sp2 = "sp2";

    private float _battleLength;

    /// <summary>
    /// Filled with the background number and a part name, e.g. 3 and "object1" give "bg3_object1".
    /// </summary>
    public const string _stageBgTotalImageFormat = "bg{0}_{1}";
    public const string _eliteBgTotalImageFormat = "bg{0}_{1}";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Recorded in Awake, before _StartUpdateBattleBg moves topRightTr.
        _orgTopRightPos = topRightTr.position;
    }

    /// <summary>
    /// Hands each piece back under the pool's transform and then empties the list, so a second call
    /// does nothing.
    /// </summary>
    void DespawnAllBgObj()
    {
        for (int i = 0; i < _spawnedObjList.Count; i++)
        {
            PoolManager.Pools["Battle"].Despawn(_spawnedObjList[i], Pool_Battle.instance.transform);
        }

        _spawnedObjList.Clear();
    }

    /// <summary>
    /// Rebuilds the whole background, and may be called again for a new battle. The bundle load is
    /// started as a separate coroutine and is not awaited: this routine yields once and ends, and
    /// the sprites appear whenever the load callback fires.
    /// </summary>
    public IEnumerator<float> _StartUpdateBattleBg(float battleLength)
    {
        _battleLength = battleLength;

        // GameMaster and its game data must exist before the stage and chapter lookups below.
        while (!GameMaster.instance || !GameMaster.instance.isReady)
        {
            yield return Timing.WaitForOneFrame;
        }

        if (_gm == null)
        {
            _gm = GameMaster.instance;
        }

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        _sb.Length = 0;

        // Runs before the MeshRenderer destroy pass, so pooled pieces are back under the pool
        // rather than among this object's children.
        DespawnAllBgObj();

        float orgbattleLength = 144f;

        // Scales the tiled widths to the battle length, never below the 144-unit default; e.g. 288
        // gives 2, while 100 is clamped to 1.
        float ratio = Mathf.Clamp(battleLength / orgbattleLength, 1f, float.MaxValue);

        // Puts the right bound exactly battleLength to the right of the left bound, which also
        // sets the object row's target length below.
        topRightTr.position = new Vector3(bottomLeftTr.position.x + battleLength, topRightTr.position.y, topRightTr.position.z);

         // Removes any mesh objects still left under this background from earlier setups.
         var meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            Destroy(meshRenderers[i].gameObject);
        }

        int bgNumber = GetBgNumber();
        
        string bundleName = GetBattleBgBundleFormat();
        
        // Each tiled layer starts this many units left of its spawned local x, so the left edge is
        // covered.
        float xMargin = 100f;
        
        Timing.RunCoroutine(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleBattleBg(bundleName, bundleName, 1, delegate (tk2dSpriteCollectionData collectionData) {
         
            // With no collection nothing is spawned, and the background stays empty.
            if (collectionData != null)
            {
                Transform bgTiledTr = PoolManager.Pools["Battle"].Spawn(bgTiledPrefab, bgPivotTr);

                _spawnedObjList.Add(bgTiledTr);

                bgTiledTr.SetParent(bgPivotTr);
                bgTiledTr.localScale = Vector3.one;
                bgTiledTr.localPosition = new Vector3(bgTiledTr.localPosition.x - xMargin, 0f, 0f);

                bgTiledTr.GetComponent<MeshRenderer>().materials = collectionData.materials;

                tk2dTiledSprite bgTiledSprite = bgTiledTr.GetComponent<tk2dTiledSprite>();
                bgTiledSprite.Collection = collectionData;
                          
                bgTiledSprite.SetSprite(GetBattleBgTotalImageName(bgNumber, _stageBg_str_bg));
                bgTiledSprite.MakePixelPerfect();

                bgTiledSprite.anchor = tk2dBaseSprite.Anchor.LowerLeft;
                // Layer order from back to front: bottom -120, top -110, main tile -100, accent
                // sprites -91, objects -90.
                bgTiledSprite.SortingOrder = -100;

                bgTiledSprite.scale = new Vector3(6f, 6f, 1f);

                // 4500 tile units wide at ratio 1; with ratio 2 it grows to 9000, while the height
                // stays 830.
                bgTiledSprite.dimensions = new Vector2(4500f * ratio, 830f);
                
                Transform bgTiledBgTopTr = PoolManager.Pools["Battle"].Spawn(bgTiledPrefab, bgTopPivotTr);

                _spawnedObjList.Add(bgTiledBgTopTr);

                bgTiledBgTopTr.SetParent(bgTopPivotTr);
                bgTiledBgTopTr.localScale = Vector3.one;
                bgTiledBgTopTr.localPosition = new Vector3(bgTiledBgTopTr.localPosition.x - xMargin, 0f, 0f);

                bgTiledBgTopTr.GetComponent<MeshRenderer>().materials = collectionData.materials;

                tk2dTiledSprite bgTopTiledSprite = bgTiledBgTopTr.GetComponent<tk2dTiledSprite>();
                bgTopTiledSprite.Collection = collectionData;

                bgTopTiledSprite.SetSprite(GetBattleBgTotalImageName(bgNumber, _stageBg_str_bg_top));
                bgTopTiledSprite.MakePixelPerfect();

                bgTopTiledSprite.anchor = tk2dBaseSprite.Anchor.LowerLeft;
                bgTopTiledSprite.SortingOrder = -110;

                bgTopTiledSprite.scale = new Vector3(27000f, 6660f, 1f);
                bgTopTiledSprite.dimensions = new Vector2(1f * ratio, 1f);

                Transform bgTiledBgBottomTr = PoolManager.Pools["Battle"].Spawn(bgTiledPrefab, bgBottomPivotTr);

                _spawnedObjList.Add(bgTiledBgBottomTr);

                bgTiledBgBottomTr.SetParent(bgBottomPivotTr);
                bgTiledBgBottomTr.localScale = Vector3.one;
                bgTiledBgBottomTr.localPosition = new Vector3(bgTiledBgBottomTr.localPosition.x - xMargin, 0f, 0f);

                bgTiledBgBottomTr.GetComponent<MeshRenderer>().materials = collectionData.materials;

                tk2dTiledSprite bgBottomTiledSprite = bgTiledBgBottomTr.GetComponent<tk2dTiledSprite>();
                bgBottomTiledSprite.Collection = collectionData;

                bgBottomTiledSprite.SetSprite(GetBattleBgTotalImageName(bgNumber, _stageBg_str_bg_bottom));
                bgBottomTiledSprite.MakePixelPerfect();

                // Anchored at its upper edge so it hangs down from bgBottomPivotTr, while the
                // other two layers rise from their pivots.
                bgBottomTiledSprite.anchor = tk2dBaseSprite.Anchor.UpperLeft;

                bgBottomTiledSprite.SortingOrder = -120;

                bgBottomTiledSprite.scale = new Vector3(27000f, 16000f, 1f);
                bgBottomTiledSprite.dimensions = new Vector2(1f * ratio, 1f * ratio);

                //------에셋번들에서 로딩하는 오브젝트들--------------

                float curOnset = 0f;
                float bgLength = 0f;
                // Equals battleLength, because topRightTr was placed battleLength to the right of
                // bottomLeftTr.
                float stuffLength = Mathf.Abs(bottomLeftTr.position.x - topRightTr.position.x);

                var objList = GetBgObjectList(collectionData, bgNumber);
                var spList = GetBgSpList(collectionData, bgNumber);

                int num = 0;
                int num2 = 0;

                // Lays objects end to end, cycling through the shuffled list, and stops only once
                // the running offset passes stuffLength.
                while (true)
                {
                    Transform goTr = PoolManager.Pools["Battle"].Spawn(bgObjectPrefab, bgObjStuffPivotTr);
                    
                    _spawnedObjList.Add(goTr);

                    goTr.SetParent(bgObjStuffPivotTr);


                    goTr.GetComponent<MeshRenderer>().materials = collectionData.materials;

                    tk2dSprite goTk2dSprite = goTr.GetComponent<tk2dSprite>();
                    goTk2dSprite.Collection = collectionData;
                    goTk2dSprite.SetSprite(objList[num]);
                    goTk2dSprite.MakePixelPerfect();

                    goTk2dSprite.scale = new Vector3(6f, 6f, 1f);
                    goTk2dSprite.SortingOrder = -90;

                    goTr.localPosition = new Vector3(curOnset, 0f, 0f);
                    // Advances by twice the sprite's bounds centre x, times the same scale of 6;
                    // e.g. a centre of 10 moves the next object 120 units right.
                    curOnset += goTk2dSprite.CurrentSprite.GetBounds().center.x * 2f * 6f;


                    // With five names, num is 0 or 3 here, so an accent goes at the right edge of
                    // those objects, if the collection has any accents.
                    if (num % 3 == 0 && spList.Count > 0)
                    {
                        Transform goTr2 = PoolManager.Pools["Battle"].Spawn(bgObjectPrefab, bgObjStuffPivotTr);

                        _spawnedObjList.Add(goTr2);

                        goTr2.SetParent(bgObjStuffPivotTr);


                        goTr2.GetComponent<MeshRenderer>().materials = collectionData.materials;

                        tk2dSprite goTk2dSprite2 = goTr2.GetComponent<tk2dSprite>();
                        goTk2dSprite2.Collection = collectionData;
                        goTk2dSprite2.SetSprite(spList[num2]);
                        goTk2dSprite2.MakePixelPerfect();

                        goTk2dSprite2.scale = new Vector3(6f, 6f, 1f);
                        goTk2dSprite2.SortingOrder = -91;

                        goTr2.localPosition = new Vector3(curOnset, 0f, 0f);

                        bgLength = curOnset + goTk2dSprite2.CurrentSprite.GetBounds().center.x * 2f * 6f;
                    }

                    num++;
                    // num2 moves on every pass, not only when an accent is placed, and with an
                    // empty spList the reset below keeps it at 0.
                    num2++;

                    if (num > objList.Count - 1)
                    {
                        num = 0;
                    }
                    if (num2 > spList.Count - 1)
                    {
                        num2 = 0;
                    }

                    // The check follows placement, so the last object may reach past stuffLength.
                    if (curOnset > stuffLength)
                    {
                        objList.Clear();
                        objList = null;
                        break;
                    }
                }
            }
        }));
        
        yield return 0f;
    }

    /// <summary>
    /// Uses the length stored by _StartUpdateBattleBg, so it gives the left bound until that
    /// coroutine has run.
    /// </summary>
    public float GetBattleXCenter()
    {
        float centerX = bottomLeftTr.position.x + _battleLength * 0.5f;
       
        return centerX;
    }
    
    /// <summary>
    /// Overwrites the shared builder on every call, so each returned string has to be used before
    /// the next call.
    /// </summary>
    string GetBattleBgTotalImageName(int bgNumber, string imageName)
    {
        _sb.Length = 0;
        
        // Checked before the battle type, so simple-background devices always get the numbered
        // pattern.
        if (MyUtils.IsSimpleBattleBgDevice())
        {
            return _sb.AppendFormat(_eliteBgTotalImageFormat, bgNumber, imageName).ToString();
        }
        else if (BattleManager.instance.BattleType == BattleType.Stage)
        {
            return _sb.AppendFormat(_stageBgTotalImageFormat, bgNumber, imageName).ToString();
        }
        else if (BattleManager.instance.BattleType == BattleType.Elite)
        {
            return _sb.AppendFormat(_eliteBgTotalImageFormat, bgNumber, imageName).ToString();
        }
        else if (BattleManager.instance.BattleType == BattleType.PvP)
        {
            // PvP gets the bare part name with no number, and any other battle type gets null.
            return imageName;
        }


        return null;
    }
    
    /// <summary>
    /// Stage chapters 1 to 5 use the first bundle and later chapters the second, both lowercased;
    /// other battle types get null.
    /// </summary>
    string GetBattleBgBundleFormat()
    {
        if (BattleManager.instance.BattleType == BattleType.Stage)
        {
            if (StageTable.instance.GetStageInfoSimple(_gm.gameData.userInfo.CurrStage).Chapter <= 5)
            {
                return _stageBgBundleFormat1.ToLower();
            }
            else
            {
                return _stageBgBundleFormat2.ToLower();
            }
        }

        return null;
    }

    int GetBgNumber()
    {
        int bgNumber = 0;

        if (BattleManager.instance.BattleType == BattleType.Stage)
        {
            var stageInfo = StageTable.instance.GetStageInfoSimple(_gm.gameData.userInfo.CurrStage);

            // Cycles chapters through 1 to 10: chapter 7 gives 7, 13 gives 3, and 20 gives 10
            // rather than 0.
            int bgIndex = stageInfo.Chapter % 10;

            if (bgIndex == 0)
            {
                bgIndex = 10;
            }

            bgNumber = bgIndex;
        }


        // Non-stage battles get 0.
        return bgNumber;
    }

    /// <summary>
    /// Always returns all five object names, whether or not they are in the collection, in a random
    /// order for each rebuild.
    /// </summary>
    List<string> GetBgObjectList(tk2dSpriteCollectionData collectionData, int bgNumber)
    {
        List<string> objectNames = new List<string>();
        
        objectNames.Add(GetBattleBgTotalImageName(bgNumber, _object1));
        objectNames.Add(GetBattleBgTotalImageName(bgNumber, _object2));
        objectNames.Add(GetBattleBgTotalImageName(bgNumber, _object3));
        objectNames.Add(GetBattleBgTotalImageName(bgNumber, _object4));
        objectNames.Add(GetBattleBgTotalImageName(bgNumber, _object5));
        
        ListHelper.Shuffle(objectNames);

        return objectNames;
    }

    List<string> GetBgSpList(tk2dSpriteCollectionData collectionData, int bgNumber)
    {
        List<string> spNames = new List<string>();

        // A sprite id of 0 counts as absent here, so the result holds zero, one or two accent
        // names, shuffled.
        if (collectionData.GetSpriteIdByName(GetBattleBgTotalImageName(bgNumber, _sp1)) != 0)
        {
            spNames.Add(GetBattleBgTotalImageName(bgNumber, _sp1));
        }
        if (collectionData.GetSpriteIdByName(GetBattleBgTotalImageName(bgNumber, _sp2)) != 0)
        {
            spNames.Add(GetBattleBgTotalImageName(bgNumber, _sp2));
        }

        ListHelper.Shuffle(spNames);


        return spNames;
    }
}
