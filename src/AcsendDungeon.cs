/*
 * Shows a full-screen confirmation and freezes game time when any collider enters this trigger.
 * Choosing Yes saves the game and loads another scene, picked from the player's current dungeon
 * level. Choosing No hides the window and restores normal time.
 */
using UnityEngine;

public class AcsendDungeon : MonoBehaviour
{
    public bool inAscendTrigger;
    public GUISkin skin;
    public Player player;
    public Destiny destiny;

    public void Start()
    {
        player = GameObject.Find("PlayerScript").GetComponent<Player>();
        destiny = GameObject.Find("Destiny").GetComponent<Destiny>();
    }

    /// <summary>
    /// Time.timeScale at zero stops physics and timed updates, but OnGUI still runs, so the window
    /// keeps taking clicks.
    /// </summary>
    public void OnTriggerEnter()
    {
        inAscendTrigger = true;

        PauseGame(); // Pause the game

    }

    public void OnGUI()
    {
        GUI.skin = skin;
        if(inAscendTrigger)
        {
            // Draw GUI on the screen.
            GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), AcseWin, string.Empty);
        }
    }

    public void AcseWin(int windowID)
    {
        GUI.Label(new Rect(100, 110, Screen.width - 200, 40), "Are you sure you wish to ascend the staircase and travel upwards in the dungeon?", "PlainText");

        if (GUI.Button(new Rect(50, Screen.height - 70, 300, 64), "Yes"))
        {
                // At level 1 the level is left unchanged and scene 9 loads. Deeper levels go up
                // one before saving (level 3 becomes 2) and then load scene 7.
                if (player.CurrentDungeonLevel == 1)
                {
                    destiny.SaveGame();
                    Application.LoadLevel(9);
                }
                else
                {
                    player.CurrentDungeonLevel -= 1;
                    destiny.SaveGame();
                    Application.LoadLevel(7);
                }
        }

        if (GUI.Button(new Rect(350, Screen.height - 70, 300, 64), "No"))
        {
            inAscendTrigger = false;
            UnPauseGame();
        }
    }

    void PauseGame()
    {
        Time.timeScale = 0f;
    }

    void UnPauseGame()
    {
        Time.timeScale = 1f;
    }
}
