/*
 * ENFORCES A TRIAL LIMIT EACH FRAME. FROM TURN TEN, OR WHEN THE BOARD HOLDS MORE THAN FIFTY TILES,
 * A GAME THAT IS NOT UNLOCKED AND HAS NO KOINS IS RESET AND SENT TO THE ABOUT SCENE. WITH KOINS,
 * REACHING TURN TEN STARTS CHECKPPPREGISTER, WHICH ASKS A SERVER ABOUT THIS MACHINE AND MAY SPEND
 * ONE KOIN. PREVIOUS COUNTS ARE KEPT SO A CHECK RUNS ONLY ON FRAMES WHERE ITS COUNT CHANGED.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrialControl : MonoBehaviour
{
	private int movescounter;
	
	public AudioClip koin;
	
	private int prevmovcount;
	
	public CBoard board;
	
	private int tilescounter;
	
	private int prevtilescounter;
	public TrialControl()
	{
	}

	public virtual void Start()
	{
		// CLEARED SO A NEW GAME CAN CHARGE A KOIN AGAIN AT TURN TEN.
		GUIAbout.coincharged = false;
		movescounter = 0;
		prevmovcount = 0;
		
		tilescounter = 0;
		prevtilescounter = 0;
	}

	public virtual void Update()
	{
		tilescounter = board.Tiles.Count;
					
		movescounter = GameConfig.turns;
		
		if (movescounter > 9 && prevmovcount != movescounter)
		{
			if (!GUIAbout.unlocked && GUIAbout.koins <= 0)
			{
				GameConfig.CurrentGameState = "|";
				GameConfig.loadGame = false;
				GameConfig.turns = 0;
				Application.LoadLevel("About");
			}
			else
				if (!GUIAbout.coincharged && GUIAbout.koins > 0 && movescounter == 10)
					StartCoroutine_Auto(checkPPPRegister());
		}
		
		if (tilescounter > 50 && prevtilescounter != tilescounter && !GUIAbout.unlocked && GUIAbout.koins <= 0)
		{
			GameConfig.CurrentGameState = "|";
			GameConfig.loadGame = false;
			GameConfig.turns = 0;
			Application.LoadLevel("About");
		}
		
		prevmovcount = movescounter;
		prevtilescounter = tilescounter;
	}
	
	public virtual IEnumerator checkPPPRegister()
	{
		string theresult = null;
		int tempkoins = 0;
		
		WWWForm myform = new WWWForm();
		
		myform.AddField("id", "null");
		
		UnityScript.Lang.UnityRuntimeServices.Invoke((object)myform , "AddField", new object[] {
			"Key",
			PlayIntroSound.thecode
		}, typeof(MonoBehaviour));
		
		WWW macaddress_post = new WWW(GUIAbout.thepaddress, myform);
		
		yield return macaddress_post;
		
		if (!string.IsNullOrEmpty(macaddress_post.error))
		{
			theresult = "Error";
		}
		else
		{
			theresult = macaddress_post.text;
			
			if (theresult != null && theresult != string.Empty)
			{
				theresult = theresult.Replace("<br", string.Empty);
			
				// AFTER '<br' IS REMOVED AND THE TEXT SPLIT ON '>', THE SECOND PIECE IS THE ANSWER
				// AND THE THIRD THE KOIN COUNT; FOR EXAMPLE 'A>B>3' GIVES B AND 3.
				string[] lines = theresult.Split(">"[0]);

				theresult = lines[1];
				tempkoins = UnityScript.Lang.UnityBuiltins.parseInt(lines[2]);
			}
		}
		
		// RETRIES ONCE, TWO SECONDS LATER, ONLY WHEN THE FIRST REPLY LEFT THERESULT NULL.
		if (theresult == null)
		{
			yield return new WaitForSeconds(2);
		
			macaddress_post = new WWW(GUIAbout.thepaddress, myform);
		
			yield return macaddress_post;
			
			if (!string.IsNullOrEmpty(macaddress_post.error))
				theresult = "Error";
			else
			{
				theresult = macaddress_post.text;
				
				if (theresult != null && theresult != string.Empty)
				{
					theresult = theresult.Replace("<br", string.Empty);
				
					string[] lines = theresult.Split(">"[0]);

					theresult = lines[1];
					tempkoins = UnityScript.Lang.UnityBuiltins.parseInt(lines[2]);
				}
			}
		}
		
		// A FAILED REQUEST SETS KOINS TO ZERO, SO LATER TURN AND TILE CHECKS TREAT THE GAME AS OUT
		// OF KOINS.
		if (theresult == "Error")
			GUIAbout.koins = 0;
			
		string themacaddress = GUIAbout.getMacAddress();
		
		// ONLY A REPLY EQUAL TO GUIABOUT.GETMACADDRESS UPDATES KOINS FROM THE SERVER COUNT; ANY
		// OTHER NON-ERROR REPLY LEAVES THEM AS THEY WERE.
		if (theresult == themacaddress)
		{
			if (tempkoins < 1)
				GUIAbout.koins = 0;
			else
			{
				myform = new WWWForm();
				myform.AddField("id", "null");
				
				UnityScript.Lang.UnityRuntimeServices.Invoke((object)myform , "AddField", new object[] {
					"Key",
					PlayIntroSound.thecode
				}, typeof(MonoBehaviour));
				
				// ONE KOIN IS DEDUCTED ONLY IF THIS SECOND POST SUCCEEDS, E.G. 5 REPORTED BECOMES
				// 4, AND COINCHARGED IS THEN SET.
				macaddress_post = new WWW(GUIAbout.theppaddress, myform);
				
				yield return macaddress_post;
				
				if (string.IsNullOrEmpty(macaddress_post.error))
				{
					GUIAbout.koins = tempkoins - 1;
					GUIAbout.coincharged = true;
					((Component)this).audio.clip = koin;
					((Component)this).audio.volume = GameConfig.soundsVolume;
					((Component)this).audio.Play();
				}
			}
		}
		
	}
}
