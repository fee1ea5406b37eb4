// An options window's controls with its OptionsController (the menu's Options popup): control type, assist, graphics, camera effects, sound, language.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		static void OptionsControls(GameObject window)
		{
			OptionsController controller = Add<OptionsController>(window);
			GameObject controls = Obj("Controls", window);
			Add<SelectVehicleControlTypeButton>(Button("Easy", controls, "EASY"), "control", ControlType.Easy);
			Add<SelectVehicleControlTypeButton>(Button("Tilt", controls, "TILT"), "control", ControlType.Tilt);
			Switch<AssistSwitch>("Assist", window, "ASSIST");

			GameObject quality = Obj("Quality", window);
			Label("Title", quality, "QUALITY");
			Add<ChangeGraphicQualityButton>(Button("Prev", quality, "<"), "buttonAction", "Prev");
			Add<ChangeGraphicQualityButton>(Button("Next", quality, ">"), "buttonAction", "Next");
			GameObject resolution = Obj("Resolution", window);
			Label("Title", resolution, "RESOLUTION");
			Add<ChangeResolutionButton>(Button("Prev", resolution, "<"), "buttonAction", "Prev");
			Add<ChangeResolutionButton>(Button("Next", resolution, ">"), "buttonAction", "Next");
			Switch<ColorFxSwitch>("ColorFx", window, "COLOR FX");
			Switch<DOFSwitch>("DOF", window, "DOF");

			// The sound controls call OptionsController as their onClick delegates were set in the editor.
			GameObject volume = Obj("Volume", window);
			Label("Title", volume, "VOLUME");
			Add<UIButton>(Button("Down", volume, "-")).onClick.Add(new EventDelegate(() => controller.ChangeVolume(-0.1f)));
			Add<UIButton>(Button("Up", volume, "+")).onClick.Add(new EventDelegate(() => controller.ChangeVolume(0.1f)));
			Add<UIButton>(Button("Music", window, "MUSIC")).onClick.Add(new EventDelegate(controller, "ChangeMusicState"));

			GameObject language = Obj("Language", window);
			Add<ChangeLanguageButton>(Button("English", language, "ENGLISH"), "language", "English");
			Add<ChangeLanguageButton>(Button("Turkish", language, "TÜRKÇE"), "language", "Turkish");
		}

		// A switch button with its ON and OFF marks.
		static void Switch<T>(string name, GameObject parent, string caption) where T : UISwitchButton
		{
			GameObject go = Button(name, parent, caption);
			Add<T>(go, "onObj", Label("On", go, "ON").gameObject, "offObj", Label("Off", go, "OFF").gameObject);
		}
	}
}
