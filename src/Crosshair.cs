/*
 * Draws a crosshair on the immediate-mode GUI during the GamePlay state, switching from aim1 to
 * aim2 while the player's HeliWeapons has a current hit object.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour
{
    public Texture2D aim1;
    public Texture2D aim2;
    public Texture2D line;
    GameManager gameManager;
    HeliWeapons heliWeapons;

    // Use this for initialization
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        heliWeapons = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).transform.Find("HeliWeapons").transform.gameObject.GetComponent<HeliWeapons>();
        aim1 = Resources.Load("aim1") as Texture2D;
        aim2 = Resources.Load("aim2") as Texture2D;
    }

    void OnGUI()
    {
        if (gameManager.CurrentGameState == GameManager.GameState.GamePlay)
        {

            // Alpha 0.8 fades the crosshair; resetting to white afterwards keeps later GUI draws
            // opaque.
            GUI.color = new Color(1f, 1f, 1f, 0.8f);


            if (heliWeapons.currentHitObject)
            {
                // Each side of the square is 10% of screen height, and it sits near 48.3% of the
                // width and 38.3% of the height from the top, shifted by 5% of aim1's pixel size.
                // At 1080 pixels high, a side is 108 pixels.
                GUI.DrawTexture(new Rect(Screen.width * 0.483f - aim1.width * 0.5f * 0.1f, Screen.height * 0.383f - aim1.height * 0.5f * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), aim2);
                GUI.color = Color.white;
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.483f - aim1.width * 0.5f * 0.1f, Screen.height * 0.383f - aim1.height * 0.5f * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), aim1);
                GUI.color = Color.white;
            }
        }
    }
}
