/*
 * Whenever any collider enters this trigger, an assigned object is shown; on the first entry only,
 * a clip plays, then after 2.1 seconds the current scene index is saved and scene 0 loads.
 */
using System.Collections;
using UnityEngine;

public class reachedTrigger : MonoBehaviour
{

    public Transform go;
    public BuildingControl bc;
    public AudioClip abc;
    private bool once = true;

    void Start()
    {
        Screen.lockCursor = true;

    }
    void OnTriggerEnter(Collider c)
    {
        go.gameObject.SetActive(true);

        // Later entries still show the object but never restart the sequence.
        if (once)
        {

            once = false;
            StartCoroutine(PlayAndReturnToMenu());
        }

    }

    IEnumerator PlayAndReturnToMenu()
    {
        audio.clip = abc;
        audio.Play();


        yield return new WaitForSeconds(2.1f);
        PlayerPrefs.SetInt("lastLoadedScene", Application.loadedLevel);
        Application.LoadLevel(0);
    }


}
