/*
 * Plays the engine loop on this object's AudioSource during gameplay, and only when the saved
 * sound setting is 0. It sets volume and pitch each frame from the controller's engine level.
 */
using UnityEngine;

public class HeliSounds : MonoBehaviour
{
    private float _heliEngineForceValue;
    private float heliSpeed;
    private HeliController heliController;
    bool isHeliSound;
    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void Start()
    {
        // A stored 0, which is also the default when no key exists, means sound is on; any other
        // value disables the AudioSource.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            isHeliSound = true;
        }
        else
        {
            isHeliSound = false;
            gameObject.GetComponent<AudioSource>().enabled = false;
        }

        heliController = FindObjectOfType<HeliController>();
    }

    GameManager gameManager;

    private void Update()
    {
        if (isHeliSound && gameManager.CurrentGameState == GameManager.GameState.GamePlay)
        {
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            _heliEngineForceValue = heliController.GetEngineForceValue();
            
            // Volume is 25% of the engine level below 0.4 and 40% above it: level 0.3 gives 0.075
            // and level 0.5 gives 0.2.
            if (_heliEngineForceValue < 0.4f)
            {
                gameObject.GetComponent<AudioSource>().volume = _heliEngineForceValue * 0.25f;
            }
            else
            {
                gameObject.GetComponent<AudioSource>().volume = _heliEngineForceValue * 0.4f;
            }
            // Full power with zero accelerationSpeed gives a pitch of 1.1.
            gameObject.GetComponent<AudioSource>().pitch = 0.1f + (_heliEngineForceValue * 1f + heliController.accelerationSpeed);
        }
        else
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }
}
