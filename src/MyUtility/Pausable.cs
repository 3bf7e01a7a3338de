/*
 * Update acts only when pausing differs from the state last applied, so a change takes effect on
 * the next Update and repeating a value does nothing. Pause disables each enabled MonoBehaviour on
 * this object and below, except itself so it keeps watching the flag, and records each one. Resume
 * re-enables the recorded ones still alive and clears the list, so scripts already off before the
 * pause stay off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyUtility
{
    /// <summary>
    /// While pausing is true, the MonoBehaviours under this object are disabled. When it turns
    /// false, only those it disabled are enabled again.
    /// </summary>
    public class Pausable : MonoBehaviour
    {
        public bool pausing;

        private bool isPaused;
        private List<MonoBehaviour> pausedBehaviours = new List<MonoBehaviour>();

        void Update()
        {
            if (pausing == isPaused)
            {
                return;
            }
            isPaused = pausing;
            if (pausing)
            {
                Pause();
                return;
            }
            Resume();
        }

        private void Pause()
        {
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                if (behaviour == this || !behaviour.enabled)
                {
                    continue;
                }
                behaviour.enabled = false;
                pausedBehaviours.Add(behaviour);
            }
        }

        private void Resume()
        {
            foreach (MonoBehaviour behaviour in pausedBehaviours)
            {
                if (behaviour != null)
                {
                    behaviour.enabled = true;
                }
            }
            pausedBehaviours.Clear();
        }
    }
}
