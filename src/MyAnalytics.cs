/*
 * Sends Firebase Analytics events for stage results and virtual-currency spending. Init checks
 * Firebase dependencies on the main thread, and a successful check sets _isReady. Until that
 * happens, and whenever the device has no network, each log call returns without sending anything.
 */
using System.Text;
using SockLib;
using SockLib.U3D;

public class MyAnalytics : Singleton<MyAnalytics>
{
    private GameMaster _gm;
    /// <summary>
    /// Set from the dependency-check continuation; it stays false if the check reports any other
    /// status or fails.
    /// </summary>
    private bool _isReady = false;
    /// <summary>
    /// Used only inside main-thread callbacks, and emptied after each event string is built.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();

    protected MyAnalytics() : base()
    {
    }

    public void Init()
    {
        U3D.Threading.Dispatcher.instance.ToMainThread(()=>{
            InitFirebase();
        });
    }

    private void InitFirebase()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var result = task.Result;
            if (result == Firebase.DependencyStatus.Available)
            {
                _isReady = true;
            }
        });
    }

    public void StageClear(StageInfo stageInfo, bool isClear)
    {
        if (_isReady == false)
        {
            return;
        }
        
        U3D.Threading.Dispatcher.instance.ToMainThread(()=>{
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                return;
            }
            // Joins difficulty, chapter and stage number, so chapter 3 stage 2 becomes the
            // difficulty name followed by 3-2, then empties the builder for the next call.
            string stageNum = _sb.AppendFormat("{0} {1}-{2}", stageInfo.DifficultyType.ToString(), stageInfo.Chapter.ToString(), stageInfo.ChapterStageNum.ToString()).ToString();
            _sb.Length = 0;
            string clearResult = isClear ? "clear": "fail";
            Firebase.Analytics.Parameter[] parameters = {
                    new Firebase.Analytics.Parameter("stage_num", stageNum),
                    new Firebase.Analytics.Parameter("clear_result", clearResult)
            };
            Firebase.Analytics.FirebaseAnalytics.LogEvent("stage_clear_result", parameters);
        });
    }

    /// <summary>
    /// 재화 사용 로그 전송
    /// </summary>
    /// <param name="currencySpendType">분석용 재화 사용처</param>
    /// <param name="itemType">재화 종류</param>
    /// <param name="value">재화 수량</param>
    public void SpendVirtualCurrency(CurrencySpendType currencySpendType, ItemType itemType, int value)
    {
        if (_isReady == false)
        {
            return;
        }
        
        U3D.Threading.Dispatcher.instance.ToMainThread(()=>{
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                return;
            }
            // The spend reason's enum name is sent as item_name and the currency type's name as
            // virtual_currency_name, with the amount as a double.
            var analyticsKey = currencySpendType.ToString();
            Firebase.Analytics.Parameter[] parameters = new Firebase.Analytics.Parameter[]
            {
                new Firebase.Analytics.Parameter("item_name", analyticsKey),
                new Firebase.Analytics.Parameter("virtual_currency_name", itemType.ToString()),
                new Firebase.Analytics.Parameter("value", (double)value)
            };
            Firebase.Analytics.FirebaseAnalytics.LogEvent(
                "spend_virtual_currency", parameters
            );
        });
    }
}
