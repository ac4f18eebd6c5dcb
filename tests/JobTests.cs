/*
 * Runs each scene of the example through Game's helpers. Start, Tour and TutorialToGuides load a
 * scene by index and clear saved PlayerPrefs unless asked to keep them. Run then feeds the
 * player's commands: clicks, mouse moves, keys, trigger enters and leaves, and waits. Each test
 * asserts on the recorded draw lines in Game.Screen, on scene objects found by name, and on engine
 * globals such as Application.loadedLevel and Time.timeScale. Waits add up, so a check's moment is
 * the sum of the waits before it, counted from Start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>One test a job, each driven the way the player drives it.</summary>
	public class JobTests
	{
		/// <summary>
		/// A substring match against every recorded draw line, so the first words of a long message
		/// are enough to find it.
		/// </summary>
		static bool Shows(string draw) { return Game.Screen.Contains(draw); }

		[Fact]
		public void TitleClickFadesToTheTutorial()
		{
			// Scene 0 is the title. The fade is expected at half alpha one second after the click,
			// and scene 1 is loaded by 2.1 seconds.
			Game.Start(0);
			Game.Run("click 100 100", "wait 1");
			Assert.Contains("DrawTexture 0,0,1280,720 AutoFade alpha=0.5", Game.Screen);
			Game.Run("wait 1.1");
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void TutorialStepsShowInTurnAndWaitForMouseAndArrowKey()
		{
			Game.Start(1);
			Game.Run("wait 2");
			// The step boxes stack 70 apart at y 93, 163, 233, 303 and 373, one per message.
			Assert.True(Shows("\"Welcome to the virtual campus tour!\"") && Shows("Box 35,93,350,51 \"Welcome!\""));
			Game.Run("wait 6");
			Assert.True(Shows("\"Move your mouse to look around.\"") && Shows("Box 35,163,350,51 \"Move your mouse.\""));
			Game.Run("wait 12");
			Assert.Equal(2, TutorialNumber());
			Game.Run("mouse 700 360", "wait 2");
			Assert.True(Shows("\"Good! Now let's walk.\""));
			Game.Run("wait 7");
			Assert.True(Shows("\"Use the arrow keys to move.\"") && Shows("Box 35,233,350,51"));
			// The step number is still 3 after W, and the praise is checked only after UpArrow.
			Game.Run("wait 6", "key W", "wait 5");
			Assert.Equal(3, TutorialNumber());
			Game.Run("key UpArrow", "wait 1");
			Assert.True(Shows("\"Great, you can walk!\""));
			Game.Run("wait 8");
			Assert.True(Shows("\"Right click to free the pointer, left click to look around again.\"") && Shows("Box 35,303,350,51"));
			Game.Run("wait 10");
			Assert.True(Shows("\"Ask the people around you: they will show you the tour.\"") && Shows("Box 35,373,350,51"));
			// This flag is what Game.StepsToGuides waits for; the guide tests depend on it.
			Assert.True(TutorialManager.instance.enableNPC);
		}

		static int TutorialNumber()
		{
			// Reads the non-public instance field by reflection. If the field is renamed, GetField
			// returns null and the GetValue call throws.
			return (int)typeof(TutorialManager).GetField("TutorialNumber", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(TutorialManager.instance);
		}

		[Fact]
		public void HudGuideRunsItsFiveStepsAndSetsTut1()
		{
			Game.TutorialToGuides();
			// Image checks land at 6, 16, 25 and 38 seconds after entering, and movement is off
			// while the guide talks.
			Game.Run("enter GUIboy", "wait 6");
			Assert.True(Shows("DrawTexture 600,75,400,400 buttons"));
			Assert.False(Game.Find("Player").GetComponent<PlayerMovement>().enabled);
			Game.Run("wait 10");
			Assert.True(Shows("DrawTexture 600,75,400,400 map"));
			Game.Run("wait 9");
			Assert.True(Shows("DrawTexture 600,75,400,400 disableMap"));
			Game.Run("wait 13");
			Assert.True(Shows("DrawTexture 600,75,400,400 helpNSettings"));
			// Tut1 is still false on the last image. It turns true only after the thank-you line,
			// 50 seconds in, when movement is back.
			Assert.False(TutorialManager.instance.Tut1);
			Game.Run("wait 7");
			Assert.True(Shows("\"That's it! you can also talk to my friend over there for more info. Thanks!\""));
			Game.Run("wait 5");
			Assert.True(TutorialManager.instance.Tut1);
			Assert.True(Game.Find("Player").GetComponent<PlayerMovement>().enabled);
		}

		[Fact]
		public void LocatorGuideRunsItsFiveStepsWithAnimationsAndSetsTut2()
		{
			Game.TutorialToGuides();
			Animation animation = Game.Find("Locatorboy").animation;
			Game.Run("enter Locatorboy");
			// Each tuple is the wait since the previous check, the image then drawn and the clip
			// the guide should play. The checks land at 7, 15, 24 and 33 seconds.
			foreach (var (wait, image, clip) in new[] { (7f, "locatr", "NPC_Talk"), (8f, "intrface", "NPC_ScratchHead"),
				(9f, "btnFunctions", "NPC_LookWatch"), (9f, "minimapNtravel", "NPC_Talk") })
			{
				Game.Run("wait " + wait);
				// The image or clip name is passed as the failure message, so a failure names its
				// step.
				Assert.True(Shows("DrawTexture 600,75,400,400 " + image), image);
				Assert.True(animation.IsPlaying(clip), clip);
			}
			Assert.False(TutorialManager.instance.Tut2);
			// At 47 seconds the guide is idle and Tut2 is set. Mouse look returns by 55 seconds,
			// which is why other tests wait 55 at Locatorboy.
			Game.Run("wait 14");
			Assert.True(animation.IsPlaying("NPC_idle"));
			Assert.True(TutorialManager.instance.Tut2);
			Game.Run("wait 8");
			Assert.True(Game.Find("Player").GetComponent<MouseLook>().enabled);
		}

		[Fact]
		public void GuideBoyShowsItsMessageOnceTheGuidesAreEnabled()
		{
			Game.Start(1);
			// Before the guides are enabled this trigger shows nothing. TutorialToGuides then
			// restarts scene 1 and walks it to the guides.
			Game.Run("enter boy", "wait 1");
			Assert.False(Shows("Old Library"));
			Game.Run("leave boy");
			Game.TutorialToGuides();
			Game.Run("enter boy", "wait 1");
			Assert.True(Shows("\"Hi! I am always here at the Old Library if you need me.\""));
		}

		[Fact]
		public void BoyExitCongratulatesOnceBothGuidesAreDoneThenLoadsTheTour()
		{
			Game.TutorialToGuides();
			Game.Run("enter BoyExit", "wait 1");
			Assert.True(Shows("\"Talk to my two friends first, then come back to me.\""));
			// The waits of 50 seconds at GUIboy and 55 at Locatorboy let both talks end, as traced
			// in the two guide tests, so both flags are set when the player returns.
			Game.Run("leave BoyExit", "enter GUIboy", "wait 50", "leave GUIboy", "enter Locatorboy", "wait 55", "leave Locatorboy", "enter BoyExit", "wait 1");
			Assert.True(Shows("\"Congratulations! now you know the basics"));
			Game.Run("wait 14");
			Assert.Equal(1, Application.loadedLevel);
			// The tour loads 14 to 16.5 seconds after the congratulation.
			Game.Run("wait 2.5");
			Assert.Equal(2, Application.loadedLevel);
		}

		[Fact]
		public void EscapeSkipsThroughLoadingSceneToTheTourOnce()
		{
			Game.Start(1);
			// Escape is expected to reach scene 3 by 2.1 seconds and the tour, scene 2, after 3.5
			// more.
			Game.Run("key Escape", "wait 2.1");
			Assert.Equal(3, Application.loadedLevel);
			Game.Run("wait 3.5");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Null(Game.Find("TutorialManager"));
			GameObject flight = Game.Find("FlightCamera");
			Game.Run("wait 5");
			// The flight camera must be the same object five seconds later.
			Assert.Same(flight, Game.Find("FlightCamera"));
			// Scene 4 also leads to the tour within the same 2.1 seconds.
			Game.Start(4);
			Game.Run("wait 2.1");
			Assert.Equal(2, Application.loadedLevel);
		}

		[Fact]
		public void TourLoadingFallsBackToTheBundledXmlAndSpinsUntilEverythingIsIn()
		{
			Game.Start(2);
			Game.Run("wait 1");
			// Game.Log holds the console output since Game.Start redirected it. The loader is
			// expected to log an ERROR line and then load the bundled XML.
			Assert.Contains("ERROR: ", Game.Log.ToString());
			Assert.Contains("Loaded: virtualBELLAZO.xml", Game.Log.ToString());
			Assert.True(Shows("DrawTexture 550,270,180,180 loadingBG") && Shows("loadingTexture2 rotated="));
			// At one second the spinner is drawn and the info board doesn't exist yet. By 2.1
			// seconds loading has ended.
			Assert.True(Loading.instance.loading);
			Assert.Null(Game.Find("InfoBoard"));
			Game.Run("wait 1.1");
			Assert.False(Loading.instance.loading);
			Assert.NotNull(Game.Find("InfoBoard"));
			Assert.Equal(new[] { "Four Pillars", "Xavier Hall", "Library", "Chapel" }, GUILocator.instance.landmarks);
			Assert.True(Game.Find("Music1").audio.isPlaying);
			// The error above went only to the console; Host.Errors stays empty.
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void IntroFlightHoldsThePlayerUntilSixSecondsAfterLoading()
		{
			Game.Start(2);
			GameObject player = Game.Find("Player");
			Camera flight = Game.Find("FlightCamera").GetComponent<Camera>();
			Game.Run("wait 2.2");
			Assert.True(flight.enabled && flight.animation.isPlaying);
			// Loading ends by about 2.1 seconds, so 7.7 and 8.2 seconds bracket the six-second
			// hold. Game.Tour's 9 seconds lies past it.
			Game.Run("wait 5.5");
			Assert.False(player.GetComponent<PlayerMovement>().enabled || GUIManager.instance.show);
			Game.Run("wait 0.5");
			Assert.True(player.GetComponent<PlayerMovement>().enabled && player.GetComponentInChildren<Camera>().enabled);
			Assert.False(flight.enabled);
			Assert.True(Shows("DrawTexture 20,625,64,64 btnLocatorNormal"));
		}

		[Fact]
		public void ArrowsWalkSpaceJumpsAndTheMouseTurnsWhileLocked()
		{
			Game.Tour();
			Game.Run("hold UpArrow", "wait 1", "release UpArrow");
			// The player starts at z 60; one second of UpArrow is expected to reach 66.12, to two
			// decimals.
			Assert.Equal(66.12f, Game.Player.z, 2);
			Game.Run("key Space", "wait 0.2");
			// Above 1 at 0.2 seconds and back at 0 by 1.2 seconds.
			Assert.True(Game.Player.y > 1);
			Game.Run("wait 1");
			Assert.Equal(0, Game.Player.y);
			Game.Run("mouse 658 360", "wait 1", "hold D", "wait 1", "release D");
			Assert.Equal((300, 60), (Math.Round(Game.Player.x), Math.Round(Game.Player.z)));
			// With the cursor unlocked, the mouse move and D hold end at (300, 54) instead of
			// (300, 60).
			Game.Run("key Escape");
			Assert.False(Screen.lockCursor);
			Game.Run("mouse 700 360", "wait 1", "hold D", "wait 1", "release D");
			Assert.Equal((300, 54), (Math.Round(Game.Player.x), Math.Round(Game.Player.z)));
			Game.Run("click 700 300");
			Assert.True(Screen.lockCursor);
		}

		[Fact]
		public void MinimapPlacesThePlayerAndBlinksTheChosenLandmark()
		{
			Game.Tour();
			Game.Run("click 240 650");
			// The minimap button draws the map group, with the player's icon placed at x 105.16.
			Assert.True(Shows("Group 10,390,300,200 [miniMap]") && Shows("Box 105.16,510,100,100 \"\" [playerIcon]"));
			Game.Run("click 50 650", "click 100 301", "click 730 480");
			Assert.Equal(4, GUIManager.instance._locatorCurrentIndex);
			Game.Run("wait 1");
			// Two samples one second apart must differ, so the pointer blinks whichever phase the
			// first sample hits.
			bool first = Shows("DrawTexture 194,540,31,46 landmarkPointerTexture");
			Game.Run("wait 1");
			Assert.NotEqual(first, Shows("DrawTexture 194,540,31,46 landmarkPointerTexture"));
			Game.Run("hold DownArrow", "wait 1", "release DownArrow");
			Vector3 hud = Game.Find("HUD").transform.position;
			// After walking backwards the HUD is expected to track the player in x and z at a
			// fixed height of 500.
			Assert.Equal((Game.Player.x, 500f, Game.Player.z), (hud.x, hud.y, hud.z));
		}

		[Fact]
		public void LocatorListsLandmarksShowsThePictureAndFastTravels()
		{
			Game.Tour();
			Game.Run("click 50 650");
			foreach (string title in new[] { "Four Pillars", "Xavier Hall", "Library", "Chapel" })
				Assert.True(Shows("\"" + title + "\" [gui]"));
			// An open locator pauses time. Travelling closes it and sets the time scale back to 1.
			Assert.Equal(0, Time.timeScale);
			Game.Run("click 100 269");
			Assert.True(Shows("DrawTexture 412,188,540,330 LibraryPicture"));
			Game.Run("click 450 480");
			Assert.Equal(Game.Find("LibraryTravelPoint").transform.position, Game.Player);
			Assert.False(GUIManager.instance.showLocator);
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void HelpPagesThroughImagesAndDescriptions()
		{
			Game.Start(2);
			string url = Game.FileUrl("walking.png");
			XMLParser.instance.xmlDocument = Game.Xml("virtualBELLAZO.xml", ("http://campus-tour.example/xml/help/walking.png", url));
			Game.Run("wait 9", "click 100 650");
			Assert.True(Shows("DrawTexture 90,190,414,234 " + url) && Shows("\"Walk with the arrow keys"));
			Game.Run("click 1150 350");
			// The second page draws tmpImg instead of a downloaded texture.
			Assert.True(Shows("DrawTexture 90,190,414,234 tmpImg") && Shows("\"The minimap button shows where you are"));
			Game.Run("click 1150 350");
			Assert.True(Shows("\"The locator lists every landmark"));
		}

		[Fact]
		public void AudioSettingsApplyToListenerSfxAndMusic()
		{
			Game.Tour();
			Game.Run("click 180 650", "click 150 230", "click 329 260", "click 427 310", "click 590 340");
			// These clicks set the listener to 0.25 and the player's effects volume to 0.75. The
			// last click mutes all six music sources.
			Assert.Equal(0.25f, AudioListener.volume, 2);
			Assert.Equal(0.75f, Game.Find("Player").audio.volume, 2);
			for (int i = 1; i <= 6; i++) Assert.Equal(0, Game.Find("Music" + i).audio.volume);
			Assert.True(Shows("Box 500,232,65,38 \"25\"") && Shows("Box 580,332,39,38 \"d\""));
			// A second click at the same spot turns the music back on, checked on the last source.
			Game.Run("click 590 340");
			Assert.Equal(1, Game.Find("Music6").audio.volume);
			Game.Run("click 60 480");
			// After 60,480 the screen shows CTRLS SETTINGS, time stays paused and mouse look stays
			// off.
			Assert.True(Shows("\"CTRLS SETTINGS\"") && Time.timeScale == 0);
			Assert.False(Game.Find("Player").GetComponent<MouseLook>().enabled);
		}

		[Fact]
		public void VideoSettingsApplyFieldOfViewAndQuality()
		{
			Game.Tour();
			Camera camera = Game.Find("Player").GetComponentInChildren<Camera>();
			BloomAndLensFlares bloom = camera.GetComponent<BloomAndLensFlares>();
			Game.Run("click 180 650", "click 150 290", "click 280 260");
			Assert.Equal(30, camera.fieldOfView);
			Game.Run("click 475 260", "click 480 340");
			// The two slider clicks give fields of view of 30 and 79.74.
			Assert.Equal(79.74f, camera.fieldOfView, 2);
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.False(bloom.enabled);
			Game.Run("click 300 340");
			// Each quality click sets the quality level and the bloom's state, threshold and
			// iterations together.
			Assert.Equal((1, true, 0.73f, 3), (QualitySettings.GetQualityLevel(), bloom.enabled, bloom.bloomThreshhold, bloom.bloomBlurIterations));
			Game.Run("click 100 340");
			Assert.Equal((2, 0.5f, 2), (QualitySettings.GetQualityLevel(), bloom.bloomThreshhold, bloom.bloomBlurIterations));
		}

		[Fact]
		public void ControlSettingsBindScannedKeysSaveThemAndLoadThemNextStart()
		{
			Game.Tour();
			Game.Run("click 180 650", "click 150 350", "click 100 250");
			Assert.True(Shows("Box 295,232,215,38 \"Scanning...\""));
			// Clicking a slot starts a scan, and the next key pressed becomes the binding shown in
			// that slot.
			Game.Run("key K");
			Assert.True(Shows("Box 295,232,215,38 \"K\""));
			// Backspace while scanning the second slot empties it.
			Game.Run("click 600 250", "key Backspace");
			Assert.True(Shows("Box 765,232,215,38 \"\""));
			Game.Run("click 60 480");
			// Leaving the page saves the configuration as a PlayerPrefs string.
			Assert.Contains("positive=\"K\"", PlayerPrefs.GetString("ControlsMenu.InputConfig"));
			// keepPrefs keeps the prefs file, so the new tour starts with the saved bindings. With
			// K bound, one second of K moves the player exactly as UpArrow does.
			Game.Tour(keepPrefs: true);
			Assert.Equal(KeyCode.None, InputManager.GetAxisConfiguration("Keyboard", "Horizontal").negative);
			Game.Run("hold K", "wait 1", "release K");
			Assert.Equal(66.12f, Game.Player.z, 2);
			Game.Run("click 180 650", "click 150 350", "click 800 350");
			// The click at 800,350 shows UpArrow and LeftArrow again and keeps A as the
			// alternative negative key.
			Assert.True(Shows("Box 295,232,215,38 \"UpArrow\"") && Shows("Box 765,232,215,38 \"LeftArrow\""));
			Assert.Equal(KeyCode.A, InputManager.GetAxisConfiguration("Keyboard", "Horizontal").altNegative);
		}

		[Fact]
		public void LeaveDialogCancelsOrConfirmsAndTheTutorialButtonLoadsTheTutorial()
		{
			Game.Tour();
			Game.Run("click 300 650");
			// The leave button opens a dialog and pauses time. Cancel at 350,285 closes it and
			// resumes time.
			Assert.True(Shows("Box 170,274,121,27 \"CONFIRM\"") && Time.timeScale == 0);
			Game.Run("click 350 285");
			Assert.False(GUIManager.instance.DialogBoxEnable);
			Assert.True(Shows("DrawTexture 280,625,64,64 btnMainMenuNormal") && Time.timeScale == 1);
			// Confirm at 200,285 loads the title, scene 0, by 2.1 seconds.
			Game.Run("click 300 650", "click 200 285", "wait 2.1");
			Assert.Equal(0, Application.loadedLevel);
			Game.Tour();
			Game.Run("mouse 10 650");
			// Hovering swaps in the hover texture at x -45. A click loads the tutorial without any
			// wait.
			Assert.True(Shows("DrawTexture -45,625,64,64 btnTutorialHover"));
			Game.Run("click 10 650");
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void LandmarkPanelPausesShowsTextThenPictureAndCloses()
		{
			Game.Tour();
			Game.Run("enter Library");
			// The landmark panel pauses time and shows the title and text. 1200,140 switches to
			// the picture, 70,140 switches back and 1200,40 closes the panel.
			Assert.True(Shows("Label 50,115,1180,510 \"Library\"") && Shows("TextArea 50,200,1180,390 \"The library keeps"));
			Assert.Equal(0, Time.timeScale);
			Game.Run("click 1200 140");
			Assert.True(Shows("DrawTexture 50,200,1180,390 landmarkPicture"));
			Game.Run("click 70 140");
			Assert.True(Shows("TextArea 50,200,1180,390"));
			Game.Run("click 1200 40");
			Assert.False(LandmarkInterface.instance.isEnabled);
			// Passing through another landmark trigger after closing leaves time running, the
			// cursor locked and mouse look on.
			Game.Run("enter Chapel", "leave Chapel");
			Assert.Equal(1, Time.timeScale);
			Assert.True(Screen.lockCursor && Game.Find("Player").GetComponent<MouseLook>().enabled);
		}

		[Fact]
		public void NoticeBoardsShowPostersAndDepartmentRows()
		{
			Game.Start(2);
			string[] urls = { Game.FileUrl("poster1.png"), Game.FileUrl("poster2.png"), Game.FileUrl("poster3.png") };
			// Swapped before any wait, like the help XML, so the board loads local file URLs. Its
			// slots sit at x 230, 430 and 630.
			BulletinXMLParser.instance.xmlDocument = Game.Posters(urls[0], urls[1], urls[2]);
			Game.Run("wait 9", "enter InfoBoard");
			Assert.True(Shows("DrawTexture 230,210,180,250 " + urls[0]) && Shows("DrawTexture 630,210,180,250 " + urls[2]));
			Assert.True(Shows("\"Announcements\""));
			Game.Run("click 1200 40");
			Assert.False(BulletinBoardInterface.instance.isEnabled);
			Game.Run("leave InfoBoard", "enter DeptBoard");
			Assert.True(Shows("Box 140,285,718,35 \"College of Business - beside the Chapel\""));
			// Leaving the department board's trigger hides the panel and leaves time running.
			Game.Run("leave DeptBoard");
			Assert.False(BulletinBoardInterface.instance.isEnabled);
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void NpcsPatrolThenStopFaceThePlayerAndTalkWithSfxMuted()
		{
			Game.Tour();
			GameObject walker = Game.Find("npcWalker");
			NavMeshAgent agent = walker.GetComponent<NavMeshAgent>();
			Transform[] waypoints = walker.GetComponent<NPC_Instance>().destination;
			List<int> route = new List<int>();
			// Game.Run sits in the loop's increment, so the destination is sampled before each
			// wait: 60 samples over 30 seconds.
			for (int i = 0; i < 60; i++, Game.Run("wait 0.5"))
			{
				// Adding 1 makes waypoints count from 1. A destination matching no waypoint gives
				// 0.
				int heading = Array.FindIndex(waypoints, w => w.position.Equals(agent.destination)) + 1;
				// Only changes of heading are kept, so the route lists each waypoint visit once.
				if (route.Count == 0 || route[route.Count - 1] != heading) route.Add(heading);
			}
			Assert.True(route.Count >= 4);
			// The first three headings must each be followed by w % 3 + 1. For example, the route
			// [2, 3, 1, 2] maps [2, 3, 1] to [3, 1, 2], which equals its second to fourth entries.
			Assert.Equal(route.Skip(1).Take(3), route.Take(3).Select(w => w % 3 + 1));
			Game.Run("enter npcWalker", "wait 0.5");
			Vector3 stopped = walker.transform.position;
			Assert.True(walker.animation.IsPlaying("NPC_Talk"));
			Assert.True(Shows("\"Hello! The library is open until eight in the evening.\""));
			// Talking sets the player's effects volume to 0. Leaving restores 0.3 within 1.5
			// seconds.
			Assert.Equal(0, Game.Find("Player").audio.volume);
			Game.Run("wait 2");
			Assert.Equal(stopped, walker.transform.position);
			Game.Run("leave npcWalker", "wait 1.5");
			Assert.Equal(0.3f, Game.Find("Player").audio.volume);
			Assert.False(NPC_Interface.instance.showNPCDialog);
			Assert.True(walker.animation.IsPlaying("NPC_Walk"));
			Assert.NotEqual(stopped, walker.transform.position);
			// Entering and leaving the guard while the walker's trigger is still occupied keeps
			// the walker's dialog on screen.
			Game.Run("enter npcWalker", "enter npcGuard", "leave npcGuard");
			Assert.True(Shows("\"Hello! The library is open until eight in the evening.\""));
			// The volume comes back only after both triggers are left.
			Game.Run("enter npcGuard", "leave npcWalker", "leave npcGuard", "wait 1.5");
			Assert.Equal(0.3f, Game.Find("Player").audio.volume);
		}

		[Fact]
		public void SignPostsShowTheOfficeOrTheHintWhileInside()
		{
			Game.Tour();
			Game.Run("enter RegistrarSign");
			Assert.True(Shows("Box 320,180,500,250 \"Office of the Registrar\" [TextStyle]"));
			Game.Run("leave RegistrarSign", "enter HintSign");
			Assert.True(Shows("\"move to sign post to view information\""));
			Game.Run("leave HintSign");
			Assert.False(Shows("[TextStyle]"));
		}

		[Fact]
		public void SoundtracksCrossfadeAcrossSourcesAndATriggerInterrupts()
		{
			Game.Tour();
			AudioSource[] music = new AudioSource[6];
			for (int i = 0; i < 6; i++) music[i] = Game.Find("Music" + (i + 1)).audio;
			Assert.Equal("Campus Theme", music[0].clip.name);
			Game.Run("wait 12");
			Assert.Equal("Morning Walk", music[1].clip.name);
			Assert.InRange(music[1].volume, 0.2f, 0.8f);
			// Two seconds into the crossfade the two volumes sum to 1, to three decimals.
			Assert.Equal(1, music[0].volume + music[1].volume, 3);
			Game.Run("wait 2", "enter ChapelBells", "wait 1.1");
			// The bells trigger plays on the third source and stops the second; leaving swaps them
			// back.
			Assert.Equal(("Chapel Bells", true, false), (music[2].clip.name, music[2].isPlaying, music[1].isPlaying));
			Game.Run("leave ChapelBells", "wait 1.1");
			Assert.Equal((true, false), (music[1].isPlaying, music[2].isPlaying));
			Game.Run("wait 14");
			Assert.Equal("Evening Song", music[2].clip.name);
			Game.Start(2);
			// The list is replaced before any wait, so the new tour plays these: seven clips are
			// built with 3 and the last with 20.
			SoundManager.instance.Soundtracks = Enumerable.Range(1, 8).Select(i => new AudioClip("Track" + i, i < 8 ? 3 : 20)).ToArray();
			Game.Run("wait 12");
			// Game.Start loaded the scene again, so the sources are looked up again instead of
			// using the old array.
			for (int i = 0; i < 6; i++) music[i] = Game.Find("Music" + (i + 1)).audio;
			Assert.Equal(("Track7", "Track8"), (music[0].clip.name, music[1].clip.name));
		}
	}
}
