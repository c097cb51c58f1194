/*
 * Drives an About screen that sells, verifies and unlocks a license for the game, using Unity's
 * immediate-mode GUI that OnGUI redraws every frame. Buy Now runs BuyNow, which either starts an
 * express checkout or opens a hosted payment page. An express checkout is polled by
 * DelayedVerification through VerifyXCPurchase, and a confirmed payment fills the email and hands
 * off to VerifyPurchase, which asks the server for a matching key. Unlock compares the typed key
 * with keys derived from the email for three license kinds, then checkRegister asks that kind's
 * server which machine owns the key and sets the static unlocked, koins and expiration state.
 * Update and OnGUI share the text fields and flags each frame to decide which buttons and messages
 * appear.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



[System.Serializable]

public partial class GUIAbout : MonoBehaviour {



	[System.NonSerialized]

	public static string AsciiChars = @"                                 ! #$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~ ";



	/// <summary>
	/// Server check for a regular full-game key in checkRegister; its reply is compared as plain
	/// text with this machine's address or the marker Unassigned.
	/// </summary>
	[System.NonSerialized]

	public static string themaddress = "https://www.quabetix.example/pppelmfhustyeurmnv/SQLCheck.php";

	/// <summary>
	/// Server check for a pay-per-play key; its reply carries the owning machine and a coin count.
	/// </summary>
	[System.NonSerialized]

	public static string thepaddress = "https://www.quabetix.example/pppelmfhustyeurmnv/PPPCheck.php";

	[System.NonSerialized]

	public static string theppaddress = "https://www.quabetix.example/pppelmfhustyeurmnv/PPPSubs.php";

	/// <summary>
	/// Server check for a subscription key; its reply carries the owning machine, an end date and a
	/// validity marker.
	/// </summary>
	[System.NonSerialized]

	public static string thesaddress = "https://www.quabetix.example/pppelmfhustyeurmnv/MSSCheck.php";

	/// <summary>
	/// End date of a verified subscription, copied from the server reply; while it is empty OnGUI
	/// may show the title and version in the top area instead of the expiry line.
	/// </summary>
	[System.NonSerialized]

	public static string expiration = string.Empty;

	/// <summary>
	/// Endpoint that VerifyPurchase posts the email to, to learn whether that address has a
	/// purchase on record.
	/// </summary>
	[System.NonSerialized]

	public static string datesaddress = "https://www.quabetix.example/pppelmfhustyeurmnv/SQLCheckDates.php";



	/// <summary>
	/// Restores the persisted verification counter, sets up the payment API, and decides whether
	/// express checkout is used. A fetch error turns it off, only the exact text true turns it on,
	/// and any other reply leaves the default false. Linux always turns it off afterwards.
	/// </summary>
	IEnumerator Start() {

		verifyTries = PlayerPrefs.GetInt("VT", 0);

		PayPalAPI = new PayPalLibrary.PayPalAPICaller();

		PayPalAPI.ReturnMessage = string.Empty;

		PayPalAPI.Sandbox = false;

		PayPalAPI.SetCredentials("PAYPAL_API_USERNAME", "PAYPAL_API_PASSWORD", "PAYPAL_API_SIGNATURE");

		WWW urlUseXC = new WWW("http://www.quabetix.example/Payment/UseExpressCheckout.txt");

		yield return urlUseXC;

		if (!string.IsNullOrEmpty(urlUseXC.error)) useXC = false;

		else if (urlUseXC.text == "true") useXC = true;

		if (Application.platform == RuntimePlatform.LinuxPlayer) useXC = false;

	}


	/// <summary>
	/// True once a full or subscription key is registered to this machine; OnGUI then shows the
	/// thank-you view instead of the registration fields.
	/// </summary>
	[System.NonSerialized]

	public static bool unlocked;

	private string emailString = string.Empty;	

	private string keycodeString = string.Empty;

	private string messageString = string.Empty;

	[System.NonSerialized]

	public static bool macappstore;

	public GUIStyle CustomText;

	public GUIStyle TitleText;

	private string theabouttext;

	private int textposition;

	public Texture2D Title;



	/// <summary>
	/// Readable name of the running platform, set when Unlock passes validation and sent in the
	/// registration posts; platforms not listed there leave it unchanged.
	/// </summary>
	[System.NonSerialized]

	public static string theplatform;

	/// <summary>
	/// This machine's hardware address from getMacAddress, compared with the owner that the license
	/// server returns.
	/// </summary>
	[System.NonSerialized]

	public static string themacaddress;

	/// <summary>
	/// Remaining pay-per-play coins from the server; any value above zero also selects the
	/// thank-you view.
	/// </summary>
	[System.NonSerialized]

	public static int koins;

	[System.NonSerialized]

	public static bool coincharged;



	/// <summary>
	/// Last server reply stored by checkRegister or a registration coroutine, or the text Error
	/// after a failed request; checkRegister's branches test it against the machine address and
	/// fixed markers.
	/// </summary>
	private string theresult;



	public GUISkin skinrest;

	public MovieTexture VideoLogo;



	private PayPalLibrary.PayPalAPICaller PayPalAPI;

	private string buyURL;

	/// <summary>
	/// Email and key text as they stood at the end of the previous Update, so clearing both fields
	/// is detected only on the frame they become empty.
	/// </summary>
	private string prevCredentials = string.Empty;

	private bool useXC;

	/// <summary>
	/// True from the start of an express checkout until it is confirmed or falls back; it disables
	/// Buy Now and stops Update from resetting the message.
	/// </summary>
	private bool XCstarted;

	private bool showXCVerify;

	/// <summary>
	/// Whether the Verify button appears beside the email field; Update turns it on and off, and
	/// DelayedVerification turns it on after a confirmed payment.
	/// </summary>
	private bool showRegVerify;

	/// <summary>
	/// Count of VerifyPurchase calls, stored under the VT preference so the limit carries over
	/// between runs.
	/// </summary>
	private int verifyTries;

	private bool XCverified;

	/// <summary>
	/// Both widths shrink from 480 to 350 whenever a Verify or Unlock button is drawn to the right
	/// of the field.
	/// </summary>
	private int emailFieldWidth = 480;

	private int keycodeFieldWidth = 480;

	/// <summary>
	/// Set by Unity when the player window gains or loses focus; DelayedVerification reads it to
	/// tell that the player came back before paying.
	/// </summary>
	private bool appFocus;

	private bool showCancel;



	/// <summary>
	/// Opens a payment page in the browser. With express checkout, a session is created and the
	/// user goes to its approval page with immediate commit. If that fails, the method waits, falls
	/// back to the fixed hosted payment page and turns express checkout off for the rest of the
	/// session, so no polling is started.
	/// </summary>
	IEnumerator BuyNow() {

		if (useXC) {

			XCstarted = true;

			emailString = string.Empty;

			keycodeString = string.Empty;

			XCverified = false;

			messageString = "Please return to the game after your purchase.\nDo not quit the game nor leave the About tab during this process.";

			// Yields one frame so OnGUI can draw the new message and the disabled button before
			// the blocking checkout call.
			yield return 0;

			PayPalAPI.ReturnMessage = string.Empty;

			bool success;

			try {

				success = PayPalAPI.ExpressCheckout("http://www.quabetix.example/ThankYou/XCthankyou.php","http://www.quabetix.example/ThankYou/cancel.html","Skript Game","4.95","USD",true);

			} catch(System.Exception e) {

				UnityEngine.Debug.Log(e);

				success = false;

				messageString = "Connectivity error. Please check your network and try again.";

			}		

			if (success) {

				buyURL = PayPalAPI.ReturnMessage + "&useraction=commit";

			} else {

				// WaitForSeconds counts scaled game time, so multiplying by Time.timeScale keeps
				// the pause near two real seconds at any positive time scale; with timeScale 0.5
				// it waits one game second, which is two real seconds.
				yield return new WaitForSeconds(2*Time.timeScale);

				messageString = string.Empty;

				buyURL = @"https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=PAYPAL_BUTTON_ID";

				useXC = false;

				XCstarted = false;

			}

		} else {

			buyURL = @"https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=PAYPAL_BUTTON_ID";

		}

		// On Linux the URL is passed to xdg-open through a shell call instead of
		// Application.OpenURL.
		if (Application.platform == RuntimePlatform.LinuxPlayer) {

			Boo.Lang.Builtins.shell("xdg-open",buyURL);

		} else {

			Application.OpenURL(buyURL);	

		}

		if (useXC) StartCoroutine(DelayedVerification());

	}

	

	void OnApplicationFocus(bool focus) {

		appFocus = focus;

	}

	

	/// <summary>
	/// Polls the checkout every two real seconds after an eight-second grace period until
	/// VerifyXCPurchase confirms payment. It then fills the email from the payer address and starts
	/// VerifyPurchase. The loop has no other exit, so it keeps running as long as the payment stays
	/// unconfirmed and the object lives.
	/// </summary>
	IEnumerator DelayedVerification() {

		yield return new WaitForSeconds(8*Time.timeScale);

		while (!XCverified) {

			yield return new WaitForSeconds(2*Time.timeScale);

			VerifyXCPurchase();

			// Focus back on the game while payment is still unconfirmed means the player returned
			// early, so a reminder appears with a Cancel button that reloads the About scene.
			if (appFocus) {

				messageString = "The license purchase has not been finished.\nPlease complete your purchase and return to the game.";

				showCancel = true;

			}

		}

		if (XCverified) {

			messageString = "Thank you for your purchase. Verifying your email address...\nIt may be necessary to wait a few seconds and verify it again.";

			// Extra wait before asking the purchase server, whose record may lag behind the
			// payment; VerifyPurchase gives the attempt back if it still reports no purchase.
			yield return new WaitForSeconds(8*Time.timeScale);

			emailString = PayPalAPI.Address;

			StartCoroutine(VerifyPurchase());

			showRegVerify = true;

		}

	}

	

	/// <summary>
	/// Reads the checkout's payer details and confirms the payment for the same amount and currency
	/// that BuyNow requested. An empty payer address returns with no change so the next poll tries
	/// again, and a refused confirmation clears the email field.
	/// </summary>
	public void VerifyXCPurchase() {

		PayPalAPI.ReturnMessage = string.Empty;

		if (PayPalAPI.GetShippingDetails()) {

			if (string.IsNullOrEmpty(PayPalAPI.Address)) return;

			PayPalAPI.ReturnMessage = string.Empty;

			if (PayPalAPI.ConfirmPayment("4.95", "USD")) {

				showXCVerify = false;

				XCstarted = false;

				XCverified = true;

			} else {

				emailString = string.Empty;

			}

		}

	}

	

	/// <summary>
	/// Asks the server whether the email has a purchase. If it does, the method rebuilds that
	/// email's full-game key locally and accepts it only when its MD5 matches the digest in the
	/// reply, so the key itself is never sent. At most ten attempts are allowed across runs: counts
	/// 0 through 9 pass the guard, the tenth call raises the count to 10, and later calls stop.
	/// </summary>
	IEnumerator VerifyPurchase() {

		if (verifyTries > 9) {

			messageString = "Too many verification attempts.\nPlease enter your key code manually.";

			yield break;

		}		

		if (messageString != string.Empty) messageString += "\nVerifying the email address...";

		verifyTries++;

		// Resets the count to one if the increment wrapped past int.MaxValue to a negative number.
		if (verifyTries < 0) verifyTries = 1;

		PlayerPrefs.SetInt("VT", verifyTries);

		WWWForm myform = new WWWForm();

		myform.AddField("id", "null");

		myform.AddField("Game","Skript");

		myform.AddField("Email", emailString);

		myform.AddField("Hash",Md5.Md5Sum(emailString+"HASH_SALT"));

		WWW check_post = new WWW(datesaddress, myform);

		yield return check_post;

		if (!string.IsNullOrEmpty(check_post.error)) {

			messageString = "You need to be connected to the Internet to verify your purchase.";

		} else {

			if (check_post.text.Contains("Error.")) {

				// Drops the first seven characters so that only the text after the status marker
				// is shown as the message.
				messageString = check_post.text.Substring(7);

				// When express checkout has already produced a payer address, the server has not
				// yet recorded the sale, so the attempt is given back and the user is asked to
				// retry.
				if (messageString.Contains("There is no purchase from this email address") && !string.IsNullOrEmpty(PayPalAPI.Address)) {

					messageString = "Verification was too early.\nPlease wait a few seconds and click the Verify button again.";

					verifyTries--;

				}

			} else if (check_post.text.Contains("Verified.")) {

				string keytemp = generatePassword (emailString, "Skript");

				// With a reply made of a marker, a space and a digest, Substring(10) leaves only
				// the digest to compare with the local key's MD5.
				if (check_post.text.Substring(10) == Md5.Md5Sum(keytemp)) {

					keycodeString = keytemp;

					messageString = "Thank you for your purchase.\nPlease press the Unlock button.";

				} else {

					messageString = "There was an error verifying your purchase.\nPlease enter your key code manually. Error 001.";

				}

			} else {

				messageString = "There was an error verifying your purchase.\nPlease enter your key code manually. Error 002.";

			}		

		}		

	}



	/// <summary>
	/// Per-frame housekeeping for the registration fields. Command+L relocks and clears coins for
	/// this session only, since no PlayerPrefs value changes here. The message and the Verify
	/// button are cleared on the frame both fields become empty, unless a checkout is running.
	/// </summary>
	void Update() {

		if (Input.GetKeyDown("l")) if (Input.GetKey("left cmd") || Input.GetKey("right cmd")) {

				unlocked = false;

				koins = 0;

			}

		if (prevCredentials != string.Empty && (emailString + keycodeString) == string.Empty && !XCstarted) {

			messageString = string.Empty;

			if (showRegVerify) showRegVerify = false;

		}

		if (!showRegVerify && emailString.Length > 6 && emailString.Contains("@") && emailString.Contains(".") && keycodeString == string.Empty && !XCstarted) {

			showRegVerify = true;

		}

		prevCredentials = emailString + keycodeString;

	}

	

	/// <summary>
	/// Draws one of three views each frame: a thank-you view with coins or expiry when unlocked or
	/// coins remain, a lite-version upsell, or the registration form with Verify, Unlock and Buy
	/// Now or Cancel. The links and feedback buttons below appear only while no message is pending,
	/// and some rows are dropped on wide aspect ratios.
	/// </summary>
	public void OnGUI() {

		int screenWidth; int screenHeight;

		// Below the width limit the GUI is laid out at the limit width and scaled down uniformly.
		// For a limit of 1024 on an 800 by 600 screen, the scale is 0.78125 and the layout space
		// is 1024 by 768.
		if (Screen.width < GUISettingss.widthLimit) {

			// Scale Resolution

			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis (0, new Vector3(0,1,0)),new Vector3 (1.0f * Screen.width / GUISettingss.widthLimit, 1.0f * Screen.width / GUISettingss.widthLimit, 1));

			
			screenWidth = GUISettingss.widthLimit;

			screenHeight = GUISettingss.widthLimit*Screen.height/Screen.width;

			

		} else {

			screenWidth = Screen.width;

			screenHeight = Screen.height;

		}	

		GUI.skin = skinrest;	

		if (unlocked||koins>0) {

			GUI.Box(new Rect(screenWidth/2-160,screenHeight/2-220,320,240),VideoLogo);			

			VideoLogo.loop = true;

			VideoLogo.Play();

			textposition = 0;

			if (Camera.main.aspect < 2) {

				if (koins>0) GUI.Label(new Rect(screenWidth/2-200,80,400,50), koins+" Game Coins",TitleText);

				if (koins == 0 && unlocked && expiration != string.Empty) GUI.Label(new Rect(screenWidth/2-300,80,600,50), "Subscription expires on "+expiration,TitleText);

			}			

			theabouttext = "Thank you for supporting our developing efforts.";

		} else if (GUISettingss.lite) {

			GUI.Box(new Rect(screenWidth/2-160,screenHeight/2-220,320,240),VideoLogo);			

			VideoLogo.loop = true;

			VideoLogo.Play();

			textposition = 10;

			theabouttext = "If you enjoy this Lite version, please support our efforts by purchasing the full version.";

			if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2-30,120,60), "Buy Now")) {

				Application.OpenURL("http://itunes.apple.com/app/skript/id000000000?mt=12");

			}			

		} else {

			
			GUI.Label(new Rect(screenWidth/2-240,screenHeight/2-250,140,60), "Email",CustomText);

			GUI.SetNextControlName("email");

			emailString = GUI.TextField(new Rect(screenWidth/2-240,screenHeight/2-220,emailFieldWidth,60), emailString);			

			GUI.Label(new Rect(screenWidth/2-240,screenHeight/2-150,180,60), "Key Code",CustomText);

			GUI.SetNextControlName("keycode");

			keycodeString = GUI.TextField(new Rect(screenWidth/2-240,screenHeight/2-120,keycodeFieldWidth,60), keycodeString);

			if (showRegVerify) {

				emailFieldWidth = 350;

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2-220,120,60), "Verify")) {

					if (emailString == string.Empty || emailString.Length < 7 || !emailString.Contains("@")) {

						messageString = "Please enter a valid email address and verify it again.";

					} else {

						StartCoroutine(VerifyPurchase());

					}

				}

			} else emailFieldWidth = 480;

			if (emailString == string.Empty || keycodeString == string.Empty) {

				keycodeFieldWidth = 480;

			} else {

				keycodeFieldWidth = 350;

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2-120,120,60), "Unlock")) {

					messageString = string.Empty;

					// Spaces and line breaks, which pasting can pick up, are removed from both
					// fields before validation.
					emailString = emailString.Trim();

					emailString = emailString.Replace(" ", string.Empty);

					emailString = emailString.Replace("\n", string.Empty);

					keycodeString = keycodeString.Trim();

					keycodeString = keycodeString.Replace(" ", string.Empty);

					keycodeString = keycodeString.Replace("\n", string.Empty);

					// Keys shorter than 30 characters are rejected before any key is derived.
					if (emailString.Length < 7 || !emailString.Contains("@") || keycodeString.Length < 30) {

						messageString = "Please fill in each field with a valid email address and key code.";

					} else {

						if (Application.platform == RuntimePlatform.OSXEditor) theplatform = "Mac OS X - Editor";

						if (Application.platform == RuntimePlatform.OSXWebPlayer) theplatform = "Mac OS X - Web";

						if (Application.platform == RuntimePlatform.OSXPlayer) theplatform = "Mac OS X";

						if (Application.platform == RuntimePlatform.OSXDashboardPlayer) theplatform = "Mac OS X - Widget";

						if (Application.platform == RuntimePlatform.WindowsPlayer) theplatform = "Windows";

						if (Application.platform == RuntimePlatform.LinuxPlayer) theplatform = "Linux";

						if (Application.platform == RuntimePlatform.WindowsWebPlayer) theplatform = "Windows - Web";

						// Each license kind has its own key derived from the email and a kind
						// name; the typed key must equal one of the three before the server is
						// contacted.
						string substemp = generatePassword(emailString, "Subscription");

						string tempkey = generatePassword(emailString, "Skript");

						string pppemp = generatePassword(emailString, "PayPerPlay");

						if (tempkey != keycodeString && pppemp != keycodeString && substemp != keycodeString) {

							messageString = "Invalid Email or Key Code. Fields are case sensitive.\nPlease try copying (Ctrl-C / Command-C) from the conformation\nmessage, and pasting (Ctrl-V / Command-V) each field at a time.";

							unlocked = false;

						} else {

							// The machine address is read here because checkRegister compares it
							// with the owner that the server reports.
							themacaddress = getMacAddress();

							StartCoroutine(checkRegister());

						}

					}

				}

			}			

			textposition = 30;

			theabouttext = "If you enjoy this game and want to unlock the unlimited version, please purchase a license.";

			if (showCancel) {

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2-30,120,60), "Cancel")) {

					Application.LoadLevel("About");

				}

			} else if (!XCverified) {

				// Buy Now stays visible but disabled while a checkout is in progress, and
				// GUI.enabled is restored afterwards so later controls stay active.
				GUI.enabled = !XCstarted;

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2-30,120,60), "Buy Now")) {

					StartCoroutine(BuyNow());

				}

				GUI.enabled = true;

			}

		}		

		// The title and version appear only when there is no expiry, no coins and no message,
		// because the coin and expiry lines are drawn in the same area near the top.
		if (expiration == string.Empty && koins<1 && messageString == string.Empty) {

			if (Camera.main.aspect < 1.9) if (GUISettingss.lite) { GUI.Label(new Rect(screenWidth/2-100,80,200,40), "Skript Lite",TitleText);

			} else { GUI.Label(new Rect(screenWidth/2-100,80,200,40), "Skript",TitleText); }

			if (Camera.main.aspect < 1.8) GUI.Label(new Rect(screenWidth/2-50,110,200,40), "Version "+PlayIntroSound.gameversion,CustomText);

		}

		// The about text is raised by textposition, which each view sets to 0, 10 or 30 pixels,
		// and is hidden while Cancel shows or after a verified checkout.
		if (!showCancel && !XCverified) GUI.Label(new Rect(screenWidth/2-240,screenHeight/2-0-textposition,340,300), theabouttext,CustomText);
		

		// A pending message replaces the whole links section.
		if (messageString != string.Empty) {

			GUI.Label(new Rect(screenWidth/2-400,screenHeight/2+100,800,60), messageString,TitleText);

		} else {

			GUI.Label(new Rect(screenWidth/2-240,screenHeight/2+60,340,40), "Send us your feedback or comments to info@quabetix.example.",CustomText);

			if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2+40,120,60), "Email")) {

				if (Application.platform == RuntimePlatform.LinuxPlayer) {

					Boo.Lang.Builtins.shell("xdg-open","mailto:info@quabetix.example?subject=Skript");

				} else {			

					Application.OpenURL("mailto:info@quabetix.example?subject=Skript");

				}

			}

			GUI.Label(new Rect(screenWidth/2-240,screenHeight/2+130,340,40), "Find more games and information about us at www.quabetix.example.",CustomText);

			if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2+110,120,60), "Website")) {

				if (Application.platform == RuntimePlatform.LinuxPlayer) {

					Boo.Lang.Builtins.shell("xdg-open","http://www.quabetix.example/");

				} else {			

					Application.OpenURL("http://www.quabetix.example/");

				}

			}

			GUI.Label(new Rect(screenWidth/2-240,screenHeight/2+200,340,40), "Read the Software License Agreement.",CustomText);

			if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2+180,120,60), "SLA")) {

				if (Application.platform == RuntimePlatform.LinuxPlayer) {

					Boo.Lang.Builtins.shell("xdg-open","http://www.quabetix.example/License/License.html");

				} else {			

					Application.OpenURL("http://www.quabetix.example/License/License.html");

				}

			}

			if (Camera.main.aspect < 2) {

				GUI.Label(new Rect(screenWidth/2-240,screenHeight/2+270,340,40), "Know how to get product support.",CustomText);

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2+250,120,60), "Support")) {

					if (Application.platform == RuntimePlatform.LinuxPlayer) {

						Boo.Lang.Builtins.shell("xdg-open","http://www.quabetix.example/Support/index.html");

					} else {			

						Application.OpenURL("http://www.quabetix.example/Support/index.html");

					}

				}

			}

			if (Camera.main.aspect < 1.65f) {

				GUI.Label(new Rect(screenWidth/2-240,screenHeight/2+340,340,20), "Check out what's new in this version.",CustomText);

				if (GUI.Button(new Rect(screenWidth/2+120,screenHeight/2+320,120,60), "Blog")) {

					if (Application.platform == RuntimePlatform.LinuxPlayer) {

						Boo.Lang.Builtins.shell("xdg-open","http://www.quabetix.example/Blog/index.html");

					} else {			

						Application.OpenURL("http://www.quabetix.example/Blog/index.html");

					}

				}

			}

		}

	}	

	

	/// <summary>
	/// Records this machine as the owner of a full-game key by posting platform, key and address;
	/// the reply, or Error on failure, goes into theresult.
	/// </summary>
	IEnumerator gameRegistration () {

		WWWForm myform = new WWWForm();

		myform.AddField("id", "null");

		myform.AddField("Game","Skript");

		myform.AddField("OS",theplatform);

		myform.AddField("Key",keycodeString);

		myform.AddField("MAC",themacaddress);		

		WWW registration_post = new WWW("http://www.quabetix.example/pppelmfhustyeurmnv/SQLMod.php",myform);

		yield return registration_post;

		if (!string.IsNullOrEmpty(registration_post.error)) {

			messageString = "You need to be connected to the Internet to register your Game.";

			theresult = "Error";

		} else theresult = registration_post.text;

	}

	

	/// <summary>
	/// Same registration as gameRegistration for a pay-per-play key, posted to its own endpoint and
	/// without the game name.
	/// </summary>
	IEnumerator PPPRegistration () {

		WWWForm myform = new WWWForm();

		myform.AddField("id", "null");

		myform.AddField("OS",theplatform);

		myform.AddField("Key",keycodeString);

		myform.AddField("MAC",themacaddress);		

		WWW registration_post = new WWW("http://www.quabetix.example/pppelmfhustyeurmnv/PPPMod.php",myform);

		yield return registration_post;

		if (!string.IsNullOrEmpty(registration_post.error)) {

			messageString = "You need to be connected to the Internet to finish the registration.";

			theresult = "Error";

		} else theresult = registration_post.text;

	}

	

	/// <summary>
	/// Same registration for a subscription key, posted to the subscription endpoint.
	/// </summary>
	IEnumerator MSSRegistration () {

		WWWForm myform = new WWWForm();

		myform.AddField("id", "null");

		myform.AddField("OS",theplatform);

		myform.AddField("Key",keycodeString);

		myform.AddField("MAC",themacaddress);	

		WWW registration_post = new WWW("http://www.quabetix.example/pppelmfhustyeurmnv/MSSMod.php",myform);

		yield return registration_post;

		if (!string.IsNullOrEmpty(registration_post.error)) {

			messageString = "You need to be connected to the Internet to finish the registration.";

			theresult = "Error";

		} else theresult = registration_post.text;

	}



	/// <summary>
	/// Identifies the license kind by rederiving the subscription and pay-per-play keys from the
	/// email, then asks that kind's server who owns the key. Each request is retried once after two
	/// seconds if no reply text was stored. Empty text means no purchase on record, Unassigned
	/// registers this machine and unlocks, a match with this machine's address unlocks, and any
	/// other text means another computer holds the key.
	/// </summary>
	IEnumerator checkRegister() {

		string tempdate = null;

		string validity = null;

		int tempkoins = 0;

		string substemp = generatePassword(emailString, "Subscription");

		if (substemp == keycodeString) {

			WWWForm subsform = new WWWForm();

			subsform.AddField("id", "null");	

			subsform.AddField("Key",keycodeString);			

			WWW macaddress_post = new WWW(thesaddress,subsform);

			yield return macaddress_post;

			if (!string.IsNullOrEmpty(macaddress_post.error)) {

				messageString = "You need to be connected to the Internet to register your license.";

				theresult = "Error";

			} else {

				theresult = macaddress_post.text;

				if (theresult != null && theresult != string.Empty) {

					// Removing every <br leaves > as the only separator. A body like
					// <br>owner<br>date<br>state becomes >owner>date>state, which splits into an
					// empty first item followed by owner, date and state at indexes 1 to 3.
					theresult = theresult.Replace("<br",string.Empty);

					string[] subslines = theresult.Split(">"[0]);

					theresult = subslines[1];

					tempdate = subslines[2];

					validity = subslines[3];

				}

			}

			if (theresult == null) {

				yield return new WaitForSeconds(2);

				macaddress_post = new WWW(thesaddress,subsform);

				yield return macaddress_post;

				if (!string.IsNullOrEmpty(macaddress_post.error)) {

					messageString = "You need to be connected to the Internet to register your license.";

					theresult = "Error";

				} else {

					theresult = macaddress_post.text;

					if (theresult != null  && theresult != string.Empty) {

						theresult = theresult.Replace("<br",string.Empty);

						string[] subslines = theresult.Split(">"[0]);

						theresult = subslines[1];

						tempdate = subslines[2];

						validity = subslines[3];

					}

				}

			}

			if (theresult == null) messageString = "Please wait one second and try again.";

			if (theresult == string.Empty) messageString = "This license is not registered as a previous purchase.";

			// An expired subscription takes priority over every ownership result, so nothing is
			// unlocked or saved.
			if (validity == "EXPIRED") {

				messageString = "This subscription has expired. Please visit quabetix.example to renew it.";

			} else {

				if (theresult  == "Unassigned") {

					// The registration coroutine is started without waiting, so the check below
					// sees theresult as it stood before that request runs.
					StartCoroutine(MSSRegistration());

					if (theresult != "Error") {

						unlocked = true;

						expiration = tempdate;

						// Email and key are stored in PlayerPrefs together with the unlock.
						PlayerPrefs.SetString("Email", emailString);

						PlayerPrefs.SetString("KeyCode", keycodeString);

					}

				}

				if (theresult == themacaddress) {

					unlocked = true;

					expiration = tempdate;

					PlayerPrefs.SetString("Email", emailString);

					PlayerPrefs.SetString("KeyCode", keycodeString);

				}				

			}

			if (theresult != "Error" && theresult != null && theresult != themacaddress && theresult != string.Empty && theresult != "Unassigned") messageString = "Another computer is registered with these credentials.";

		} else {

			string kointemp = generatePassword(emailString, "PayPerPlay");

			// Pay-per-play keys never set unlocked; they only set the coin count, which stays at
			// zero until the server answers.
			if (kointemp == keycodeString) {

				koins = 0;

				WWWForm pppform = new WWWForm();

				pppform.AddField("id", "null");	

				pppform.AddField("Key",keycodeString);

				WWW macaddress_post = new WWW(thepaddress,pppform);

				yield return macaddress_post;

				if (!string.IsNullOrEmpty(macaddress_post.error)) {

					messageString = "You need to be connected to the Internet to register your license.";

					theresult = "Error";

				} else {

					theresult = macaddress_post.text;

					if (theresult != null && theresult != string.Empty) {

						theresult = theresult.Replace("<br",string.Empty);

						string[] lines = theresult.Split(">"[0]);

						theresult = lines[1];

						// The coin count is the second field of the reply; int.Parse throws on
						// non-numeric text, which ends the coroutine.
						tempkoins = int.Parse(lines[2]);

					}

				}

				if (theresult == null) {

					yield return new WaitForSeconds(2);

					macaddress_post = new WWW(thepaddress,pppform);

					yield return macaddress_post;

					if (!string.IsNullOrEmpty(macaddress_post.error)) {

						messageString = "You need to be connected to the Internet to register your license.";

						theresult = "Error";

					} else {

						theresult = macaddress_post.text;

						if (theresult != null  && theresult != string.Empty) {

							theresult = theresult.Replace("<br",string.Empty);

							string[] lines = theresult.Split(">"[0]);

							theresult = lines[1];

							tempkoins = int.Parse(lines[2]);

						}

					}

				}

				if (theresult == null) {

					print(theresult);

					messageString = "Please wait one second and try again.";

				}

				if (theresult == string.Empty) messageString = "This license is not registered as a previous purchase.";

				if (theresult  == "Unassigned") {

					StartCoroutine(PPPRegistration());

					if (theresult != "Error") {

						unlocked = false;

						koins = tempkoins;

						PlayerPrefs.SetString("Email", emailString);

						PlayerPrefs.SetString("KeyCode", keycodeString);

						// A registered pay-per-play key with fewer than one coin leaves the count
						// at zero and tells the user to buy more.
						if (tempkoins < 1) {

							messageString = "Your game coins are finished. Please visit www.quabetix.example to purchase some more.";

							koins = 0;

						}

					}

				}

				if (theresult == themacaddress) {

					unlocked = false;

					koins = tempkoins;

					PlayerPrefs.SetString("Email", emailString);

					PlayerPrefs.SetString("KeyCode", keycodeString);

					if (tempkoins < 1) {

						messageString = "Your game coins are finished. Purchase some more at quabetix.example.";

						koins = 0;

					}

				}

				if (theresult != "Error" && theresult != null && theresult != themacaddress && theresult != string.Empty && theresult != "Unassigned") messageString = "Another computer is registered with these credentials.";

			} else {

				// REGULAR PURCHASE

				WWWForm myform = new WWWForm();

				myform.AddField("id", "null");

				myform.AddField("Game","Skript");

				myform.AddField("Key",keycodeString);			

				// Regular keys also send the game name, and the reply is used as is, without
				// splitting it into fields.
				WWW macaddress_post = new WWW(themaddress,myform);

				yield return macaddress_post;

				if (!string.IsNullOrEmpty(macaddress_post.error)) {

					messageString = "You need to be connected to the Internet to register your Game.";

					theresult = "Error";

				} else theresult = macaddress_post.text;

				if (theresult == null) {

					yield return new WaitForSeconds(2);

					macaddress_post = new WWW(themaddress,myform);

					yield return macaddress_post;

					if (!string.IsNullOrEmpty(macaddress_post.error)) {

						messageString = "You need to be connected to the Internet to register your Game.";

						theresult = "Error";

					} else theresult = macaddress_post.text;

				}

				if (theresult == null) {

					print(theresult);

					messageString = "Please wait one second and try again.";

				}

				if (theresult == string.Empty) messageString = "This license is not registered as a previous purchase.";

				if (theresult  == "Unassigned") {

					StartCoroutine(gameRegistration());

					if (theresult != "Error") {

						unlocked = true;

						PlayerPrefs.SetString("Email", emailString);

						PlayerPrefs.SetString("KeyCode", keycodeString);

					}

				}

				if (theresult == themacaddress) {

					unlocked = true;

					PlayerPrefs.SetString("Email", emailString);

					PlayerPrefs.SetString("KeyCode", keycodeString);

				}				

				if (theresult != "Error" && theresult != null && theresult != themacaddress && theresult != string.Empty && theresult != "Unassigned") messageString = "Another computer is registered with these credentials.";

			}					

		}

	}

	

	/// <summary>
	/// Reads this machine's hardware address from a platform-specific source; any platform not
	/// tested here gets null.
	/// </summary>
	public static string getMacAddress() {

		string tempmacaddress = null;

		if (Application.platform == RuntimePlatform.WindowsPlayer) tempmacaddress = MacFinder.GetMacAddress();

		if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) {

			tempmacaddress = Boo.Lang.Builtins.shell("/sbin/ifconfig","en0");

			// Takes 17 characters, the length of a colon-separated address such as
			// 00:11:22:33:44:55, starting six characters after the ether label so that the label
			// and the following space are skipped.
			tempmacaddress = tempmacaddress.Substring(tempmacaddress.IndexOf("ether")+6,17);

		}

		if (Application.platform == RuntimePlatform.LinuxPlayer) {

			tempmacaddress = Boo.Lang.Builtins.shell("ifconfig","-a");

			// Takes the 17 characters that begin 19 characters before the first newline of the
			// ifconfig listing, that is, an address ending two characters before that line break.
			tempmacaddress = tempmacaddress.Substring(tempmacaddress.IndexOf("\n")-19,17);

		}

		return tempmacaddress;

	}	

}
