/*
 * Inspector-assigned voice clips for MainMenuManager's cutscenes. Those coroutines wait on each
 * clip's length, so any clip they use must be assigned.
 */
using UnityEngine;

public class SpeechCollection : MonoBehaviour {

    public AudioClip _bakKardesimMekanBu;
    public AudioClip _guvenlikProblemDegil;
    public AudioClip _kardesimNaptin;
    public AudioClip _seninBenTaa;
    public AudioClip _yokYokOlmazBoyle;
    public AudioClip _tamamKardesimTamam;
    public AudioClip _boruVar;
    public AudioClip _asansor;
    public AudioClip _hassktrBoruBitti;
    public AudioClip _yokMoruk;
    public AudioClip _helikopter;
    public AudioClip _cokTehlikeli;
    public AudioClip _takTakTakTak;
    public AudioClip _alayina;
    public AudioClip _eeeSimdiNapcaz;
    public AudioClip _eeNeYapicazSimdi_Last;
}
