/*
 * Plays the level music, the looping run sound and one-shot effects through three AudioSources.
 * Only the singleton instance adds these sources, in Awake, and stores them in static fields.
 * Every public method is static and reads its clip from inst, so none may be called before that
 * Awake has run.
 */
using DG.Tweening;
using UnityEngine;

namespace GGJ
{
    public class AudioManager : Singleton<AudioManager>
    {
        [SerializeField] public AudioClip levelBGM;
        [SerializeField] public AudioClip jumpSE;
        [SerializeField] public AudioClip runSE;
        [SerializeField] public AudioClip showToggleSE;
        [SerializeField] public AudioClip toggleOnSE;
        [SerializeField] public AudioClip toggleOffSE;
        [SerializeField] public AudioClip winSE;
        [SerializeField] public AudioClip gameOverSE;

        private static AudioSource bgmAudioSource;
        private static AudioSource runAudioSource;
        private static AudioSource seAudioSource;


        protected override void Awake()
        {
            base.Awake();
            // An instance that is not inst returns here, so it never adds sources or overwrites
            // the static fields.
            if (inst != this) return;

            bgmAudioSource = gameObject.AddComponent<AudioSource>();
            bgmAudioSource.loop = true;
            runAudioSource = gameObject.AddComponent<AudioSource>();
            runAudioSource.loop = true;
            seAudioSource = gameObject.AddComponent<AudioSource>();
        }

        public static void PlayLevelBGM()
        {
            bgmAudioSource.clip = inst.levelBGM;
            bgmAudioSource.Play();
            // Fades the volume to 1 over 0.5 s, so a restart after StopLevelBGM, which leaves it
            // at 0, fades back in.
            bgmAudioSource.DOFade(1.0f, 0.5f);
        }

        public static void StopLevelBGM()
        {
            if (bgmAudioSource.isPlaying)
            {
                // Stop waits for the 1 s fade to finish, and the volume stays at 0 until the next
                // PlayLevelBGM.
                bgmAudioSource.DOFade(0, 1.0f).OnComplete(() => { bgmAudioSource.Stop(); });
            }
        }

        public static void PlayRunSound()
        {
            // This guard lets callers repeat the call without restarting the loop from its start.
            if (!runAudioSource.isPlaying)
            {
                runAudioSource.clip = inst.runSE;
                runAudioSource.Play();
            }
        }

        public static void StopRunSound()
        {
            if (runAudioSource.isPlaying)
            {
                runAudioSource.Stop();
            }
        }

        public static void PlayJumpSound()
        {
            // PlayOneShot lets effects overlap on the shared source instead of cutting each other
            // off.
            seAudioSource.PlayOneShot(inst.jumpSE);
        }

        public static void PlayShowToggleSound()
        {
            // The sound is skipped while UIManager.BlackScreenImage evaluates true.
            if (!UIManager.BlackScreenImage)
            {
                seAudioSource.PlayOneShot(inst.showToggleSE);
            }
        }

        public static void PlayToggleSound(bool isOn = true)
        {
            seAudioSource.PlayOneShot(isOn ? inst.toggleOnSE : inst.toggleOffSE);
        }

        public static void PlayWinSound()
        {
            seAudioSource.PlayOneShot(inst.winSE);
        }

        public static void PlayGameOverSound()
        {
            seAudioSource.PlayOneShot(inst.gameOverSE);
        }
    }
}
