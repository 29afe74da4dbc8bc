/*
 * Plays the game's audio, gated on the saved "sound" preference, where 0 means on;
 * PlayerPrefs.GetInt also returns 0 for a missing key. Long-lived sources such as music, alarms
 * and missile loops are started and stopped in place, with isPlaying checks so repeated calls
 * don't restart them. One-shot effects are spawned as copies of the audioSource prefab at a world
 * position, with randomized pitch and often randomized volume. Start caches the player, the
 * GameManager and the gun clip index. Update keeps looping music off during play in build scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour {



    public AudioSource BgMusic, buttonclick, HeliAlarmSound,MissileAlertSnd, BulletFireSnd, BombFireSound, 
        MissileFireSoundFast, MissileFireSoundMedium, MissileFireSoundSlow;

    public GameObject audioSource;
    public AudioClip BulletHitSound, BlastSound,MissilePassingSound, SupplyReceiveSound, EmptyGunSound; 

    /// <summary>
    /// Clip pools: bulletPassingSound is sampled at random, and BulletShootSound is indexed by the
    /// helicopter's gun sound index.
    /// </summary>
    public AudioClip[] bulletPassingSound, BulletShootSound;
    private GameManager gameManager;
    private int  currentSource;
    /// <summary>
    /// Cached in Start from HeliController; stays 0 when the player has no HeliController.
    /// </summary>
    private int IndexBulletShootSound;
    private GameObject player;
    /// <summary>
    /// Read once in Start, so Update doesn't see a preference changed later; the Play methods
    /// re-read PlayerPrefs on every call instead.
    /// </summary>
    private bool soundOn;
    /// <summary>
    /// Build index captured at Start; Update manages music only when it is 2.
    /// </summary>
    private int loadedScene;

    // Use this for initialization
    void Start () { 
       loadedScene = SceneManager.GetActiveScene().buildIndex;


        if ( PlayerPrefs.GetInt("sound") == 0 ) 
        {
            print ("sound on ");
            soundOn = true;
        } else {
            soundOn = false;
            print ("sound off ");
        }

        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = FindObjectOfType<GameManager>();

        // Scene 1 skips the gun clip setup; every other scene dereferences player, so it needs an
        // object tagged Player.
        if( SceneManager.GetActiveScene().buildIndex != 1 )
        {
            if(player.GetComponent<HeliController>())
            {
                IndexBulletShootSound = player.GetComponent<HeliController>().bulletShootSoundIndex;

            }

            // Guarded so an empty clip array leaves BulletFireSnd's clip untouched; a non-empty
            // array must be longer than the cached index.
            if(BulletShootSound.Length>0)
            { 
                BulletFireSnd.clip = BulletShootSound[IndexBulletShootSound];
            }
        }
       

    }
	
	// Update is called once per frame
	void Update ()
    {
        if( soundOn && loadedScene == 2 )
        {
            // Music stays off while the game is starting or playing, and loops in every other
            // GameState.
            if( gameManager.CurrentGameState == GameManager.GameState.GamePlay || gameManager.CurrentGameState == GameManager.GameState.GameStarting )
            { 
                if ( BgMusic.isPlaying )
                {
                    BgMusic.loop = false;
                    BgMusic.Stop();
                }
            } else { 
                if ( !BgMusic.isPlaying )
                {
                    BgMusic.loop = true;
                    BgMusic.Play();
                }
            }
        }
    }

    /// <summary>
    /// Resyncs music with the preference: it starts a looping track if sound is on and stops it if
    /// sound is off.
    /// </summary>
    public void PlayBGMusic()       //backgrounds sound
    {
        if(PlayerPrefs.GetInt("sound") == 0 )
        {
            if ( !BgMusic.isPlaying )
            {
                BgMusic.loop = true;
                BgMusic.Play();
            }
        } else { 
            if ( BgMusic.isPlaying )
            {
                BgMusic.Stop();
            }
        }    
	}

    public void PlayButtonSound()
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        { 
                if(!buttonclick.isPlaying) { 
                    buttonclick.Play();
                }
        }
    }


    public void PlayBulletFireSound()
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            // Unlike PlayBulletShootSound, this re-reads the index from HeliController on each
            // call, so a gun change takes effect immediately.
            BulletFireSnd.clip = BulletShootSound[player.GetComponent<HeliController>().bulletShootSoundIndex];
            BulletFireSnd.Play();
        }
    }


    public void PlayBombFireSound()
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            if(!BombFireSound.isPlaying)
            {
                BombFireSound.Play();
            }
        }
    }

    /// <summary>
    /// Codes 11, 12 and 13 start the fast, medium and slow loops; 1, 2 and 3 stop them; other codes
    /// do nothing. With sound off no code runs, so a loop already playing is not stopped here.
    /// </summary>
    public void PlayMissileFireSound(int soundCode)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            switch (soundCode)
            {
                case 11:
                    if(!MissileFireSoundFast.isPlaying)
                    {
                        MissileFireSoundFast.Play();
                    }    
                    break;
                case 1:
                    if(MissileFireSoundFast.isPlaying)
                    {
                         MissileFireSoundFast.Stop();
                    }
                    break;

                case 12:
                      if(!MissileFireSoundMedium.isPlaying)
                    {
                        MissileFireSoundMedium.Play();
                    }    
                    break;
                case 2:
                    if(MissileFireSoundMedium.isPlaying)
                    {
                         MissileFireSoundMedium.Stop();
                    }   
                    break;

                case 13:
                      if(!MissileFireSoundSlow.isPlaying)
                    {
                        MissileFireSoundSlow.Play();
                    }    
                    break;
                case 3:
                    if(MissileFireSoundSlow.isPlaying)
                    {
                         MissileFireSoundSlow.Stop();
                    }
                    break;
            }
            
        }
    }

    public void PlayBulletHitSound(Transform CurrentPosition)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            // Spawns a throwaway copy of the prefab, so overlapping hits each get their own source
            // at the hit point.
            GameObject g = Instantiate(audioSource);
            
            g.GetComponent<AudioSource>().loop =false;
            g.GetComponent<AudioSource>().clip = BulletHitSound;
            // Float Random.Range includes both ends, so pitch spans 0.65 to 2.
            g.GetComponent<AudioSource>().pitch = Random.Range(0.65f,2f);
            g.transform.position = CurrentPosition.position;
        }
    }

    public void PlayBulletShootSound(Transform CurrentPosition ,float MinVol, float MaxVol)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        { 
            print("bullet");
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop =false;
            // Uses the index cached in Start, not the current HeliController value.
            g.GetComponent<AudioSource>().clip = BulletShootSound[IndexBulletShootSound];
            g.GetComponent<AudioSource>().volume = Random.Range(MinVol,MaxVol);
            g.GetComponent<AudioSource>().pitch = Random.Range(0.65f,1.5f);
            g.transform.position = CurrentPosition.position;
        }
        
    }

    public void PlayEmptyGunSound(Transform CurrentPos)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop =false;
            g.GetComponent<AudioSource>().clip = EmptyGunSound;
            g.GetComponent<AudioSource>().pitch = Random.Range(0.75f,1.7f);
            g.transform.position = CurrentPos.position;
        }
    }

    public void PlayBlastSound(Transform CurrentPosition)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        { 
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop =false;
            g.GetComponent<AudioSource>().clip = BlastSound;
            g.GetComponent<AudioSource>().pitch = Random.Range(0.65f,2f);
            g.transform.position = CurrentPosition.position;
            g.name = "BlastSound";
        }
    }

    public void PlayMissileAlertSound(int alertState)
    {
        // Plays only when sound is on and alertState is 1; any other alertState, or sound off,
        // stops the alert if it is playing.
        if( PlayerPrefs.GetInt("sound") == 0 && alertState == 1 )
        {
            if(!MissileAlertSnd.isPlaying)
            {
                MissileAlertSnd.Play();
            }
        }else{
            if(MissileAlertSnd.isPlaying)
            {
                MissileAlertSnd.Stop();
            }
                
        }
    }

    public void PlayMissilePassingSound(Transform CurrentPosition)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop =false;
            g.GetComponent<AudioSource>().clip = MissilePassingSound;
            g.GetComponent<AudioSource>().volume = Random.Range(0.2f,0.8f);
            g.GetComponent<AudioSource>().pitch = Random.Range(0.65f,2f);
            g.transform.position = CurrentPosition.position;
        }
    }

    public void PlayBulletPassingSound(Transform CurrentPosition)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop =false;
            // Integer Random.Range excludes its max, so the index runs from 0 to Length-1; the
            // array must be non-empty.
            g.GetComponent<AudioSource>().clip = bulletPassingSound[Random.Range(0,bulletPassingSound.Length)];
            g.GetComponent<AudioSource>().volume = Random.Range(0.5f,1f);
            g.GetComponent<AudioSource>().pitch = Random.Range(0.65f,2f);
            g.transform.position = CurrentPosition.position;
        }
    }

    public void PlaySupplyReceiveSound (Transform CurrentPosition)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        {
            GameObject g = Instantiate(audioSource);
            g.GetComponent<AudioSource>().loop = false;
            g.GetComponent<AudioSource>().clip = SupplyReceiveSound;
            g.GetComponent<AudioSource>().volume = 1;
            // Fixed volume and pitch keep the pickup sound identical each time, unlike the
            // randomized combat sounds.
            g.GetComponent<AudioSource>().pitch = 1;
            g.transform.position = CurrentPosition.position;
            g.name = "SupplyReceiveSound";

        }
    }

    public void PlayHeliAlarmSound(bool IsSoundPlay)
    {
        if( PlayerPrefs.GetInt("sound") == 0 )
        { 
            // Starts only when requested, not yet playing and in GamePlay; every other case stops
            // it if it is playing. Traced: calling with true while it already plays takes the else
            // branch and stops it, and a call with true outside GamePlay also stops it.
            if(IsSoundPlay && !HeliAlarmSound.isPlaying && gameManager.CurrentGameState == GameManager.GameState.GamePlay )
            { 
                HeliAlarmSound.Play();    
            }else{
                if(HeliAlarmSound.isPlaying)
                {
                    HeliAlarmSound.Stop();
                }
                    
            }
        }
    }
}
