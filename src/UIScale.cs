/*
 * Narrows selected game UI panels horizontally by pulling their RectTransform anchors toward the
 * pivot by a configured percentage. Awake binds the setting and installs the Harmony postfixes;
 * each postfix looks up a child panel by path once its controller has initialized and hands it to
 * Resize. A shared set and a cached transform stop some panels from shrinking again on repeat
 * calls.
 */
using BepInEx.Configuration;
using BepInEx;
using HarmonyLib;
using RoR2.UI.LogBook;
using RoR2.UI.MainMenu;
using RoR2.UI;
using UnityEngine;

namespace Prototype
{
	// Settings
	[BepInPlugin(identifier, "UIScale", version)]
	public class UIScale : BaseUnityPlugin
	{
		// Constants
		public const string version = "0.1.2";
		public const string identifier = "ui.scale";

		// Variables
		static ConfigEntry<float>   percentage;
		static Transform            instance;
		static HashSet<Component>   resized = new();

		// Methods
		public void Awake()
		{
			// At 100 the anchors stay put; at 0 both anchors collapse onto the pivot.
			percentage = Config.Bind("Width", "Percentage", 84.375f, new ConfigDescription("", new AcceptableValueRange<float>(0.0f, 100.0f)));
			Harmony.CreateAndPatchAll(GetType());
		}

		// Hooks
		static void Resize(Transform transform)
		{
			var rect = transform as RectTransform;
			// A path that Find cannot resolve, a null argument or a non-RectTransform lands here
			// and changes nothing.
			if (!rect)
			{
				return;
			}
			var pivot = rect.pivot.x;
			Vector2 resize(Vector2 anchor)
			{
				// With pivot 0.5 and 84.375, anchor x 0 becomes 0.078125 and 1 becomes 0.921875; y
				// is kept.
				return new Vector2(pivot + percentage.Value / 100.0f * (anchor.x - pivot), anchor.y);
			}
			// The local function reads pivot when called, so this fallback to the centre still
			// applies to both anchors below.
			if (pivot <= 0.0f || pivot >= 1.0f)
			{
				pivot = 0.5f;
			}
			rect.anchorMin = resize(rect.anchorMin);
			rect.anchorMax = resize(rect.anchorMax);
		}
		static void Resize(Component parent, string path)
		{
			Resize(parent.transform.Find(path));
		}

		// UI
		[HarmonyPatch(typeof(MainMenuController), "Awake")]
		[HarmonyPostfix]
		static void Hook(MainMenuController __instance)
		{
			Resize(__instance, "MENU: Title/TitleMenu/SafeZone");
			Resize(__instance, "MENU: Multiplayer/MultiplayerMenu2/Inner90");
			Resize(__instance, "MENU: Extra Game Mode/ExtraGameModeMenu/Main Panel");
			Resize(__instance, "MENU: More/MoreMenu/Main Panel");
		}
		[HarmonyPatch(typeof(EclipseRunScreenController), "Awake"),
		 HarmonyPatch(typeof(InfiniteTowerMenuController), "Awake"),
		 HarmonyPatch(typeof(WeeklyRunScreenController), "OnEnable")]
		[HarmonyPostfix]
		static void Hook(Component __instance)
		{
			// Add returns false for a component already seen, so a repeated OnEnable does not
			// shrink the panel twice.
			if (resized.Add(__instance))
			{
				Resize(__instance, "Main Panel");
			}
		}
		[HarmonyPatch(typeof(CharacterSelectController), "Awake")]
		[HarmonyPostfix]
		static void Hook(CharacterSelectController __instance)
		{
			Resize(__instance, "SafeArea");
		}
		[HarmonyPatch(typeof(SettingsPanelController), "OnEnable")]
		[HarmonyPostfix]
		static void Hook(SettingsPanelController __instance)
		{
			// Only the first call caches and resizes the grandparent; later calls pass null, which
			// Resize ignores.
			Resize(instance ? null : (instance = __instance.transform.parent.parent));
		}
		[HarmonyPatch(typeof(HUD), "Awake")]
		[HarmonyPostfix]
		static void Hook(HUD __instance)
		{
			Resize(__instance, "MainContainer/MainUIArea/SpringCanvas");
			Resize(__instance, "MainContainer/ScoreboardPanel");
		}
		[HarmonyPatch(typeof(GameEndReportPanelController), "Awake")]
		[HarmonyPostfix]
		static void Hook(GameEndReportPanelController __instance)
		{
			Resize(__instance, "SafeArea (JUICED)");
		}
		[HarmonyPatch(typeof(LogBookController), "Awake")]
		[HarmonyPostfix]
		static void Hook(LogBookController __instance)
		{
			Resize(__instance, "LogbookPanel");
		}
	}
}
