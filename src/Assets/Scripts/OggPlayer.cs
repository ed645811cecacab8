using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays songs in a loop: each clip's end starts the next clip, wrapping to index 0 after the last.
/// </summary>
public class OggPlayer : MonoBehaviour {
    
    public AudioSource aud;
    public AudioClip[] songs;
    public GameObject selectedSongHighlight;

    private Vector3 highlightOriginalPos;
    private int selectedSong;
    private float pauseTime;
    private float volume = 0.5f;
    private float highlightOffset = -60f;

	// Use this for initialization
	void Start () {
        highlightOriginalPos = selectedSongHighlight.transform.localPosition;

        if (aud != null)
            aud.volume = volume;
	}

    public void AcceptInput()
    {
        // Keys 1-5 map to indices 0-4, so songs needs at least five clips.
        if (Input.GetKeyDown(KeyCode.Alpha1))
            ChooseSong(0);


        if (Input.GetKeyDown(KeyCode.Alpha2))
            ChooseSong(1);


        if (Input.GetKeyDown(KeyCode.Alpha3))
            ChooseSong(2);


        if (Input.GetKeyDown(KeyCode.Alpha4))
            ChooseSong(3);


        if (Input.GetKeyDown(KeyCode.Alpha5))
            ChooseSong(4);

        if (Input.GetKeyDown(KeyCode.Equals))
        {
            volume += 0.1f;
            // The clamp keeps volume within 0..1 no matter how often a key repeats.
            volume = Mathf.Clamp(volume, 0, 1f);
            aud.volume = volume;
        }

        if (Input.GetKeyDown(KeyCode.Minus))
        {
            volume -= 0.1f;
            volume = Mathf.Clamp(volume, 0, 1f);
            aud.volume = volume;
        }
    }

    public void Resume()
    {
        StartCoroutine(ResumeSong());
    }

    public void TurnOff()
    {
        // Cancels the pending advance, so the timer cannot switch songs while paused.
        StopAllCoroutines();
        aud.Pause();

        pauseTime = aud.time;
    }

    private void ChooseSong(int songIndex)
    {
        // selectedSong starts at 0, so pressing 1 first does nothing.
        if (songIndex == selectedSong)
            return;

        //row the coroutine back to nullville
        StopAllCoroutines();

        //set the selected song
        selectedSong = songIndex;


        //change the audio
        aud.Stop();
        aud.clip = songs[songIndex];
        aud.Play();

        //move the highlight to the song
        selectedSongHighlight.transform.localPosition = highlightOriginalPos + Vector3.up * highlightOffset * selectedSong;

        StartCoroutine(PlayNextSong());
    }

    IEnumerator ResumeSong()
    {
        aud.Play();
        // Waits only for the rest of the clip, e.g. a 180s clip paused at 60s waits 120s.
        yield return new WaitForSeconds(aud.clip.length - pauseTime);

        //choose the next song
        selectedSong++;

        //going to the end of the playlist?  roll over and play song 1.
        if (selectedSong >= songs.Length)
            selectedSong = 0;

        //play the song
        aud.Stop();
        aud.clip = songs[selectedSong];
        aud.Play();

        //move the highlight to the song
        selectedSongHighlight.transform.localPosition = highlightOriginalPos + Vector3.up * highlightOffset * selectedSong;

        StartCoroutine(PlayNextSong());
    }

    IEnumerator PlayNextSong()
    {
        yield return new WaitForSeconds(aud.clip.length);


        //choose the next song
        selectedSong++;

        //going to the end of the playlist?  roll over and play song 1.
        if (selectedSong >= songs.Length)
            selectedSong = 0;

        //play the song
        aud.Stop();
        aud.clip = songs[selectedSong];
        aud.Play();

        //move the highlight to the song
        selectedSongHighlight.transform.localPosition = highlightOriginalPos + Vector3.up * highlightOffset * selectedSong;
        StartCoroutine(PlayNextSong());
    }


}
