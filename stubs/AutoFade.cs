// Replacement for the community AutoFade script, written from its callers in src/ (titleContinue,
// tutorialSkip, TutorialNpcInstance, LoadVirtualBELLAZO, Loadtutorial, GUIManager): a full-screen
// colour fades in over fadeOutTime, the level loads, then the colour fades out over fadeInTime, in
// scaled time. Its object is kept across the load and destroyed at the end. A call while a fade
// runs is ignored.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade running;
	Texture2D blank;
	Color color;
	float alpha;

	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (running != null) return;
		GameObject fader = new GameObject("AutoFade");
		DontDestroyOnLoad(fader);
		running = fader.AddComponent<AutoFade>();
		running.color = color;
		running.blank = new Texture2D(1, 1) { name = "AutoFade" };
		running.StartCoroutine(running.Fade(level, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(int level, float fadeOutTime, float fadeInTime)
	{
		while (alpha < 1)
		{
			alpha = Mathf.Clamp(alpha + Time.deltaTime / fadeOutTime, 0, 1);
			yield return null;
		}
		Application.LoadLevel(level);
		yield return null;
		while (alpha > 0)
		{
			alpha = Mathf.Clamp(alpha - Time.deltaTime / fadeInTime, 0, 1);
			yield return null;
		}
		Destroy(gameObject);
	}

	void OnGUI()
	{
		GUI.depth = -1000;
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blank);
	}
}
