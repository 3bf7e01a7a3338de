using System.Collections.Generic;
using UnityEngine;

namespace MyUtility
{
    /// <summary>
    /// Plays sound effects once and music looping, from clip lists indexed by SEType and BGMType.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        [SerializeField]
        List<AudioClip> seClips;
        [SerializeField]
        List<AudioClip> bgmClips;

        private AudioSource source;

        // Awake, so that other scripts can play from their Start.
        void Awake()
        {
            source = GetComponent<AudioSource>();
        }

        public void PlaySe(SEType type)
        {
            source.PlayOneShot(seClips[(int)type]);
        }

        public void PlayBgm(BGMType type)
        {
            source.clip = bgmClips[(int)type];
            source.loop = true;
            source.Play();
        }

        public void StopBgm()
        {
            source.Stop();
        }
    }
}
