/*
 * Queues money pickups requested by battle and quest code and plays them out one at a time in a
 * coroutine loop, crediting the wallet through GameMoneyInfo. ShowGold, ShowOrb, ShowCash and
 * ShowGoldForQuest only enqueue. _StartInit waits until the game, battle, camera and both pools
 * exist before it starts the loop, so earlier requests stay in the queue. In portrait the loop
 * spawns coins, orbs or cash from the "Battle" pool and lobs them with LeanTween. Each fall
 * tween's completion callback starts a coroutine that despawns the item and, for gold and cash,
 * credits it. In landscape, and for gold once the battle is done, amounts are credited directly.
 */
using System.Collections.Generic;
using MEC;

using System.Text;
using UnityEngine;
using PathologicalGames;


public class GameMoneyGetEff : MonoBehaviour 
{
	/// <summary>
	/// The first component to run Awake becomes the shared instance; later ones leave it unchanged.
	/// </summary>
	public static GameMoneyGetEff instance;

	public Camera uiCamera;
	public Camera mainCamera;

	private GameMaster _gm;
	private StringBuilder _sb;

	private Transform _tr;

	private BattleManager _bm;
	private BattleCamera _bc;

	private Color _goldColor = new Color32(255, 206, 0, 255);
	private Color _cashColor = new Color32( 10, 100,255, 255);

	/// <summary>
	/// Holds pending effects in request order. The Show methods fill it and _StartGameMoneyEffLoop
	/// drains at most one entry per step.
	/// </summary>
	Queue<GameMoneyEffParams> _gameMoneyEffQueue = new Queue<GameMoneyEffParams>();

	/// <summary>
	/// Gold and orbs rise this far above spawnPos during the first half of the lob. goldLobTime is
	/// the full up-and-down duration before the battle-speed adjustment.
	/// </summary>
	float goldLobHeight = 10f;
	float goldLobTime = 0.7f;

	/// <summary>
	/// The same pair of values for cash, which gets a lower and shorter lob.
	/// </summary>
	float cashLobHeight = 7f;
	float cashLobTime = 0.5f;

	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}
	}

	void Start () 
	{
		Timing.RunCoroutine(_StartInit());
	}

	/// <summary>
	/// Each wait polls once per frame. The loop reads _bc and _bm and spawns from the pools, so
	/// none of them may be null when it starts.
	/// </summary>
	IEnumerator<float> _StartInit()
	{
		while (GameMaster.instance == null || 
			GameMaster.instance.isReady == false)
		{
			yield return Timing.WaitForOneFrame;
		}

		_gm = GameMaster.instance;

		while (BattleManager.instance == null ||
			BattleManager.instance.isReady == false)
		{
			yield return Timing.WaitForOneFrame;
		}

		_bm = BattleManager.instance;
		
		while (BattleCamera.instance == null)
		{
			yield return Timing.WaitForOneFrame;
		}

		_bc = BattleCamera.instance;

		while(Pool_UI.instance == null)
		{
			yield return Timing.WaitForOneFrame;
		}

		while(Pool_Battle.instance == null)
		{
			yield return Timing.WaitForOneFrame;
		}

		
		if (_tr == null)
		{
			_tr = gameObject.transform;
		}

		// The loop runs in the SlowUpdate segment, so queued effects are processed at that
		// segment's rate rather than every frame.
		Timing.RunCoroutine(_StartGameMoneyEffLoop(), Segment.SlowUpdate);
	}


	IEnumerator<float> _StartGameMoneyEffLoop()
	{
		while(true)
		{
			if (_gameMoneyEffQueue.Count > 0)
			{
				GameMoneyEffParams effParams = _gameMoneyEffQueue.Dequeue();

				// Landscape skips the pickups. Every entry is credited at once and then
				// consumed.
				if (_bc.IsLandscape == true)
				{
					// Gold and cash credit value times count. Cash casts coinValue to int before
					// multiplying, so 2.7 × 3 credits 6. Orbs credit coinValue once regardless of
					// count, as the portrait path does.
					if (effParams.type == GameMoneyEffType.BattleGold)
					{
						GameMoneyInfo.instance.IncreaseGold(effParams.coinValue * effParams.coinCount);
					}
					else if (effParams.type == GameMoneyEffType.BattleOrb)
					{
						GameMoneyInfo.instance.IncreaseOrb((int)effParams.coinValue);
					}
					else if (effParams.type == GameMoneyEffType.BattleCash)
					{
						GameMoneyInfo.instance.IncreaseCash((int)effParams.coinValue * effParams.coinCount);
					}
					else if (effParams.type == GameMoneyEffType.QuestGold)
					{
						GameMoneyInfo.instance.IncreaseGold(effParams.coinValue);
					}

					effParams = null;
					// Waits a frame and skips the trailing yield, so landscape also drains only
					// one entry per step.
					yield return Timing.WaitForOneFrame;
					continue;
				}
				
				if (effParams.type == GameMoneyEffType.BattleOrb)
				{
					// This is half the speed-adjusted lob time, so the rise and the fall each take
					// moveTime. For example, if GetTimeWithBattleSpeedLimit2x returned 0.7, each
					// phase would last 0.35 s.
					float moveTime = _bm.GetTimeWithBattleSpeedLimit2x(goldLobTime) * 0.5f;

					for (int i = 0; i < effParams.coinCount; ++i)
					{
						// SetParent(null) and the position reset place the orb in world space at
						// spawnPos, so the local-space tweens below move it in world units.
						Transform tempTr = PathologicalGames.PoolManager.Pools["Battle"].Spawn("Orb", effParams.spawnPos, Quaternion.identity);
						tempTr.SetParent(null);
						tempTr.position = effParams.spawnPos;
						tempTr.localScale = Vector3.one;
						
						SpawnedCoinInfo spawnedCoinInfo = new SpawnedCoinInfo();
						spawnedCoinInfo.spawnedTr = tempTr;
						spawnedCoinInfo.coinValue = effParams.coinValue;


						LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + goldLobHeight, moveTime).
											setEase(LeanTweenType.easeOutQuad);
						// The orb lands up to 2 units below the spawn height. The completion
						// callback receives spawnedCoinInfo, which is the only link from the tween
						// back to this orb.
						LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + Random.Range(-2f,0f), moveTime).
												setDelay(moveTime).
                                                setEase(LeanTweenType.easeInCubic).
												setOnComplete(LeanTweenShowOrbComplete).
                                                setOnCompleteParam(spawnedCoinInfo);



						float randomRange = Random.Range(-15f, 15f);

						// The horizontal drift runs alongside the vertical lob. It first moves to
						// a random offset within ±15, then over 1 s moves a further 2 units
						// outward on the same side.
						LeanTween.moveLocalX(tempTr.gameObject, effParams.spawnPos.x + randomRange, moveTime).
													setEase(LeanTweenType.linear);

                        LeanTween.moveLocalX(tempTr.gameObject, effParams.spawnPos.x + (randomRange > 0 ? randomRange + 2 : randomRange - 2), 1f).
                                                    setDelay(moveTime).
                                                    setEase(LeanTweenType.linear);

						// The orb is still at spawnPos here, so this test holds only when
						// randomRange is negative. For example, randomRange -5 gives a target of
						// spawnPos.x - 7, and the orb spins with isLeft true.
						if (tempTr.localPosition.x>= effParams.spawnPos.x + (randomRange > 0 ? randomRange + 2 : randomRange - 2))
						{
							tempTr.GetComponent<OrbRotation>().OrbRotate(true);
						}
						else
						{
							tempTr.GetComponent<OrbRotation>().OrbRotate(false);
						}
					}

					// Orbs are credited here as soon as they are spawned, once for the whole
					// entry; _StartMoveOrb only despawns them.
					GameMoneyInfo.instance.IncreaseOrb((int)effParams.coinValue);
				}
				else if (effParams.type == GameMoneyEffType.BattleGold)
				{
					// After the battle ends no coins are spawned, and the full coinValue ×
					// coinCount is credited at once.
					if (BattleManager.instance.IsBattleDone == true)
					{
						GameMoneyInfo.instance.IncreaseGold(effParams.coinValue * effParams.coinCount);
						yield return Timing.WaitForOneFrame;
						continue;
					}

					float moveTime = _bm.GetTimeWithBattleSpeedLimit2x(goldLobTime) * 0.5f;

					// Each coin carries coinValue and is credited separately by _StartMoveGold
					// when its fall ends, so 5 coins worth 10 credit 50 in five steps.
					for (int i = 0; i < effParams.coinCount; ++i)
					{
						Transform tempTr = PathologicalGames.PoolManager.Pools["Battle"].Spawn("Coin", effParams.spawnPos, Quaternion.identity);
						tempTr.SetParent(null);
						tempTr.position = effParams.spawnPos;
						tempTr.localScale = Vector3.one;
						
						SpawnedCoinInfo spawnedCoinInfo = new SpawnedCoinInfo();
						spawnedCoinInfo.spawnedTr = tempTr;
						spawnedCoinInfo.coinValue = effParams.coinValue;


						LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + goldLobHeight, moveTime).
											setEase(LeanTweenType.easeOutQuad);
						LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + Random.Range(-2f,0f), moveTime).
												setDelay(moveTime).
                                                setEase(LeanTweenType.easeInCubic).
												setOnComplete(LeanTweenShowGoldComplete).
                                                setOnCompleteParam(spawnedCoinInfo);



						float randomRange = Random.Range(-15f, 15f);

						LeanTween.moveLocalX(tempTr.gameObject, effParams.spawnPos.x + randomRange, moveTime).
													setEase(LeanTweenType.linear);

                        LeanTween.moveLocalX(tempTr.gameObject, effParams.spawnPos.x + (randomRange > 0 ? randomRange + 2 : randomRange - 2), 1f).
                                                    setDelay(moveTime).
                                                    setEase(LeanTweenType.linear);
					}
				}
				else if (effParams.type == GameMoneyEffType.BattleCash)
				{
					// Cash items take fixed horizontal offsets by coin index, jittered by ±0.5, so
					// they fan out instead of scattering over a random range.
					float[] randomRangeXPos = new float[4] { -1.4f, 2.1f, -3.5f, 3.2f };
					float moveTime = _bm.GetTimeWithBattleSpeedLimit2x(cashLobTime) * 0.5f;


					for (int i = 0; i < effParams.coinCount; ++i)
					{
						Transform tempTr = PathologicalGames.PoolManager.Pools["Battle"].Spawn("Cash", effParams.spawnPos, Quaternion.identity);
						tempTr.SetParent(null);
						// Once the item is unparented, its local position is its world position.
						tempTr.localPosition = effParams.spawnPos;
						tempTr.localScale = Vector3.one;



						SpawnedCoinInfo spawnedCoinInfo = new SpawnedCoinInfo();
						spawnedCoinInfo.spawnedTr = tempTr;
						spawnedCoinInfo.coinValue = effParams.coinValue;


						LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + cashLobHeight, moveTime).
											setEase(LeanTweenType.easeOutQuad);
                        LeanTween.moveLocalY(tempTr.gameObject, effParams.spawnPos.y + Random.Range(-2f, 0f), moveTime).
                                                setDelay(moveTime).
                                                setEase(LeanTweenType.easeInCubic).
                                                setOnComplete(LeanTweenShowCashComplete).
                                                setOnCompleteParam(spawnedCoinInfo);

						float randomRange = randomRangeXPos[i];

						LeanTween.moveLocalX(tempTr.gameObject, effParams.spawnPos.x + randomRange + Random.Range(-0.5f, 0.5f), moveTime).
													setEase(LeanTweenType.linear);
					}
				}
                else if (effParams.type == GameMoneyEffType.QuestGold)
                {
                    // Quest gold has no visual and is credited at once with its single coinValue.
                    GameMoneyInfo.instance.IncreaseGold(effParams.coinValue);
                }

				effParams = null;
			}

			// Yielding 0f waits until the next SlowUpdate tick before the queue is checked again.
			yield return 0f;
		}
	}


	void LeanTweenShowGoldComplete(object obj)
	{
		SpawnedCoinInfo spawnedCoinInfo = obj as SpawnedCoinInfo;

		Timing.RunCoroutine(_StartMoveGold(spawnedCoinInfo));
	}

	/// <summary>
	/// Holds the landed coin for 0.8–1.1 s, or only one frame after the battle ends, before
	/// crediting it. Gold is credited before the null checks, so a coin whose transform or pool is
	/// gone still pays out but is not despawned.
	/// </summary>
	IEnumerator<float> _StartMoveGold(SpawnedCoinInfo spawnedCoinInfo)
	{
		if (BattleManager.instance.IsBattleDone == true)
		{
			yield return Timing.WaitForOneFrame;
		}
		else
		{
			yield return Timing.WaitForSeconds(0.9f + Random.Range(-0.1f, 0.2f));
		}

        
        GameMoneyInfo.instance.IncreaseGold(spawnedCoinInfo.coinValue);

        if (Pool_Battle.instance == null ||
            spawnedCoinInfo == null ||
            spawnedCoinInfo.spawnedTr == null)
        {
            yield break;
        }

		// Returns the coin to the "Battle" pool, parented under Pool_Battle.
		PathologicalGames.PoolManager.Pools["Battle"].Despawn(spawnedCoinInfo.spawnedTr, Pool_Battle.instance.transform);
		yield return Timing.WaitForOneFrame;
	}




	private void LeanTweenShowOrbComplete(object obj)
	{
		Timing.RunCoroutine(_StartMoveOrb(obj as SpawnedCoinInfo));
	}

	/// <summary>
	/// Uses the same hold as _StartMoveGold, but orbs were already credited when they were spawned,
	/// so this only despawns.
	/// </summary>
	private IEnumerator<float> _StartMoveOrb(SpawnedCoinInfo spawnedCoinInfo)
	{
		if (BattleManager.instance.IsBattleDone == true)
		{
			yield return Timing.WaitForOneFrame;
		}
		else
		{
			yield return Timing.WaitForSeconds(0.9f + Random.Range(-0.1f, 0.2f));
		}

		if (Pool_Battle.instance == null ||
			spawnedCoinInfo == null ||
			spawnedCoinInfo.spawnedTr == null)
		{
			yield break;
		}

		PathologicalGames.PoolManager.Pools["Battle"].Despawn(spawnedCoinInfo.spawnedTr, Pool_Battle.instance.transform);
	}

	/// <summary>
	/// Only records the request; nothing spawns until the loop dequeues it.
	/// </summary>
	public void ShowOrb(Vector3 spawnPos, int coinCount, double coinValue)
	{
		GameMoneyEffParams effParams = new GameMoneyEffParams();
		effParams.type = GameMoneyEffType.BattleOrb;
		effParams.spawnPos = spawnPos;
		effParams.coinCount = coinCount;
		effParams.coinValue = coinValue;


		_gameMoneyEffQueue.Enqueue(effParams);
	}

	public void ShowGold(Vector3 spawnPos, int coinCount, double coinValue)
	{
		GameMoneyEffParams effParams = new GameMoneyEffParams();
		effParams.type = GameMoneyEffType.BattleGold;
		effParams.spawnPos = spawnPos;
		effParams.coinCount = coinCount;
		effParams.coinValue = coinValue;


		_gameMoneyEffQueue.Enqueue(effParams);
	}

	public void ShowCash(Vector3 spawnPos, int coinCount, double coinValue)
	{
		GameMoneyEffParams effParams = new GameMoneyEffParams();
		effParams.type = GameMoneyEffType.BattleCash;
		effParams.spawnPos = spawnPos;
		effParams.coinCount = coinCount;
		effParams.coinValue = coinValue;


		_gameMoneyEffQueue.Enqueue(effParams);
	}


	void LeanTweenShowCashComplete(object obj)
	{
		SpawnedCoinInfo spawnedCoinInfo = obj as SpawnedCoinInfo;

		Timing.RunCoroutine(_StartMoveCash(spawnedCoinInfo));
	}

	/// <summary>
	/// Cash always waits the full 0.8–1.1 s. It then plays the reward sound, credits the int part
	/// of coinValue and despawns the item without null checks.
	/// </summary>
	IEnumerator<float> _StartMoveCash(SpawnedCoinInfo spawnedCoinInfo)
	{
		yield return Timing.WaitForSeconds(0.9f + Random.Range(-0.1f, 0.2f));
		

		SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);

		GameMoneyInfo.instance.IncreaseCash((int)spawnedCoinInfo.coinValue);

		PathologicalGames.PoolManager.Pools["Battle"].Despawn(spawnedCoinInfo.spawnedTr, Pool_Battle.instance.transform);
	}



	/// <summary>
	/// Quest gold is a single entry at the origin; the loop credits it without spawning anything.
	/// </summary>
	public void ShowGoldForQuest(double coinValue)
	{
		GameMoneyEffParams effParams = new GameMoneyEffParams();
		effParams.type = GameMoneyEffType.QuestGold;
		effParams.spawnPos = Vector3.zero;
		effParams.coinCount = 1;
		effParams.coinValue = coinValue;



		_gameMoneyEffQueue.Enqueue(effParams);
	}
}
