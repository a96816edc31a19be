/*
 * Holds the player's client-side game state in one long-lived MonoBehaviour: owned characters,
 * buffs, user info with teams and lab buffs, and currency. Awake keeps the first instance across
 * scene loads and destroys later copies, so other code reaches the data through GameData.instance.
 * Most lookups search charList by objectId or CharId, and several retry with an "Ev_"-prefixed
 * CharId when the plain one is not owned. Character levels are also saved locally as a JSON array
 * through PPManager: SetCharLv records one character, and GetCharLv copies the saved levels onto
 * charList, so charList must already be filled. Server responses merge into charList and
 * gd_BuffList by objectId, and cash spending uses paid cash before free cash.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 게임 데이터
/// </summary>
public class GameData : MonoBehaviour
{
	/// <summary>
	/// Buffs keyed by objectId; UpdateGD_BuffWithResponse adds or replaces entries and RemoveGDBuff
	/// deletes the first match.
	/// </summary>
	public List<GD_Buff> gd_BuffList = new List<GD_Buff>();

	public bool isReadyChar = false;
	/// <summary>
	/// Set by the first Awake and never replaced; later copies destroy themselves, so this keeps
	/// pointing at the surviving object.
	/// </summary>
	public static GameData instance = null;

	// 현재 보유중인 장비들
	public List<GD_Char> charList = new List<GD_Char>();
	// config 정보
	public GD_Config config = new GD_Config();
	// 유저 정보
	public GD_UserInfo userInfo = new GD_UserInfo();

	public GD_QueryResult resultQuery;

	// 마지막 공간 정보 (획득 보상)
	public List<RewardInfo> previousRewardInfoList = new List<RewardInfo>();
	// 마지막 자동(소탕) 던젼 Team
	public List<bool> previousAutoDungeonTeam = new List<bool>();
	// 마지막 자동(소탕) 던젼 count
	public List<int> previousAutoDungeonCount = new List<int>();
	// 마지막에 매칭된 유저 ID
	public ObscuredString matchedOtherUserId = "None";

	// 최근 상점 관련 획득 캐릭터 리스트
	public List<GD_Char> recv_gd_charListForNew = new List<GD_Char>();
	public List<GD_Char> recv_gd_charList = new List<GD_Char>();

	// 조합,옵션 컬렉션 체크를 위한 이전 캐릭터 리스트
	public List<string> _previousCharCollectionCharId = new List<string>();
	public List<int> _previousEquipCollection = new List<int>();

	// for test
	void DumpCharacters()
	{
		for(int i = 0; i < charList.Count; ++i)
		{
			string str = "[ ";
			for(int j = 0; j < charList[i].Equip.Count; ++j)
			{
				str += ( charList[i].Equip[j] + ",");
			}
			str += " ]";
		}
	}
/// <summary>
/// Loads the saved per-character levels and copies each one onto the charList entry with the same
/// objectId; characters with no saved entry keep their current Level. With nothing saved yet, it
/// stores an empty JSON array so later reads parse cleanly. Only existing entries are updated, so
/// call it after charList is filled.
/// </summary>
public void GetCharLv()
{
	string str = PPManager.GetCharLvArray ();
	if (str == null) {
		var list = new List<CharLvInfo> ();
		string jsonString = JsonMapper.ToJson (list.ToArray ());
		PPManager.SetCharLvArray (jsonString);
	} else {
		var list = JsonMapper.ToObject<CharLvInfo[]> (str).ToList ();
		int idx = -1;
		for (int i = 0; i < this.charList.Count; ++i) {
			idx = list.FindIndex (x => x.id == this.charList [i].objectId);
			if (idx != -1) {
				var charInfo = new GD_Char ();
				// The element is copied out, changed and assigned back by index, so the new Level
				// reaches the list even when GD_Char is a value type.
				charInfo = this.charList [i];
				charInfo.Level = list [idx].lv;
				this.charList [i] = charInfo;
			}
		}
	}
}

/// <summary>
/// Upserts one character's level in the saved JSON array: it replaces the entry with the same
/// objectId or appends a new one, then writes the whole array back.
/// </summary>
public void SetCharLv(GD_Char gd_char)
{
	string str = PPManager.GetCharLvArray ();
	// With nothing saved, it seeds the store with this character and rereads it, so the common
	// path below runs and simply overwrites that same entry.
	if (str == null) {
		var list = new List<CharLvInfo> ();
		var gd = new CharLvInfo ();
		gd.id = gd_char.objectId;
		gd.lv = gd_char.Level;
		list.Add (gd);
		string initJsonString = JsonMapper.ToJson (list.ToArray ());
		PPManager.SetCharLvArray (initJsonString);
		str = PPManager.GetCharLvArray ();
	}
	var jsonList = JsonMapper.ToObject<CharLvInfo[]> (str).ToList ();
	int idx = -1;
	idx = jsonList.FindIndex (x => x.id == gd_char.objectId);
	if (idx != -1) {
		var gd = new CharLvInfo ();
		gd.id = gd_char.objectId;
		gd.lv = gd_char.Level;
		jsonList [idx] = gd;
	} else {
		var gd = new CharLvInfo ();
		gd.id = gd_char.objectId;
		gd.lv = gd_char.Level;
		jsonList.Add (gd);
	}
	string jsonString = JsonMapper.ToJson (jsonList.ToArray ());
	PPManager.SetCharLvArray (jsonString);
}

	/// <summary>
	/// Resets every in-memory character to level 1; the saved level array is left as it is, so a
	/// later GetCharLv restores the saved values.
	/// </summary>
	public void ResetCharLvInfo()
	{
		for (int i = 0; i < this.charList.Count; ++i) {
			var charInfo = new GD_Char ();
			charInfo = this.charList [i];
			charInfo.Level = 1;
			this.charList [i] = charInfo;
		}
	}

	public GD_Char GetGDCharIncludeOtherUserTeam(string objectId)
	{
		// Searches only the local charList and returns default(GD_Char) when no entry has this
		// objectId.
		int idx = this.charList.FindIndex (x => x.objectId == objectId);
		if (idx != -1) {
			return this.charList.Find (x => x.objectId == objectId);
		} else {
			return default(GD_Char);
		}
	}

	public GD_Char GetGDCharFromObjectId(string objectId)
	{
		return this.charList.Find (x => x.objectId == objectId);
	}

	public GD_Char GetGDCharFromCharId(string charId)
	{
		// List.Find returns default(GD_Char) on a miss, and a null objectId is taken as that miss,
		// which triggers a second search for the "Ev_"-prefixed id. Example: asking for "C01"
		// while only "Ev_C01" is owned returns the "Ev_C01" entry.
		var gdChar = this.charList.Find (x => x.CharId == charId);
		if (gdChar.objectId == null) {
			var exCharId = "Ev_" + charId;
			gdChar = this.charList.Find (x => x.CharId == exCharId);
		}
		return gdChar;
	}

	public void SetGDChar(GD_Char gd_char)
	{
		int idx = -1;
		// Replaces the stored entry with the same objectId; an unknown character is ignored rather
		// than added, unlike in UpdateGD_CharWithResponse.
		idx = this.charList.FindIndex (x => x.objectId == gd_char.objectId);
		if (idx != -1) {
			this.charList [idx] = gd_char;
		}
	}

	public bool IsExistGDCharFromCharId(string charId)
	{
		bool isExist = false;
		// The plain CharId is checked first, then the "Ev_"-prefixed form, so owning either
		// variant counts.
		isExist = this.charList.Exists (x => x.CharId == charId);
		if (isExist) {
			return isExist;
		}
		var exCharId = "Ev_" + charId;
		isExist = this.charList.Exists (x => x.CharId == exCharId);
		return isExist;
	}

	public string GetObjectIdFromCharId(string charId)
	{
		string objectId = string.Empty;
		objectId = this.charList.Find (x => x.CharId == charId).objectId;
		// When the plain CharId yields no objectId, the "Ev_"-prefixed CharId is tried; the result
		// can still be null if neither is owned.
		if (objectId == null) {
			var exCharId = "Ev_" + charId;
			objectId = this.charList.Find (x => x.CharId == exCharId).objectId;
		}
		return objectId;
	}

	/// <summary>
	/// Returns the index of the last entry with this objectId, or 0 when none matches, so callers
	/// must already know the character exists; GetCharIndexInCharInven returns -1 on a miss
	/// instead.
	/// </summary>
	public int GetGD_CharIndexFromObjectId(string objectId)
	{
		int idx = 0;

		for (int i = 0; i < this.charList.Count; ++i) {
			if (this.charList [i].objectId == objectId)
				idx = i;
		}
		return idx;
	}

	/// <summary>
	/// 장비 ObjectId로 장착중인 캐릭터 정보 가져오기 
	/// </summary>
	/// <returns>장비를 장착한 캐릭터의 정보</returns>
	/// <param name="equipObjectId">장비 아이디</param>
	/// <param name="gd_char">장비를 장착한 캐릭터의 정보(output)</param>
	public bool GetGDCharFromEquipObjectId(string equipObjectId, out GD_Char gd_char)
	{
		// Scans each character's Equip list of equipment objectIds and stops at the first
		// character holding it; on a miss the out value is a fresh GD_Char.
		for (int i = 0; i < this.charList.Count; ++i) {
			for (int j = 0; j < this.charList [i].Equip.Count; ++j) {
				if (this.charList [i].Equip [j].Equals (equipObjectId)) {
					gd_char = this.charList [i];
					return true;
				}
			}
		}

		gd_char = new GD_Char ();
		return false;
	}

	/// <summary>
	/// 특정 장비가 캐릭터에 장착중인지 확인
	/// </summary>
	/// <returns><c>true</c>, if using in char was ised, <c>false</c> otherwise.</returns>
	/// <param name="equipObjectId">Equip object identifier.</param>
	public bool IsEquipUsingInChar(string equipObjectId)
	{
		for (int i = 0; i < this.charList.Count; ++i)
		{
			for(int j = 0; j < this.charList[i].Equip.Count; ++j)
			{
				if (this.charList [i].Equip [j].Equals (equipObjectId))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan as GetGDCharFromEquipObjectId: the first character wearing the equipment comes
	/// back through gd_char, otherwise a new empty GD_Char.
	/// </summary>
	public bool IsEquipUsingInChar(string equipObjectId, out GD_Char gd_char)
	{
		for (int i = 0; i < this.charList.Count; i++) {
			for (int j = 0; j < this.charList [i].Equip.Count; j++) {
				if (this.charList [i].Equip [j].Equals (equipObjectId)) {
					gd_char = this.charList [i];
					return true;
				}
			}
		}
		gd_char = new GD_Char ();
		return false;
	}

	public bool IsEquipUsingInCharExceptCurrentChar(string equipObjectId, string charObjectId)
	{
		// Skips the character whose objectId is charObjectId, so the result says whether any other
		// character wears this equipment.
		for (int i = 0; i < this.charList.Count; ++i)
		{
			if (this.charList [i].objectId.Equals(charObjectId))
				continue;
			for (int j = 0; j < this.charList [i].Equip.Count; ++j) {
				if (this.charList [i].Equip [j].Equals (equipObjectId))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same test as the overload above, also returning the other character that wears the
	/// equipment.
	/// </summary>
	public bool IsEquipUsingInCharExceptCurrentChar(string equipObjectId, string charObjectId, out GD_Char gd_char)
	{
		for (int i = 0; i < this.charList.Count; ++i) {
			if (this.charList [i].objectId.Equals (charObjectId))
				continue;
			for (int j = 0; j < this.charList [i].Equip.Count; ++j) {
				if (this.charList [i].Equip [j].Equals (equipObjectId)) {
					gd_char = this.charList [i];
					return true;
				}
			}
		}
		gd_char = new GD_Char ();
		return false;
	}

	public int GetCharIdCount(string charId)
	{
		// Counts every owned copy with exactly this CharId, transcended ones included, with no
		// "Ev_" fallback.
		var charIdCount = this.charList.FindAll (x => x.CharId == charId).Count;
		return charIdCount;
	}

	public int GetCharIdCount(string charId, string exceptCharId)
	{
		//강화에 사용할 때 다른 캐릭터를 올리지 못 하도록 Ex 확인
		int count = 0;
		// Counts copies usable as material: same CharId, not the character being upgraded
		// (exceptCharId is compared to objectId), and Transcend of 0 or less. Example: three
		// copies with Transcend 0, 0 and 2, with the first one excluded, give 1.
		for (int i = 0; i < this.charList.Count; ++i) {
			if (this.charList [i].CharId == charId) {
				if (this.charList [i].objectId != exceptCharId) {
					if (this.charList [i].Transcend <= 0) {
						count += 1;
					}
				}
			}
		}
		return count;
	}

	public List<GD_Char> GetGD_CharList(string charId)
	{
		return this.charList.FindAll (x => x.CharId == charId);
	}

	public List<GD_Char> GetGD_CharList(string charId, string exceptCharId)
	{
		var gd_charList = new List<GD_Char> ();
		string exCharId = string.Empty;
		// For an "Ev_" id the base id with the prefix removed also matches, so "Ev_C01" collects
		// both "Ev_C01" and "C01"; for any other id exCharId stays empty and the second test only
		// matches an empty CharId.
		if(charId.StartsWith("Ev_")) {
			exCharId = charId.Replace ("Ev_", string.Empty);
		}
		for (int i = 0; i < this.charList.Count; ++i) {
			if (this.charList [i].CharId == charId || this.charList [i].CharId == exCharId) {
				if (this.charList [i].objectId != exceptCharId) {
					// Same material filter as GetCharIdCount: excludes exceptCharId by objectId
					// and anything with Transcend above 0.
					if (this.charList [i].Transcend <= 0) {
						gd_charList.Add (this.charList [i]);
					}
				}
			}
		}
		return gd_charList;
	}

	public void RemoveGDChar(string objectId)
	{
		int idx = -1;
		// Removes only the first entry with this objectId; an absent id leaves the list unchanged.
		idx = this.charList.FindIndex (x => x.objectId == objectId);
		if (idx != -1) {
			this.charList.RemoveAt (idx);
		}
	}

	/// <summary>
	/// 버프 리스트에서 삭제
	/// </summary>
	/// <param name="objectId">Object identifier.</param>
	public void RemoveGDBuff(string objectId)
	{
		int idx = -1;
		// Like RemoveGDChar, only the first matching buff is removed and an unknown id is ignored.
		idx = gd_BuffList.FindIndex (x => x.objectId == objectId);
		if (idx != -1) {
			this.gd_BuffList.RemoveAt (idx);
		}
	}

	public void UpdateNewGDChar(GD_Char gd_char)
	{
		int idx = -1;
		// Same replace-if-present behavior as SetGDChar; new characters are not appended.
		idx = this.charList.FindIndex(x => x.objectId == gd_char.objectId);
		if (idx != -1) {
			this.charList[idx] = gd_char;
		}
	}

	public bool IsCharInDeck(string charObjectId)
	{
		// Team lists hold character objectIds. Team1 is always searched, but Team2 only when
		// OpenTeam[1] is set, so a character in a closed second team reports false.
		for (int i = 0; i < this.userInfo.Team1.Count; ++i) {
			if (charObjectId == userInfo.Team1 [i])
				return true;
		}

		if(userInfo.OpenTeam[1])
		{
			for (int i = 0; i < this.userInfo.Team2.Count; ++i)
			{
				if (charObjectId == userInfo.Team2 [i])
					return true;
			}
		}

		return false;
	}

	public bool IsCharInDeckFromCharId(string charId)
	{
		bool isInDeck = false;
		// Matches Team1 entries against the given charId and then its "Ev_" form; Team2 is not
		// checked.
		isInDeck = this.userInfo.Team1.Exists (x => x == charId);
		if (!isInDeck) {
			var exCharId = "Ev_" + charId;
			isInDeck = this.userInfo.Team1.Exists (x => x == exCharId);
		}
		return isInDeck;
	}

	public bool IsExistLegendCharFromObjectId(string id)
	{
		for (int i=0; i<userInfo.LegendCharList.Count; i++)
		{	
			if (userInfo.LegendCharList[i] == id)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsCharInDungeonTeam(string charObjectId)
	{
		return false;
	}

	public bool IsCharInPvPTeam(string charObjectId)
	{
		return false;
	}

	public bool IsCharInEliteTeam(string charObjectId)
	{
		return false;
	}

	public bool IsCharInOfflineTeam(string charObjectId)
	{
		return false;
	}

	public bool IsCharInRebirthTeam(string charObjectId)
	{
		return false;
	}

	public int GetCharPieceCount(string charId)
	{
		int cnt = 0;
		return cnt;
	}

	public List<CharPieceInfo> GetCharPieceInfo(int grade)
	{
		List<CharPieceInfo> gradeList = new List<CharPieceInfo>();
		return gradeList;
	}

	public int GetCharHasPieceCountIncludeMe(ref GD_Char gd_char)
	{
		int pieceCount = 0;
		// Counts one for the character itself plus each piece level. Example: PieceAtkLv 2,
		// PieceHpLv 1 and the other levels 0 give 4, while GetCharHasPieceCountExceptMe gives 3
		// for the same character. The ref parameter is only read.
		pieceCount += 1;	// For Me
		// 조각 LV 1당 효과 증가에 대한 개수만큼 더함
		pieceCount += gd_char.PieceAtkLv;			// 공격력 조각
		pieceCount += gd_char.PieceHpLv;			// 체력 조각
		pieceCount += gd_char.PiecePhyDefLv;		// 물방 조각
		pieceCount += gd_char.PieceMagDefLv;		// 마방 조각
		pieceCount += gd_char.PieceExploreLv;		// 탐험 조각
		return pieceCount;
	}

	public int GetCharHasPieceCountExceptMe(ref GD_Char gd_char)
	{
		int pieceCount = 0;
		// 조각 LV 1당 효과 증가에 대한 개수만큼 더함
		pieceCount += gd_char.PieceAtkLv;			// 공격력 조각
		pieceCount += gd_char.PieceHpLv;			// 체력 조각
		pieceCount += gd_char.PiecePhyDefLv;		// 물방 조각
		pieceCount += gd_char.PieceMagDefLv;		// 마방 조각
		pieceCount += gd_char.PieceExploreLv;		// 탐험 조각
		return pieceCount;
	}

	public int GetPieceLevel(GD_Char gd_char, PieceType type)
	{
		if (type == PieceType.Atk)
			return gd_char.PieceAtkLv;
		else if (type == PieceType.Hp)
			return gd_char.PieceHpLv;
		else if (type == PieceType.PhyDef)
			return gd_char.PiecePhyDefLv;
		else if (type == PieceType.MagDef)
			return gd_char.PieceMagDefLv;
		else if (type == PieceType.Explore)
			return gd_char.PieceExploreLv;
		// Reached only for a PieceType other than the five handled above.
		return -1;
	}

	public void SetConfig(string liveQueryServerUrl)
	{
		this.config.liveQueryServerUrl = liveQueryServerUrl;
	}

	/// <summary>
	/// 로딩중에 게임 데이터 초기화가 되지 않을 수 잇으니 구분
	/// </summary>
	public bool isReady = false;

	private string _systemLanguage = string.Empty;
	private string _serverRegion = string.Empty;

	// 캐릭터 정보
	private CharTable _charTable;

	// 유저 정보 확인
	public bool isReadyUserInfo = false;

	private StringBuilder _sb;

    /// <summary>
    /// Keeps the first GameData alive across scene loads; any later copy destroys its own
    /// GameObject, so lookups through instance keep working after scene changes.
    /// </summary>
    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad (gameObject);
            // Language and region are captured once, on the surviving instance only.
            _systemLanguage = Language.CurrentLanguage().ToString();

            _serverRegion = "Korea";
        }
        else
        {
            Destroy (gameObject);
        }
    }

	private bool _isAcceptOnAttend = false;
	private bool _isExistAttendReward = false;
	private bool _isExistContAttendReward = false;
	private bool _isExistNewTreasure = false;
	private bool _isNewAttendReward = false;

	public bool IsAcceptOnAttend { get { return _isAcceptOnAttend; } set { _isAcceptOnAttend = value; } 	}
	public bool IsExistAttendReward { get { return _isExistAttendReward; } set { _isExistAttendReward = value; } }
	public bool IsExistContAttendReward { get { return _isExistContAttendReward; } set { _isExistContAttendReward = value; } }
	public bool IsExistNewTreasure { get { return _isExistNewTreasure; } set { _isExistNewTreasure = value; } }
	public bool IsNewAttendReward { get { return _isNewAttendReward; } set { _isNewAttendReward = value; } }

	/// <summary>
	/// 로그아웃 했다가 게임 재시작
	/// </summary>
	public void UpdateLocalUserInfo()
	{
		GameMaster.instance.UpdateAllyBuffInfoList ();
	}

	/// <summary>
	/// The index is a position in the team with "None" slots removed, not in the raw Team list; it
	/// is -1 when the character is absent.
	/// </summary>
	public int GetCharIndexInCurrentTeam(string charObjectId)
	{
		List<string> currentTeam = GetCurrentTeamExceptNone ();
		for (int i = 0; i < currentTeam.Count; i++) {
			if (currentTeam [i] == charObjectId) {
				return i;
			}
		}
		return -1;
	}

	public string GetCharObjectIdInCurrentTeam(int index)
	{
		List<string> currentTeam = GetCurrentTeamExceptNone ();
		// Uses the same "None"-free numbering; an out-of-range index throws
		// ArgumentOutOfRangeException, which RemoveCurrentTeamFromIndex catches.
		return currentTeam [index];
	}

	public int GetCharIndexInCharInven(string charObjectId)
	{
		// Unlike GetGD_CharIndexFromObjectId, this returns the first match and -1 on a miss.
		for (int i = 0; i < charList.Count; ++i) {
			if (charList[i].objectId == charObjectId) {
				return i;
			}
		}
		return -1;
	}

	public List<string> GetCurrentTeamExceptNone()
	{
		List<string> currentTeam = null;
		// CurrentTeam picks Team1 for 0 and Team2 for 1, and it must be one of these, since any
		// other value leaves currentTeam null before FindAll. The result is a new filtered list,
		// so editing it does not change the team.
		if (userInfo.CurrentTeam == 0) {
			currentTeam = this.userInfo.Team1;
		} else if (userInfo.CurrentTeam == 1) {
			currentTeam = this.userInfo.Team2;
		}
		return currentTeam.FindAll (x => !x.Equals ("None"));
	}

	/// <summary>
	/// Returns the team list itself, "None" slots included, so changes to the result change
	/// userInfo directly; the result is null when CurrentTeam is neither 0 nor 1.
	/// </summary>
	public List<string> GetCurrentTeamIncludeNone()
	{
		List<string> currentTeam = null;
		if (userInfo.CurrentTeam == 0) {
			currentTeam = this.userInfo.Team1;
		} else if (userInfo.CurrentTeam == 1) {
			currentTeam = this.userInfo.Team2;
		}
		return currentTeam;
	}

	/// <summary>
	/// Converts a "None"-free index into an objectId, then removes that id from the live team,
	/// which shortens the list rather than leaving a "None". Example: Team1 [A, None, B] with idx 1
	/// gives B, found at raw index 2, leaving [A, None].
	/// </summary>
	public void RemoveCurrentTeamFromIndex(int idx)
	{
		if (idx == -1)
			return;
		
		// A bad index raises ArgumentOutOfRangeException, either from the index lookup or from
		// RemoveAt(-1) when IndexOf misses; it is caught here and the team stays unchanged.
		try{
			List<string> currentTeam = GetCurrentTeamIncludeNone ();
			currentTeam.RemoveAt (currentTeam.IndexOf (GetCharObjectIdInCurrentTeam (idx)));
		}
		catch(ArgumentOutOfRangeException)
		{
			
		}
	}

	public string GetCurrentTeamLabel()
	{
		// Localized label for the active team, or null when CurrentTeam is neither 0 nor 1.
		string retStr = null;
		if (userInfo.CurrentTeam == 0) {
			retStr = Language.Get ("MyUIStrings.PU_CM_TAB_TeamA", "UIUnit");
		} else if (userInfo.CurrentTeam == 1) {
			retStr = Language.Get ("MyUIStrings.PU_CM_TAB_TeamB", "UIUnit");
		}
		return retStr;
	}

	public string GetCurrentTeamSprite()
	{
		// Sprite name for the active team, null for the same unhandled CurrentTeam values.
		string retSprite = null;
		if (userInfo.CurrentTeam == 0) {
			retSprite = "ico_A_01";
		} else if (userInfo.CurrentTeam == 1) {
			retSprite = "ico_B_01";
		}
		return retSprite;
	}

	public int GetOpenSlotCount()
	{
		return 0;
	}

	public LabUserBuffInfo GetLabPuzzleBuffFromBuffId(string buffId)
	{
		// The lab buff lookups match on LabBuff.BuffId and go through GameData.instance rather
		// than this, which is the same object on the singleton; a miss returns Find's default
		// value.
		return GameData.instance.userInfo.LabPuzzleBuffs.Find (x => x.LabBuff.BuffId == buffId);
	}

	public LabUserBuffInfo GetLabBattleBuffFromBuffId(string buffId)
	{
		return GameData.instance.userInfo.LabBattleBuffs.Find (x => x.LabBuff.BuffId == buffId);
	}

	public LabUserBuffInfo GetLabSpellBuffFromBuffId(string buffId)
	{
		return GameData.instance.userInfo.LabSpellBuffs.Find (x => x.LabBuff.BuffId == buffId);
	}

	public LabUserBuffInfo GetLabLegendBuffFromBuffId(string buffId)
	{
		return GameData.instance.userInfo.LabLegendBuffs.Find (x => x.LabBuff.BuffId == buffId);
	}

	public LabUserBuffInfo GetLabCampBuffFromBuffId(string buffId)
	{
		return GameData.instance.userInfo.LabCampBuffs.Find (x => x.LabBuff.BuffId == buffId);
	}

	public bool IsExistPuzzleBuffFromBuffId(string buffId)
	{
		// The existence checks use the same BuffId match, on this.userInfo.
		return this.userInfo.LabPuzzleBuffs.Exists (x => x.LabBuff.BuffId == buffId);
	}

	public bool IsExistBattleBuffFromBuffId(string buffId)
	{
		return this.userInfo.LabBattleBuffs.Exists (x => x.LabBuff.BuffId == buffId);
	}

	public bool IsExistSpellBuffFromBuffId(string buffId)
	{
		return this.userInfo.LabSpellBuffs.Exists (x => x.LabBuff.BuffId == buffId);
	}

	public bool IsExistLegendBuffFromBuffId(string buffId)
	{
		return this.userInfo.LabLegendBuffs.Exists (x => x.LabBuff.BuffId == buffId);
	}

	public bool IsExistCampBuffFromBuffId(string buffId)
	{
		return this.userInfo.LabCampBuffs.Exists(x => x.LabBuff.BuffId == buffId);
	}

	public void SetLabPuzzleBuff(LabUserBuffInfo labBuff)
	{
		// Replaces an existing buff with the same BuffId; a buff not yet in the list is not added.
		// The other lab buff setters below follow the same rule for their own lists.
		int idx = this.userInfo.LabPuzzleBuffs.FindIndex (x => x.LabBuff.BuffId == labBuff.LabBuff.BuffId);
		if (idx != -1) {
			this.userInfo.LabPuzzleBuffs [idx] = labBuff;
		}
	}

	public void SetLabBattleBuff(LabUserBuffInfo labBuff)
	{
		int idx = this.userInfo.LabBattleBuffs.FindIndex (x => x.LabBuff.BuffId == labBuff.LabBuff.BuffId);
		if (idx != -1) {
			this.userInfo.LabBattleBuffs [idx] = labBuff;
		}
	}

	public void SetLabSpellBuff(LabUserBuffInfo labBuff)
	{
		int idx = this.userInfo.LabSpellBuffs.FindIndex (x => x.LabBuff.BuffId == labBuff.LabBuff.BuffId);
		if (idx != -1) {
			this.userInfo.LabSpellBuffs [idx] = labBuff;
		}
	}

	public void SetLabLegendBuff(LabUserBuffInfo labBuff)
	{
		int idx = this.userInfo.LabLegendBuffs.FindIndex (x => x.LabBuff.BuffId == labBuff.LabBuff.BuffId);
		if (idx != -1) {
			this.userInfo.LabLegendBuffs [idx] = labBuff;
		}
	}

	public void SetLabCampBuff(LabUserBuffInfo labBuff)
	{
		int idx = this.userInfo.LabCampBuffs.FindIndex(x => x.LabBuff.BuffId == labBuff.LabBuff.BuffId);
		if (idx != -1) {
			this.userInfo.LabCampBuffs [idx] = labBuff;
		}
	}

	#region 서버 응답에 대한 데이터 처리들

	/// <summary>
	/// 소탕에 사용될 유저 상태 정의
	/// </summary>
	private double _dungeonGetMat = 0;
	private int _dungeonCompleteCount = 0;
	private double _dungeonDuration = 0;

	// 바이브를 통한 파라미터 값 설정
	public double DungeonGetMat{ get { return _dungeonGetMat; } }
	public int DungeonCompleteCount { get { return _dungeonCompleteCount; } }
	public double DungeonDuration { get { return _dungeonDuration; } }

	/// <summary>
	/// PvP 결과 데이터를 수신받을 때마다 체크하전 값들
	/// </summary>

	// 총 유저 수
	private int _totalPvPUserCount = 0;
	// PvP 이전 현재 점수
	private int _previousPvPCurrentPoint = 0;
	// PvP 이전 현재 랭킹
	private int _previousPvPCurrentRank = 0;
	// PvP result 기본 추가점수
	private int _pvpResultDefaultPlusPoint = 0;
	// PvP result 연승 추가점수
	private int _pvpResultSeriesBonusPoint = 0;
	// PvP result 연승 상대 추가보너스 점수
	private int _pvpResultSeriesOpponentBonusPoint = 0;
	// PvP result 복수 추가보너스 점수
	private int _pvpResultRevengeBonusPoint = 0;

	/// <summary>
	/// The PvP result values have getters only, so other classes can read them but only this class
	/// can change the backing fields.
	/// </summary>
	public int TotalPvPUserCount { get { return _totalPvPUserCount; } }
	public int PreviousPvPCurrentPoint { get { return _previousPvPCurrentPoint; } }
	public int PreviousPvPCurrentRank { get { return _previousPvPCurrentRank; } }
	public int PvPResultDefaultPlusPoint { get { return _pvpResultDefaultPlusPoint; } }
	public int PvPResultSeriesBonusPoint { get { return _pvpResultSeriesBonusPoint; } }
	public int PvPResultSeriesOpponentBonusPoint { get { return _pvpResultSeriesOpponentBonusPoint; } }
	public int PvPResultRevengeBonusPoint { get { return _pvpResultRevengeBonusPoint; } }

	private int _previousUserLevel = 0;
	public int PreviousUserLevel { get { return _previousUserLevel; } }
	private int _previousBestStage = 0;
	public int PreviousBestStage { get { return _previousBestStage; } }

	// 시즌 수와 마감 날짜
	private int _currentSeason = 0;
	public int CurrentSeason { get { return _currentSeason; } }

	private DateTime _seasonEndDate;
	public DateTime SeasonEndDate { get { return _seasonEndDate; } }

	// 서버 저장 타입
	private List<int> _serverCapsuleSaveType = new List<int>();
	public List<int> ServerCapsuleSaveType { get { return _serverCapsuleSaveType; } }
	// 캡슐 클린타입
	private List<bool> _serverCapsuleCleanStart = new List<bool>();
	public List<bool> ServerCapsuleCleanStart { get { return _serverCapsuleCleanStart; } }

	// 서버에서 받은 Email 인증 후 OTP
	private string _otpCode = string.Empty;
	public string OTPCode { get { return _otpCode; } }
	private DateTime _expireDate;
	public DateTime ExpireDate { get { return _expireDate; } }

	// 최근 획득 Piece 정보
	public CharPieceItem previousCharPieceItem;

	public void UpdateGD_BuffWithResponse(GD_Buff gd_Buff)
	{
		// Adds a buff from a server response when its objectId is new, otherwise replaces the
		// stored one.
		int idx = gd_BuffList.FindIndex (x => x.objectId == gd_Buff.objectId);
		if (idx == -1) {
			this.gd_BuffList.Add (gd_Buff);
		} else {
			gd_BuffList [idx] = gd_Buff;
		}
	}

	public void UpdateGD_CharWithResponse(GD_Char gd_char)
	{
		// Merges a server character by objectId: new ones are appended, and existing ones are
		// replaced but keep the Level already held in charList, so a level loaded by GetCharLv
		// survives the update.
		int idx = charList.FindIndex(x => x.objectId == gd_char.objectId);
		if(idx == -1)
		{
			this.charList.Add(gd_char);
		}
		else
		{
			gd_char.Level = charList[idx].Level;
			charList[idx] = gd_char;
		}
	}
	#endregion

	//-- 재화 관련 클래스들

public void UseMoney(PurchaseType type, int value)
{
	if (type == PurchaseType.Gold) {
		// Deducts only when the balance stays at 0 or above; a shortfall leaves every balance
		// unchanged without any signal, so CheckMoney is the way to learn the outcome beforehand.
		if (instance.userInfo.Gold - value >= 0) {
			GameData.instance.userInfo.Gold -= value;
		}
	} else if (type == PurchaseType.Cash) {
		// Cash payments are tested against paid and free cash together.
		if (GetTotalCash () - value >= 0) {
			SpendCash (value);
		}
	}
}

public bool CheckMoney(PurchaseType type, int value)
{
	// Uses the same thresholds as UseMoney; a PurchaseType other than Gold or Cash always counts
	// as enough.
	bool isEnough = true;
	if (type == PurchaseType.Gold) {
		if (instance.userInfo.Gold - value < 0) {
			isEnough = false;
		}
	} else if (type == PurchaseType.Cash && GetTotalCash () - value < 0) {
		isEnough = false;
	}
	return isEnough;
}

public int GetTotalCash()
{
	return instance.userInfo.Cash + instance.userInfo.FreeCash;	// 무료 + 유료
}

public void SpendCash(int value)
{
	// Spends paid Cash first and takes any remainder from FreeCash. Example: Cash 30, FreeCash 50,
	// value 50 leaves Cash 0 and FreeCash 30. It does no check of its own; UseMoney confirms the
	// total covers value before calling it.
	if (userInfo.Cash >= value) {
		userInfo.Cash -= value;
	} else {
		int t_value = (value - userInfo.Cash);
		userInfo.Cash = 0;
		userInfo.FreeCash -= t_value;
	}
}
}
