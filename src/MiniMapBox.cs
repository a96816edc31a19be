/*
 * Moves a minimap viewport box horizontally, either following the battle camera's target character
 * each frame or following the player's press-and-drag. While a drag is under way it also moves the
 * main camera to match. OnMyPress records the pointer x and the box x, and sets _isMapBoxMoving so
 * that Update stops following the target. OnMyDrag turns pointer movement into box movement,
 * clamps it through SetMiniCameraPos, then maps the box position back to a camera x. After the
 * battle is done, press and drag input is ignored.
 */
using UnityEngine;

public class MiniMapBox : MonoBehaviour {
	
	public static MiniMapBox instance;
	
	Transform _tr;
	public Transform targetTr;
	
	bool _isMapBoxMoving;
	bool _isMiniMapQuikView;
	float _miniCharSizeX = 16;

	float _ratioMiniMapCamaraX;
	float _ratioMiniMapCamaraY;
	
	public UISprite MiniMapSprite;
		
	float _startPressPosX;
	float _startPressTrX;

    private void Awake() {
		if( instance == null )
		{
			instance = this;
		}
	}
	
	void Start () {
		_tr = gameObject.transform;

		// These handlers are registered after _tr is set, because OnMyPress and OnMyDrag read it.
		UIEventListener.Get(gameObject).onPress += new UIEventListener.BoolDelegate(OnMyPress);
		UIEventListener.Get(gameObject).onDrag += new UIEventListener.VectorDelegate(OnMyDrag);

		GetRatioMiniCamara();
	}

    public bool IsMapBoxMoving {
		get { return _isMapBoxMoving; }
		set { _isMapBoxMoving = value; }
	}
	
	public bool IsMiniMapQuikView {
		get { return _isMiniMapQuikView; }
		set { _isMiniMapQuikView = value; }
	}

	public float RatioMiniMapCamaraX {
		get { return _ratioMiniMapCamaraX; }
		set { _ratioMiniMapCamaraX = value; }
	}
	
	public float RatioMiniMapCamaraY {
		get { return _ratioMiniMapCamaraY; }
		set { _ratioMiniMapCamaraY = value; }
	}
	
	public void OnMapBoxMoving (float xPos)
	{
		// 여기서 왼쪽 오른쪽 클램핑 시켜버리자.
            float clampedPosX = BattleCamera.instance.GetClampedPosX(xPos);
            Camera.main.transform.localPosition = new Vector3(clampedPosX, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
	}

	void Update () {
		MiniCameraFlowing();
	}

    public void OnMyPress (GameObject go, bool isPressed)
	{
		if( BattleManager.instance.IsBattleDone == true ) return;

		if( isPressed )
		{
			_isMapBoxMoving = true;

			_startPressPosX = Input.mousePosition.x;
			_startPressTrX = _tr.localPosition.x;
		}
		else {
			_isMapBoxMoving = false;
		}
	}
	
	public void OnMyDrag ( GameObject go, Vector2 delta)
	{
        if( BattleManager.instance.IsBattleDone == true ) return;

		float diffX = Input.mousePosition.x - _startPressPosX;

		// Converts screen pixels to UI units, e.g. start box x 50, pointer moved 200 px, content
		// width 1280, screen width 640 gives 50 + 200 * 2 = 450.
		float newPosX = _startPressTrX + diffX * MiniMapManager.instance.UIRootContentWidth / Screen.width;

		Vector3 pos = _tr.transform.localPosition;
		pos.x = newPosX;

		SetMiniCameraPos(pos, MiniMapManager.instance.MiniMapRightDragMargin );

		// Reads the box position after SetMiniCameraPos has clamped it, so the camera follows the
		// clamped box. Dividing by MiniMapRatio undoes the world-to-minimap scaling used in
		// MiniCameraFlowing.
		OnMapBoxMoving(_tr.localPosition.x / MiniMapManager.instance.MiniMapRatio + MiniMapManager.instance.CameraCenterDragModify);
		
	}

    public void GetRatioMiniCamara() {
        // Half the camera's visible world width over half the sprite width, e.g. size 5 at
        // 1920x1080 gives 8.889 / (200 / 2) = 0.0889.
        RatioMiniMapCamaraX = Camera.main.orthographicSize * Screen.width / Screen.height / (MiniMapSprite.localSize.x / 2);
	}
	
	public void MiniCameraSizing () {
	}

	public void AddMiniCameraSize (float addSize)
	{
    }

    public void MiniCameraFlowing () {

        if( BattleManager.instance == null || BattleManager.instance.IsBattleDone == (bool?)true || BattleFollowCamera.instance == null )
        {
        	return;
        }

        // Skipped while pressed so following the target does not overwrite the user's drag.
        if( _isMapBoxMoving ) return;

        if(BattleFollowCamera.instance.TargetCharBase == null)
            return;
		
        Vector3 pos = this.transform.localPosition;
        pos.x = BattleFollowCamera.instance.TargetCharBase._tr.position.x * MiniMapManager.instance.MiniMapRatio + MiniMapManager.instance.CameraCenterModify;
		
        SetMiniCameraPos(pos, MiniMapManager.instance.MiniMapRightMargin );
	}

    bool firstFlag = false;

    public void SetMiniCameraPos(Vector3 pos, float margin) {
        // Keeps the box x between half the camera sprite's width and MiniMapDistance. For example,
        // with a sprite width of 100 the box x cannot go below 50.
        if (pos.x > MiniMapManager.instance.MiniMapDistance)
        {
            pos.x = MiniMapManager.instance.MiniMapDistance;
            this.transform.localPosition = pos;
        }
        else if (pos.x < MiniMapManager.instance.miniMapCameraSprite.width / 2)
        {
            pos.x = MiniMapManager.instance.miniMapCameraSprite.width / 2;
            this.transform.localPosition = pos;
        }
        else
        {
            if (!firstFlag)
            {
                this.transform.localPosition = pos;
                firstFlag = true;
            }
            else
            {
                this.transform.localPosition = pos;
            }
        }
    }
}
