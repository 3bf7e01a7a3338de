/*
 * Unlocks a door once every tuning fork in the list has started. Each frame it checks the forks
 * and whether the door is in Lock. A flag then blocks repeats while two chained delays play a
 * sound and, 1.2 seconds in total, close and act on the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TunigManager : MonoBehaviour
{
    [SerializeField] TuningFork[] tfs;
    [SerializeField] FingerSnap.DoorControl dc;

    TuningStep step;

    MyUtility.AudioManager audio_M;

    bool isUnlocking;

    // Start is called before the first frame update
    void Start()
    {
        audio_M = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyUtility.AudioManager>();
        step = TuningStep.Noen;
    }

    // Update is called once per frame
    void Update()
    {
        // An empty fork array passes this check, so the unlock can run with no forks at all.
        if (!AllStartCheck())
        {
            return;
        }

        if (dc.State != FingerSnap.DoorState.Lock)
        {
            return;
        }

        if (isUnlocking)
        {
            return;
        }
        // This is set before the coroutines start, so frames during the 1.2 second wait don't
        // queue a second unlock.
        isUnlocking = true;
      
        StartCoroutine(DelayMethod(0.7f, () =>
        {
            audio_M.PlaySe(MyUtility.SEType.KeyJanna);
            StartCoroutine(DelayMethod(0.5f, () =>
            {
                dc.State = FingerSnap.DoorState.Close;
                dc.DoorAction();
                isUnlocking = false;
            }));
        }));
    }

    IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);

        action();
    }

    bool AllStartCheck()
    {
        foreach (TuningFork tf in tfs)
        {
            if (!tf.GetIsStart())
            {
                return false;
            }
        }
        return true;
    }

    enum TuningStep
    {
        Noen,
        One,
        Two,
        Three,
    }

}
