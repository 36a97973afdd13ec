using UnityEngine;

public class BlackjackMinigame : MonoBehaviour
{
	public GUISkin skin;
    public Texture[] card;
    public bool BJActive = true;
    public Player player;
    public bool betting = true;
    private float betAmount = 2f;
    private int betInt;
    public bool playing;

    // Use this for initialization
    void Start ()
    {
	
	}

    void OnGUI ()
    {
        GUI.skin = skin;
        if (BJActive){
            // Draw minigame window.
            GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), BlackjackWin, string.Empty);
        }
    }

    private void BlackjackWin (int ID)
    {
        // Demo builds only ever see the purchase prompt, never the betting screen.
        if(Destiny.isDemo)
        {
            GUI.Label(new Rect(70, 100, Screen.width - 140, Screen.height - 200), "Sorry, but this mini-game is not available in the demo version of Destiny, in order to play this mini-game, and many others - please purchase the paid version of our game for unlimited access plus loads of other features!\n\nWould you like to purchase Destiny now?", "PlainText");

            if (GUI.Button(new Rect(70, Screen.height - 70, 350, 64), "Purchase Destiny"))
            {
                // Android opens the store through the market scheme; every other platform uses the
                // iTunes link.
                if(Application.platform == RuntimePlatform.Android) {
                    Application.OpenURL("market://details?id=com.wellatec.destiny");
                }
                else {
				    // Purchase
                    Application.OpenURL("itms://itunes.com/apps/destinyrpg");
                }
            }

            if (GUI.Button(new Rect(Screen.width - 260, Screen.height - 70, 200, 64), "No thanks."))
            {
                // Clearing this hides the whole mini-game window.
                BJActive = false;
            }
        }
        else
        {
            if (betting)
            {
                GUI.Label(new Rect(50, Screen.height - 150, (Screen.width - 100), 64), "Please enter your bet!", "BlackText");
                // The slider runs from 2 to 500; flooring keeps the shown amount, the button text
                // and the deducted gold equal, e.g. 37.8 becomes 37.
                betAmount = GUI.HorizontalSlider(new Rect(150, Screen.height - 55, Screen.width - 400, 30), betAmount, 2, 500);
                betAmount = Mathf.Floor(betAmount);
                GUI.Label(new Rect(75, Screen.height - 75, 200, 30), betAmount.ToString(), "PlainText");
                if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 75, 200, 64), "Bet " + betAmount.ToString()))
                {
                    // The floored float converts exactly. Gold is deducted as soon as the bet is
                    // placed, and clearing betting hides these controls.
                    player.DeductGold(System.Convert.ToInt32(betAmount));
                    playing = true;
                    betting = false;
                }
            }
        }

    }
}
