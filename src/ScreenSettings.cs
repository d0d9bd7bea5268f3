/*
 * Links the settings screen to audio and localisation. The SFX and music sliders write
 * AudioManager volumes. The arrow buttons cycle through Localization.knownLanguages and save the
 * choice under the PlayerPrefs key "savedLanguage". A button opens a tutorial panel loaded from
 * Resources. Slider callbacks only mark volumes dirty; Update saves them at most once per frame.
 */
using UnityEngine;

public class ScreenSettings : MonoBehaviour {

	public UISlider sfxSlider;
	public UISlider musicSlider;
	public UILabel languageLabel;
	public UIButton languagePreviousButton;
	public UIButton languageNextButton;
	public UIButton tutorialButton;
	
	private AudioManager audioManager;
	/// <summary>
	/// Dirty flag set by either slider and cleared after Update saves the volumes.
	/// </summary>
	private bool invalid;
	/// <summary>
	/// Index into Localization.knownLanguages; it stays 0 when the saved language is not in the
	/// list.
	/// </summary>
	private int currentLanguageID;
	private GameObject tutoriels;
	public GameObject[] ParentsToHide;
	
	// Use this for initialization
	void Start () {
		audioManager = AudioManager.GetInstance();
		
		// configure slider
		if (sfxSlider != null){
			sfxSlider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			// Each slider gets its initial value before its listener is added, so this setup does
			// not trigger a save.
			sfxSlider.value = audioManager.volumeSFX;
			sfxSlider.ForceUpdate();
			//slider appends an event to be notified on every slider change:
			sfxSlider.onChange.Add(new EventDelegate(this, "sfxSliderValueChange"));
		}
		if (musicSlider != null){
			musicSlider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			musicSlider.value = audioManager.volumeMusic;
			musicSlider.ForceUpdate();
			musicSlider.onChange.Add(new EventDelegate(this, "musicSliderValueChange"));
		}
		

		languagePreviousButton.onClick.Add(new EventDelegate(onClickOnButtonPreviousLanguage));
		languageNextButton.onClick.Add(new EventDelegate(onClickOnButtonNextLanguage));

		// With nothing saved, the first known language is the default.
		string savedLanguage = PlayerPrefs.GetString ("savedLanguage", Localization.knownLanguages[0]);
				
		//iterate
		for(int i = 0; i< Localization.knownLanguages.Length;i++){
			Debug.Log(i + ": "+Localization.knownLanguages[i]);
			if(savedLanguage == Localization.knownLanguages[i]){
				currentLanguageID = i;
			}
		}

		// The tutorial panel goes under this object's parent, or under the grandparent when the
		// parent is named "SettingsScreen".
		GameObject uiParent = transform.parent.gameObject;
		if (transform.gameObject.transform.parent.name == "SettingsScreen"){
			uiParent = transform.gameObject.transform.parent.parent.gameObject;
		}
		
		GameObject newPanel = (GameObject)Resources.Load("Prefabs/NGUI/Screens/PanelTutoriels");
		// Instantiated once per Start and kept hidden until the tutorial button is clicked.
		tutoriels = NGUITools.AddChild(uiParent, newPanel);
		tutoriels.SetActive(false);
		
		tutorialButton.onClick.Add(new EventDelegate(onClickOnButtonTutoriel));
		// Runs at startup too, so the saved or default language is applied and saved again at
		// once.
		showCurrentLanguage();
	}

	void onClickOnButtonTutoriel()
	{
		tutoriels.SetActive(true);
		
		foreach (GameObject currentParent in ParentsToHide){
			currentParent.SetActive(false);
		}
	}
	
	/// <summary>
	/// Wraps forward: with 3 languages, index 2 goes to 0.
	/// </summary>
	void onClickOnButtonNextLanguage(){
		if(currentLanguageID < Localization.knownLanguages.Length -1){
			currentLanguageID++;
		}else{
			currentLanguageID = 0;
		}

		showCurrentLanguage();
	}

	/// <summary>
	/// Wraps backward: with 3 languages, index 0 goes to 2.
	/// </summary>
	void onClickOnButtonPreviousLanguage(){
		if(currentLanguageID >0){
			currentLanguageID--;
		}else {
			currentLanguageID = Localization.knownLanguages.Length-1;
		}

		showCurrentLanguage();
	}

	// change language
	void showCurrentLanguage(){
		Debug.Log(currentLanguageID);
		Debug.Log(Localization.knownLanguages[currentLanguageID]);
		// Saves and applies the language, then the label shows the "localisedName" entry in that
		// language.
		string chosenLanguage = Localization.knownLanguages[currentLanguageID];
		PlayerPrefs.SetString ("savedLanguage", chosenLanguage);
		Localization.language = chosenLanguage;
		
		languageLabel.text = Localization.Get("localisedName");
	}

	private void sfxSliderValueChange(float newValue){
		Debug.Log( "changing SFX value to " + sfxSlider.value );
		// Changes the volume at once, while the write to storage is deferred to Update.
		audioManager.volumeSFX = sfxSlider.value;
		invalid = true;
	}
	private void musicSliderValueChange(float newValue){
		Debug.Log( "changing Music value to " + musicSlider.value );
		audioManager.volumeMusic = musicSlider.value; 
		
		invalid = true;
	}

	// Update is called once per frame
	void Update () {
		// Several slider changes in one frame cause a single saveVolumes call.
		if (invalid){
			audioManager.saveVolumes();
			invalid = false;
		}
	}
}
