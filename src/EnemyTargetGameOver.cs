/*
 * Ends the game by setting GameManager.isGameOver when an object tagged "warship" enters this
 * object's trigger.
 */
using UnityEngine;

public class EnemyTargetGameOver : MonoBehaviour {
    private GameManager gameManager;
    // Use this for initialization
    void Start () {
        gameManager = FindObjectOfType<GameManager>();

    }
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "warship")
        {
            gameManager.isGameOver = true;
        }
    }
}
