/*
 * Keeps one shared instance reachable through a static field and saves user info and the character
 * list through MyLocalDataManager, showing progress text on SaveLabel.
 */
using System;
using System.Text;
using UnityEngine;

public class MenuContents : MonoBehaviour
{
    public static MenuContents instance;

    public UILabel SaveLabel;
    public UILabel testLabel;



    DateTime _testStartTime;
    bool _isSlow;
    StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// The first instance to wake becomes the shared one; any later copy destroys its whole
    /// GameObject, not only this component.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }


    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Both label texts are set inside this one call, around the two saves; clearing _sb after each
    /// use keeps the next Append from stacking onto the earlier text.
    /// </summary>
    public void GameDataSave()
    {
        SaveLabel.text = _sb.Append("Saving...").ToString();
        _sb.Length = 0;

        Singleton<MyLocalDataManager>.Instance.SaveUserInfoToLocalDB();
        Singleton<MyLocalDataManager>.Instance.SaveCharListToLocalDB();

        SaveLabel.text = _sb.Append( "Save Done").ToString();
        _sb.Length = 0;
    }



    public void Test()
    {
    }

    public void TestTimeResult()
    {
    }


    struct testStruct
    {
        public string name;
        public int num;
    }

    public void TestTest1()
    {
    }


    public void TestTest2()
    {
    }

}
