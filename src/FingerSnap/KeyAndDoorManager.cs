/*
 * Unlocks each door when the key at the same list index is picked up. When a key reports Hold,
 * this sets the door's state to Close, plays a sound, destroys the key and removes both list
 * entries. It also queues an item panel. GetKeyPanel then waits until the item controller is idle
 * and the game is not paused, shows the panel and pauses the game. It closes the panel on a later
 * Action press.
 */
using System.Collections.Generic;
using UnityEngine;
using MyUtility;

namespace FingerSnap
{
    public class KeyAndDoorManager : MonoBehaviour
    {
        public List<DoorControl> doors;
        public List<Key> keys;
        public Sprite sprite;

        private AudioManager audio_M;
        private Pausable pausable;
        public ItemController itm;

        private bool isPanelShown;
        private bool isPanelQueued;
        void Start()
        {
            pausable = GameObject.FindGameObjectWithTag("Pausable")
                .GetComponent<Pausable>();
            audio_M = GameObject.FindGameObjectWithTag("AudioManager")
                .GetComponent<AudioManager>();
        }

        // Update is called once per frame
        void Update()
        {
            // doors and keys are paired by index, so keys needs at least as many entries as doors.
            for (int i = 0; i < doors.Count; i++)
            {
                if (keys[i].State == KeyState.Hold)
                {
                    //キーが持たれていたら
                    doors[i].State = DoorState.Close;
                    audio_M.PlaySe(SEType.GETKEY);
                    isPanelQueued = true;

                    Destroy(keys[i].gameObject);
                    //キーとドアのリストから要素を削除する
                    doors.RemoveAt(i);
                    // Removing both lists at the same index keeps the remaining pairs aligned.
                    keys.RemoveAt(i);
                }
            }
            GetKeyPanel();
        }

        void GetKeyPanel()
        {
            if (!isPanelQueued)
            {
                return;
            }
            if (itm.IsMove)
            {
                return;
            }
            // With the image on screen, the panel closes only if this manager showed it and the
            // Action button is pressed this frame.
            if (itm.imgEnabled)
            {
                if (!isPanelShown)
                {
                    return;
                }
                if (!Input.GetButtonDown("Action"))
                {
                    return;
                }
                isPanelQueued = false;
                itm.FeadOut(pausable);
                return;
            }
            if (itm.IsFade)
            {
                return;
            }
            if (pausable.pausing)
            {
                return;
            }
            isPanelShown = true;
            audio_M.PlaySe(SEType.ITEMGET);
            itm.SetImg(sprite, true);
            // Setting pausing here makes the pausing check above refuse to show the panel again
            // while it is paused.
            pausable.pausing = true;
            itm.FadeIn();
        }
    }
}
