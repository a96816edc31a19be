/*
 * Drives one hero slot on the puzzle screen: a tap spends AP to force the hero's skill, and a
 * polling loop lights or dims the slot background to show whether a tap would work right now.
 * StartCheckAp launches that loop, which calls CheckAp every 0.1 seconds until the viewer is
 * hidden or the puzzle becomes active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SameCharItem : MonoBehaviour {
    private CharBase _charBaseS;

    public UISprite CharSprite;

    public UILabel NeedSPLabel;

    public UISprite BgSprite;

    /// <summary>
    /// AP price of one skill use, checked by both UseCharSkill and CheckAp.
    /// </summary>
    private int _needAp = 50;

    private StringBuilder _sb = new StringBuilder();

    private int _stageUniqueNum = -1;

    public CharBase CharBaseS {
        get {
            return this._charBaseS;
        }

        set {
            this._charBaseS = value;
        }
    }

    public int StageUniqueNum {
        get {
            return this._stageUniqueNum;
        }

        set {
            this._stageUniqueNum = value;
        }
    }

    void Start() {
       
    }

    void Update() {
        
    }

    /// <summary>
    /// Does nothing once there are no moves left or the battle is over; with too little AP it also
    /// does nothing, and the AP is taken only when the hero's skill starts.
    /// </summary>
    public void UseCharSkill() {
        if (PuzzleManager.instance.IsNoMoreMoves) {
            return;
        }

        if (BattleManager.instance.IsBattleDone) {
            return;
        }

        // The AP test runs first and short-circuits, so ForceSetSkill is tried only when 50 AP is
        // there; e.g. 60 AP and a started skill leave 10.
        if (GameData.instance.userInfo.AP - this._needAp >= 0 && this.CharBaseS.ForceSetSkill()) {
            GameData.instance.userInfo.AP -= this._needAp;
            PuzzleManager.instance.UpdateGameMoneyLabel();
        } else {
            //돈 없음.
        }
    }

    public void CheckAp() {
        if (GameData.instance.userInfo.AP - this._needAp >= 0 && this.CharBaseS.GetCharState() && PuzzleManager.instance.isReady && !PuzzleManager.instance.IsNoMoreMoves) {
            this.BgSprite.spriteName = _sb.Append("img_unit_bg").ToString();
            _sb.Length = 0;
        } else {
            this.BgSprite.spriteName = _sb.Append("img_unit_bg_d").ToString();
            _sb.Length = 0;
        }
    }

    IEnumerator<float> _CheckCharState() {
        while (SameCharViewer.instance.gameObject.activeSelf) {
            yield return MEC.Timing.WaitForSeconds(0.1f);

            // Leaving the loop here ends polling once the puzzle is active, so this loop no longer
            // updates the background.
            if (PuzzleManager.instance.IsActive) {
                break;
            }

            if (this.CharBaseS != null) {
                this.CheckAp();
            }
        }

        yield return 0.0f;
    }

    public void StartCheckAp() {

        MEC.Timing.RunCoroutine(_CheckCharState());
    }
}
