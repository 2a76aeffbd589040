using System;
using UnityEngine;
using System.Collections;

namespace GGJ
{
    /// <summary>
    /// Guarantees the AudioSource that PlaySpeech uses through audio.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class MainMenuManager : MonoManager<MainMenuManager>
    {
        [SerializeField] private SpeechCollection _speechCollection;
        [SerializeField] private GameObject _credits;
        [SerializeField] private K1Controller _k1Controller;
        [SerializeField] private K2Controller _k2Controller;

        private Action _nextAction;

        /// <summary>
        /// Static, so it survives scene loads: only the first Awake in a run resets
        /// lastLoadedScene. A value left from a previous run therefore cannot skip the intro.
        /// </summary>
        private static bool _hasInitialized = false;
        private static bool _hasInitialGUIViewed;
        public static bool hasInitialGUIViewed { get { return _hasInitialGUIViewed; } }

        /// <summary>
        /// Read once in Awake, so a later change to the stored value is not seen until the menu
        /// scene loads again.
        /// </summary>
        int _lastSceneIndex = -1;

        protected override void Awake()
        {
            base.Awake();
            if (!_hasInitialized)
            {
                PlayerPrefs.SetInt("lastLoadedScene", 0);
            }

            _hasInitialized = true;
            // EndTrigger writes this value just before returning to scene 0.
            _lastSceneIndex = PlayerPrefs.GetInt("lastLoadedScene", 0);
        }

        /// <summary>
        /// MenuControl calls this when Space is pressed; the static flag keeps the intro hints
        /// hidden on later menu visits.
        /// </summary>
        public void InitialGUIHasViewed()
        {
            _hasInitialGUIViewed = true;
        }

        /// <summary>
        /// Resets the stored scene so the next launch plays the opening cutscene.
        /// </summary>
        void OnApplicationQuit()
        {
            PlayerPrefs.SetInt("lastLoadedScene", 0);
        }

        /// <summary>
        /// Stores the callback, then plays the cutscene for the last finished level.
        /// StopAllCoroutines lets a repeated call restart the sequence rather than run two at once.
        /// </summary>
        public void ActivateMe(Action nextAction)
        {
            _nextAction = nextAction;


            switch (_lastSceneIndex)
            {
                case 0:
                    {
                        StopAllCoroutines();
                        // Coroutines are started by name, so each string must match its method
                        // name exactly.
                        StartCoroutine("IGameJustStarted");
                        break;
                    }
                case 1:
                    {
                        StopAllCoroutines();
                        StartCoroutine("IGameLevel1HasFinished");
                        break;
                    }
                case 2:
                    {
                        StopAllCoroutines();
                        StartCoroutine("IGameLevel2HasFinished");
                        break;
                    }
                case 3:
                    {
                        StopAllCoroutines();
                        StartCoroutine("IGameLevel3HasFinished");
                        break;
                    }
                case 4:
                    {
                        StopAllCoroutines();
                        StartCoroutine("IGameLevel4HasFinished");
                        break;
                    }
                // Indexes outside 0–4 only log a warning and never invoke the callback.
                default:
                    {
                        Debug.LogWarning("Invalid level index.");
                        break;
                    }
            }

            
        }

        /// <summary>
        /// Assigning a new clip and calling Play cuts off any clip still playing.
        /// </summary>
        void PlaySpeech(AudioClip clip)
        {
            audio.clip = clip;
            audio.Play();
        }

        IEnumerator IGameJustStarted()
        {
            _k2Controller.PlayAnimation(K2Controller.State.MasadaPlaniGoster);
            PlaySpeech(_speechCollection._bakKardesimMekanBu);
            // Each line is followed by a one-second gap: a 4 s clip gives a 5 s wait.
            yield return new WaitForSeconds(_speechCollection._bakKardesimMekanBu.length + 1f);
            _k2Controller.PlayAnimation(K2Controller.State.MasayaVur);
            PlaySpeech(_speechCollection._guvenlikProblemDegil);
            yield return new WaitForSeconds(_speechCollection._guvenlikProblemDegil.length + 1f);

            // MenuCameraLerp passes LoadLevel here, so the next scene loads after the last line.
            if (_nextAction != null)
                _nextAction();
        }

        IEnumerator IGameLevel1HasFinished()
        {
            _k1Controller.PlayAnimation(K1Controller.State.MasadaGoster);
            PlaySpeech(_speechCollection._yokYokOlmazBoyle);
            yield return new WaitForSeconds(_speechCollection._yokYokOlmazBoyle.length);
            _k1Controller.PlayAnimation(K1Controller.State.KafayiHayirDiyeSalla);
            yield return new WaitForSeconds(0.5f);

            _k2Controller.PlayAnimation(K2Controller.State.HelalKocum);
            PlaySpeech(_speechCollection._tamamKardesimTamam);
            yield return new WaitForSeconds(_speechCollection._tamamKardesimTamam.length);
            _k2Controller.PlayAnimation(K2Controller.State.MasayaVur);
            PlaySpeech(_speechCollection._boruVar);
            yield return new WaitForSeconds(_speechCollection._boruVar.length);
            PlaySpeech(_speechCollection._asansor);
            yield return new WaitForSeconds(_speechCollection._asansor.length + 1f);

            if (_nextAction != null)
                _nextAction();
        }

        IEnumerator IGameLevel2HasFinished()
        {
            _k1Controller.PlayAnimation(K1Controller.State.KafayiHayirDiyeSalla);
            PlaySpeech(_speechCollection._yokMoruk);
            yield return new WaitForSeconds(_speechCollection._yokMoruk.length + 1f);

            _k2Controller.PlayAnimation(K2Controller.State.MasadaPlaniGoster);
            PlaySpeech(_speechCollection._helikopter);
            yield return new WaitForSeconds(_speechCollection._helikopter.length + 1f);

            if (_nextAction != null)
                _nextAction();
        }

        IEnumerator IGameLevel3HasFinished()
        {
            _k1Controller.PlayAnimation(K1Controller.State.MasadaTiklayarakGoster);
            PlaySpeech(_speechCollection._cokTehlikeli);
            yield return new WaitForSeconds(_speechCollection._cokTehlikeli.length + 0.5f);
            PlaySpeech(_speechCollection._takTakTakTak);
            // Splits the clip's length around the K2 animation so it lands mid-clip: a 2 s clip
            // animates at 1 s, and the next line starts 2.5 s after it.
            yield return new WaitForSeconds(_speechCollection._takTakTakTak.length * 0.5f);
            
            _k2Controller.PlayAnimation(K2Controller.State.HelalKocum);
            yield return new WaitForSeconds(_speechCollection._takTakTakTak.length * 0.5f + 0.5f);

            

            PlaySpeech(_speechCollection._alayina);
            yield return new WaitForSeconds(_speechCollection._alayina.length + 1f);

            if (_nextAction != null)
                _nextAction();
        }

        IEnumerator IGameLevel4HasFinished()
        {
            _k1Controller.PlayAnimation(K1Controller.State.MasadaGoster);
            PlaySpeech(_speechCollection._eeNeYapicazSimdi_Last);
            // Waits only one second, not the clip length, before calling back.
            yield return new WaitForSeconds(1f);

            if (_nextAction != null)
                _nextAction();
        }
    }
}
