/*
 * Loads the game's sounds into AudioSources on a child object. It shares them through a static
 * dictionary keyed by sound name, which buttons use to play the press sound. Only the first
 * instance to wake sets up; later ones return at once. muteAllSounds sets the global listener
 * volume, so it mutes all audio, not only these sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSoundManager : MonoBehaviour {    
    public static CSoundManager s_oSoundManager;
    public static IDictionary<string,AudioSource> s_aSounds = new Dictionary<string, AudioSource>();
    

    private GameObject _oSoundManager;
    private AudioListener _oAudioListener;
    
    void Awake() {
        if (s_oSoundManager != null) {
            return;
        }

        s_oSoundManager = GetComponent<CSoundManager>();
        _oSoundManager = new GameObject("SoundManager");
        _oSoundManager.transform.SetParent(gameObject.transform);
        
        string szSoundPath = "sounds/";
        // Each entry holds a name, a volume and a loop flag, and only the soundtrack loops. The
        // name is also the file looked up under sounds/ in Resources.
        List<audioType> vAudioNames = new List<audioType>();
        
        vAudioNames.Add(new audioType("soundtrack",     1,  true ));
        vAudioNames.Add(new audioType("press_button",   1,  false));
        vAudioNames.Add(new audioType("game_over",      1,  false));
        vAudioNames.Add(new audioType("card_dealing",   1,  false));
        vAudioNames.Add(new audioType("card",           1,  false));
        
        for (int i = 0; i < vAudioNames.Count; i++) {
            // Assignment by key replaces any earlier entry with the same name.
            s_aSounds[vAudioNames[i].szAudioName] = _addAudio(szSoundPath + vAudioNames[i].szAudioName, 
                                                            vAudioNames[i].volume, vAudioNames[i].loop);
        }

        // Mute all sounds if sound is disabled
        s_oSoundManager.muteAllSounds(!CMain.s_bAudioActive);
    }
    
    private AudioSource _addAudio(string szAudioPath, float vol, bool loop) {
        AudioSource oNewAudio = _oSoundManager.AddComponent<AudioSource>();
        // A missing or non-audio resource leaves clip null.
        oNewAudio.clip = (Resources.Load( szAudioPath ) as AudioClip);
        oNewAudio.loop = loop;
        oNewAudio.volume = vol;
        return oNewAudio ;
    }
    
    public void muteAllSounds(bool bVal) {
        if (bVal) {
            AudioListener.volume = 0;
        } else {
            AudioListener.volume = 1;
        }   
    }
}

/// <summary>
/// The constructor's arguments replace these field defaults.
/// </summary>
public class audioType {
    public audioType(string szAudioName, float volume, bool loop) {
        this.szAudioName = szAudioName;
        this.volume      = volume;
        this.loop        = loop;
    }

    public bool loop;
    public string szAudioName = string.Empty;
    public float volume = 1f;
}
