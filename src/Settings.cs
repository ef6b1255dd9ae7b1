// The game's user options (audio, graphics, language, brightness, volume, mouse), kept in a settings file.
using System.IO;
using UnityEngine;

public static class Settings
{
	public static SpeakerType audioSpeakerMode;
	public static ShadowQuality shadowQuality;
	public static GraphicsQuality graphicsQuality;
	public static ObjectDetail objectDetail;
	public static ReflectionsQuality reflectionsQuality;
	public static Language language;
	public static float brightness;
	public static float userVolume;
	public static float mouseSensitivityFactor;
	public static bool invertMouseAxis;


	static Settings()
	{
		Restore();
	}


	public static void Restore()
	{
		audioSpeakerMode = SpeakerType.Stereo;
		shadowQuality = ShadowQuality.Medium;
		graphicsQuality = GraphicsQuality.Medium;
		objectDetail = ObjectDetail.Medium;
		reflectionsQuality = ReflectionsQuality.Medium;
		language = Language.English;
		brightness = 0.5f;
		userVolume = 1.0f;
		mouseSensitivityFactor = 4.0f;
		invertMouseAxis = false;
	}


	public static bool Load()
	{
		string filename = GetSettingsFilename();

		if (!File.Exists(filename))
			return false;

		try
		{
			using (BinaryReader br = new BinaryReader(File.Open(filename, FileMode.Open)))
			{
				SpeakerType newSpeakerMode = (SpeakerType)br.ReadInt32();
				ShadowQuality newShadowQuality = (ShadowQuality)br.ReadInt32();
				GraphicsQuality newGraphicsQuality = (GraphicsQuality)br.ReadInt32();
				ObjectDetail newObjectDetail = (ObjectDetail)br.ReadInt32();
				ReflectionsQuality newReflectionsQuality = (ReflectionsQuality)br.ReadInt32();
				Language newLanguage = (Language)br.ReadInt32();
				float newBrightness = br.ReadSingle();
				float newUserVolume = br.ReadSingle();
				float newMouseSensitivityFactor = br.ReadSingle();
				bool newInvertMouseAxis = br.ReadBoolean();

				audioSpeakerMode = newSpeakerMode;
				shadowQuality = newShadowQuality;
				graphicsQuality = newGraphicsQuality;
				objectDetail = newObjectDetail;
				reflectionsQuality = newReflectionsQuality;
				language = newLanguage;
				brightness = newBrightness;
				userVolume = newUserVolume;
				mouseSensitivityFactor = newMouseSensitivityFactor;
				invertMouseAxis = newInvertMouseAxis;
			}
		}
		catch
		{
			Debug.LogError("Unable to load settings '" + filename + "'!");
			return false;
		}

		return true;
	}


	public static void Save()
	{
		string filename = GetSettingsFilename();

		try
		{
			using (BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create)))
			{
				bw.Write((int)audioSpeakerMode);
				bw.Write((int)shadowQuality);
				bw.Write((int)graphicsQuality);
				bw.Write((int)objectDetail);
				bw.Write((int)reflectionsQuality);
				bw.Write((int)language);
				bw.Write(brightness);
				bw.Write(userVolume);
				bw.Write(mouseSensitivityFactor);
				bw.Write(invertMouseAxis);
			}
		}
		catch
		{
			Debug.LogError("Unable to write settings '" + filename + "': ACCESS DENIED!");
		}
	}


	public static void SetLanguage(Language newLanguage)
	{
		language = newLanguage;
		Localization.language = newLanguage.ToString();
	}


	private static string GetSettingsFilename()
	{
		return (Application.persistentDataPath + "/settings.dat");
	}
}
