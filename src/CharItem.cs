/*
 * Shows one character card in a character or deck list and lets the player rearrange the deck from
 * it. SetHaveCharItem or SetNotHaveCharItem fills the card's sprites and labels from a GD_Char
 * record and its table CharInfo. They also show the buff-reduced MP from CheckNeedMp and a power
 * number derived from battle stats. One of them must run before SelectChar, OnPress, OnDrag or
 * CheckNeedMp, all of which read GD_Char_r and CharInfo_r.
 * CharSettingManager.instance.IsUseRelease and CurrentSelectChar are shared across all cards and
 * switch SelectChar between opening an info popup and replacing a deck member. Dragging is only
 * allowed for deck cards outside that mode.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 캐릭터 아이템
 */
public class CharItem : MonoBehaviour
{
	/// <summary>
	/// 아이템 이름 (변경)
	/// </summary>
	private string charItemName = "CharItem";
	/// <summary>
	/// 캐릭터 이미지
	/// </summary>
    public UISprite charSprite;
	/// <summary>
	/// 캐릭터 프레임 이미지
	/// </summary>
    public UISprite bgSprite;
	/// <summary>
	/// 캐릭터 레벨 텍스트
	/// </summary>
    public UILabel lvLabel;
	/// <summary>
	/// 캐릭터 mp 텍스트
	/// </summary>
    public UILabel mpLabel;
	/// <summary>
	/// 캐릭터 인구 텍스트
	/// </summary>
    public UILabel populationLabel;
	/// <summary>
	/// 캐릭터 강화 텍스트
	/// </summary>
    public UILabel enhanceLabel;
	/// <summary>
	/// 선택 이미지
	/// </summary>
    public UISprite selectSprite;
	/// <summary>
	/// 캐릭터 종류 이미지
	/// </summary>
    public UISprite typeSprite;
	/// <summary>
	/// 캐릭터 종족 이미지
	/// </summary>
    public UISprite typeBgSprite;
	/// <summary>
	/// 강화 이미지
	/// </summary>
    public UISprite upSprite;
	/// <summary>
	/// 얼굴 배경 이미지
	/// </summary>
    public UISprite faceBgSprite;
	/// <summary>
	/// 미소유 이미지
	/// </summary>
    public UISprite notHaveSprite;
	/// <summary>
	/// 번개 이미지
	/// </summary>
    public UISprite effImage;
	/// <summary>
	/// 레벨 업 텍스트 트윈 알파
	/// </summary>
    public TweenAlpha effLabelTweenAlpha;
	/// <summary>
	/// 레벨 업 텍스트 트윈 스케일
	/// </summary>
    public TweenScale effLabelTweenScale;
	/// <summary>
	/// gd_char
	/// </summary>
    GD_Char _gd_char_r;
    public GD_Char GD_Char_r
    {
        get
        {
            return _gd_char_r;
        }

        set
        {
            _gd_char_r = value;
        }
    }
	/// <summary>
	/// charInfo
	/// </summary>
    CharInfo _charInfo_r;
    public CharInfo CharInfo_r
    {
        get
        {
            return _charInfo_r;
        }

        set
        {
            _charInfo_r = value;
        }
    }
	/// <summary>
	/// 소유 유무
	/// </summary>
    bool _isHaveChar;
    public bool IsHaveChar
    {
        get
        {
            return _isHaveChar;
        }

        set
        {
            _isHaveChar = value;
        }
    }
	/// <summary>
	/// 물리 마법 종류
	/// </summary>
	public UISprite atkTypeSprite;
	/// <summary>
	/// 좋류 타입
	/// </summary>
	public UISprite charTypeSprite;
	/// <summary>
	/// 등급
	/// </summary>
	public UISprite starSprite;
	/// <summary>
	/// 전투력 텍스트
	/// </summary>
	public UILabel powerLabel;
	/// <summary>
	/// 전투력 이미지
	/// </summary>
	public GameObject powerSpriteObj;
	/// <summary>
	/// 오브젝트
	/// </summary>
	Transform _tr;
	/// <summary>
	/// 시작
	/// </summary>
	void Start()
	{
		// OnDrag moves the card through _tr, so it relies on Start having cached the Transform
		// first.
		if (_tr == null)
		{
			_tr = gameObject.GetComponent<Transform>();
		}
	}

	/// <summary>
	/// StringBuilder
	/// </summary>
	System.Text.StringBuilder _sb = new System.Text.StringBuilder();
	/// <summary>
	/// 이펙트 적용
	/// </summary>
	/// <param name="isShowEff">Is show eff.</param>
	void ShowEff(bool isShowEff)
	{
		// When effImage is unassigned nothing happens, including the hiding of the two label
		// objects.
		if (effImage != null)
		{
			if (isShowEff)
			{
				effImage.gameObject.SetActive(true);
				// The flash fades in from 0 to 1 over 0.2s, and the second tween fades it out over
				// 0.4s after a 0.5s delay, so it is fully visible from about 0.2s to 0.5s and gone
				// by about 0.9s.
				LeanTween.value(effImage.gameObject, (float v_) =>
					{
						effImage.alpha = v_;
					},
					0, 1.0f, 0.2f).setEase(LeanTweenType.easeOutQuad);

				LeanTween.value(effImage.gameObject, (float v_) =>
					{
						effImage.alpha = v_;
					},
					1.0f, 0, 0.4f).setEase(LeanTweenType.easeOutQuad).setDelay(0.5f);

				effLabelTweenAlpha.gameObject.SetActive(true);
				effLabelTweenScale.gameObject.SetActive(true);

				// Resetting before enabling makes the label tweens replay from their start values
				// each time instead of resuming where an earlier play stopped.
				effLabelTweenAlpha.ResetToBeginning();
				effLabelTweenAlpha.enabled = true;
				effLabelTweenScale.ResetToBeginning();
				effLabelTweenScale.enabled = true;
			}
			else
			{
				// Hiding all three objects on false clears a flash left over from an earlier fill
				// of the same card.
				effImage.gameObject.SetActive(false);
				effLabelTweenAlpha.gameObject.SetActive(false);
				effLabelTweenScale.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 소유중인 캐릭터 아이템
	/// </summary>
	/// <param name="gd_char">Gd char.</param>
	/// <param name="isShowEff">Is show eff.</param>
    public void SetHaveCharItem(GD_Char gd_char, bool isShowEff = false)
    {
		// Fills the card for an owned character. CharInfo_r is looked up here because CheckNeedMp
		// and the stat calls below read both GD_Char_r and CharInfo_r.
		ShowEff(isShowEff);

        notHaveSprite.enabled = false;
        selectSprite.gameObject.SetActive(false);
        GD_Char_r = gd_char;
        CharInfo_r = CharTable.instance.GetCharInfo(gd_char.CharId);
        // The sprite is the MyStrings atlas id plus "_2" when the table entry is evolved, else
        // "_1". The shared _sb is reset to length 0 after each ToString so the next append starts
        // empty.
        charSprite.spriteName = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(CharInfo_r.CharId), CharInfo_r.IsEvolve ? 2 : 1).ToString();
		_sb.Length = 0;
        lvLabel.enabled = true;
        lvLabel.text =  _sb.AppendFormat("Lv.{0}", gd_char.Level).ToString();
        _sb.Length = 0;
        // All three branches produce the same text, "+" followed by Enhance: 0 gives "+0" and 12
        // gives "+12".
        if (gd_char.Enhance == 0)
        {
            enhanceLabel.enabled = true;
			enhanceLabel.text = _sb.Append("+0").ToString();
			_sb.Length = 0;
        }
        else if (gd_char.Enhance >= 1 && gd_char.Enhance <= 10)
        {
            enhanceLabel.enabled = true;
			enhanceLabel.text = _sb.AppendFormat("+{0}", gd_char.Enhance).ToString(); 
			_sb.Length = 0;
        }
        else
        {
			enhanceLabel.enabled = true;
			enhanceLabel.text = _sb.AppendFormat("+{0}", gd_char.Enhance).ToString();
			_sb.Length = 0;
        }


		// 갯수가 강화 비용보다 낮을 경우
		if (gd_char.Count - CharSettingManager.instance.EnhanceCountByGrade(gd_char.Enhance, CharInfo_r.Grade) < 0) {
			upSprite.enabled = false;
		}
		// 등급당 최대 강화랑 같은 경우
		else if (GD_Char_r.Enhance - CharSettingManager.instance.MaxEnhanceByGrade (CharInfo_r.Grade) >= 0) {
			upSprite.enabled = false;
		}
		// 강화 가능
		else
		{
			upSprite.enabled = true;
		}

        // Needs GD_Char_r and CharInfo_r from above, since CheckNeedMp reads both.
        mpLabel.text = CheckNeedMp().ToString();
        populationLabel.text = CharInfo_r.Population.ToString();
        IsHaveChar = true;

		// 신성 악마 중립
		string atlas = _sb.Append(string.Empty).ToString();
		_sb.Length = 0;
		// A tribe outside these three cases leaves typeSprite showing whatever the card had
		// before.
		switch (CharInfo_r.Tribe)
		{
		case Tribe.Heaven:
			typeSprite.spriteName = _sb.Append("ico_heaven").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("heaven").ToString();
			_sb.Length = 0;
			break;
		case Tribe.Middle:
			typeSprite.spriteName = _sb.Append("ico_middle").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("middle").ToString();
			_sb.Length = 0;
			break;
		case Tribe.Devil:
			typeSprite.spriteName = _sb.Append("ico_devil").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("devil").ToString();
			_sb.Length = 0;
			break;
		}

        // Transcend 0 uses a class background named after CharType. Otherwise a medal with a
        // literal "0" prefix is used, so Transcend 3 gives "img_unit_medal_03".
        if (gd_char.Transcend == 0)
        {
            typeBgSprite.spriteName = _sb.AppendFormat("img_class_bg_{0}",CharInfo_r.CharType.ToString()).ToString();
			_sb.Length = 0;
        }
        else
        {
            typeBgSprite.spriteName = _sb.AppendFormat("img_unit_medal_0{0}", gd_char.Transcend).ToString();
			_sb.Length = 0;
        }
			
		// 물리 마법체크
		if(CharInfo_r.AtkType == AtkType.Physical)
		{
			atkTypeSprite.spriteName = "ico_stat_atk";
		}
		else if(CharInfo_r.AtkType == AtkType.Magic)
		{
			atkTypeSprite.spriteName = "ico_stat_magic_atk";
		}

		// Grade picks three sprites with a literal "0" before it, so Grade 4 gives
		// "img_frame_class_half_04", "img_frame_bg_04" and "img_stargrade_04".
		bgSprite.spriteName = _sb.AppendFormat("img_frame_class_half_0{0}", CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		faceBgSprite.spriteName = _sb.AppendFormat("img_frame_bg_0{0}", CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		starSprite.spriteName = _sb.AppendFormat("img_stargrade_0{0}",CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		charTypeSprite.spriteName = GetCharTypeSpriteName(CharInfo_r.CharType);

		// Stats for the CharDetails use get camp buffs added, then power is (Atk*2 + Hp) /
		// AtkSpeed computed in double and truncated. For example, Atk 100, Hp 500 and AtkSpeed 1.4
		// give 700 / 1.4 = 500.
		CharStat stat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, CharInfo_r, GD_Char_r);
		stat = CampUpgradeTable.instance.AddCampCharBuff(stat);
		int power = (int)((stat.Atk*2d +stat.Hp) / stat.AtkSpeed) ;
		if (powerLabel != null)
		{
			powerLabel.text = power.ToString();
			Vector3 orgPos = powerSpriteObj.transform.localPosition;
			// The power icon sits 25 units left of the label's left edge, using center x minus
			// half width (integer division, so width 61 counts as 30), and is never further right
			// than -35. Label x 40 with width 60 gives -15, which is clamped to -35. Label x 0
			// with width 100 gives -75, which is kept.
			orgPos.x = powerLabel.transform.localPosition.x - powerLabel.width / 2 - 25f;
			if (orgPos.x >= -35f)
			{
				orgPos.x = -35f;
			}

			powerSpriteObj.transform.localPosition = orgPos;
		}
    }

	/// <summary>
	/// 미소유중인 캐릭터 아이템
	/// </summary>
	/// <param name="gd_char">Gd char.</param>
	/// <param name="isShowEff">Is show eff.</param>
	public void SetNotHaveCharItem(GD_Char gd_char, bool isShowEff = false)
	{
		// Fills the card for an unowned character with the same layout, but with fixed "Lv.0" and
		// "+0", the not-owned overlay on and IsHaveChar false. lvLabel and enhanceLabel keep
		// whatever enabled state they already had.
		ShowEff(isShowEff);

		notHaveSprite.enabled = true;
		selectSprite.gameObject.SetActive(false);
		GD_Char_r = gd_char;
		CharInfo_r = CharTable.instance.GetCharInfo(gd_char.CharId);
		charSprite.spriteName = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(CharInfo_r.CharId), CharInfo_r.IsEvolve ? 2 : 1).ToString();
		_sb.Length = 0;
		lvLabel.text = _sb.Append("Lv.0").ToString();
		_sb.Length = 0;
		enhanceLabel.text = _sb.Append("+0").ToString();
		_sb.Length = 0;

		// An unowned card never shows the upgrade arrow, whatever its counts.
		upSprite.enabled = false;

		mpLabel.text = CheckNeedMp().ToString();
		populationLabel.text = CharInfo_r.Population.ToString();
		IsHaveChar = false;

		// 신성 악마 중립
		string atlas = _sb.Append(string.Empty).ToString();
		_sb.Length = 0;
		switch (CharInfo_r.Tribe)
		{
		case Tribe.Heaven:
			typeSprite.spriteName = _sb.Append("ico_heaven").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("heaven").ToString();
			_sb.Length = 0;
			break;
		case Tribe.Middle:
			typeSprite.spriteName = _sb.Append("ico_middle").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("middle").ToString();
			_sb.Length = 0;
			break;
		case Tribe.Devil:
			typeSprite.spriteName = _sb.Append("ico_devil").ToString();
			_sb.Length = 0;
			atlas = _sb.Append("devil").ToString();
			_sb.Length = 0;
			break;
		}

		if (gd_char.Transcend == 0)
		{
			typeBgSprite.spriteName = _sb.AppendFormat("img_class_bg_{0}", CharInfo_r.CharType.ToString()).ToString();
			_sb.Length = 0;
		}
		else
		{
			typeBgSprite.spriteName = _sb.AppendFormat("img_unit_medal_0{0}", gd_char.Transcend).ToString();
			_sb.Length = 0;
		}

		// 물리 마법체크
		if(CharInfo_r.AtkType == AtkType.Physical)
		{
			atkTypeSprite.spriteName = "ico_stat_atk";
		}
		else if(CharInfo_r.AtkType == AtkType.Magic)
		{
			atkTypeSprite.spriteName = "ico_stat_magic_atk";
		}

		bgSprite.spriteName = _sb.AppendFormat("img_frame_class_half_0{0}", CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		faceBgSprite.spriteName = _sb.AppendFormat("img_frame_bg_0{0}", CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		starSprite.spriteName = _sb.AppendFormat("img_stargrade_0{0}",CharInfo_r.Grade).ToString();
		_sb.Length = 0;
		charTypeSprite.spriteName = GetCharTypeSpriteName(CharInfo_r.CharType);

		// Power is still computed from the passed record, so an unowned card shows the power of
		// the stats derived for that record.
		CharStat stat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, CharInfo_r, GD_Char_r);
		stat = CampUpgradeTable.instance.AddCampCharBuff(stat);
		int power = (int)((stat.Atk*2d +stat.Hp) / stat.AtkSpeed) ;
		if (powerLabel != null)
		{
			powerLabel.text = power.ToString();
			Vector3 orgPos = powerSpriteObj.transform.localPosition;
			orgPos.x = powerLabel.transform.localPosition.x - powerLabel.width / 2 - 25f;
			if (orgPos.x >= -35f)
			{
				orgPos.x = -35f;
			}

			powerSpriteObj.transform.localPosition = orgPos;
		}
	}

	/// <summary>
	/// 캐릭터 type의 sprite
	/// </summary>
	/// <returns>The char type sprite name.</returns>
	/// <param name="type">Type.</param>
	public string GetCharTypeSpriteName(CharType type)
	{
		// Shares the "img_class_" prefix with the typeBgSprite names, which add "bg_" before the
		// same CharType name.
		return "img_class_" + type.ToString();
	}

	/// <summary>
	/// 캐릭터 아이템 선택
	/// </summary>
    public void SelectChar()
    {
        // Outside replace mode, a click records this card as the current selection and opens the
        // info popup with a callback that does nothing. In replace mode, the clicked card is the
        // deck member to be replaced by CurrentSelectChar.
        if (CharSettingManager.instance.IsUseRelease == false)
        {
            CharSettingManager.instance.CurrentSelectChar = gameObject;
            PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.CharInfo, GD_Char_r, (bool bRc) =>
                {
                });
        }
        else
        {
            //캐릭터 스틱 비선택
            List<Transform> charGridChildList = CharSettingManager.instance.deckCharsGrid.GetChildList();
            // First clears the selection highlight on every deck card and on every unlocked deck
            // background. Locked backgrounds keep their pointer.
            List<Transform> charGridBGChildList = CharSettingManager.instance.deckCharsBgGrid.GetChildList();
            for (int i = 0; i < charGridChildList.Count; i++)
            {
                charGridChildList[i].GetComponent<CharItem>().selectSprite.gameObject.SetActive(false);
            }

            //캐릭터 스틱 비선택
            for (int i = 0; i < charGridBGChildList.Count; i++)
            {
                if (charGridBGChildList[i].GetComponent<InDeckCharBg>().IsLock == false)
                {
                    charGridBGChildList[i].GetComponent<InDeckCharBg>().selectPointSprite.gameObject.SetActive(false);
                }
            }

            // Clicking a card that is not in the deck just leaves replace mode without changing
            // the team.
            if (GameData.instance.IsCharInDeck(GD_Char_r.objectId) == false)
            {
                CharSettingManager.instance.IsUseRelease = false;
                CharSettingManager.instance.CurrentSelectChar = null;
                return;
            }
            // RemoveAt then Insert at the same index swaps the objectId in place, keeping Team1's
            // order and count. An index of -1 skips the change but still leaves the mode and
            // rebuilds the lists. CurrentSelectChar must hold a CharItem here.
            int index = GameData.instance.GetCharIndexInCurrentTeam(GD_Char_r.objectId);
            if (index != -1)
            {
                GameData.instance.userInfo.Team1.RemoveAt(index);
                GameData.instance.userInfo.Team1.Insert(index, CharSettingManager.instance.CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);

                // 덱 버프 정보 갱신
                GameMaster.instance.UpdateAllyBuffInfoList();
            }

            CharSettingManager.instance.IsUseRelease = false;
            CharSettingManager.instance.CurrentSelectChar = null;

            // Both the deck and the full list are destroyed and rebuilt so every card reflects the
            // new team, then a deck-setting notice is posted.
            CharSettingManager.instance.DestroyDeckChar();
            CharSettingManager.instance.ShowDeckChar();

            CharSettingManager.instance.DestroyChars();
            CharSettingManager.instance.ShowChars();

            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.DeckSetting, null, null, true);
        }
    }
	/// <summary>
	/// 물고있는지 유무
	/// </summary>
	bool _isPressed = false;
	/// <summary>
	/// 원래 자리
	/// </summary>
	int _index;
	/// <summary>
	/// 이미지
	/// </summary>
	UISprite[] _orgImageArray;
	/// <summary>
	/// 텍스트
	/// </summary>
	UILabel[] _orgLabelArray;
	/// <summary>
	/// 물고 있는 중
	/// </summary>
	/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
	public void OnPress(bool isPressed)
    {
        // 설정중이 아니면 동작하지 않게 한다.
        if(CharSettingManager.instance.IsUseRelease)
        {
            // Presses are ignored in replace mode and for cards outside the deck, so only deck
            // cards can be dragged.
            return;
        }

        // 덱에 있는 캐릭이 아니면 움직이지 불가능하게 한다.
        if(GameData.instance.IsCharInDeck(GD_Char_r.objectId) == false)
        {
            return;
        }

        // 물고 있는 상태 체크
        _isPressed = isPressed;

        // On press, the card's team slot is remembered and its widgets are raised so it draws
        // above the others while being dragged.
        if (_isPressed)
        {
            // 원하치 저장
            _index = GameData.instance.GetCharIndexInCurrentTeam(GD_Char_r.objectId);

            // UI 뎁스 작업
            UIDepthUp();
        }
        else
        {
            // 가장 가깝운 덱버프 빈 배경 번호 검색하여 LeanTween으로 이동
            int index = CharSettingManager.instance.GetNearestInDeckCharBgIndex(gameObject.transform.localPosition);

            // 원래 자리
            Vector3 targetPosition = CharSettingManager.instance.GetInDeckCharBgPos(_index);
            
            // 이동할 번호가 없으면 원래자리로 
            if(index == -1)
            {      
                LeanTween.moveLocal(gameObject, targetPosition, 0.2f);

                // Depth is lowered only after the move tween's duration, so the card stays on top
                // until it lands.
                Invoke("UIDepthDown", 0.2f);

                return;
            }

            // 가장 가까운 거리
            Vector3 nearestPosition = CharSettingManager.instance.GetInDeckCharBgPos(index);

            float distance = Vector3.Distance(gameObject.transform.localPosition, nearestPosition);
            
            // 다른곳이고 특정 거리보다 가까이 왔을 경우 교체한다.
            if (index != _index && distance < 120.0f)
            {                
                LeanTween.moveLocal(gameObject, nearestPosition, 0.05f);

                MEC.Timing.RunCoroutine(CharSettingManager.instance._SwapTwoCharItem(_index, index));
            }
            else// 이동할 번호가 없으면 원래자리로
            {
                LeanTween.moveLocal(gameObject, targetPosition, 0.1f);
            }

            Invoke("UIDepthDown", 0.1f);
        }
    }

	/// <summary>
	/// UI 뎁스 증가
	/// </summary>
	void UIDepthUp()
    {
        // The raised widgets are cached so UIDepthDown lowers exactly the same ones by the same
        // 300. Each raise must be paired with one lowering or depths keep climbing.
        _orgImageArray = gameObject.GetComponentsInChildren<UISprite>();
        for(int i = 0; i < _orgImageArray.Length; ++i)
        {
            _orgImageArray[i].depth += 300;
        }


        _orgLabelArray = gameObject.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < _orgLabelArray.Length; ++i)
        {
            _orgLabelArray[i].depth += 300;
        }
    }
	/// <summary>
	/// UI 뎁스 감소
	/// </summary>
	void UIDepthDown()
    {
        // Relies on UIDepthUp having run first, since it walks the arrays filled there.
        for (int i = 0; i < _orgImageArray.Length; ++i)
        {
            _orgImageArray[i].depth -= 300;
        }

        for (int i = 0; i < _orgLabelArray.Length; ++i)
        {
            _orgLabelArray[i].depth -= 300;
        }
    }
	/// <summary>
	/// UI 이동
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void OnDrag(Vector2 delta)
    {
        if (CharSettingManager.instance.IsUseRelease)
        {
            return;
        }

        // Uses the same guards as OnPress, and additionally refuses a record whose objectId is
        // "None".
        if (GameData.instance.IsCharInDeck(GD_Char_r.objectId) == false)
        {
            return;
        }

        if(GD_Char_r.objectId == "None")
        {
            return;
        }

        // The NGUI drag delta is in screen pixels and is scaled by UIRoot's pixel size adjustment
        // into local units, so the card follows the pointer at any UI scale.
        _tr.localPosition += (Vector3)delta * UIRoot.GetPixelSizeAdjustment(gameObject);
    }

	/// <summary>
	/// 버프에 따른 필요 mp 계산
	/// </summary>
	/// <returns>The need mp.</returns>
	public int CheckNeedMp()
	{
		// Sums percentage reductions from the CharMp entries of the team's evolve and transcend
		// album buffs. For an evolved record it also adds the character's own Me-targeted ability
		// buffs and, when transcended, the buffs of its unlocked transcend tiers. The total is
		// capped and applied to the base MP.
		int needMp = 0;

		int fromMp = (int)CharInfo_r.MP;

		//혁명 앨범에서 버프
		AllyBuffInfo buffinfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId,BuffTeamType.StageTeam);

		double addMPByAlbum = 0f;
		for (int i = 0; i < buffinfo.evolveBuffInfoList.Count; i++)
		{
			if (buffinfo.evolveBuffInfoList[i].BuffType == BuffType.CharMp)
			{
				addMPByAlbum += buffinfo.evolveBuffInfoList[i].BuffValue;
			}
		}

		for (int i = 0; i < buffinfo.transcendBuffInfoList.Count; i++) 
		{
			if (buffinfo.transcendBuffInfoList[i].BuffType == BuffType.CharMp)
			{
				addMPByAlbum += buffinfo.transcendBuffInfoList[i].BuffValue;
			}
		}


		// This uses the owned record's IsEvolve, while the card sprite uses the table entry's
		// IsEvolve.
		if(GD_Char_r.IsEvolve)
		{
			// 각성 (Mp 감소 버프)
			for (int i = 0; i < CharInfo_r.AbilityBuffInfoList.Count; ++i)
			{
				if (CharInfo_r.AbilityBuffInfoList[i].BuffTarget == TargetType.Me)
				{
					if (CharInfo_r.AbilityBuffInfoList[i].BuffType == BuffType.CharMp)
					{
						addMPByAlbum += CharInfo_r.AbilityBuffInfoList[i].BuffValue;
					}
				}
			}

			if (GD_Char_r.Transcend > 0)
			{
				// 초월 (Mp 감소 버프)
				for (int i = 0; i < CharInfo_r.TranscendBuffInfoList.Count; ++i)
				{
					// 초월 단계가 한단계라도 되어있는 경우 추가
					if(i >= GD_Char_r.Transcend)
					{
						break;
					}
					
					for (int j = 0; j < CharInfo_r.TranscendBuffInfoList[i].BuffInfoList.Count; ++j)
					{
						BuffInfo tb = CharInfo_r.TranscendBuffInfoList[i].BuffInfoList[j];
						if (tb.BuffTarget == TargetType.Me && tb.BuffType == BuffType.CharMp)
						{
							addMPByAlbum += tb.BuffValue;
						}
					}
				} 
			}
		}


		//최대 MP 감소율
		if (addMPByAlbum >= CommonTable.instance.MaxCharMp)
			addMPByAlbum = CommonTable.instance.MaxCharMp;

		// The cast truncates toward zero: MP 10 with a 25 percent total gives 10 - 2.5 = 7.5,
		// which becomes 7.
		needMp = (int) (fromMp - (fromMp * addMPByAlbum * 0.01));

		return needMp;
	}
}
