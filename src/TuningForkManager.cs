using UnityEngine;

/// <summary>
/// Sits on the player beside ActionController and swaps the tuning forks' own material sets
/// whenever the sonar swaps the level's.
/// </summary>
public class TuningForkManager : MonoBehaviour
{
    [SerializeField] FingerSnap.MaterialChange[] tuningForkSets;

    // ActionControllerのSendMessageから呼ばれる
    void ChangeTuningFork()
    {
        foreach (FingerSnap.MaterialChange set in tuningForkSets)
        {
            set.Change();
        }
    }
}
