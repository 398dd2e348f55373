/*
 * Creates, without scene files, the object tree each game scene needs so its script can run under
 * the console host. Install hands Provide to PlayerLoop, which asks it for the action that builds
 * a named scene. Build then creates an inactive root with the script, fills each public field the
 * script declares through Make, MakePart and MakeObject, runs the scene's own setup and only then
 * activates the root. Root and script stay in static fields for Program to read and to call
 * commands on, and VisibleTexts reports what the player would see.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the game as its scene file would: the scene's script on an object with an
/// AudioSource, and for each public field that the script uses an object of the kind it expects.
/// </summary>
public static class Scenes
{
	public const string FIRST_SCENE = "PreStartup";

	/// <summary>
	/// Replaced by each Build; the host compares it across frames to tell that a new scene is
	/// showing.
	/// </summary>
	public static GameObject root;
	public static MonoBehaviour script;

	/// <summary>Runs as the Android build for Google Play; the release type stays as it is.</summary>
	public static void Install()
	{
		AppParameters.Get.platformType = "Android";
		AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_GOOGLE;
		AppParameters.Get.bundleIdentifier = "com.daltetec.console.maths.trial";
		AppParameters.Get.productName = "Maths trainer (console)";
		AppConfig.Platform = AppConfig.PF_ANDROID;
		// From here on PlayerLoop gets each scene through Provide.
		PlayerLoop.sceneProvider = Provide;
	}

	/// <summary>The action that builds the named scene, or null for a scene that no script of
	/// the game belongs to.</summary>
	public static Action Provide(string sScene)
	{
		switch (sScene)
		{
			case FIRST_SCENE: return () => Build<PreStartup>();
			case "Startup": return () => Build<SceneStartup>();
			case "Splash": return () => Build<Splash>();
			case "Splash_iOS": return () => Build<Splash_iOS>();
			case "MenuMain": return () => Build<SceneMenuMain>(NestMenuMain);
			case "MenuUnlock": return () => Build<SceneMenuUnlock>();
			case "InfoApacheLicense": return () => Build<SceneInfoApacheLic>(s => s.m_label.text = "Apache License, Version 2.0");
			case "SettingsGeneral": return () => Build<SceneSetGeneral>();
			case "SettingsMain1": return () => Build<SceneSetMain>(s => s.m_labWarning.transform.SetParent(s.m_panelWarning.transform));
			// Two scenes share one script and differ only in the flag set here, before the scene
			// becomes active.
			case "SettingsPlus": return () => Build<SceneSetPlusMin>(s => s.m_bPlusSettings = true);
			case "SettingsMinus": return () => Build<SceneSetPlusMin>(s => s.m_bPlusSettings = false);
			case "SettingsTimes": return () => Build<SceneSetTimesDivide>(s => s.m_bTimesTablesSelection = true);
			case "SettingsDivide": return () => Build<SceneSetTimesDivide>(s => s.m_bTimesTablesSelection = false);
			case "SettingsTimes_iOS": return () => Build<SceneSetTimesDivide_iOS>(s => s.m_bTimesTablesSelection = true);
			case "SettingsDivide_iOS": return () => Build<SceneSetTimesDivide_iOS>(s => s.m_bTimesTablesSelection = false);
			case "MathGame": return () => Build<SceneMathGame>(NestMathGame);
			case "TestScene": return () => Build<TestScene>();
			case "Demo2": return () => BuildEffects(Build<Demo2>());
		}
		Console.WriteLine("Scene '" + sScene + "' is not part of this project; staying on " + PlayerLoop.activeScene);
		return null;
	}

	/// <summary>Every text that is visible now, as "object: text".</summary>
	public static List<string> VisibleTexts()
	{
		List<string> list = new List<string>();
		// Only texts in active objects are returned, so texts under a hidden panel or a detached
		// prefab are not listed.
		foreach (Text text in root.GetComponentsInChildren<Text>())
		{
			Transform parent = text.transform.parent;
			// Label puts a text on a child of its control, so the control, such as a toggle or
			// table button, is the text's parent.
			Toggle toggle = parent == null ? null : parent.gameObject.GetComponent<Toggle>();
			PrefToggleButton button = parent == null ? null : parent.gameObject.GetComponent<PrefToggleButton>();
			string sState = toggle != null ? (toggle.isOn ? " [on]" : " [off]") : "";
			// The text form of the button's state loses its first eight characters and is
			// lowercased.
			sState += button != null ? " [" + button.GetState().ToString().Substring(8).ToLower() + "]" : "";
			if (!string.IsNullOrEmpty(text.text))
			{
				list.Add(text.gameObject.name + ": " + text.text + sState);
			}
		}
		return list;
	}

	static T Build<T>(Action<T> setup = null) where T : MonoBehaviour, new()
	{
		root = new GameObject(typeof(T).Name);
		// While the root is inactive, AddComponent activates no script, so the fields and the
		// setup are in place before SetActive(true) passes the change to PlayerLoop.
		root.SetActive(false);
		root.AddComponent<CanvasScaler>();
		root.AddComponent<ScaleCanvas>();
		root.AddComponent<AudioSource>();
		T scene = root.AddComponent<T>();
		script = scene;
		// Only fields declared on the scene's own class are filled, not inherited ones; a field
		// whose type Make does not handle keeps its default.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			object value = Make(field.Name, field.FieldType, root.transform);
			if (value != null)
			{
				field.SetValue(scene, value);
			}
		}
		setup?.Invoke(scene);
		root.SetActive(true);
		return scene;
	}

	static object Make(string sName, Type type, Transform parent)
	{
		if (type.IsArray)
		{
			// The two named arrays get five elements and every other array three, each named after
			// the field with its index, e.g. m_arrLabels_0 to m_arrLabels_2.
			int iCount = sName == "m_arrExerciseElements" || sName == "m_arrFinishedApes" ? 5 : 3;
			Array array = Array.CreateInstance(type.GetElementType(), iCount);
			for (int i = 0; i < iCount; i++)
			{
				array.SetValue(Make(sName + "_" + i, type.GetElementType(), parent), i);
			}
			return array;
		}
		if (type == typeof(GameObject))
		{
			return MakeObject(sName, parent);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			return MakePart(sName, type, parent);
		}
		if (type == typeof(Sprite) || type == typeof(Font))
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = sName;
			return asset;
		}
		if (type == typeof(AudioClip))
		{
			return new AudioClip { name = sName, length = 0.5f };
		}
		if (type == typeof(Color32))
		{
			return new Color32(66, 92, 169, 255);
		}
		return null;
	}

	static GameObject Child(string sName, Transform parent)
	{
		GameObject go = new GameObject(sName);
		go.transform.SetParent(parent, false);
		return go;
	}

	static Text Label(GameObject go, string sText = "")
	{
		// The text's object takes the control's own name, so VisibleTexts prints it under that
		// name.
		Text text = Child(go.name, go.transform).AddComponent<Text>();
		text.text = sText;
		return text;
	}

	static object MakePart(string sName, Type type, Transform parent)
	{
		GameObject go = Child(sName, parent);
		if (type == typeof(Button))
		{
			go.AddComponent<Image>();
			Label(go);
			Child(sName + "_icon", go.transform).AddComponent<Image>();
			// Exit is checked before Set, so a name holding both gets the exit colour component.
			if (sName.Contains("Exit"))
			{
				go.AddComponent<PrefExitButtonColor>();
			}
			else if (sName.Contains("Set"))
			{
				go.AddComponent<PrefFlatButtonColor>();
			}
			else
			{
				go.AddComponent<PrefButtonColor>();
			}
			return go.AddComponent<Button>();
		}
		if (type == typeof(Toggle))
		{
			// The label is the field name without its first five characters, so a field m_togSound
			// shows as Sound.
			Label(go, sName.Substring(5));
			return go.AddComponent<Toggle>();
		}
		if (type == typeof(Image))
		{
			go.AddComponent<Animator>();
			return go.AddComponent<Image>();
		}
		if (type == typeof(RawImage))
		{
			return go.AddComponent<RawImage>();
		}
		if (type == typeof(PrefBackground))
		{
			go.AddComponent<RawImage>();
			go.AddComponent<DisableInputUIElement>();
			return go.AddComponent<PrefBackground>();
		}
		// Every other component type gets a plain Text on its own object.
		return go.AddComponent<Text>();
	}

	static GameObject MakeObject(string sName, Transform parent)
	{
		GameObject go = Child(sName, parent);
		switch (sName)
		{
			// The report item is built as a prefab: each of its declared fields becomes a part
			// under it, image parts get a label too, and Asset takes the whole out of the scene.
			case "m_PrefabReportItem":
				ReportGridItem item = go.AddComponent<ReportGridItem>();
				foreach (FieldInfo field in typeof(ReportGridItem).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object part = MakePart(field.Name, field.FieldType, go.transform);
					field.SetValue(item, part);
					if (part is Image image)
					{
						Label(image.gameObject);
					}
				}
				go.AddComponent<Image>();
				return Asset(go);
			case "m_PrefabButton":
				go.AddComponent<Image>();
				go.AddComponent<Button>();
				go.AddComponent<PrefToggleButton>();
				Label(go);
				return Asset(go);
			case "m_sliderBar":
				go.AddComponent<Slider>();
				return go;
			case "m_grid":
			case "m_gridReport":
				go.AddComponent<GridLayoutGroup>();
				return go;
			// The child lock starts hidden; its timed button is kept in no field, so the host
			// reaches it only through "hold" once the lock is active.
			case "m_goChildLock":
				PrefChildLockLT lockLT = go.AddComponent<PrefChildLockLT>();
				TimedButton(sName + "_button", go.transform);
				lockLT.m_textPressDuration = (Text)MakePart("m_textPressDuration", typeof(Text), go.transform);
				go.SetActive(false);
				return go;
			case "m_goChildLockMulti":
				PrefChildLockMulti lockMulti = go.AddComponent<PrefChildLockMulti>();
				lockMulti.m_textDialog = (Text)MakePart("m_textDialog", typeof(Text), go.transform);
				// Three timed buttons named yellow, green and blue, in that order in m_arrButtons.
				lockMulti.m_arrButtons = new Button[] { TimedButton("yellow", go.transform), TimedButton("green", go.transform), TimedButton("blue", go.transform) };
				go.SetActive(false);
				return go;
			case "m_goChildLockDlg":
				PrefChildLock childLock = go.AddComponent<PrefChildLock>();
				childLock.m_textDialog = (Text)MakePart("m_textDialog", typeof(Text), go.transform);
				childLock.m_butContinue = TimedButton("m_butContinue", go.transform);
				return go;
			case "m_goButUnlockMinus":
			case "m_goButUnlockDivide":
				go.AddComponent<Image>();
				go.AddComponent<Button>();
				Label(go);
				return go;
		}
		// The checks go in order, so a name holding both Panel and lab becomes a panel; every
		// object that reaches this point then gets a label of its own name.
		if (sName.Contains("Particle"))
		{
			go.AddComponent<ParticleSystem>();
		}
		else if (sName.Contains("Exercise"))
		{
			go.AddComponent<Image>();
		}
		else if (sName.Contains("Panel") || sName.Contains("panel"))
		{
			go.AddComponent<CanvasGroup>();
			go.AddComponent<Panel>();
		}
		else if (sName.Contains("lab") || sName.Contains("Lab"))
		{
			go.AddComponent<Image>();
			go.AddComponent<PrefLabelColor>();
		}
		Label(go);
		if (sName == "m_goIncorrectAnswer")
		{
			Child(sName + "_timeout", go.transform).AddComponent<Image>();
		}
		return go;
	}

	/// <summary>A prefab lies outside the scene's objects.</summary>
	static GameObject Asset(GameObject go)
	{
		PlayerLoop.MakeAsset(go);
		// Without a parent, GetComponentsInChildren from the root never reaches the prefab.
		go.transform.SetParent(null);
		return go;
	}

	static Button TimedButton(string sName, Transform parent)
	{
		Button button = (Button)MakePart(sName, typeof(Button), parent);
		// A Button part with PrefTimedButton added, which is what the host's "hold" command looks
		// for.
		button.gameObject.AddComponent<PrefTimedButton>();
		return button;
	}

	static void NestMenuMain(SceneMenuMain s)
	{
		// Moving these under their panels makes them follow the panel's active state, since
		// activeInHierarchy depends on every parent.
		s.m_butRateGoogle.transform.SetParent(s.m_panelAndroidGoogle.transform);
		s.m_butRateAmazon.transform.SetParent(s.m_panelAndroidAmazon.transform);
		s.m_imageMyAd.transform.SetParent(s.m_panelMyAds.transform);
	}

	static void NestMathGame(SceneMathGame s)
	{
		// The exercise elements, labels, question button and keyboard go under the game panel. The
		// finished labels go under the result panel, and the rest under the finished or question
		// result panels, so each shows only with its panel.
		foreach (GameObject go in s.m_arrExerciseElements)
		{
			go.transform.SetParent(s.m_goPanelGame.transform);
		}
		foreach (GameObject go in s.m_arrLabels)
		{
			go.transform.SetParent(s.m_goPanelGame.transform);
		}
		foreach (GameObject go in s.m_arrFinishedLabels)
		{
			go.transform.SetParent(s.m_goPanelFinishedResult.transform);
		}
		foreach (Image image in s.m_arrFinishedApes)
		{
			image.transform.SetParent(s.m_goPanelFinished.transform);
		}
		s.m_butQuestion.transform.SetParent(s.m_goPanelGame.transform);
		s.m_goPanelKeyboard.transform.SetParent(s.m_goPanelGame.transform);
		s.m_gridReport.transform.SetParent(s.m_goPanelFinished.transform);
		s.m_goCorrectAnswer.transform.SetParent(s.m_goPanelQuestionResult.transform);
		s.m_goIncorrectAnswer.transform.SetParent(s.m_goPanelQuestionResult.transform);
	}

	/// <summary>The effects demo: Demo2 beside a firework with the effect scripts.</summary>
	static void BuildEffects(Demo2 demo)
	{
		GameObject firework = Child("firework", root.transform);
		firework.AddComponent<ParticleSystem>();
		firework.AddComponent<CFX_ShurikenThreadFix>();
		// OnlyDeactivate is set and the rotation is a quarter turn about z; the sparks object
		// holds one spark child.
		firework.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		firework.AddComponent<CFX2_AutoRotate>();
		firework.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
		firework.AddComponent<CFX_Demo_Translate>();
		firework.AddComponent<CFX_InspectorHelp>().Title = "Firework";
		GameObject sparks = Child("sparks", root.transform);
		sparks.AddComponent<CFX_AutodestructWhenNoChildren>();
		Child("spark", sparks.transform).AddComponent<ParticleSystem>();
	}
}
