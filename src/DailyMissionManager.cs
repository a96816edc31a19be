using UnityEngine;

/// <summary>
/// Singleton that fills the daily mission grid with pooled rows.
/// </summary>
public class DailyMissionManager : MonoBehaviour {

	/// <summary>
	///  데일리 미션 매니저
	///  - Daily Mission 아이템 뿌려주기.
	/// </summary>

	//! Instance
	public static DailyMissionManager instance;

	//! DailyMissionItem Object Name
	private string _dailyMissionItem_PName = "DailyMissionItem_P";        

	//! Daily Mission Grid
	public UIGrid dailyMissionGrid;

	//! Daily Mission ScrollView Panel
	public UIPanel dailyMissionScrollViewPanel;

	//! Daily Mission ScrollView
	public UIScrollView dailyMissionScrollView;

	/// <summary>
	/// Nothing assigns this, so the clip offset is reset to 0.
	/// </summary>
	private float _dailyMissionScrollViewStartOffsetY;

	//! ScrollView 시작 Y 위치.
	private float _dailyMissionScrollViewStartPosY = -39.7f;

	void Awake()
	{
		//! Instance가 존재하지 않는 경우
		if (instance == null) {
			//! Instance를 설정합니다.
			instance = this;
		} else {

			//! GameObject를 파괴합니다.
			Destroy (this.gameObject);
		}
	}

	//! Daily Mission 초기화 함수.
	public void InitDailyMission() {

		//! Daily Mission을 리셋하는 날이라면...
		if (CommonData.CheckMissionDay ()) {

			//! Daily Mission 초기화 함수.
			CommonData.AllDailyMissionReset ();
		}

		ShowDailyMission ();
	}

	//! Daily Mission을 표시합니다.
	public void ShowDailyMission() {		
		
		//! ScrollView 위치 초기화.
		Vector3 Vector3_t = dailyMissionScrollViewPanel.transform.localPosition;
		// Panel position and clip offset are reset before spawning, so the list opens at the top.
		Vector3_t.y = _dailyMissionScrollViewStartPosY;
		dailyMissionScrollViewPanel.transform.localPosition = Vector3_t;

		//! ScrollView Offset 초기화
		Vector2 Vector2_t = dailyMissionScrollViewPanel.clipOffset;
		Vector2_t.y = _dailyMissionScrollViewStartOffsetY;
		dailyMissionScrollViewPanel.clipOffset = Vector2_t;

		for (int i = 0; i < DailyMissionTable_P.instance.deilyMissionList.Count; i++) {
			
			// Rows come from the "UI" pool, so SetDailyMissionItem_P has to overwrite all visible
			// state.
			Transform child = PathologicalGames.PoolManager.Pools["UI"].Spawn(_dailyMissionItem_PName, dailyMissionGrid.transform);

			//! scale을 1로 설정합니다.
			child.localScale = Vector3.one;

			child.localPosition = new Vector3 (0, 0, -50);

			child.gameObject.GetComponent<DailyMissionItem_P>().SetDailyMissionItem_P(DailyMissionTable_P.instance.deilyMissionList[i]);

			//! 활성화/비활성화 하여, 스프라이트 위치를 정확히 나타나게 합니다.
			child.gameObject.SetActive (false);
			child.gameObject.SetActive (true);
		}

		// The sort is installed before repositionNow so the first layout is already ordered.
		dailyMissionGrid.onCustomSort = CustomSort;
		dailyMissionGrid.onReposition = OnGridReposition;
		dailyMissionGrid.repositionNow = true;
	}

	//! OnGrid Sort 후,
	public void OnGridReposition() {
		// Restricting is only turned on after layout, and DestroyDailyMission turns it back off.
		dailyMissionScrollView.restrictWithinPanel = true;
	}

	//! 미션 아이템 정렬 비교
	public static int CustomSort(Transform a, Transform b) {		

		// Rows sort by ascending SortOrder, and ties put the higher CompleteRate first. NaN rates
		// compare false everywhere and return 0.
		DailyMissionItem_P itemA = a.GetComponent<DailyMissionItem_P>();
		DailyMissionItem_P itemB = b.GetComponent<DailyMissionItem_P>();

		if (itemA.SortOrder > itemB.SortOrder)
		{
			return 1;
		}

		else if (itemA.SortOrder < itemB.SortOrder)
		{
			return -1;
		}

		else if (itemA.SortOrder == itemB.SortOrder)
		{
			if (itemA.CompleteRate < itemB.CompleteRate)
				return 1;
			if (itemA.CompleteRate > itemB.CompleteRate)
				return -1;
			if (itemA.CompleteRate == itemB.CompleteRate)
				return 0;
		}

		return 0;
	}

	//! Daily Mission을 제거합니다.
	public void DestroyDailyMission() {			

		if (dailyMissionScrollViewPanel.gameObject.GetComponent<SpringPanel>() != null) {
			Destroy (dailyMissionScrollViewPanel.gameObject.GetComponent<SpringPanel>());
		}

		dailyMissionScrollView.restrictWithinPanel = false;

		// The count is taken once, and child 0 is despawned each pass because despawning reparents
		// it to the pool.
		int k = dailyMissionGrid.GetChildList().Count;

		for (int i = 0; i < k; i ++) {

			PathologicalGames.PoolManager.Pools["UI"].Despawn(dailyMissionGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
		}
	}			

	//! Daily Mission 아이템을 삭제합니다.
	public void RemoveDailyMission() {
		DestroyDailyMission ();
	}
}
