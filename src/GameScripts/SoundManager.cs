/*
 * Runs a single persistent audio service: one scene object survives scene loads, caches its named
 * child objects for one-shot effects, and keeps two music sources that it alternates between with
 * mixer snapshots. Game code triggers sounds by string key through SoundAction and
 * SoundStopAction, which route to static Play and Stop wrappers that end in PlayOnObject or
 * StopOnObject. For music keys, SoundAction instead loads a clip from Resources and hands it to
 * PlayBackgroundMusic. The sound and vibration switches live in static flags mirrored to
 * PlayerPrefs, and the sound flag gates every effect playback and both music sources. Awake must
 * run before any static member is used, because the cached children and the instance used by
 * SoundOn and SoundOff are only set there.
 */
using System.Collections;
using System.Collections.Generic;
using Blog;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;
using System;
#pragma warning disable 108

/// <summary>
/// Singleton component whose children are looked up by exact name in Awake. Their AudioSources are
/// driven by PlayOnObject and StopOnObject, and a child without one is skipped silently. The mixer,
/// snapshots and music sources are public fields that must be assigned on the component.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Mixer whose exposed parameters "masterVolume", "VolumeOne" and "VolumeTwo" are written by
    /// the fade coroutines. The strings must match the exposed parameter names, or SetFloat returns
    /// false and nothing changes.
    /// </summary>
    public AudioMixer audioMixer;

	/// <summary>
	/// Two music slots: the snapshot, group and source with the same prefix belong together.
	/// PlayBackgroundMusic loads a new clip into the slot that is not current, then transitions to
	/// that slot's snapshot.
	/// </summary>
	public AudioMixerSnapshot oneSnapshot;
	public AudioMixerSnapshot twoSnapshot;
	public AudioMixerGroup oneGroup;
	public AudioMixerGroup twoGroup;
	/// <summary>
	/// oneSnapshotAudio must hold a clip before the first PlayBackgroundMusic call, because its
	/// clip name is read while currentSnapshotIsOne is still true. twoSnapshotAudio's clip is read
	/// only after such a call has filled it.
	/// </summary>
	public AudioSource oneSnapshotAudio;
	public AudioSource twoSnapshotAudio;

	/// <summary>
	/// Static references to the effect children, filled by Awake and shared by all the static Play
	/// and Stop methods. They stay null until a SoundManager has run Awake, and the static wrappers
	/// throw on a null child.
	/// </summary>
	private static GameObject clock, phone, bell, calling, doorNock, doorNockLight,
		doorBell, doorOpen, phoneSMS, writeOnPaper, kiss, samar, photoCamera,
		phoneEndCall, doorBoom, boxOpen, glassBroken, thunderLight, wind,
        _AiWarning,_DoorLock,_CrunchingTwigs,_CastSpell,
        _PhoneVibration,_ShatterDeskGlass, clickInterface, clickChoiceser, clickNext, 
        openCloseDoor, openCloseDoor2,seaWaves,walkOnSnow,doorBells, keysFallTable, cheers,policePickUp,
        bookFall,owl,bark,dogCrying,dogGrowling,slap,martini,gunshot,siren,car,tireSqueel,childLaugh,
        jumpWater,safe,womenShoe1,waves,scream;

    /// <summary>
    /// Persisted switches. soundOn gates PlayOnObject and the enabled state of both music sources.
    /// vibrateOn is kept in step with the "VibrateOn" preference, but Vibrate reads the preference
    /// itself, not this field.
    /// </summary>
    public static bool soundOn, vibrateOn;

    /// <summary>
    /// The surviving manager. SoundOn and SoundOff call CheckBackgroundMusic on it, so it must be
    /// set before either runs.
    /// </summary>
    public static SoundManager instance = null;

    private void Awake()
    {
        // Marking happens before the duplicate check, so the object that survives is already
        // persistent; a duplicate is destroyed immediately afterwards anyway.
        DontDestroyOnLoad(gameObject);

        // FindObjectsOfType counts the active SoundManagers, this one included. A count above one
        // means another manager already exists, so this newcomer removes its whole GameObject and
        // keeps none of its state.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            // instance is assigned before the preference handling below, because the SoundOn()
            // call there dereferences it through CheckBackgroundMusic.
            instance = this;
            // Each lookup needs a direct child with this exact name. transform.Find returns null
            // for a missing child, and reading gameObject on that null throws, which aborts the
            // rest of Awake, including the preference loading.
            clock = transform.Find("Clock").gameObject;
            phone = transform.Find("Phone").gameObject;
            bell = transform.Find("Bell").gameObject;
            calling = transform.Find("Calling").gameObject;
            doorNock = transform.Find("DoorNock").gameObject;
            doorNockLight = transform.Find("DoorNockLight").gameObject;
            doorBell = transform.Find("DoorBell").gameObject;
            doorOpen = transform.Find("DoorOpen").gameObject;
            phoneSMS = transform.Find("PhoneSMS").gameObject;
            writeOnPaper = transform.Find("WriteOnPaper").gameObject;
            kiss = transform.Find("Kiss").gameObject;
            samar = transform.Find("Samar").gameObject;
            photoCamera = transform.Find("PhotoCamera").gameObject;
            phoneEndCall = transform.Find("PhoneEndCall").gameObject;
            doorBoom = transform.Find("DoorBoom").gameObject;
            boxOpen = transform.Find("BoxOpen").gameObject;
            glassBroken = transform.Find("GlassBroken").gameObject;
            thunderLight = transform.Find("ThunderLight").gameObject;
            wind = transform.Find("Wind").gameObject;
            _AiWarning = transform.Find("AiWarning").gameObject;
            _DoorLock = transform.Find("DoorLock").gameObject;
            _CrunchingTwigs = transform.Find("CrunchingTwigs").gameObject;
            _CastSpell = transform.Find("CastSpell").gameObject;
            _PhoneVibration = transform.Find("PhoneVibration").gameObject;
            _ShatterDeskGlass = transform.Find("ShatterDeskGlass").gameObject;
            // The three click sounds are cached here but have no key in SoundAction or
            // SoundStopAction. They are reached only through their own Play and Stop methods.
            clickInterface = transform.Find("Click_Interface").gameObject;
            clickChoiceser = transform.Find("Click_Choiceser").gameObject;
            clickNext = transform.Find("Click_Next").gameObject;
            openCloseDoor = transform.Find("OpenCloseDoor").gameObject;
            openCloseDoor2 = transform.Find("OpenCloseDoor2").gameObject;
            seaWaves = transform.Find("SeaWaves").gameObject;
            walkOnSnow = transform.Find("WalkOnSnow").gameObject;
            doorBells = transform.Find("DoorBells").gameObject;
            keysFallTable = transform.Find("KeysFallTable").gameObject;
            cheers = transform.Find("Cheers").gameObject;
            policePickUp = transform.Find("PolicePickUp").gameObject;
            bookFall = transform.Find("BookFall").gameObject;
            owl = transform.Find("Owl").gameObject;
            bark = transform.Find("Bark").gameObject;
            dogCrying = transform.Find("DogCrying").gameObject;
            dogGrowling = transform.Find("DogGrowling").gameObject;
            slap = transform.Find("Slap").gameObject;
            martini = transform.Find("Martini").gameObject;
            gunshot = transform.Find("Gunshot").gameObject;
            siren = transform.Find("Siren").gameObject;
            car = transform.Find("Car").gameObject;
            tireSqueel = transform.Find("TireSqueel").gameObject;
            childLaugh = transform.Find("ChildLaugh").gameObject;
            jumpWater = transform.Find("JumpWater").gameObject;
            safe = transform.Find("Safe").gameObject;
            womenShoe1 = transform.Find("WomenShoe1").gameObject;
            waves = transform.Find("Waves").gameObject;
            scream = transform.Find("Scream").gameObject;
            // A stored 0 means off and any other stored value means on. With no stored value the
            // default is on, written through SoundOn so the key exists from then on.
            if (PlayerPrefs.HasKey("SoundOn"))
            {
                soundOn = PlayerPrefs.GetInt("SoundOn") == 0 ? false : true;
                // Applies the loaded flag to the two music sources; the SoundOn branch does the
                // same through instance.
                CheckBackgroundMusic();
            }
            else
            {
                SoundOn();
            }
            if (PlayerPrefs.HasKey("VibrateOn"))
            {
                // The default of 1 is never used here, because HasKey has already confirmed the
                // key exists.
                vibrateOn = PlayerPrefs.GetInt("VibrateOn", 1) == 0 ? false : true;
            }
            else
            {
                // On first run vibration defaults to on, and the choice is saved at once.
                VibrateOn();
            }
        }
    }

    void OnEnable()
    {
        // The handler is attached while the component is enabled, so each scene load resets
        // effects. OnDisable detaches it, so a disabled or destroyed manager is no longer called.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Runs after every scene load, whatever the load mode. It first resets effects and then
    /// reapplies the sound switch.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only the bell, clock, phone and calling effects are stopped; every other effect keeps
        // playing across the load.
        StopAllEffect();
        CheckBackgroundMusic();
    }

    /// <summary>
    /// The enabled state of both music sources follows soundOn. Turning sound off disables both
    /// sources rather than muting the mixer, and turning it on re-enables both, including the slot
    /// whose snapshot is not current.
    /// </summary>
    public void CheckBackgroundMusic()
    {
        oneSnapshotAudio.enabled = soundOn;
        twoSnapshotAudio.enabled = soundOn;
    }

    /// <summary>
    /// Flips soundOn and persists the new value through SoundOff or SoundOn, so the music sources
    /// update in the same call.
    /// </summary>
    public static void SoundSwitch()
    {
        if (soundOn)
        {
            SoundOff();
        }
        else
        {
            SoundOn();
        }
    }

    /// <summary>
    /// Saved immediately with PlayerPrefs.Save, so Vibrate, which reads the key rather than the
    /// field, sees the change at once.
    /// </summary>
    public static void VibrateOff()
    {
        vibrateOn = false;
        PlayerPrefs.SetInt("VibrateOn", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Also the first-run default applied from Awake when no "VibrateOn" key exists.
    /// </summary>
    public static void VibrateOn()
    {
        vibrateOn = true;
        PlayerPrefs.SetInt("VibrateOn", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Static, but it depends on instance, so calling it before any manager has run Awake throws.
    /// Effects already playing are not stopped; only the music sources are disabled.
    /// </summary>
    public static void SoundOff()
    {
        soundOn = false;
        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.Save();
        instance.CheckBackgroundMusic();
    }

    /// <summary>
    /// Also called from Awake on first run, after instance has been set.
    /// </summary>
    public static void SoundOn()
    {
        soundOn = true;
        PlayerPrefs.SetInt("SoundOn", 1);
        PlayerPrefs.Save();
        instance.CheckBackgroundMusic();
    }

    /// <summary>
    /// Routes a string key to an effect or a music track. Effect keys map one to one to the Play
    /// wrappers, which all honour soundOn. Music keys load a clip from Resources under
    /// GlobalVariables.projectName + "/Audio/" + key. Matching is exact and case-sensitive, so
    /// "lakewaves" falls to default and only logs an error.
    /// </summary>
    public void SoundAction(string sound)
    {
        switch (sound)
        {
            case "Clock":
                PlayClock();
                break;
            case "Phone":
                PlayPhone();
                break;
            case "Bell":
                PlayBell();
                break;
            case "Calling":
                PlayCalling();
                break;
            case "DoorNock":
                PlayDoorNock();
                break;
            case "DoorNockLight":
                PlayDoorNockLight();
                break;
            case "DoorBell":
                PlayDoorBell();
                break;
            case "DoorOpen":
                PlayDoorOpen();
                break;
            case "WriteOnPaper":
                PlayWriteOnPaper();
                break;
            case "PhoneSMS":
                PlayPhoneSMS();
                break;
            case "Kiss":
                PlayKiss();
                break;
            case "Samar":
                PlaySamar();
                break;
            case "PhotoCamera":
                PlayPhotoCamera();
                break;
            case "PhoneEndCall":
                PlayPhoneEndCall();
                break;
            case "DoorBoom":
                PlayDoorBoom();
                break;
            case "GlassBroken":
                PlayGlassBroken();
                break;
            case "ThunderLight":
                PlayThunderLight();
                break;
            case "Wind":
                PlayWind();
                break;
            case "AiWarning":
                Play_AiWarning();
                break;
            case "DoorLock":
                Play_DoorLock();
                break;
            case "CrunchingTwigs":
                Play_CrunchingTwigs();
                break;
            case "CastSpell":
                Play_CastSpell();
                break;
            case "BoxOpen":
                PlayBoxOpen();
                break;
            case "PhoneVibration":
                PlayPhoneVibration();
                break;
            case "ShatterDeskGlass":
                PlayShatterDeskGlass();
                break;
            case "OpenCloseDoor":
                PlayOpenCloseDoor();
                break;
            case "OpenCloseDoor2":
                PlayOpenCloseDoor2();
                break;
            case "SeaWaves":
                PlaySeaWaves();
                break;
            case "WalkOnSnow":
                PlayWalkOnSnow();
                break;
            case "DoorBells":
                PlayDoorBells();
                break;
            case "KeysFallTable":
                PlayKeysFallTable();
                break;
            case "Cheers":
                PlayCheers();
                break;
            case "PolicePickUp":
                PlayPolicePickUp();
                break;
            case "BookFall":
                PlayBookFall();
                break;
            case "Owl":
                PlayOwl();
                break;
            case "Bark":
                PlayBark();
                break;
            case "DogCrying":
                PlayDogCrying();
                break;
            case "DogGrowling":
                PlayDogGrowling();
                break;
            case "Slap":
                PlaySlap();
                break;
            case "Martini":
                PlayMartini();
                break;
            case "Gunshot":
                PlayGunshot();
                break;
            case "Siren":
                PlaySiren();
                break;
            case "Car":
                PlayCar();
                break;
            case "TireSqueel":
                PlayTireSqueel();
                break;
            case "ChildLaugh":
                PlayChildLaugh();
                break;
            case "JumpWater":
                PlayJumpWater();
                break;
            case "Safe":
                PlaySafe();
                break;
            case "Waves":
                // Goes straight to PlayOnObject with the cached waves child, with the same soundOn
                // check the wrappers apply.
                PlayOnObject(waves);
                break;
            case "WomenShoe1":
                PlayWomenShoe1();
                break;
            case "Scream":
                PlayScream();
                break;
            case "MainTheme":
                // Resources.Load returns null when no asset exists at the path, and
                // PlayBackgroundMusic then fails reading its name. Each music key therefore needs
                // a clip at that path. The clip is loaded on every call, even when it is the track
                // already playing.
                AudioClip audio = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/MainTheme");
                PlayBackgroundMusic(audio);
                break;
            case "ChineseRestaurant":
                AudioClip backMusicEasternMusic = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/ChineseRestaurant");
                PlayBackgroundMusic(backMusicEasternMusic);
                break;
            case "BrianOffice":
                AudioClip brianOffice = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/BrianOffice");
                PlayBackgroundMusic(brianOffice);
                break;
            case "Cabin":
                AudioClip cabin = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/Cabin");
                PlayBackgroundMusic(cabin);
                break;
            case "FireplaceSnow":
                AudioClip fireplaceSnow = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/FireplaceSnow");
                PlayBackgroundMusic(fireplaceSnow);
                break;
            case "ForestSpring":
                AudioClip forestSpring = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/ForestSpring");
                PlayBackgroundMusic(forestSpring);
                break;
            case "ForestWinter":
                AudioClip forestWinter = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/ForestWinter");
                PlayBackgroundMusic(forestWinter);
                break;
            case "HappyMemories":
                AudioClip happyMemories = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/HappyMemories");
                PlayBackgroundMusic(happyMemories);
                break;
            case "PeopleAndWind":
                AudioClip peopleAndWind = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/PeopleAndWind");
                PlayBackgroundMusic(peopleAndWind);
                break;
            case "RomanticMood":
                AudioClip romanticMood = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/RomanticMood");
                PlayBackgroundMusic(romanticMood);
                break;
            case "SadMemories":
                AudioClip sadMemories = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/SadMemories");
                PlayBackgroundMusic(sadMemories);
                break;
            case "TenseMood":
                AudioClip tenseMood = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/TenseMood");
                PlayBackgroundMusic(tenseMood);
                break;
            // "Silence" is loaded and switched in like any other track; SoundAction has no
            // separate path for stopping the music.
            case "Silence":
                AudioClip silence = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/Silence");
                PlayBackgroundMusic(silence);
                break;
            case "Poslasticara":
                AudioClip poslasticara = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/Poslasticara");
                PlayBackgroundMusic(poslasticara);
                break;
            case "Company":
                AudioClip company = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/Company");
                PlayBackgroundMusic(company);
                break;
            case "StreetDay":
                AudioClip street = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/StreetDay");
                PlayBackgroundMusic(street);
                break;
            case "HospitalRoom":
                AudioClip hospitalRoom = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/HospitalRoom");
                PlayBackgroundMusic(hospitalRoom);
                break;
            case "Lakewaves":
                AudioClip lakewaves = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/Lakewaves");
                PlayBackgroundMusic(lakewaves);
                break;
            case "LunaPark":
                AudioClip lunapark = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/LunaPark");
                PlayBackgroundMusic(lunapark);
                break;

            default:
                // Logged rather than thrown, so a mistyped key in data only produces a console
                // error and the game continues.
                Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
                break;
        }
    }

    /// <summary>
    /// True while slot one (oneSnapshot and oneSnapshotAudio) is current. Each actual track change
    /// flips it, and a repeat request leaves it unchanged.
    /// </summary>
    private bool currentSnapshotIsOne = true;

    /// <summary>
    /// Cross-fades between the two slots. Trace: slot one plays A and the call asks for B. The
    /// names differ, so slot two gets B, the mixer moves to twoSnapshot over one second, and the
    /// flag turns false. Asking for B again compares against slot two's clip, finds it equal and
    /// does nothing. Asking for A then loads A into slot one and moves back. Clips are matched by
    /// name only.
    /// </summary>
    public void PlayBackgroundMusic(AudioClip backgroundMusic)
	{
		if(currentSnapshotIsOne)
		{
			if (oneSnapshotAudio.clip.name.CompareTo(backgroundMusic.name) != 0)
			{
                // Disabling first stops whatever the idle slot was still playing before its clip
                // is replaced. With sound off the slot stays disabled and only the clip changes,
                // so a later CheckBackgroundMusic enables it with the new clip. No Play call is
                // made on the music sources.
                twoSnapshotAudio.enabled = false;
                twoSnapshotAudio.clip = backgroundMusic;
                if (soundOn)
                {
                    twoSnapshotAudio.enabled = true;
                }
                // The snapshot transition and the flag flip happen even with sound off, so the
                // current slot stays in step with the clip that was just loaded.
                twoSnapshot.TransitionTo(1f);
                currentSnapshotIsOne = false;
            }
		}
		else if (twoSnapshotAudio.clip.name.CompareTo(backgroundMusic.name) != 0)
		{
            oneSnapshotAudio.enabled = false;
            oneSnapshotAudio.clip = backgroundMusic;
            if (soundOn)
            {
                oneSnapshotAudio.enabled = true;
            }
            oneSnapshot.TransitionTo(1f);
            currentSnapshotIsOne = true;
        }
	}

	/// <summary>
	/// Any value other than exactly "On", including null, starts the fade down.
	/// </summary>
	public void MasterVolume(string isOn)
	{
		if(isOn == "On")
			StartCoroutine(ChangeMasterVolume(true));
		else
			StartCoroutine(ChangeMasterVolume(false));
	}

	/// <summary>
	/// Steps "masterVolume" one unit at a time between -60 and 0, for 60 steps either way. A fade
	/// in writes -59 first and 0 last; a fade out writes -1 first and -60 last. Each WaitForSeconds
	/// ends on a frame at the earliest and uses scaled time, so a fade lasts at least 60 frames and
	/// stalls while Time.timeScale is 0.
	/// </summary>
	IEnumerator ChangeMasterVolume(bool isOn)
	{
		float offVolume = -60;
		float onVolume = 0;

		if(isOn)
		{
			float stepVolume = -60;
			while(onVolume > stepVolume)
			{
				stepVolume++;
				audioMixer.SetFloat("masterVolume", stepVolume);
				yield return new WaitForSeconds(0.004f);
			}
		}
		else
		{
			float stepVolume = 0;
			while(offVolume < stepVolume)
			{
				stepVolume--;
				audioMixer.SetFloat("masterVolume", stepVolume);
				yield return new WaitForSeconds(0.004f);
			}
		}

		// Adds one frame after the last write; the volume has already reached its final value.
		yield return null;
	}

	/// <summary>
	/// Cross-fades "VolumeOne" and "VolumeTwo", with toTwo choosing which parameter falls. The
	/// falling one drops 1 per step from -1 to -60 over 60 steps. The rising one is written as -60
	/// - riseVolume only while riseVolume is above -60, giving -57, -54 up to -3 over the first 19
	/// steps, after which it is no longer written.
	/// </summary>
	IEnumerator ChangeMusicToTwo(bool toTwo)
	{
		float minimumVolume = -60;
		float startVolume = 0;
		float riseVolume = 0;
		

		while(startVolume > -60)
		{
			startVolume -= 1;
			riseVolume -= 3;

			if(toTwo)
			{
				audioMixer.SetFloat("VolumeOne", startVolume);

				if(riseVolume > -60)
				audioMixer.SetFloat("VolumeTwo", minimumVolume - riseVolume);
			}
			else
			{
				if(riseVolume > -60)
				audioMixer.SetFloat("VolumeOne", minimumVolume - riseVolume);
			
				audioMixer.SetFloat("VolumeTwo", startVolume);
			}

			// Each step waits 0.0033 seconds, which in practice means at least one frame per step.
			yield return new WaitForSeconds(0.0033f);
		}

		yield return null;
	}

	/// <summary>
	/// Static counterpart of SoundAction for effects only. Music keys fall to default and log an
	/// error; music changes only through PlayBackgroundMusic. Stopping is never gated by soundOn.
	/// </summary>
	public static void SoundStopAction(string sound)
    {
        switch (sound)
        {
            case "Clock":
                StopClock();
                break;
            case "Phone":
                StopPhone();
                break;
            case "Bell":
                StopBell();
                break;
            case "Calling":
                StopCalling();
                break;
            case "DoorNock":
                StopDoorNock();
                break;
            case "DoorNockLight":
                StopDoorNockLight();
                break;
            case "DoorBell":
                StopDoorBell();
                break;
            case "DoorOpen":
                StopDoorOpen();
                break;
            case "WriteOnPaper":
                StopWriteOnPaper();
                break;
            case "PhoneSMS":
                StopPhoneSMS();
                break;
            case "Kiss":
                StopKiss();
                break;
            case "Samar":
                StopSamar();
                break;
            case "PhotoCamera":
                StopPhotoCamera();
                break;
            case "PhoneEndCall":
                StopPhoneEndCall();
                break;
            case "DoorBoom":
                StopDoorBoom();
                break;
            case "GlassBroken":
                StopGlassBroken();
                break;
            case "ThunderLight":
                StopThunderLight();
                break;
            case "Wind":
                StopWind();
                break;
            case "AiWarning":
                Stop_AiWarning();
                break;
            case "DoorLock":
                Stop_DoorLock();
                break;
            case "CrunchingTwigs":
                Stop_CrunchingTwigs();
                break;
            case "CastSpell":
                Stop_CastSpell();
                break;
            case "BoxOpen":
                StopBoxOpen();
                break;
            case "PhoneVibration":
                StopPhoneVibration();
                break;
            case "ShatterDeskGlass":
                StopShatterDeskGlass();
                break;
            case "OpenCloseDoor":
                StopOpenCloseDoor();
                break;
            case "OpenCloseDoor2":
                StopOpenCloseDoor2();
                break;
            case "SeaWaves":
                StopSeaWaves();
                break;
            case "WalkOnSnow":
                StopWalkOnSnow();
                break;
            case "DoorBells":
                StopDoorBells();
                break;
            case "KeysFallTable":
                StopKeysFallTable();
                break;
            case "Cheers":
                StopCheers();
                break;
            case "PolicePickUp":
                StopPolicePickUp();
                break;
            case "BookFall":
                StopBookFall();
                break;
            case "Owl":
                StopOwl();
                break;
            case "Bark":
                StopBark();
                break;
            case "DogCrying":
                StopDogCrying();
                break;
            case "DogGrowling":
                StopDogGrowling();
                break;
            case "Slap":
                StopSlap();
                break;
            case "Martini":
                StopMartini();
                break;
            case "Gunshot":
                StopGunshot();
                break;
            case "Siren":
                StopSiren();
                break;
            case "Car":
                StopCar();
                break;
            case "TireSqueel":
                StopTireSqueel();
                break;
            case "ChildLaugh":
                StopChildLaugh();
                break;
            case "JumpWater":
                StopJumpWater();
                break;
            case "Safe":
                StopSafe();
                break;
            case "Waves":
                // Direct stop on the cached waves child, mirroring the "Waves" case in
                // SoundAction.
                StopOnObject(waves);
                break;
            case "WomenShoe1":
                StopWomenShoe1();
                break;
            case "Scream":
                StopScream();
                break;
            default:
                // Uses the same message as SoundAction, so the log alone does not show which of
                // the two methods received the key.
                Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
                break;
        }
    }

	/// <summary>
	/// Called from OnSceneLoaded and also public. The four stops are independent of each other, so
	/// their order does not matter.
	/// </summary>
	public static void StopAllEffect()
	{

		StopBell();
		StopClock();
		StopPhone();
		StopCalling();
	}

    /// <summary>
    /// Each Play and Stop pair from here on forwards one cached child to PlayOnObject or
    /// StopOnObject. Play is skipped while soundOn is false and Stop always runs. Each pair relies
    /// on Awake having filled its static field.
    /// </summary>
    public static void PlayChildLaugh()
    {
        PlayOnObject(childLaugh);
    }

    public static void StopChildLaugh()
    {
        StopOnObject(childLaugh);
    }

    public static void PlayJumpWater()
    {
        PlayOnObject(jumpWater);
    }

    public static void StopJumpWater()
    {
        StopOnObject(jumpWater);
    }

    public static void PlaySafe()
    {
        PlayOnObject(safe);
    }

    public static void StopSafe()
    {
        StopOnObject(safe);
    }

    public static void PlayCar()
    {
        PlayOnObject(car);
    }

    public static void StopCar()
    {
        StopOnObject(car);
    }

    public static void PlayTireSqueel()
    {
        PlayOnObject(tireSqueel);
    }

    public static void StopTireSqueel()
    {
        StopOnObject(tireSqueel);
    }

    public static void PlaySlap()
    {
        PlayOnObject(slap);
    }

    public static void StopSlap()
    {
        StopOnObject(slap);
    }

    public static void PlayMartini()
    {
        PlayOnObject(martini);
    }

    public static void StopMartini()
    {
        StopOnObject(martini);
    }

    public static void PlayGunshot()
    {
        PlayOnObject(gunshot);
    }

    public static void StopGunshot()
    {
        StopOnObject(gunshot);
    }

    public static void PlaySiren()
    {
        PlayOnObject(siren);
    }

    public static void StopSiren()
    {
        StopOnObject(siren);
    }

    public static void PlayBark()
    {
        PlayOnObject(bark);
    }

    public static void StopBark()
    {
        StopOnObject(bark);
    }

    public static void PlayDogCrying()
    {
        PlayOnObject(dogCrying);
    }

    public static void StopDogCrying()
    {
        StopOnObject(dogCrying);
    }

    public static void PlayDogGrowling()
    {
        PlayOnObject(dogGrowling);
    }

    public static void StopDogGrowling()
    {
        StopOnObject(dogGrowling);
    }

    public static void PlayBookFall()
    {
        PlayOnObject(bookFall);
    }

    public static void StopBookFall()
    {
        StopOnObject(bookFall);
    }

    public static void PlayOwl()
    {
        PlayOnObject(owl);
    }

    public static void StopOwl()
    {
        StopOnObject(owl);
    }

    public static void PlayPolicePickUp()
    {
        PlayOnObject(policePickUp);
    }

    public static void StopPolicePickUp()
    {
        StopOnObject(policePickUp);
    }

    public static void PlayCheers()
    {
        PlayOnObject(cheers);
    }

    public static void StopCheers()
    {
        StopOnObject(cheers);
    }

    /// <summary>
    /// Like the other wrappers, a call made while sound is off is dropped rather than queued;
    /// turning sound on later does not start it.
    /// </summary>
    public static void PlayScream()
    {
        PlayOnObject(scream);
    }

    public static void StopScream()
    {
        StopOnObject(scream);
    }

    public static void PlayKeysFallTable()
    {
        PlayOnObject(keysFallTable);
    }

    public static void StopKeysFallTable()
    {
        StopOnObject(keysFallTable);
    }

    public static void PlayWalkOnSnow()
    {
        PlayOnObject(walkOnSnow);
    }

    public static void StopWalkOnSnow()
    {
        StopOnObject(walkOnSnow);
    }

    public static void PlaySeaWaves()
    {
        PlayOnObject(seaWaves);
    }

    public static void StopSeaWaves()
    {
        StopOnObject(seaWaves);
    }

    public static void PlayOpenCloseDoor2()
    {
        PlayOnObject(openCloseDoor2);
    }

    public static void StopOpenCloseDoor2()
    {
        StopOnObject(openCloseDoor2);
    }

    public static void PlayOpenCloseDoor()
    {
        PlayOnObject(openCloseDoor);
    }

    public static void StopOpenCloseDoor()
    {
        StopOnObject(openCloseDoor);
    }

    public static void PlayShatterDeskGlass()
    {
        PlayOnObject(_ShatterDeskGlass);
    }

    public static void StopShatterDeskGlass()
    {
        StopOnObject(_ShatterDeskGlass);
    }


    /// <summary>
    /// This plays an audio effect only. Device vibration is a separate call, Vibrate, which checks
    /// the "VibrateOn" preference instead of soundOn.
    /// </summary>
    public static void PlayPhoneVibration()
    {
        PlayOnObject(_PhoneVibration);
    }
    public static void StopPhoneVibration()
    {
        StopOnObject(_PhoneVibration);
    }

    /// <summary>
    /// Clock, phone, bell and calling are the four effects StopAllEffect stops on every scene load.
    /// </summary>
    public static void PlayClock()
	{
		PlayOnObject(clock);
	}

	public static void StopClock()
	{
		StopOnObject(clock);
	}

	public static void PlayPhone()
	{
		PlayOnObject(phone);
	}

	public static void StopPhone()
	{
		StopOnObject(phone);
	}

	public static void PlayBell()
	{
		PlayOnObject(bell);
	}

	public static void StopBell()
	{
		StopOnObject(bell);
	}

	public static void PlayCalling()
	{
		PlayOnObject(calling);
	}

	public static void StopCalling()
	{
		StopOnObject(calling);
	}

	public static void PlayDoorNock()
	{
		PlayOnObject(doorNock);
	}

	public static void StopDoorNock()
	{
		StopOnObject(doorNock);
	}

	public static void PlayDoorNockLight()
	{
		PlayOnObject(doorNockLight);
	}

	public static void StopDoorNockLight()
	{
		StopOnObject(doorNockLight);
	}

	public static void PlayDoorBell()
	{
		PlayOnObject(doorBell);
	}

	public static void StopDoorBell()
	{
		StopOnObject(doorBell);
	}

    /// <summary>
    /// A separate child from doorBell, with its own key "DoorBells" in SoundAction and
    /// SoundStopAction.
    /// </summary>
    public static void PlayDoorBells()
    {
        PlayOnObject(doorBells);
    }

    public static void StopDoorBells()
    {
        StopOnObject(doorBells);
    }

    public static void PlayDoorOpen()
	{
		PlayOnObject(doorOpen);
	}

	public static void StopDoorOpen()
	{
		StopOnObject(doorOpen);
	}

	public static void PlayPhoneSMS()
	{
		PlayOnObject(phoneSMS);
	}

	public static void StopPhoneSMS()
	{
		StopOnObject(phoneSMS);
	}

	public static void PlayWriteOnPaper()
	{
		PlayOnObject(writeOnPaper);
	}

	public static void StopWriteOnPaper()
	{
		StopOnObject(writeOnPaper);
	}

	public static void PlayKiss()
	{
		PlayOnObject(kiss);
	}

	public static void StopKiss()
	{
		StopOnObject(kiss);
	}

	public static void PlaySamar()
	{
		PlayOnObject(samar);
	}

	public static void StopSamar()
	{
		StopOnObject(samar);
	}
    public static void PlayWomenShoe1()
    {
        PlayOnObject(womenShoe1);
    }

    public static void StopWomenShoe1()
    {
        StopOnObject(womenShoe1);
    }

    public static void PlayPhotoCamera()
	{
		PlayOnObject(photoCamera);
	}

	public static void StopPhotoCamera()
	{
		StopOnObject(photoCamera);
	}

	public static void PlayPhoneEndCall()
	{
		PlayOnObject(phoneEndCall);
	}

	public static void StopPhoneEndCall()
	{
		StopOnObject(phoneEndCall);
	}

	public static void PlayDoorBoom()
	{
		PlayOnObject(doorBoom);
	}

	public static void StopDoorBoom()
	{
		StopOnObject(doorBoom);
	}

	public static void PlayBoxOpen()
	{
		PlayOnObject(boxOpen);
	}

	public static void StopBoxOpen()
	{
		StopOnObject(boxOpen);
	}

	public static void PlayGlassBroken()
	{
		PlayOnObject(glassBroken);
	}

	public static void StopGlassBroken()
	{
		StopOnObject(glassBroken);
	}

	public static void PlayThunderLight()
	{
		PlayOnObject(thunderLight);
	}

	public static void StopThunderLight()
	{
		StopOnObject(thunderLight);
	}

	public static void PlayWind()
	{
		PlayOnObject(wind);
	}

	public static void StopWind()
	{
		StopOnObject(wind);
	}
    /// <summary>
    /// These wrappers use an underscore in their names, and SoundAction maps the plain keys, such
    /// as "AiWarning", onto them.
    /// </summary>
    public static void Play_AiWarning()
    {
        PlayOnObject(_AiWarning);
    }

    public static void Stop_AiWarning()
    {
        StopOnObject(_AiWarning);
    }

    public static void Play_DoorLock()
    {
        PlayOnObject(_DoorLock);
    }

    public static void Stop_DoorLock()
    {
        StopOnObject(_DoorLock);
    }

    public static void Play_CrunchingTwigs()
    {
        PlayOnObject(_CrunchingTwigs);
    }

    public static void Stop_CrunchingTwigs()
    {
        StopOnObject(_CrunchingTwigs);
    }

    public static void Play_CastSpell()
    {
        PlayOnObject(_CastSpell);
    }

    public static void Stop_CastSpell()
    {
        StopOnObject(_CastSpell);
    }

    /// <summary>
    /// Interface clicks go through PlayOnObject as well, so they are silent while sound is off.
    /// </summary>
    public static void PlayClickInterface()
    {
        PlayOnObject(clickInterface);
    }

    public static void StopClickInterface()
    {
        StopOnObject(clickInterface);
    }

    public static void PlayClickChoiceser()
    {
        PlayOnObject(clickChoiceser);
    }

    public static void StopClickChoiceser()
    {
        StopOnObject(clickChoiceser);
    }

    public static void PlayClickNext()
    {
        PlayOnObject(clickNext);
    }

    public static void StopClickNext()
    {
        StopOnObject(clickNext);
    }

    /// <summary>
    /// Play AudioSource component on targeted obj
    /// </summary>
    /// <param name="childSource"></param>
    public static void PlayOnObject(GameObject childSource)
	{
		// Plays only when the child has an AudioSource and sound is on; a child without an
		// AudioSource is skipped silently. A null childSource throws. Calling Play on a source
		// that is already playing starts it again from the beginning.
		if(childSource.GetComponent<AudioSource>() != null && soundOn)
		{
			childSource.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Stop AudioSource component on targeted obj
	/// </summary>
	/// <param name="childSource"></param>
	public static void StopOnObject(GameObject childSource)
	{
		// Runs regardless of soundOn, so effects started before sound was turned off can still be
		// stopped.
		if(childSource.GetComponent<AudioSource>() != null)
		{
			childSource.GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Reads the preference directly with a default of 1, so a missing key counts as on. Any stored
	/// value other than exactly 1 suppresses vibration.
	/// </summary>
	public static void Vibrate()
    {
        int i = PlayerPrefs.GetInt("VibrateOn", 1);
        if (i == 1)
        {
            Handheld.Vibrate();
        }
    }
}
