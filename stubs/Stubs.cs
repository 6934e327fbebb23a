// The host, not rebuilt: the game's start, which loads the plugin and opens the screen named on the command line twice,
// then plain stand-ins for Risk of Rain 2, Unity, BepInEx and HarmonyX's CreateAndPatchAll on Lib.Harmony.
using BepInEx.Configuration;
using HarmonyLib;
using Microsoft.Extensions.Configuration;
using Prototype;
using System.Reflection;
using UnityEngine;

// Start
new UIScale().Awake();
var rects = args.Select(name => new RectTransform { name = name, anchorMax = new(1, 1) }).ToArray();
var screen = (Component)Activator.CreateInstance(Type.GetType(args[0]));
screen.transform = new() { parent = new() { parent = rects[0] } };
foreach (var rect in rects.Skip(1))
{
	screen.transform.children[rect.name] = rect;
}
foreach (var method in new[] { "Awake", "OnEnable", "OnEnable" })
{
	screen.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(screen, null);
}
foreach (var rect in rects)
{
	Console.WriteLine($"{rect.name}: {rect.anchorMin.x} - {rect.anchorMax.x}");
}

// Risk of Rain 2
namespace RoR2.UI
{
	public class HUD : MonoBehaviour { void Awake() { } }
	public class CharacterSelectController : MonoBehaviour { void Awake() { } }
	public class GameEndReportPanelController : MonoBehaviour { void Awake() { } }
	public class EclipseRunScreenController : MonoBehaviour { void Awake() { } }
	public class InfiniteTowerMenuController : MonoBehaviour { void Awake() { } }
	public class SettingsPanelController : MonoBehaviour { void OnEnable() { } }
	public class WeeklyRunScreenController : MonoBehaviour { void OnEnable() { } }
}
namespace RoR2.UI.MainMenu
{
	public class MainMenuController : MonoBehaviour { void Awake() { } }
}
namespace RoR2.UI.LogBook
{
	public class LogBookController : MonoBehaviour { void Awake() { } }
}

// Unity
namespace UnityEngine
{
	public record struct Vector2(float x, float y);
	public class Object
	{
		public string name;
		/// <summary>
		/// Only null converts to false here, while in Unity a destroyed object also converts to
		/// false.
		/// </summary>
		public static implicit operator bool(Object value) => value != null;
	}
	public class Component : Object { public Transform transform; }
	public class MonoBehaviour : Component { }
	public class Transform : Component
	{
		public Transform parent;
		public Dictionary<string, Transform> children = new();
		/// <summary>
		/// This is a flat lookup of one direct key that gives null when the key is absent, while
		/// Unity's Find walks slash-separated paths through the hierarchy.
		/// </summary>
		public Transform Find(string path) => children.GetValueOrDefault(path);
	}
	public class RectTransform : Transform { public Vector2 pivot, anchorMin, anchorMax; }
}

// HarmonyX
namespace HarmonyLib
{
	public static class HarmonyX
	{
		extension(Harmony)
		{
			public static Harmony CreateAndPatchAll(Type type)
			{
				var harmony = new Harmony(type.FullName);
				foreach (var method in AccessTools.GetDeclaredMethods(type))
				{
					foreach (var patch in method.GetCustomAttributes<HarmonyPatch>())
					{
						harmony.Patch(AccessTools.Method(patch.info.declaringType, patch.info.methodName), postfix: new HarmonyMethod(method));
					}
				}
				return harmony;
			}
		}
	}
}

// BepInEx
namespace BepInEx
{
	public class BepInPlugin : Attribute
	{
		public string GUID;
		public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
	}
	public class BaseUnityPlugin : MonoBehaviour
	{
		public ConfigFile Config;
		public BaseUnityPlugin() => Config = new($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
	}
}
namespace BepInEx.Configuration
{
	public class ConfigFile(string path)
	{
		readonly IConfiguration file = new ConfigurationBuilder().AddIniFile(Path.GetFullPath(path), true).Build();
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
		{
			// The description and its range are ignored, so values are not clamped to the range as
			// BepInEx does with AcceptableValueRange.
			return new() { Value = file.GetValue(section + ":" + key, defaultValue) };
		}
	}
	public class ConfigEntry<T> { public T Value; }
	public class ConfigDescription { public ConfigDescription(string description, object acceptableValues) { } }
	public class AcceptableValueRange<T> { public AcceptableValueRange(T min, T max) { } }
}
