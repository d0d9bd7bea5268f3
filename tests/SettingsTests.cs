/*
 * Checks the settings screen. The sound sliders change the volumes at once but save them only on
 * the next frame, and a new AudioManager reads them back. The language buttons cycle through two
 * languages and the choice survives a new Settings object. The tutorial button swaps the settings
 * screen for the tutorial panel.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : Game {

	static string label => find<UILabel>("languageLabel").text;

	[Fact]
	public void slidersSetAndSaveTheVolumesOnceAFrame(){
		find<UISlider>("sfxSlider").value = 0.3f;
		find<UISlider>("musicSlider").value = 0.6f;
		Assert.Equal(0.3f, AudioManager.GetInstance().volumeSFX);
		Assert.Equal(0.6f, AudioManager.GetInstance().volumeMusic);
		// Nothing is stored yet, so GetFloat falls back to the default of 1.
		Assert.Equal(1, PlayerPrefs.GetFloat("volumeSFX", 1));
		string saved = log(() => run("wait 1"));
		// Two sliders changed, yet the frame prints the saved line exactly once.
		Assert.Single(saved.Split('\n'), line => line == "PlayerPrefs saved");
		// A new AudioManager starts from the stored values.
		AudioManager reloaded = new GameObject("audio").AddComponent<AudioManager>();
		Assert.Equal(0.3f, reloaded.volumeSFX);
		Assert.Equal(0.6f, reloaded.volumeMusic);
	}

	[Fact]
	public void theLanguageButtonsWrapAndTheChoiceIsKept(){
		Assert.Equal("English", label);
		// With two languages, Next and Previous both wrap: English goes to Français, and Français
		// back to English.
		run("click languageNext");
		Assert.Equal("Français", label);
		run("click languageNext");
		Assert.Equal("English", label);
		run("click languagePrevious");
		Assert.Equal("Français", label);
		// The label is cleared so that only a fresh write can bring "Français" back.
		find<UILabel>("languageLabel").text = "";
		// The copy of Settings is expected to restore the kept choice within one frame.
		Object.Instantiate(GameObject.Find("Settings"));
		run("wait 1");
		Assert.Equal("Français", label);
	}

	[Fact]
	public void theTutorialButtonShowsTheTutorialsInsteadOfTheSettings(){
		GameObject settingsScreen = GameObject.Find("SettingsScreen");
		// The tutorial panel is a hidden sibling of the settings screen, named as a clone.
		Transform panel = settingsScreen.transform.parent.FindChild("PanelTutoriels(Clone)");
		Assert.False(panel.gameObject.activeSelf);
		run("click tutorialButton");
		Assert.True(panel.gameObject.activeSelf);
		Assert.False(settingsScreen.activeSelf);
	}
}
