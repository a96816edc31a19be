/*
 * Draws an afterimage trail behind a moving puzzle sprite. InitGhost picks the sprite for the
 * point type and spawns ghostNum inactive copies from the "UI" pool under gridTransform. It then
 * starts an MEC coroutine. On each tick of updateinterval seconds, the coroutine activates the
 * next copy and places it at this object's current local position, cycling through the list so
 * that older copies are reused. Setting IsEnd stops the coroutine at its next wake-up, and
 * DestroyGhost returns the copies to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using System.Text;
using MEC;

public class PuzzleGhostTrailRenderer : MonoBehaviour
{
    //블록별 고스트잔상이 들어 있는 리스트
    private List<Transform> _ghostList = new List<Transform>();

    //오브젝트 자신의 시간
    private float           _currentTime    = 0.0f;
    //고스트잔상 리스트 인덱스
    private int             _ghostIndex     = 0;

    /// <summary>
    /// The pool prefab name used to spawn each afterimage.
    /// </summary>
    private string          _ghostName      = "PuzzleGhostItem";

    //고스트잔상이 출력될 대상
    public Transform        gridTransform   = null;

    //고스트잔상 삭제상태 체크용
    private bool            _isEnd          = false;
    //고스트잔상의 스프라이트 이름
    private string          _ghostSpriteName;

    /// <summary>
    /// The coroutine checks this before and after every wait, and true ends it.
    /// </summary>
    public bool             IsEnd           { get { return _isEnd; } set { _isEnd = value; } }
    public string           ghostSpriteName { get { return _ghostSpriteName; } set { _ghostSpriteName = value; } }

    private StringBuilder   _sb             = new StringBuilder();

    //Puzzle 공통 스프라이트
    public  UISprite        puzzleSprite    = null;

    //잔상 생성 간격
    [Range(0.01F, 5f)]
    public float            updateinterval  = 0.1f;

    //잔상 갯수
    [Range(1, 10)]
    public int              ghostNum        = 4;

    
    private void Start()
    {
    }

    /// <summary>
    /// 잔상을 생성 할 떄 생성된 잔상 스프라이트들의 색을 보여줄 재화의 이름과 동일하게 변경한다.(초기화한다.)
    /// </summary>
    /// <param name="type"></param>
    public void InitGhost(PuzzlePointType type)
    {
        // Resets the list and the index so that a new run starts placing from the first copy.
        _ghostList.Clear();
        _isEnd          = false;       

        _ghostIndex     = 0;

        UpdateSprite(type);

        

        for (int i = 0; i < ghostNum; i++)
        {
            Transform ghostTr = PoolManager.Pools["UI"].Spawn
                                       (_ghostName, this.gridTransform);

            ghostTr.localScale      = Vector3.one;
            ghostTr.localPosition   = new Vector3(0, 0, -30);

            // Copies stay hidden until the coroutine first places them, so unplaced copies never
            // show at the spawn point.
            ghostTr.gameObject.SetActive(false);
            
            ghostTr.gameObject.GetComponent<UISprite>().spriteName = ghostSpriteName;
            
            _ghostList.Add(ghostTr);
        }

        Timing.RunCoroutine(_ghostRenderer());
    }

    private IEnumerator<float> _ghostRenderer()
    {
        while (!IsEnd)
        {
            // Waits first, so the first afterimage appears one interval after InitGhost.
            yield return Timing.WaitForSeconds(updateinterval);

            if((_ghostList.Count == 0) || IsEnd)
            {
                break;
            }

            // Wraps round-robin; with 4 copies the indices go 0, 1, 2, 3, 0, so no more than 4
            // afterimages are visible.
            if (_ghostIndex >= _ghostList.Count)
            {
                _ghostIndex = 0;
            }

            _ghostList[_ghostIndex].gameObject.SetActive(true);
            // With an interval of 0.1 and 4 copies, the trail shows where the object was over
            // roughly the last 0.4 seconds.
            _ghostList[_ghostIndex].localPosition = transform.localPosition;

            _ghostIndex++;
        }

        yield return 1;
    }

    public void UpdateSprite(PuzzlePointType type)
    {
        // Sets the shared sprite and ghostSpriteName together; types not listed leave both
        // unchanged. InitGhost calls this before spawning so that new copies take the updated
        // name.
        switch (type)
        {
            case PuzzlePointType.MP:
                puzzleSprite.spriteName = _sb.Append("img_puzzle_01").ToString();
                _sb.Length              = 0;
                
                ghostSpriteName         = puzzleSprite.spriteName;

                break;

            case PuzzlePointType.SP:
                puzzleSprite.spriteName = _sb.Append("img_puzzle_02").ToString();
                _sb.Length              = 0;
                ghostSpriteName = puzzleSprite.spriteName;
                break;

            case PuzzlePointType.AP:
                puzzleSprite.spriteName = _sb.Append("img_puzzle_03").ToString();
                _sb.Length              = 0;
                ghostSpriteName = puzzleSprite.spriteName;
                break;

            case PuzzlePointType.Atk:
                puzzleSprite.spriteName = _sb.Append("img_puzzle_04").ToString();
                _sb.Length              = 0;
                ghostSpriteName = puzzleSprite.spriteName;
                break;

            case PuzzlePointType.Gold:
                puzzleSprite.spriteName = _sb.Append("img_puzzle_05").ToString();
                _sb.Length              = 0;
                ghostSpriteName = puzzleSprite.spriteName;
                break;
        }
    }

    public void DestroyGhost()
    {
        // Despawns every listed copy but does not clear the list; the next InitGhost clears it.
        for(int i =0, l = _ghostList.Count; i<l; i++)
        {
            PoolManager.Pools["UI"].Despawn(_ghostList[i], Pool_UI.instance.gameObject.transform);
        }
    }
}
