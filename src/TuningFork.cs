/*
 * Marks this fork as started when the Player snaps inside its trigger. Entering and leaving the
 * trigger send SetIsTuning true and false to the player, and TunigManager polls GetIsStart.
 */
using UnityEngine;

public class TuningFork : MonoBehaviour
{

    public enum TuningForkNum
    {
        One,
        Two,
        Three,
    }


    [SerializeField] TuningForkNum num;
    [SerializeField] bool isStart;

    // Start is called before the first frame update
    void Start()
    {
        // This is reset on start and overrides the inspector value. Nothing shown clears it again
        // once it is set.
        isStart = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Player"))
        {
            return;
        }

        collider.SendMessage("SetIsTuning", true);
    }

    private void OnTriggerStay(Collider collider)
    {
        if (!collider.CompareTag("Player"))
        {
            return;
        }

        // The player needs an ActionController, and the fork starts only on a frame where IsSnap
        // is true.
        if (!collider.GetComponent<FingerSnap.ActionController>().IsSnap)
        {
            return;
        }


        isStart = true;
    }

    private void OnTriggerExit(Collider collider)
    {
        if (!collider.CompareTag("Player"))
        {
            return;
        }

        collider.SendMessage("SetIsTuning", false);
    }

    public TuningForkNum Num()
    {
        return num;
    }

    public bool GetIsStart()
    {
        return isStart;
    }

}
