/*
 * Draws an OnGUI overlay with a row of menu buttons, a minimap with a blinking landmark pointer,
 * full-screen locator, help and settings panels, and a leave-confirmation dialog. Each frame,
 * Update looks up its scene objects by name and converts the player's world x/z into minimap pixel
 * coordinates. OnGUI then reads those values and a set of public boolean flags to decide what to
 * draw and which clicks to act on. Menu clicks change the flags through the enable* helpers, and
 * enableOtherComponents pauses or resumes time and mouse look. Audio, video and key settings are
 * stored on SettingsConfig.instance, which is loaded in Start and saved when a settings sub-page
 * is left through the back button.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	public GUIStyle miniMap;
	public GUIStyle playerIcon;
	public GUIStyle dialogGUI1, dialogGUI2, dialogGUI3, dialogGUI4, dialogText;
	public GUIStyle dialogHorizontal;
	public GUIStyle helpGUIStyle;
	public GUIStyle guiTitleStyle1;
	public GUIStyle settingsBtnTextStyle, bottomDescriptionStyle, settingsBtnAllDescStyle, settingsBtnExitDescStyle;
	public GUIStyle virtualADNUfont, virtualADNUfont2, virtualADNUfont3;
	public GUIStyle settingsTitleCaptionStyle;
	public Transform playerLocation;
	/// <summary>
	/// World-to-map scale pairs: a world coordinate is multiplied by the map size and divided by
	/// the scene size. With the defaults, x scales by 300/620 and z by 200/400.
	/// </summary>
	public int mapWidth = 300;
	public int mapHeight = 200;
	public int sceneWidth = 620;
	public int sceneHeight = 400;
	/// <summary>
	/// Top-left corner of the minimap group on screen. Everything drawn inside the group is placed
	/// relative to this corner and clipped to mapWidth by mapHeight.
	/// </summary>
	public float mapOffSetX = 10;
	public float mapOffSetY = 390;
	/// <summary>
	/// Recomputed from iconSize every Update, so changing iconSize at runtime keeps the player icon
	/// centred on its map position.
	/// </summary>
	public float iconHalfSize;
	public float iconSize = 100;
	/// <summary>
	/// Master switch for OnGUI: nothing is drawn while it is false. initComponents and
	/// leaveVirtualTour both set it false.
	/// </summary>
	public bool show;
	public bool showMinimap;
	/// <summary>
	/// True while the leave dialog is open. The minimap button will not turn the minimap on while
	/// this is set.
	/// </summary>
	public bool DialogBoxEnable;
	/// <summary>
	/// Draws the small minimap indicator when the full minimap is hidden. enableOtherComponents
	/// sets it together with pausing and resuming.
	/// </summary>
	public bool smallMinimapIndicator;
	public bool showMenubuttons;
	public bool showSettings;
	public bool showLocator;
	public bool showHelp;
	public bool showOtherSettings;
	public bool audioSettings, videoSettings, keySettings;
	/// <summary>
	/// True means no hovered control has claimed the bottom caption, so the panel's default caption
	/// is drawn. Each hover check sets it false before drawing its own text. displayBackButton sets
	/// it back to true on any pass where the back button is not hovered, and the next pass reads
	/// that value.
	/// </summary>
	public bool isBottomDescription;
	public bool changeKeyF, changeKeyR, changeKeyB, changeKeyL;
	public bool Scanning;
	/// <summary>
	/// Which key row shows "Scanning...": 1 is forward, 2 backward, 3 left and 4 right; 0 means
	/// none. Update resets it to 0 whenever the key page is closed, and ScanningKeyInput resets any
	/// value outside 0 to 4.
	/// </summary>
	public int _ScanIndex;
	public Texture2D smallMinimapIndicatorNormal;
	public Texture2D smallMinimapIndicatorHover;
	public float buttonSize;
	/// <summary>
	/// pX and pZ hold the player's position scaled to map pixels before centring. btnX, btnY and
	/// buttonSize are set in initComponents, not in the declarations.
	/// </summary>
	public float pX, pZ, btnY, btnX;
	/// <summary>
	/// Top-left of the player icon inside the minimap group, with z already flipped to screen y.
	/// </summary>
	public float playerMapX, playerMapZ;


	//Menu Buttons Normal
	public Texture2D btnTutorialNormal;
	public Texture2D btnLocatorNormal;
	public Texture2D btnSettingNormal;
	public Texture2D btnHelpNormal;
	public Texture2D btnMinimapNormal;
	public Texture2D btnMainMenuNormal;
	//Menu Buttons Clicked
	public Texture2D btnTutorialClicked;
	public Texture2D btnLocatorClicked;
	public Texture2D btnSettingClicked;
	public Texture2D btnHelpClicked;
	public Texture2D btnMinimapClicked;
	public Texture2D btnMainMenuClicked;
	//Menu Buttons Hover
	public Texture2D btnTutorialHover;
	public Texture2D btnLocatorHover;
	public Texture2D btnSettingHover;
	public Texture2D btnHelpHover;
	public Texture2D btnMinimapHover;
	public Texture2D btnMainMenuHover;
	//dialog Box
	public Texture2D DialogBox;
	public Texture2D btnNormal;
	public Texture2D btnHover;

	//buton setting
	public Texture2D btnSettingsAll;
	public Texture2D btnSettingsAllHover;
	public Texture2D btnSettingsExit;
	public Texture2D btnExitHover;

	//menu action
	public Texture2D settingTextBG;
	public Texture2D settingsNumBG;
	public Texture2D settingsKeyScanning;
	public Texture2D videoSettingQualityTexture;
	public Texture2D videoSettingQualityButtonTexture; 
	public Texture2D videoSettingQualityButtonHoverTexture;
	
	//Minimap Pointers
	public Texture2D landmarkPointerTexture;
	public Texture2D landmarkOthersPointerTexture;
	public Texture2D bulletinBoardPointerTexture;
	public Texture2D BGMenuAll;
	public Texture2D BGMenuExit;
	public Texture2D BGMenuSettings;
	public Texture2D BGMenuLocator;
	public Texture2D BGMenuHelp;
	public Texture2D BGHalf;
	public GameObject LandmarkManager, MusicManager;
	public GameObject Player; 
	
	/// <summary>
	/// Backing field for the single persistent instance, set in Awake or on the first access of
	/// instance.
	/// </summary>
	private static GUIManager _instance;
	
	/// <summary>
	/// Lazy accessor: if Awake has not yet run, it finds a GUIManager in the scene and marks its
	/// GameObject to survive scene loads.
	/// </summary>
	public static GUIManager instance
	{
		get{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<GUIManager>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// The first GUIManager to wake claims the singleton slot and survives scene loads. Any later
	/// copy, for example one in a reloaded scene, destroys its whole GameObject so only one overlay
	/// ever draws.
	/// </summary>
	void Awake()
	{
		if(_instance == null ){
			_instance = this;
			DontDestroyOnLoad (this);
		}else{
			if(this != _instance){
				Destroy(this.gameObject);
			}
		}
		// Looked up by name. Update repeats the lookup every frame because this object outlives
		// scene changes.
		Player = GameObject.Find ("Player");
	}
	/// <summary>
	/// initComponents must run before the first OnGUI draws any button, because btnX, btnY and
	/// buttonSize get their values only there. Settings are loaded afterwards, so the sliders start
	/// from the stored values.
	/// </summary>
	void Start () {
		initComponents ();
		SettingsConfig.instance.Load ();
	}
	/// <summary>
	/// The references are re-found by name each frame so they follow whatever scene is currently
	/// loaded.
	/// </summary>
	void Update () {
		Player = GameObject.Find ("Player");
		LandmarkManager = GameObject.Find ("LandmarkManager");
		MusicManager = GameObject.Find ("MusicManager");
		playerLocation = Player.transform; 
		iconHalfSize = iconSize / 2;
		// Example with the defaults: world x 310 gives 310*300/620 = 150, and world z 100 gives
		// 100*200/400 = 50.
		pX = GetMapPos(playerLocation.position.x, mapWidth, sceneWidth);
		pZ = GetMapPos(playerLocation.position.z, mapHeight, sceneHeight);
		// Subtracting iconHalfSize centres the icon: 150 - 50 = 100.
		playerMapX = pX-iconHalfSize; 
		// GUI y grows downward while world z grows the other way, so z is negated and shifted by
		// mapHeight. Example: -50 - 50 + 200 = 100. World z 0 lands on the bottom edge of the map.
		playerMapZ = pZ*-1 - iconHalfSize + mapHeight; 

		// Clearing the index whenever the key page is closed stops a stale "Scanning..." label
		// from appearing when the page is reopened.
		if (!keySettings) {
			_ScanIndex = 0;		
		}

		if (showMinimap) {
			// blink is true for the first second of every two-second cycle of Time.time. Example:
			// t = 3.4 gives 1.4, so blink is false. Because Time.time is scaled, the cycle freezes
			// while timeScale is 0, and blink keeps its last value while the minimap is hidden.
			if ((Time.time % 2) < 1){
				blink = true;
			} else {
				blink = false;
			}
		}
	}

	/// <summary>
	/// Plain proportional scaling with no offset, so world 0 maps to map 0. The arithmetic is
	/// float, so a sceneSize of 0 yields infinity or NaN rather than an exception.
	/// </summary>
	public float GetMapPos(float pos, int mapSize, int sceneSize){
		return ((pos * mapSize)/sceneSize);
	}
	/// <summary>
	/// OnGUI runs several times per frame (layout, repaint and mouse events), so every display
	/// method both draws and tests Event.current for hover and clicks. The call order sets the
	/// layering: panels first, then the dialog, the menu buttons and the minimap on top.
	/// </summary>
	void OnGUI()
	{
		if(show)
		{
			displayLocator ();
			displayHelp ();
			displaySettings ();
			displayReturnDialog();
			displayMenuButtons ();
			displayMinimap ();
			// While any panel is open the cursor is unlocked and shown on every GUI pass, so the
			// panel's buttons can be clicked.
			if(showLocator || showHelp || showSettings){
				Screen.lockCursor = false;
				Screen.showCursor = true; 
			}
			if (showSettings) {
				Screen.lockCursor = false;
				Screen.showCursor = true; 
			}
		}
	}
	/// <summary>
	/// Draws the shared backdrop and the back button, then the title, GUILocator's content, and
	/// finally the image selected by indexLocatorImg over them.
	/// </summary>
	void displayLocator(){
		if(showLocator){
			displayOtherGUIElements();
			displayBackButton();
			changeDescription();
			GUILocator.instance.displayLocatorContent();
			drawImages(indexLocatorImg);
		}
	}

	/// <summary>
	/// Index into GUILocator.instance.images for the locator picture. enableLocator and
	/// goBackfunctions reset it to 0.
	/// </summary>
	public int indexLocatorImg = 0; 

	/// <summary>
	/// Landmark number passed to drawLandmarkPointer when the minimap blinks on; 0 draws no
	/// pointer.
	/// </summary>
	public int _locatorCurrentIndex;
	
	//For Scaling RICH TEXT IMAGES//
	
	public void drawImages(int _currentIndex)
	{
		float width  = Screen.width;  
		float halfWidth  = width/2;

		float quarterWidth = halfWidth/2;
		float eighthWidth = quarterWidth/2; 

		Rect rec = new Rect(412,188, 540, halfWidth-eighthWidth-150);

		GUI.DrawTexture(rec, GUILocator.instance.images[_currentIndex]);
	}
	
	void displayHelp(){
		if(showHelp){
			displayOtherGUIElements();
			displayBackButton ();
			changeDescription();
			GUIHelp.instance.displayHelpContent();
		}
	}
	/// <summary>
	/// The list and each sub-page have their own flags. Sub-pages are drawn before
	/// displayBackButton, so the back button's hover state from the previous pass decides whether
	/// their default caption shows.
	/// </summary>
	void displaySettings(){
		if (showSettings) {
			displayOtherGUIElements ();
			if(showOtherSettings){
				displayOtherSettings ();
			}
			if(audioSettings){
				displayAudioSettings();
			}
			if(videoSettings){
				displayVideoSettings();
			}
			if (keySettings) {
				DisplayControlMenu();
			}
			displayBackButton ();
			changeDescription();
		}
	}
	/// <summary>
	/// Common backdrop for every panel. It also hides the NPC dialog while a panel is open;
	/// displayBackButton shows it again on the way out.
	/// </summary>
	void displayOtherGUIElements(){
		float width  = Screen.width;  
		float halfWidth  = width/2;

		float quarterWidth = halfWidth/2;
		float eighthWidth = quarterWidth/2; 

		if (NPC_Disabler.instance.usingNPC) {
									NPC_Interface.instance.showNPCDialog = false;
								}
		
		// Band height is halfWidth - eighthWidth - 110. Example: width 1280 gives 640 - 160 - 110
		// = 370.
		Rect rec2 = new Rect(-2, 170, width+10, halfWidth-eighthWidth-110);
		Rect fullRec = new Rect(-2, -2, width+10, Screen.height+10);
		Rect schoolNameRec = new Rect(Screen.width/2+170, Screen.height/2+250, 50,50);


		// Only one full-screen background is drawn, with settings taking priority over the locator
		// and the locator over help.
		if (showSettings) {
									GUI.DrawTexture (fullRec, BGMenuSettings);
								} else if (showLocator) {
									GUI.DrawTexture (fullRec, BGMenuLocator);
								} else if (showHelp) {
									GUI.DrawTexture (fullRec, BGMenuHelp);
								}
		GUI.DrawTexture(rec2, BGHalf);
		GUI.Box (new Rect (0, Screen.height/2+243, Screen.width,  45), string.Empty, dialogHorizontal);
		GUI.Box (new Rect (Screen.width/2+380, Screen.height/2+225, 101,  61), string.Empty, dialogGUI3);
		printText (schoolNameRec, "TELVATRO DE WELRITRA UNIVERSITY", dialogGUI4);

	}
	/// <summary>
	/// Settings list with three rows (audio, video, controls). Clicking a row caption calls
	/// enableSettings, which also clears showOtherSettings, so the list stops drawing from the next
	/// pass and the chosen sub-page takes its place.
	/// </summary>
	void displayOtherSettings(){
		int inc = 65;
		
		Rect buttonRec = new Rect(30, 207 , 74, 184);
		
		Rect audioRec = new Rect(49,205 ,54,54);
		Rect videoRec = new Rect(49,269,54,54);
		Rect ctrlRec = new Rect(49,327,54,54);
		
		Rect audioRec2 = new Rect(107,212 , 170, 45);
		// With inc 65 this row sits at y 277, between audio at 212 and controls at 337.
		Rect videoRec2 = new Rect(107,212 + inc, 170, 45);
		Rect ctrlRec2 = new Rect(107,337, 170, 45);
		
		GUI.DrawTexture (buttonRec, btnSettingsAll);
		
		printText(audioRec2 , "AUDIO SETTINGS", settingsBtnAllDescStyle);
		printText(videoRec2 , "VIDEO SETTINGS", settingsBtnAllDescStyle);
		printText(ctrlRec2 , "CTRLS SETTINGS" , settingsBtnAllDescStyle);
		
		// Only the caption rectangles are hit-tested, but the hover highlight is drawn over the
		// icon rectangle to their left. The else-if chain lets at most one row react per event.
		if (audioRec2.Contains (Event.current.mousePosition)) {
						if(Event.current.type == EventType.mouseDown){
				Debug.Log ("AUDIO");
				enableSettings ("audio", true);
				Screen.lockCursor = false; 
				} else {
					GUI.DrawTexture (audioRec, btnSettingsAllHover); }
				} else if (videoRec2.Contains(Event.current.mousePosition)){
				if(Event.current.type == EventType.mouseDown){
				Debug.Log ("VIDEO");				
					enableSettings ("video", true);
					Screen.lockCursor = false; 
				}else {
					GUI.DrawTexture (videoRec, btnSettingsAllHover);
				}
				}else if(ctrlRec2.Contains(Event.current.mousePosition)){
				if(Event.current.type == EventType.mouseDown){
					Debug.Log("CONTROL");
					enableSettings ("key", true);
					Screen.lockCursor = false; 
				}else {
					GUI.DrawTexture (ctrlRec, btnSettingsAllHover);
				}
				}
		// A second pass over the same rectangles claims the bottom caption for the hovered row.
		if (audioRec2.Contains(Event.current.mousePosition)){
			enableBottomDescription (false);
			if(isBottomDescription == false)
			{
				changeBottomDescription("select your audio settings.", bottomDescriptionStyle );
			}
		} else if (videoRec2.Contains(Event.current.mousePosition)){
			enableBottomDescription (false);
			if(isBottomDescription == false)
			{
				changeBottomDescription("select your video settings.", bottomDescriptionStyle );
			}
		} else if (ctrlRec2.Contains(Event.current.mousePosition)){
			enableBottomDescription (false);
			if(isBottomDescription == false)
			{
				changeBottomDescription("customize your key settings.", bottomDescriptionStyle );
			}
		} 
		
	}
	/// <summary>
	/// Three rows spaced 50 px apart (y 232, 282, 332). Left to right each row has a label at x 40,
	/// a slider at 270, a number at 500 and a mute toggle at 580. The sliders write straight into
	/// SettingsConfig in the range 0 to 1.
	/// </summary>
	void displayAudioSettings(){
		int inc = 50; 
		Rect settingTextBgRecAudioMaster = new Rect (40,232,215,38);
		Rect settingTextBgRecAudioFX = new Rect (40,232+inc,215,38);
		Rect settingTextBgRecAudioMusic = new Rect (40,232+inc*2,215,38);
		
		Rect caption1Rec = new Rect (40,229,215,38);
		Rect caption2Rec = new Rect (40,229+inc,215,38);
		Rect caption3Rec = new Rect (40,229+inc*2,215,38);
		
		Rect settingTextBgRecMasterSliderBar = new Rect (270,232,215,38);
		Rect settingTextBgRecSFXSliderBar = new Rect (270,232+inc,215,38);
		Rect settingTextBgRecMusicSliderBar = new Rect (270,232+inc*2,215,38);
		
		Rect masterVolume = new Rect (280,250,196,38);
		Rect sfxVolume = new Rect (280,250+inc,196,38);
		Rect musicVolume = new Rect (280,250+inc*2,196,38);
		
		Rect settingTextBgRecMasterNum = new Rect (500,232,65,38);
		Rect settingTextBgRecSFXNum = new Rect (500,232+inc,65,38);
		Rect settingTextBgRecMusicNum = new Rect (500,232+inc*2,65,38);

		Rect muteMaster = new Rect (580,232,39,38);
		Rect muteSFX = new Rect (580,232+inc,39,38);
		Rect muteMusic = new Rect (580,232+inc*2,39,38);

		GUI.DrawTexture (settingTextBgRecAudioMaster, settingTextBG);
		GUI.DrawTexture (settingTextBgRecAudioFX, settingTextBG);
		GUI.DrawTexture (settingTextBgRecAudioMusic, settingTextBG);
		GUI.DrawTexture (settingTextBgRecMasterSliderBar, settingTextBG);
		GUI.DrawTexture (settingTextBgRecSFXSliderBar, settingTextBG);
		GUI.DrawTexture (settingTextBgRecMusicSliderBar, settingTextBG);
		// GUI.HorizontalSlider returns the dragged value, so assigning it back on every pass is
		// what stores the change.
		SettingsConfig.instance.masterVolume = GUI.HorizontalSlider(masterVolume, SettingsConfig.instance.masterVolume, 0.0f, 1.0f);
		SettingsConfig.instance.sfxVolume = GUI.HorizontalSlider(sfxVolume, SettingsConfig.instance.sfxVolume, 0.0f, 1.0f);
		SettingsConfig.instance.musicVolume = GUI.HorizontalSlider(musicVolume, SettingsConfig.instance.musicVolume, 0.0f, 1.0f);
		GUI.DrawTexture (settingTextBgRecMasterNum, settingsNumBG);
		GUI.DrawTexture (settingTextBgRecSFXNum, settingsNumBG);
		GUI.DrawTexture (settingTextBgRecMusicNum, settingsNumBG);
		

			// The mute toggle sets a non-zero volume to 0. From 0 it jumps to a fixed level (1.0
			// here and for music, 0.3 for SFX), not to the earlier value. Example: master 0.6,
			// click gives 0, click again gives 1.0.
			if(muteMaster.Contains(Event.current.mousePosition)){
						if(Event.current.type == EventType.mouseDown){ 
				if(SettingsConfig.instance.masterVolume == 0.0f){
						SettingsConfig.instance.masterVolume = 1.0f; 
				}else{
						SettingsConfig.instance.masterVolume = 0.0f; 
				}
			}
						GUI.DrawTexture (muteMaster, videoSettingQualityButtonHoverTexture);
				} else {
						GUI.DrawTexture (muteMaster, settingsNumBG);
						
				}
		
		if(muteSFX.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown){
				if(SettingsConfig.instance.sfxVolume == 0.0f){
					SettingsConfig.instance.sfxVolume = 0.3f; 
				}else{
					SettingsConfig.instance.sfxVolume = 0.0f; 
				}
			}
			GUI.DrawTexture (muteSFX, videoSettingQualityButtonHoverTexture);
		} else {
			GUI.DrawTexture (muteSFX, settingsNumBG);
			
		}
		
		if(muteMusic.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown){
				if(SettingsConfig.instance.musicVolume == 0.0f){
					SettingsConfig.instance.musicVolume = 1.0f; 
				}else{
					SettingsConfig.instance.musicVolume = 0.0f; 
				}
			}
			GUI.DrawTexture (muteMusic, videoSettingQualityButtonHoverTexture);
		} else {
			GUI.DrawTexture (muteMusic, settingsNumBG);
			
		}

		// The glyph on each toggle depends only on whether that volume is currently zero, so
		// dragging a slider to 0 changes it as well.
		if (SettingsConfig.instance.masterVolume != 0) {
			printText (muteMaster, "X", virtualADNUfont);		
		} else {
			printText (muteMaster, "d", virtualADNUfont);		
		}
		if (SettingsConfig.instance.sfxVolume != 0){
			printText (muteSFX, "X", virtualADNUfont);
		} else {
			printText (muteSFX, "d", virtualADNUfont);		
		}
		if (SettingsConfig.instance.musicVolume != 0){
			printText (muteMusic, "X", virtualADNUfont);
		} else {
			printText (muteMusic, "d", virtualADNUfont);		
		}

		// ToString("0") rounds to a whole percent. Example: 0.456 becomes 45.6 and prints as "46".
		printText (settingTextBgRecMasterNum, (SettingsConfig.instance.masterVolume*100).ToString("0"), settingsTitleCaptionStyle);
		printText (settingTextBgRecSFXNum, (SettingsConfig.instance.sfxVolume*100).ToString("0"), settingsTitleCaptionStyle);
		printText (settingTextBgRecMusicNum, (SettingsConfig.instance.musicVolume*100).ToString("0"), settingsTitleCaptionStyle);

		
		//Hover
		if (settingTextBgRecMasterSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioMaster.Contains (Event.current.mousePosition)) {
						GUI.DrawTexture (settingTextBgRecAudioMaster, videoSettingQualityButtonHoverTexture); 
				}
		if (settingTextBgRecSFXSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioFX.Contains (Event.current.mousePosition)) {
						GUI.DrawTexture (settingTextBgRecAudioFX, videoSettingQualityButtonHoverTexture); 
				}
		if (settingTextBgRecMusicSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioMusic.Contains (Event.current.mousePosition)) {
						GUI.DrawTexture (settingTextBgRecAudioMusic, videoSettingQualityButtonHoverTexture); 
				}
		printText (caption1Rec, "MASTER VOLUME", settingsTitleCaptionStyle);
		printText (caption2Rec, "SFX VOLUME", settingsTitleCaptionStyle);
		printText (caption3Rec, "MUSIC VOLUME", settingsTitleCaptionStyle);
		
		
		// The rows do not overlap, so although the music check is a separate if, at most one row
		// claims the bottom caption.
		if (settingTextBgRecMasterSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioMaster.Contains (Event.current.mousePosition)) {
						enableBottomDescription (false);
						if(isBottomDescription == false){
								changeBottomDescription("change master volume setting.", bottomDescriptionStyle );
						}
				} else if (settingTextBgRecSFXSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioFX.Contains (Event.current.mousePosition)) {
						enableBottomDescription (false);
						if(isBottomDescription == false){
								changeBottomDescription("change sound effects volume.", bottomDescriptionStyle );
						}
				}
		
		if (settingTextBgRecMusicSliderBar.Contains(Event.current.mousePosition) ||
						settingTextBgRecAudioMusic.Contains (Event.current.mousePosition)) {
						enableBottomDescription (false);
						if(isBottomDescription == false){
								changeBottomDescription("change music volume setting.", bottomDescriptionStyle );
						}
				} 
		
		// Reached with the value unchanged when no row is hovered. It is then whatever
		// displayBackButton left on the previous pass: true unless the back button was hovered.
		if(isBottomDescription){
			changeBottomDescription("customize your audio settings.", bottomDescriptionStyle);
		}
		
	}
	/// <summary>
	/// Field-of-view slider limited to 30 to 80, plus three quality buttons that set
	/// SettingsConfig.QualityLevel to 2, 1 or 0 for high, medium and low.
	/// </summary>
	void displayVideoSettings(){
		Rect settingTextBgRecAudioFov = new Rect (40,232,215,38);
		
		Rect caption1Rec = new Rect (40,229,215,38);
		
		Rect settingTextBgRecFovSliderBar = new Rect (270,232,215,38);
		
		Rect FOVSlider = new Rect (280,247,196,38);
		
		Rect settingTextBgRecFovNum = new Rect (500,232,65,38);

		//Quality recs
		Rect settingTextBgRecQuality = new Rect (500,232,65,38);
		Rect settingTextBgRecQualityCaption = new Rect (40,282,525,38);
		
		Rect settingsHighBtn = new Rect(40,329, 165, 38);
		Rect settingsMedBtn = new Rect(220,329, 165, 38);
		Rect settingsLowBtn = new Rect (400,329, 165, 38);

		
		GUI.DrawTexture (settingTextBgRecAudioFov, settingTextBG);
		GUI.DrawTexture (settingTextBgRecFovSliderBar, settingTextBG);

		SettingsConfig.instance.fieldOfView = GUI.HorizontalSlider(FOVSlider, SettingsConfig.instance.fieldOfView, 30.0f, 80.0f);
		GUI.DrawTexture (settingTextBgRecFovNum, settingsNumBG);

		// settingTextBgRecQuality has the same coordinates as the number background, so the
		// rounded value sits on it. Example: 54.6 prints as "55".
		printText (settingTextBgRecQuality, Mathf.RoundToInt(SettingsConfig.instance.fieldOfView).ToString(), settingsTitleCaptionStyle);

		GUI.DrawTexture (settingTextBgRecQualityCaption, videoSettingQualityTexture);
		
		printText (settingTextBgRecQualityCaption, "QUALITY", settingsTitleCaptionStyle);
		
		GUI.DrawTexture (settingsHighBtn, videoSettingQualityButtonTexture); 
		GUI.DrawTexture (settingsMedBtn, videoSettingQualityButtonTexture);
		GUI.DrawTexture (settingsLowBtn, videoSettingQualityButtonTexture);

		// A click stores the level but draws no highlight on that event. The hover texture appears
		// only on non-click passes.
		if(settingsHighBtn.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown){
				Debug.Log ("HIGH QUALITY SELECTED.");
				SettingsConfig.instance.QualityLevel = 2;
			}else {
				GUI.DrawTexture (settingsHighBtn, videoSettingQualityButtonHoverTexture); 
			} }
		if(settingsMedBtn.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown){
				Debug.Log ("MEDIUM QUALITY SELECTED.");
				SettingsConfig.instance.QualityLevel = 1;
			}else {
				GUI.DrawTexture (settingsMedBtn, videoSettingQualityButtonHoverTexture);
			} }
		if(settingsLowBtn.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown){
				Debug.Log ("LOW QUALITY SELECTED.");
				SettingsConfig.instance.QualityLevel = 0;
			}else {
				GUI.DrawTexture (settingsLowBtn, videoSettingQualityButtonHoverTexture);
			} }
		
		//Hover
		if (settingTextBgRecFovSliderBar.Contains(Event.current.mousePosition) ||
		    settingTextBgRecAudioFov.Contains (Event.current.mousePosition)) {
			GUI.DrawTexture (settingTextBgRecAudioFov, videoSettingQualityButtonHoverTexture); 
		}

		printText (caption1Rec, "FIELD OF VIEW", settingsTitleCaptionStyle);
		printText (settingsHighBtn, "HIGH", settingsTitleCaptionStyle);
		printText (settingsMedBtn, "MEDIUM", settingsTitleCaptionStyle);
		printText (settingsLowBtn, "LOW", settingsTitleCaptionStyle);
		
		
		if (settingTextBgRecFovSliderBar.Contains(Event.current.mousePosition) ||
		    settingTextBgRecAudioFov.Contains (Event.current.mousePosition)) {
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("change field of view setting.", bottomDescriptionStyle );
			}
		} else if (settingTextBgRecQualityCaption.Contains(Event.current.mousePosition)) {
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("texture quality settings.", bottomDescriptionStyle );
			}
		}
		// The button rectangles (y 329 to 367) lie below the quality caption (y 282 to 320), so
		// these checks never compete with the caption text above.
		if (settingsHighBtn.Contains (Event.current.mousePosition)) {
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("select high texture.", bottomDescriptionStyle );
			}
		}
		if (settingsMedBtn.Contains (Event.current.mousePosition)) {
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("select medium texture.", bottomDescriptionStyle );
			}
		}
		if (settingsLowBtn.Contains (Event.current.mousePosition)) {
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("select low texture.", bottomDescriptionStyle );
			}
		}

		// Default caption when nothing on this page was hovered. The value comes from the previous
		// pass, as on the audio page.
		if(isBottomDescription){
			changeBottomDescription("customize your video settings.", bottomDescriptionStyle);
		}
		
	}

	/// <summary>
	/// Draws the back button and the panel's default bottom caption. On a click it closes whichever
	/// panel is open. On any pass where the button is not hovered it sets isBottomDescription back
	/// to true, which is how a caption claimed by an earlier hover is released.
	/// </summary>
	void displayBackButton(){

		Rect buttonRec = new Rect (40, 460, 54, 54);
		Rect buttonDescRec = new Rect (107, 464, 100, 45);
		Rect iconRec = new Rect (40, 460, 54, 54); 

		GUI.DrawTexture (buttonRec, btnSettingsExit);
		// The plain settings caption appears only on the list, not on a sub-page. Help and the
		// locator each have their own default text.
		if (isBottomDescription) {
			if (showSettings && !audioSettings && !videoSettings && !keySettings) {
				changeBottomDescription ("customize your own settings.", bottomDescriptionStyle);
			}
			if (showHelp) {
				changeBottomDescription ("are you lost?. Help & Guide.", bottomDescriptionStyle);
			}
			if (showLocator) {
				changeBottomDescription ("find the places you want to see.", bottomDescriptionStyle);
			}
		}
		
		// The descriptive text beside the icon counts as part of the button for hover and click.
		if (buttonRec.Contains(Event.current.mousePosition) || 
		    buttonDescRec.Contains(Event.current.mousePosition)) {
			
			
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("back to virtual campus tour.", bottomDescriptionStyle );
			}
			// Each branch gives the NPC dialog back if an NPC is in use, closes its panel, resumes
			// time and mouse look, and restores the menu buttons. Help also rewinds GUIHelp to
			// page 1, and the locator resets its scroll position.
			if(Event.current.type == EventType.mouseDown){
				if (showHelp) {
					if (NPC_Disabler.instance.usingNPC) {
						NPC_Interface.instance.showNPCDialog = true;
					}
					GUIHelp.instance._currentIndex = 1;
					enableHelp(false);
					enableOtherComponents(true);
					enableshowMenubuttons(true);
				}	else if(showLocator){
					GUILocator.instance.scrollViewVector = Vector2.zero;
					if (NPC_Disabler.instance.usingNPC) {
						NPC_Interface.instance.showNPCDialog = true;
					}
					enableLocator(false);
					enableOtherComponents(true);
					enableshowMenubuttons(true);
				} else if(showSettings) {
					if (NPC_Disabler.instance.usingNPC) {
						NPC_Interface.instance.showNPCDialog = true;
					}
					enableSettingMenu(false);
					enableOtherComponents(true);
					enableshowMenubuttons(true);
				}
				// minimapWasShown holds the minimap state captured when the panel was opened, so the
				// minimap comes back only if it was showing before.
				if(minimapWasShown){ enableMinimap (minimapWasShown);}
				
				// In a sub-page the branch above has already closed the settings menu and resumed the
				// game. Here it is reopened on the list, the game is paused again, and the menu
				// buttons and minimap are hidden again so the tour stays covered.
				if(audioSettings || videoSettings || keySettings){
					if(TeamUtility.IO.InputManager.IsScanning){
						TeamUtility.IO.InputManager.CancelScan();
					}
					SettingsConfig.instance.Save ();
					enableSettings("video", false);
					enableSettings("audio", false);
					enableSettings("key", false);
					enableSettingMenu(true);
					enableOtherComponents(false);
					showMenubuttons = false; 
					showMinimap = false;
					smallMinimapIndicator = false;
				}
				
				// Whichever path was taken, the cursor stays free on this pass; the tour's own
				// controls can take it again once no panel is open.
				Screen.lockCursor = false;
				Screen.showCursor = true; 
			}else{
				// The hover image is drawn only on non-click events, so a click does not flash it.
				GUI.DrawTexture (iconRec, btnExitHover);
			}
		} else {
			enableBottomDescription (true);
		}
	}

	/// <summary>
	/// Written by Update, read by displayMinimap.
	/// </summary>
	public bool blink;

	/// <summary>
	/// Closes the locator, resumes time and mouse look, restores the menu buttons and resets the
	/// image index. Unlike the back button it turns the minimap on without checking
	/// minimapWasShown.
	/// </summary>
	public void goBackfunctions()
	{
	
		enableLocator(false);
		enableOtherComponents(true);
		enableshowMenubuttons(true);
		enableMinimap (true);
		indexLocatorImg = 0;
	}
	
	/// <summary>
	/// Six buttons of buttonSize, 65 px apart: tutorial one slot left of btnX, then locator, help,
	/// settings, minimap and leave at btnX+260. Every button except the minimap button hides the
	/// row when clicked, so only one panel can be opened at a time.
	/// </summary>
	void displayMenuButtons(){
		Rect buttonRec = new Rect (btnX, btnY, buttonSize, buttonSize);
		Rect buttonRec2 = new Rect (btnX+65, btnY, buttonSize, buttonSize);
		Rect buttonRec3 = new Rect (btnX+130, btnY, buttonSize, buttonSize);
		Rect buttonRec4 = new Rect (btnX+195, btnY, buttonSize, buttonSize);
		Rect buttonRec5 = new Rect (btnX+260, btnY, buttonSize, buttonSize);
		Rect buttonRec6 = new Rect (btnX-65, btnY, buttonSize, buttonSize);
		
		if(showMenubuttons){
			GUI.DrawTexture (buttonRec, btnLocatorNormal); 
			GUI.DrawTexture (buttonRec2, btnHelpNormal); 
			GUI.DrawTexture (buttonRec3, btnSettingNormal); 
			GUI.DrawTexture (buttonRec4, btnMinimapNormal); 
			GUI.DrawTexture (buttonRec5, btnMainMenuNormal); 
			GUI.DrawTexture (buttonRec6, btnTutorialNormal); 
			if (buttonRec6.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					// Each panel button saves the minimap state in minimapWasShown before hiding the
					// buttons, so the way back can restore it.
					minimapWasShown = checkMinimapStatus();
					enableshowMenubuttons(false);
					// Loads build scene 1. Because this object survives the load, its flags carry
					// over with the menu buttons still hidden.
					Application.LoadLevel(1);
				} else {
					GUI.DrawTexture (buttonRec6, btnTutorialHover); 
				}	
			}
			if (buttonRec.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					minimapWasShown = checkMinimapStatus();
					enableshowMenubuttons(false);
					if(showLocator){ 
						enableLocator(false);
						enableOtherComponents(true);
					} else {
						enableLocator(true);
						enableOtherComponents(false);
					}
				} else {
					GUI.DrawTexture (buttonRec, btnLocatorHover); 
				}	
			} 
			if (buttonRec2.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){	
					minimapWasShown = checkMinimapStatus();
					enableshowMenubuttons(false);
					if(showHelp){ 
						enableHelp(false);
						enableOtherComponents(true);
					} else {
						enableHelp(true);
						enableOtherComponents(false);
					}	
				} else {
					GUI.DrawTexture (buttonRec2, btnHelpHover);
				}
			}
			if (buttonRec3.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					minimapWasShown = checkMinimapStatus();
					enableshowMenubuttons(false);
					if(showSettings){ 
						enableSettingMenu(false);
						enableOtherComponents(true);
					} else {
						enableSettingMenu(true);
						enableOtherComponents(false);
					}	

				} else {
					GUI.DrawTexture (buttonRec3, btnSettingHover);
				}
			}
			// The minimap button neither saves minimapWasShown nor hides the row. It can switch
			// the minimap off at any time, but on only while the leave dialog is closed.
			if (buttonRec4.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					if(showMinimap){ 
						enableMinimap(false); 
					} else if (!DialogBoxEnable) { 
						enableMinimap(true); 
					}
					
				} else {
					GUI.DrawTexture (buttonRec4, btnMinimapHover);
				}
			}
			// Opening the leave dialog also pauses time and mouse look through
			// enableOtherComponents(false), and enableDialogBox hides the minimap.
			if (buttonRec5.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					minimapWasShown = checkMinimapStatus();
					enableshowMenubuttons(false);
					if(DialogBoxEnable){ 
						enableDialogBox (false);
						enableOtherComponents(true);
					} else {
						if(!showMinimap){enableMinimap(false);}
						enableDialogBox (true);
						enableOtherComponents(false);
					}	
					
				} else {
					GUI.DrawTexture (buttonRec5, btnMainMenuHover);
				}
			}
		}
	}
	
	/// <summary>
	/// Leave confirmation. CONFIRM leaves the tour; CANCEL restores the buttons, unpauses, and
	/// brings the minimap back if minimapWasShown says it was on.
	/// </summary>
	void displayReturnDialog(){
		Rect rect = new Rect (100, 100, 420, 255);
		Rect MsgRec = new Rect (255, 170, 121,27);
		Rect MsgRec2 = new Rect (170, 274, 121,27);
		Rect MsgRec3 = new Rect (330, 274, 121,27);
		
		if(DialogBoxEnable){
			// The full-screen dimming texture is drawn first, so the dialog and its buttons appear
			// on top of it.
			GUI.DrawTexture (new Rect (-2,-2, Screen.width+10, Screen.height+10), BGMenuExit);

			GUI.DrawTexture(rect, DialogBox);
			GUI.Box (new Rect (Screen.width/2+250, 100, 50,50), "You're Leaving", dialogGUI1);
			GUI.Box (new Rect (Screen.width/2+250, 265, 50,50), "VIRTUAL\nBELLAZO  ", dialogGUI2);
			GUI.Box (new Rect (0, Screen.height/2+243, Screen.width,  45), string.Empty, dialogHorizontal);
			GUI.Box (new Rect (Screen.width/2-420, Screen.height/2+225, 101,  61), string.Empty, dialogGUI3);

			GUI.Box (new Rect (Screen.width/2-160, Screen.height/2+250, 50,50), "TELVATRO DE WELRITRA UNIVERSITY", dialogGUI4);

			GUI.Box (MsgRec, "are you sure\nyou want to quit?", dialogGUI4);
			
			// CONFIRM starts the exit through leaveVirtualTour, then resumes time and mouse look,
			// undoing the pause applied when the dialog opened.
			if (MsgRec2.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					leaveVirtualTour();
					enableOtherComponents(true);
				} else {
					GUI.DrawTexture (MsgRec2, btnHover);
					GUI.Box (MsgRec2, "CONFIRM", dialogText);
				}
			} else {
				GUI.DrawTexture (MsgRec2, btnNormal);
				GUI.Box (MsgRec2, "CONFIRM", dialogText);
			}
			
			if (MsgRec3.Contains (Event.current.mousePosition)) {
				if(Event.current.type == EventType.mouseDown){
					enableDialogBox(false);
					enableshowMenubuttons(true);
					enableOtherComponents(true);
					if(minimapWasShown)
					{
						enableMinimap(minimapWasShown);
					}
				} else {
					GUI.DrawTexture (MsgRec3, btnHover);
					GUI.Box (MsgRec3, "CANCEL", dialogText);
				}
			} else {
				GUI.DrawTexture (MsgRec3, btnNormal);
				GUI.Box (MsgRec3, "CANCEL", dialogText);
			}
		}
	}

	/// <summary>
	/// BeginGroup makes every rect inside it relative to the map corner and clips drawing to
	/// mapWidth by mapHeight. Switching between _locatorCurrentIndex and 0 makes the pointer show
	/// for one second and hide for the next. The small indicator at btnX+280 is only drawn here;
	/// clicks on it are not handled in this method.
	/// </summary>
	void displayMinimap(){
		Rect minimapRec = new Rect (btnX+280,mapOffSetY+5, buttonSize, buttonSize); 
		if (showMinimap) {
			GUI.BeginGroup (new Rect (mapOffSetX, mapOffSetY, mapWidth, mapHeight), miniMap);
			GUI.Box (new Rect(playerMapX, playerMapZ , iconSize, iconSize), string.Empty, playerIcon);
			if (blink) {
						drawLandmarkPointer (_locatorCurrentIndex);
				} else {
						drawLandmarkPointer (0);
				}
			
			GUI.EndGroup ();
		} else if (smallMinimapIndicator) {
			if (minimapRec.Contains (Event.current.mousePosition)) {
				GUI.DrawTexture (minimapRec, smallMinimapIndicatorHover);
			} else {
				GUI.DrawTexture (minimapRec, smallMinimapIndicatorNormal);
			}
		}
	}
	
	/// <summary>
	/// Index 1 to 26 selects a fixed 31 by 46 pointer position in minimap-group coordinates.
	/// Indexes 1 to 23 use landmarkPointerTexture, 24 to 26 use landmarkOthersPointerTexture, and 0
	/// or any other value draws nothing. The rect names are offset by one: case n uses rec(n-1),
	/// and case 1 uses rec66.
	/// </summary>
	public void drawLandmarkPointer(int index){
		Rect rec66 = new Rect (141, 152,31,46); 	
		Rect rec1 = new Rect (182, 172,31,46); 	
		Rect rec2 = new Rect (103, 147, 31,46); 	
		Rect rec3 = new Rect (184, 150, 31,46); 
		Rect rec4 = new Rect (80, 136, 31,46); 	
		Rect rec5 = new Rect (207, 152, 31,46); 	
		Rect rec6 = new Rect (48, 142, 31,46); 	
		Rect rec7 = new Rect (43, 115, 31,46); 	
		Rect rec8 = new Rect (50, 158, 31,46); 	
		Rect rec9 = new Rect (97, 178, 31,46); 	
		Rect rec10 = new Rect (225, 190, 31,46);
		Rect rec11 = new Rect (229, 175, 31,46); 	
		Rect rec12 = new Rect (23, 51, 31,46); 	
		Rect rec13 = new Rect (18, 16, 31,46); 
		Rect rec14 = new Rect (79, 29, 31,46); 	
		Rect rec15 = new Rect (104, 39, 31,46); 	
		Rect rec16 = new Rect (142, 39, 31,46); 	
		Rect rec17 = new Rect (174, 54, 31,46); 
		Rect rec18 = new Rect (184, 40, 31,46); 	
		Rect rec19 = new Rect (194, 5, 31,46); 	
		Rect rec20 = new Rect (201, 69, 31,46); 	
		Rect rec21 = new Rect (253, 75, 31,46);
		Rect rec22 = new Rect (225, 110, 31,46); 	
		Rect rec23 = new Rect (142, 68, 31,46); 	
		Rect rec24 = new Rect (275, 22, 31,46); 	
		Rect rec25 = new Rect (217, 62, 31,46); 	


		switch(index){
		case 1:
			GUI.DrawTexture (rec66, landmarkPointerTexture);
			break;
		case 2:
			GUI.DrawTexture (rec1, landmarkPointerTexture);
			break;
		case 3:
			GUI.DrawTexture (rec2, landmarkPointerTexture);
			break;     
		case 4:
			GUI.DrawTexture (rec3, landmarkPointerTexture);
			break;
		case 5:
			GUI.DrawTexture (rec4, landmarkPointerTexture);
			break;
		case 6:
			GUI.DrawTexture (rec5, landmarkPointerTexture);
			break;
		case 7:
			GUI.DrawTexture (rec6, landmarkPointerTexture);
			break;
		case 8:
			GUI.DrawTexture (rec7, landmarkPointerTexture);
			break;
		case 9:
			GUI.DrawTexture (rec8, landmarkPointerTexture);
			break;
		case 10:
			GUI.DrawTexture (rec9, landmarkPointerTexture);
			break;
		case 11:
			GUI.DrawTexture (rec10, landmarkPointerTexture);
			break;
		case 12:
			GUI.DrawTexture (rec11, landmarkPointerTexture);
			break;
		case 13:
			GUI.DrawTexture (rec12, landmarkPointerTexture);
			break;
		case 14:
			GUI.DrawTexture (rec13, landmarkPointerTexture);
			break;
		case 15:
			GUI.DrawTexture (rec14, landmarkPointerTexture);
			break;
		case 16:
			GUI.DrawTexture (rec15, landmarkPointerTexture);
			break;
		case 17:
			GUI.DrawTexture (rec16, landmarkPointerTexture);
			break;
		case 18:
			GUI.DrawTexture (rec17, landmarkPointerTexture);
			break;
		case 19:
			GUI.DrawTexture (rec18, landmarkPointerTexture);
			break;
		case 20:
			GUI.DrawTexture (rec19, landmarkPointerTexture);
			break;
		case 21:
			GUI.DrawTexture (rec20, landmarkPointerTexture);
			break;
		case 22:
			GUI.DrawTexture (rec21, landmarkPointerTexture);
			break;
		case 23:
			GUI.DrawTexture (rec22, landmarkPointerTexture);
			break;
		case 24:
			GUI.DrawTexture (rec23, landmarkOthersPointerTexture);
			break;
		case 25:
			GUI.DrawTexture (rec24, landmarkOthersPointerTexture);
			break;
		case 26:
			GUI.DrawTexture (rec25, landmarkOthersPointerTexture);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Prints the title of the open panel. Inside settings the sub-page title wins in the order
	/// audio, video, controls, and the plain settings title appears only when no sub-page is open.
	/// "GO BACK" is printed beside the back button on every panel.
	/// </summary>
	void changeDescription()
	{
		Rect otherSettingsRec = new Rect(590, 20, 74, 184);
		Rect audioSettingsRec = new Rect (575, 20, 74, 184);
		Rect videoSettingsRec = new Rect (605, 20, 74, 184);
		Rect buttonDescRec = new Rect (107, 464, 100, 45);
		Rect helpSettingsRec = new Rect (480, 20, 50, 184);
		Rect LocatorSettingsRec = new Rect (340, 20, 50, 184);
		Rect SettingsSettingsRec = new Rect (340, 20, 74, 184);

		
		if (showSettings) {
			if (audioSettings) {
				printText (otherSettingsRec, "AUDIO SETTINGS", guiTitleStyle1);
			}
			else if (videoSettings){
				printText (audioSettingsRec, "VIDEO SETTINGS", guiTitleStyle1);
			}
			else if (keySettings){
				printText (videoSettingsRec, "CTRLS SETTINGS", guiTitleStyle1);
			}
			else{
			 	printText (SettingsSettingsRec, "SETTINGS", guiTitleStyle1);
			}
		} 
		if (showHelp) {
			printText (helpSettingsRec, "HELP & GUIDE", guiTitleStyle1);
		}
		if (showLocator) {
			printText (LocatorSettingsRec, "Locator", guiTitleStyle1);
		}
		printText (buttonDescRec, "GO BACK", settingsBtnAllDescStyle);
	}
	/// <summary>
	/// Four rebind rows: forward and backward on the left (x 60), left and right on the right (x
	/// 530), each with its key name box beside it (x 295 or 765). A click starts an InputManager
	/// key scan whose result goes to SettingsConfig.HandleKeyScanResult, and sets _ScanIndex so
	/// that row shows "Scanning...". A fifth control restores the default keys.
	/// </summary>
	void DisplayControlMenu(){
		Rect settingTextBgRecForward = new Rect (60,232,215,38);
		Rect settingTextBgRecBackward = new Rect (60,282,215,38);
		Rect settingTextBgRecLeft = new Rect (530,232,215,38);
		Rect settingTextBgRecRight = new Rect (530,282,215,38);

		Rect forwardRec = new Rect (60,229,215,38);
		Rect backwardRec = new Rect (60,279,215,38);
		Rect leftRec = new Rect (530,229,215,38);
		Rect rightRec = new Rect (530,279,215,38);

		Rect forwardKeyRec = new Rect (295,232,215,38);
		Rect backwardKeyRec = new Rect (295,282,215,38);
		Rect leftKeyRec = new Rect (765,232,215,38);
		Rect rightKeyRec = new Rect (765,282,215,38);

		Rect defaultKeyRec = new Rect (765,332,168,38);
		Rect defaultRecReset = new Rect (940,332,39,38);
		Rect defaultRecResetCaption = new Rect (941,332,100,38);
		Rect defaultRecResetDesc = new Rect (800,331,100,38);
		
		GUI.DrawTexture (forwardKeyRec, settingTextBG);
		GUI.DrawTexture (settingTextBgRecForward, settingTextBG);
		if (settingTextBgRecForward.Contains (Event.current.mousePosition) || 
				forwardKeyRec.Contains (Event.current.mousePosition)) {	
			if(Event.current.type == EventType.mouseDown){
				// The user data names the axis and a direction flag that matches GetKeyName below:
				// Vertical true is forward, Vertical false backward, Horizontal false left and
				// Horizontal true right. 10.0f is passed as the scan timeout.
				TeamUtility.IO.InputManager.StartKeyScan(new TeamUtility.IO.KeyScanHandler(SettingsConfig.instance.HandleKeyScanResult), 10.0f, null, new object[] { "Vertical", true});
				_ScanIndex = 1 ; 
				Debug.Log ("Forward");

			} else {
				GUI.DrawTexture (settingTextBgRecForward, videoSettingQualityButtonHoverTexture); 
			}			
		} 
		GUI.DrawTexture (backwardKeyRec, settingTextBG);
		GUI.DrawTexture (settingTextBgRecBackward, settingTextBG);
		if (settingTextBgRecBackward.Contains (Event.current.mousePosition) || 
		    backwardKeyRec.Contains (Event.current.mousePosition)) {	
			if(Event.current.type == EventType.mouseDown){
				TeamUtility.IO.InputManager.StartKeyScan(new TeamUtility.IO.KeyScanHandler(SettingsConfig.instance.HandleKeyScanResult), 10.0f, null, new object[] { "Vertical", false});
				_ScanIndex = 2 ;
				Debug.Log ("Backward");
				
			} else {
				GUI.DrawTexture (settingTextBgRecBackward, videoSettingQualityButtonHoverTexture); 
			}			
		} 

		GUI.DrawTexture (leftKeyRec, settingTextBG);
		GUI.DrawTexture (settingTextBgRecLeft, settingTextBG);
		if (settingTextBgRecLeft.Contains (Event.current.mousePosition) || 
		    leftKeyRec.Contains (Event.current.mousePosition)) {	
			if(Event.current.type == EventType.mouseDown){
				TeamUtility.IO.InputManager.StartKeyScan(new TeamUtility.IO.KeyScanHandler(SettingsConfig.instance.HandleKeyScanResult), 10.0f, null, new object[] { "Horizontal", false});
				_ScanIndex = 3 ;
				Debug.Log ("Left");
				
			} else {
				GUI.DrawTexture (settingTextBgRecLeft, videoSettingQualityButtonHoverTexture); 
			}			
		} 

		GUI.DrawTexture (rightKeyRec, settingTextBG);
		GUI.DrawTexture (settingTextBgRecRight, settingTextBG);
		if (settingTextBgRecRight.Contains (Event.current.mousePosition) || 
		    rightKeyRec.Contains (Event.current.mousePosition)) {	
			if(Event.current.type == EventType.mouseDown){
				TeamUtility.IO.InputManager.StartKeyScan(new TeamUtility.IO.KeyScanHandler(SettingsConfig.instance.HandleKeyScanResult), 10.0f, null, new object[] { "Horizontal", true});
				_ScanIndex = 4 ;
				Debug.Log ("Right");
				
			} else {
				GUI.DrawTexture (settingTextBgRecRight, videoSettingQualityButtonHoverTexture); 
			}			
		}

		GUI.DrawTexture (defaultKeyRec, settingTextBG);
		GUI.DrawTexture (defaultRecReset, settingTextBG);
		if (defaultKeyRec.Contains (Event.current.mousePosition) || 
		    defaultRecReset.Contains (Event.current.mousePosition)) {	
			if(Event.current.type == EventType.mouseDown){
				// Any running scan is cancelled first, so its result cannot land on top of the
				// restored defaults.
				if (TeamUtility.IO.InputManager.IsScanning) {
					TeamUtility.IO.InputManager.CancelScan();
				}
				SettingsConfig.instance.RestoreDefaultKeySettings();
			} else {
				GUI.DrawTexture (defaultRecReset, videoSettingQualityButtonHoverTexture); 
			}			
		} 
		
		if (settingTextBgRecForward.Contains (Event.current.mousePosition) ||
				forwardKeyRec.Contains (Event.current.mousePosition)) {	
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("change forward key.", bottomDescriptionStyle );
			}
		}
		if (settingTextBgRecBackward.Contains (Event.current.mousePosition) ||
		    backwardKeyRec.Contains (Event.current.mousePosition)) {	
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("change backward key.", bottomDescriptionStyle );
			}
		}
		if (settingTextBgRecLeft.Contains (Event.current.mousePosition) ||
		    leftKeyRec.Contains (Event.current.mousePosition)) {	
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("change left key.", bottomDescriptionStyle );
			}
		}
		if (settingTextBgRecRight.Contains (Event.current.mousePosition) ||
		    rightKeyRec.Contains (Event.current.mousePosition)) {	
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("change right key.", bottomDescriptionStyle );
			}
		}
		if (defaultKeyRec.Contains (Event.current.mousePosition) || 
		    defaultRecReset.Contains (Event.current.mousePosition)) {	
			enableBottomDescription (false);
			if(isBottomDescription == false){
				changeBottomDescription("Default Settings.", bottomDescriptionStyle );
			}
		}
		printText (defaultRecResetCaption, "d", virtualADNUfont);
		printText (defaultRecResetDesc, "Default Settings?", settingsTitleCaptionStyle);
		printText (rightRec, "RIGHT", settingsTitleCaptionStyle);
		printText (leftRec, "LEFT", settingsTitleCaptionStyle);
		printText (backwardRec, "BACKWARD", settingsTitleCaptionStyle);
		printText (forwardRec, "FORWARD", settingsTitleCaptionStyle);

		// The same key rectangles are passed as both text and caption boxes, so the scanning
		// texture is drawn behind the key name it replaces.
		ScanningKeyInput (Scanning, _ScanIndex, 
		                  forwardKeyRec, backwardKeyRec, leftKeyRec, rightKeyRec, settingsTitleCaptionStyle,
		                  forwardKeyRec, backwardKeyRec, leftKeyRec, rightKeyRec);
	}

	/// <summary>
	/// Reads the bound key names for all four directions, then, for index 1 to 4, swaps that row's
	/// name for "Scanning..." and draws the scanning texture behind it. Any index other than 0 to 4
	/// resets the _ScanIndex field to 0, so later passes show every key normally.
	/// </summary>
	public void ScanningKeyInput(bool Scanning, int index, Rect forwardTextRec, Rect backwardTextRec, Rect leftTextRec, Rect rightTextRec, GUIStyle keySettingsCaption,
	                             Rect forwardCaptionRec, Rect backwardCaptionRec, Rect leftCaptionRec, Rect rightCaptionRec){

		string forwardKN; 
		string backwardKN; 
		string leftKN; 
		string rightKN; 
		forwardKN = SettingsConfig.instance.GetKeyName ("Vertical", true );
		backwardKN = SettingsConfig.instance.GetKeyName ("Vertical", false );
		leftKN = SettingsConfig.instance.GetKeyName ("Horizontal", false );
		rightKN = SettingsConfig.instance.GetKeyName ("Horizontal", true );
		
		switch(index){
			case 0: 
					forwardKN = SettingsConfig.instance.GetKeyName ("Vertical", true );
					backwardKN = SettingsConfig.instance.GetKeyName ("Vertical", false );
					leftKN = SettingsConfig.instance.GetKeyName ("Horizontal", false );
					rightKN = SettingsConfig.instance.GetKeyName ("Horizontal", true );

			break;
			
			/////////////////////////
			case 1: 
			GUI.DrawTexture (forwardCaptionRec, settingsKeyScanning);
			forwardKN = "Scanning...";	
			break;

			////////////////////////
			case 2: 
			GUI.DrawTexture (backwardCaptionRec, settingsKeyScanning);
			backwardKN = "Scanning...";	
			break;

			///////////////////////
			case 3: 
			GUI.DrawTexture (leftCaptionRec, settingsKeyScanning);
			leftKN = "Scanning...";	
			break;

			////////////////////////
			case 4: 
			GUI.DrawTexture (rightCaptionRec, settingsKeyScanning);
			rightKN = "Scanning...";	
			break;
		
		default: 
			_ScanIndex = 0; 
			break;
		}

		printText (forwardTextRec, forwardKN, keySettingsCaption);
		printText (backwardTextRec, backwardKN, keySettingsCaption);
		printText (leftTextRec, leftKN, keySettingsCaption);
		printText (rightTextRec, rightKN, keySettingsCaption);

	}

	/// <summary>
	/// All text goes through GUI.Box, so the style's background, font and alignment apply to it.
	/// </summary>
	public void printText (Rect rect, string text, GUIStyle guistyle)
	{
		GUI.Box (rect, text, guistyle);
	}
	
	/// <summary>
	/// Each call draws another box in the same spot, so callers check isBottomDescription to avoid
	/// stacking two captions on one pass.
	/// </summary>
	public void changeBottomDescription (string desc, GUIStyle style)
	{		
		GUI.Box (new Rect (Screen.width/2-360, Screen.height/2+250, 50, 50), desc, style);
	}
	
	
	/// <summary>
	/// Initial state: overlay off, menu buttons and small indicator on, no panel open, default
	/// caption allowed. btnY uses integer division. Example: height 720 gives 720 - 90 - 5 = 625.
	/// With the default mapOffSetX, btnX is 20.
	/// </summary>
	private void initComponents(){
		show = false;
		showMinimap = false;
		smallMinimapIndicator = true;
		DialogBoxEnable = false;
		showMenubuttons = true;
		showSettings = false;
		showOtherSettings = false;
		showLocator = false;
		showHelp = false;
		changeKeyF = true;
		changeKeyB = true;
		changeKeyR = true;
		changeKeyL = true;
		_locatorCurrentIndex = 0;
		isBottomDescription = true;
		btnY = Screen.height - Screen.height/8 - 5;
		btnX = mapOffSetX + 10;
		buttonSize = 64;
		Scanning = false;
		_ScanIndex = 0;
	}

	public void enableBottomDescription(bool choice){
		isBottomDescription = choice; 
	}

	
	public void enableMinimap(bool choice){
		showMinimap = choice;
	}
	
	/// <summary>
	/// Clearing show stops OnGUI from drawing anything. The level change to build scene 0 goes
	/// through AutoFade with a white fade, and the object named "HUD" is destroyed. The flags
	/// persist with this object, so show stays false after the load.
	/// </summary>
	private void leaveVirtualTour()
	{
		show = false; 
		showMenubuttons = false;
		DialogBoxEnable = false;
		Debug.Log("exit");
		
		AutoFade.LoadLevel(0,2,1,Color.white);
		Destroy (GameObject.Find ("HUD"));

	}
	
	public void enableshowMenubuttons(bool choice){
		showMenubuttons = choice; 
	}
	/// <summary>
	/// Opening or closing help, the locator, the dialog or the settings menu always hides the full
	/// minimap. Callers restore it from minimapWasShown where needed.
	/// </summary>
	public void enableHelp(bool choice){
		showHelp = choice;
		enableMinimap (false);
		
	}

	/// <summary>
	/// Opening or closing both reset the image index and GUILocator's current landmark, so the
	/// locator always reopens on its first entry.
	/// </summary>
	public void enableLocator(bool choice){
		showLocator = choice;
		indexLocatorImg = 0;
		GUILocator.instance._currentLandmark = 0;
		enableMinimap(false);
	}

	public void enableDialogBox(bool choice){
		DialogBoxEnable = choice;
		enableMinimap (false);

	}
	/// <summary>
	/// Matched by exact string; an unknown name changes no sub-page. Every call, even with choice
	/// false, hides the settings list. This is why the back button calls enableSettingMenu(true)
	/// after clearing the sub-pages.
	/// </summary>
	public void enableSettings(string component, bool choice){
		if (component == "audio") {
			audioSettings = choice;
		} if (component == "video") {
			videoSettings = choice;
		} if (component == "key"){
			keySettings = choice;
		} 
		showOtherSettings = false;
	}
	/// <summary>
	/// Shows or hides the settings panel and its list together.
	/// </summary>
	public void enableSettingMenu(bool choice){
		showSettings = choice;	
		showOtherSettings = choice;
		enableMinimap (false);

	}
	/// <summary>
	/// Minimap state saved by the panel and leave buttons before they hide things. The back button
	/// and CANCEL read it.
	/// </summary>
	bool minimapWasShown;
	public bool checkMinimapStatus(){
		return showMinimap;
	}
	/// <summary>
	/// false sets Time.timeScale to 0, which also freezes Time.time and therefore the blink cycle.
	/// true sets it to 1. The same value enables or disables the small minimap indicator and the
	/// Player's MouseLook component, which needs Player to have been found and to carry MouseLook.
	/// </summary>
	public void enableOtherComponents(bool choice){
		if(choice == true){
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0;
		}
		smallMinimapIndicator = choice;
		Player.GetComponent<MouseLook>().enabled = choice;
		
	}
}
