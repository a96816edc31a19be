using UnityEngine;

/// <summary>
/// The first battle's guide (MenuManager.tutorialManagerObj): it knows the two camps of the stage,
/// and where the enemy camp stood when it arrived, so leaving the guide can put the camp back.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    private GameObject _userCamp;
    private GameObject _enemyCamp;
    private Vector3 _enemyCampOrgPos;

    public GameObject userCamp
    {
        get { return _userCamp; }
        set { _userCamp = value; }
    }

    /// <summary>
    /// Setting the camp also keeps its position at that moment as EnemyCampOrgPos.
    /// </summary>
    public GameObject enemyCamp
    {
        get { return _enemyCamp; }
        set
        {
            _enemyCamp = value;
            if (_enemyCamp != null)
            {
                _enemyCampOrgPos = _enemyCamp.transform.position;
            }
        }
    }

    public Vector3 EnemyCampOrgPos
    {
        get { return _enemyCampOrgPos; }
    }
}
