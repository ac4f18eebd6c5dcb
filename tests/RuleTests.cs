/*
 * Checks the boundary cases the job tests rest on, driving the scenes through Game the same way:
 * inputs that are refused, paging limits, panels that hide and restore each other, a failed
 * download, and settings carried across scene loads. Each test starts its own scene, and
 * Game.Start clears PlayerPrefs, so tests share no saved state.
 */
using TeamUtility.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
	public class RuleTests
	{
		static bool Shows(string draw) { return Game.Screen.Contains(draw); }

		[Fact]
		public void KeyScanRefusesMouseAndJoystickKeysTimesOutWhilePausedAndIsCancelledByBack()
		{
			Game.Tour();
			// Mouse1 and JoystickButton3 leave the scan running. Time is paused while it runs.
			Game.Run("click 180 650", "click 150 350", "click 100 250", "mouse 700 600", "key Mouse1", "key JoystickButton3");
			Assert.True(InputManager.IsScanning && Shows("\"Scanning...\""));
			Assert.Equal(0, Time.timeScale);
			// The scan ends by itself within 10 seconds, even while paused, and the old UpArrow
			// binding remains.
			Game.Run("wait 10");
			Assert.False(InputManager.IsScanning);
			Assert.True(Shows("Box 295,232,215,38 \"UpArrow\""));
			// Going back while scanning cancels the scan, so K binds nothing.
			Game.Run("click 100 250", "click 60 480", "key K");
			Assert.False(InputManager.IsScanning);
			Assert.Equal("UpArrow", SettingsConfig.instance.GetKeyName("Vertical", true));
		}

		[Fact]
		public void HelpPagingStopsAtBothEndsAndReopensOnPageOne()
		{
			Game.Tour();
			// On the first page, the previous button keeps the index at 1. Four next clicks stop
			// at 3, and reopening the help starts at page one.
			Game.Run("click 100 650", "click 20 350");
			Assert.Equal(1, GUIHelp.instance._currentIndex);
			Game.Run("click 1150 350", "click 1150 350", "click 1150 350", "click 1150 350");
			Assert.Equal(3, GUIHelp.instance._currentIndex);
			Game.Run("click 60 480", "click 100 650");
			Assert.True(Shows("\"Walk with the arrow keys"));
		}

		[Fact]
		public void NpcDialogHidesUnderAPanelReturnsOnBackAndAStandingNpcStaysPut()
		{
			Game.Tour();
			Game.Run("enter npcGuard");
			Assert.True(NPC_Disabler.instance.usingNPC && Shows("\"Good day! Visitors sign in at the Office of the Registrar.\""));
			Vector3 guard = Game.Find("npcGuard").transform.position;
			// Opening help hides the guard's dialog, and back brings it back.
			Game.Run("click 100 650");
			Assert.False(NPC_Interface.instance.showNPCDialog);
			Game.Run("click 60 480");
			Assert.True(NPC_Interface.instance.showNPCDialog);
			Game.Run("leave npcGuard", "wait 3");
			Assert.False(NPC_Disabler.instance.usingNPC);
			// After leaving, the guard ends its talk without moving.
			Assert.Equal(guard, Game.Find("npcGuard").transform.position);
		}

		[Fact]
		public void InfoBoardLeavesThePosterSlotOfAFailedDownloadEmpty()
		{
			Game.Start(2);
			string poster1 = Game.FileUrl("poster1.png"), poster3 = Game.FileUrl("poster3.png");
			// The second poster URL points to a file that doesn't exist. Its slot at x 430 draws
			// nothing, and Host.Errors gets the null texture error.
			BulletinXMLParser.instance.xmlDocument = Game.Posters(poster1, poster1.Replace("poster1", "missing"), poster3);
			Game.Run("wait 9", "enter InfoBoard");
			Assert.True(Shows("DrawTexture 230,210,180,250 " + poster1) && Shows("DrawTexture 630,210,180,250 " + poster3));
			Assert.False(Shows("DrawTexture 430,210,180,250 file:"));
			Assert.Contains("null texture passed to GUI.DrawTexture", Host.Errors);
		}

		[Fact]
		public void SignPostStaysHiddenWhileALandmarkPanelIsOpen()
		{
			Game.Tour();
			Game.Run("enter Library", "enter RegistrarSign");
			Assert.False(Shows("[TextStyle]"));
			Game.Run("click 1200 40");
			// Closing the landmark panel while still inside the sign's trigger makes the sign's
			// text appear.
			Assert.True(Shows("\"Office of the Registrar\" [TextStyle]"));
		}

		[Fact]
		public void FStopsAGuideTalkAndGivesControlBack()
		{
			Game.TutorialToGuides();
			GameObject player = Game.Find("Player");
			// F at six seconds ends the talk and gives back movement, mouse look and the listener.
			Game.Run("enter GUIboy", "wait 6", "key F");
			Assert.True(player.GetComponent<PlayerMovement>().enabled && player.GetComponent<MouseLook>().enabled);
			Assert.True(player.GetComponentInChildren<AudioListener>().enabled);
			Game.Run("wait 15");
			Assert.False(Shows("DrawTexture 600,75,400,400"));
			Assert.True(player.GetComponent<PlayerMovement>().enabled);
			// Tut1 stays false after the skip, so BoyExit still refuses even though Tut2 is set.
			Assert.False(TutorialManager.instance.Tut1);
			Game.Run("leave GUIboy", "enter Locatorboy", "wait 55", "leave Locatorboy", "enter BoyExit", "wait 1");
			Assert.True(TutorialManager.instance.Tut2);
			Assert.True(Shows("\"Talk to my two friends first, then come back to me.\""));
		}

		[Fact]
		public void KeptSettingsTakeTheNewPlayerWhenTheTutorialLoadsTheTourAgain()
		{
			Game.Tour();
			// The same clicks as the audio test set the effects volume to 0.75; two backs then
			// close the settings.
			Game.Run("click 180 650", "click 150 230", "click 427 310", "click 60 480", "click 60 480");
			// Confirming leave loads the title. A click there fades to scene 1 within the 3-second
			// wait.
			Game.Run("click 300 650", "click 200 285", "wait 8", "click 640 360", "wait 3");
			Assert.Equal(1, Application.loadedLevel);
			Game.StepsToGuides();
			Game.Run("enter GUIboy", "wait 50", "leave GUIboy", "enter Locatorboy", "wait 55", "leave Locatorboy", "enter BoyExit", "wait 20");
			Assert.Equal(2, Application.loadedLevel);
			// The tour reached through the tutorial is expected to give its player the kept 0.75.
			Assert.Equal(0.75f, Game.Find("Player").audio.volume, 2);
		}

		[Fact]
		public void AirborneThePlayerKeepsItsTakeOffVelocity()
		{
			Game.Tour();
			Game.Run("key Space", "hold UpArrow", "wait 0.5");
			// After Space, half a second of UpArrow leaves z at 60; forward movement resumes only
			// after landing.
			Assert.Equal(60, Game.Player.z);
			Game.Run("wait 1", "release UpArrow");
			Assert.True(Game.Player.z > 62);
		}
	}
}
