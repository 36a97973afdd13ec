/*
 * Shows a two-part intro: each part scrolls a text block up from the bottom of the screen while an
 * image drifts down beside it, and a Continue button moves to the second part or, from the second,
 * loads scene 6.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	
	public Destiny destiny;
	public Texture2D[] storyImgs;
	
	public float scrollSpeed;
	private Rect messageRect;
	private Rect imgRect;
	public GUISkin skin;
	
	private string message1 = "Our story begins in the old town of Oakvale, a quiet and busy town of hard working individuals - But not everything is so quiet about this town, for underneath it lies the never ending dungeon which has existed as far as any man can remember.\n\nMany adventurers before you have attempted to find fame, glory - and most importantly, riches from within the dungeon, yet none have lived to tell the tale of such success. Might you be the first to harvest the bounty of its wealth?\n\nOr will you join the countless others who have failed in their quest to explore the dungeon, and join them in eternal sleep? Step forth adventurer! The dungeons riches are yours for the taking! \n\nWill this be your Destiny?";
	private string message2 = "In my journey I will face the creator and evil lord of the dungeon, whom I must defeat - his name has been echoed in the pages of history - Tyler the Creator who is rumored to be on level 75 of the dungeon, I must defeat him to fulfil my Destiny!";
	private int Part = 1;
	
	void Start(){
		// Scroll steps use deltaTime, which timeScale scales, so a zero left over from an earlier
		// scene would freeze them.
		Time.timeScale = 1;
	}
	
	void OnGUI(){
		GUI.skin = skin;
		
		// A zero width marks the first pass; screen size is only read then.
		if(messageRect.width == 0){
			messageRect.x = 20;
			messageRect.y = Screen.height;
			messageRect.width = Screen.width/2;
			messageRect.height = Screen.height;
		}
		
		if(imgRect.width == 0){
			imgRect.x = Screen.width/2 + 50;
			imgRect.y = 0;
			imgRect.width = Screen.width/2 - 100;
			imgRect.height = Screen.width/2 - 150;
		}
		
		// With scrollSpeed 50 and a 0.02 s delta, the text rises 2 pixels and the image falls 0.5
		// pixels per call.
		messageRect.y -= Time.deltaTime * scrollSpeed * 2;
		
		imgRect.y +=Time.deltaTime * scrollSpeed/2;
		
		if(Part == 1){
		GUI.Label(messageRect,message1,"PlainText");
		GUI.DrawTexture(imgRect,storyImgs[0]);
		}
		if(Part == 2){
			GUI.Label(messageRect,message2,"PlainText");
			GUI.DrawTexture(imgRect,storyImgs[1]);
		}
		
		if(GUI.Button(new Rect(Screen.width-200,Screen.height-64,200,64),"Continue")){
			if(Part == 2){
				Application.LoadLevel(6);
			}else{
        	Part +=1;
			// Positions reset so part two starts from the same place as part one.
			messageRect.y = Screen.height;
			imgRect.y = 0;
			}
		}
		
	}
}
