/*
 * A blackjack round played inside one immediate-mode GUI window, with an unlimited purchase prompt
 * shown instead when the demo flag is set. The betting and playing flags select the phase.
 * Pressing Bet deducts the stake, deals from a freshly shuffled deck and starts play. While the
 * result string is empty the round is open; Hit, Stand or a bust fill it in, and Continue returns
 * to betting. Card values are integers 0 to 51 that index both the deck and the card textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackjackMinigame : MonoBehaviour
{
	public GUISkin skin;
    public Texture[] card;
    public bool BJActive = true;
    public Player player;
    public bool betting = true;
    /// <summary>
    /// The slider works in floats, so the amount is floored every frame and copied into betInt only
    /// when Bet is pressed.
    /// </summary>
    private float betAmount = 2f;
    private int betInt;
    public bool playing;
    /// <summary>
    /// Holds card indices still undealt; Draw takes from its end.
    /// </summary>
    private List<int> deck = new List<int>();
    private List<int> playerHand = new List<int>();
    private List<int> dealerHand = new List<int>();
    private string result = string.Empty;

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
        // In demo mode no betting is possible; "No thanks" simply clears BJActive so OnGUI stops
        // drawing the window.
        if(Destiny.isDemo)
        {
            GUI.Label(new Rect(70, 100, Screen.width - 140, Screen.height - 200), "Sorry, but this mini-game is not available in the demo version of Destiny, in order to play this mini-game, and many others - please purchase the paid version of our game for unlimited access plus loads of other features!\n\nWould you like to purchase Destiny now?", "PlainText");

            if (GUI.Button(new Rect(70, Screen.height - 70, 350, 64), "Purchase Destiny"))
            {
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
                BJActive = false;
            }
        }
        else
        {
            if (betting)
            {
                GUI.Label(new Rect(50, Screen.height - 150, (Screen.width - 100), 64), "Please enter your bet!", "BlackText");
                // The range runs from 2 to 500, and flooring makes the label show whole gold, for
                // example 37.6 shows as 37.
                betAmount = GUI.HorizontalSlider(new Rect(150, Screen.height - 55, Screen.width - 400, 30), betAmount, 2, 500);
                betAmount = Mathf.Floor(betAmount);
                GUI.Label(new Rect(75, Screen.height - 75, 200, 30), betAmount.ToString(), "PlainText");
                if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 75, 200, 64), "Bet " + betAmount.ToString()))
                {
                    // The stake leaves the player's gold here, so a loss needs no further change,
                    // a push adds the stake back and a win adds double (a net gain of one stake).
                    player.DeductGold(System.Convert.ToInt32(betAmount));
                    betInt = System.Convert.ToInt32(betAmount);
                    Deal();
                    playing = true;
                    betting = false;
                }
            }
            else if (playing)
            {
                // The dealer's cards on top, only the first one shown until the round ends; the
                // player's cards and total below.
                GUI.Label(new Rect(50, 60, 300, 30), "Dealer" + (result != string.Empty ? ": " + Total(dealerHand) : string.Empty), "PlainText");
                for (int i = 0; i < dealerHand.Count; i++)
                {
                    // Only the dealer's first card is shown while the round is open; the rest
                    // appear as blank boxes, and the dealer total stays hidden until result is
                    // set.
                    if (i == 0 || result != string.Empty)
                        GUI.DrawTexture(new Rect(50 + i * 90, 90, 80, 110), card[dealerHand[i]]);
                    else
                        GUI.Box(new Rect(50 + i * 90, 90, 80, 110), string.Empty);
                }
                GUI.Label(new Rect(50, 215, 300, 30), "You: " + Total(playerHand), "PlainText");
                for (int i = 0; i < playerHand.Count; i++)
                    GUI.DrawTexture(new Rect(50 + i * 90, 245, 80, 110), card[playerHand[i]]);
                if (result == string.Empty)
                {
                    if (GUI.Button(new Rect(50, Screen.height - 75, 200, 64), "Hit"))
                    {
                        playerHand.Add(Draw());
                        // A bust ends the round at once with the stake lost, and the dealer draws
                        // nothing.
                        if (Total(playerHand) > 21)
                            result = "Bust! You lose " + betInt + " gold.";
                    }
                    // The dealer draws to 17; a win pays twice the bet back and a push returns it.
                    if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 75, 200, 64), "Stand"))
                    {
                        // Soft totals count through Total's ace rule, so ace plus 6 makes 17 and
                        // the dealer stands.
                        while (Total(dealerHand) < 17)
                            dealerHand.Add(Draw());
                        // The player's total here is at most 21, because a bust would already have
                        // set result, so a dealer bust always pays.
                        if (Total(dealerHand) > 21 || Total(playerHand) > Total(dealerHand))
                        {
                            player.AddGold(betInt * 2);
                            result = "You win " + (betInt * 2) + " gold!";
                        }
                        else if (Total(playerHand) == Total(dealerHand))
                        {
                            player.AddGold(betInt);
                            result = "Push! Your " + betInt + " gold is returned.";
                        }
                        else
                            result = "The dealer wins, you lose " + betInt + " gold.";
                    }
                }
                else
                {
                    GUI.Label(new Rect(300, Screen.height - 150, Screen.width - 350, 64), result, "BlackText");
                    if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 75, 200, 64), "Continue"))
                    {
                        // The old hands stay in place but are not drawn; the next Deal replaces
                        // them.
                        playing = false;
                        betting = true;
                    }
                }
            }
        }

    }

    /// <summary>
    /// A fresh shuffled deck of 52, one card texture a card, and two cards each.
    /// </summary>
    private void Deal ()
    {
        deck.Clear();
        // Each index is inserted at a random slot from 0 to Count inclusive (the int Range max is
        // exclusive), which builds a random order. For example, the third card can land before,
        // between or after the two already placed.
        for (int i = 0; i < 52; i++)
            deck.Insert(Random.Range(0, deck.Count + 1), i);
        playerHand = new List<int> { Draw(), Draw() };
        dealerHand = new List<int> { Draw(), Draw() };
        result = string.Empty;
    }

    private int Draw ()
    {
        int c = deck[deck.Count - 1];
        deck.RemoveAt(deck.Count - 1);
        return c;
    }

    /// <summary>
    /// Cards 0-12 of each suit are ace, 2-10, jack, queen, king; an ace counts 11 unless that
    /// goes over 21.
    /// </summary>
    private int Total (List<int> hand)
    {
        int total = 0, aces = 0;
        foreach (int c in hand)
        {
            // Card 25 gives rank 12, a king worth 10; card 13 gives rank 0, an ace; card 4 gives
            // rank 4, worth 5.
            int rank = c % 13;
            if (rank == 0)
                aces++;
            total += rank == 0 ? 11 : rank >= 9 ? 10 : rank + 1;
        }
        // Each ace first counts 11 and is turned into a 1 only while the hand is over 21. For
        // example, A, A, 9 starts at 31, drops to 21 and stops.
        while (total > 21 && aces-- > 0)
            total -= 10;
        return total;
    }
}
