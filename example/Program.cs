/*
 * Drives the loaded scene from standard input. Main reads lines until input ends or
 * Application.quitting sets Quit. It echoes lines that start with # and hands the rest to Play.
 * Play turns one line of space-separated tokens into held keys, a frame count and actions on UI
 * objects found by name in Scene.named. It then steps the engine that many frames at 60 per second
 * and returns one status line read from the player, the UI and the quality settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Torrinex.Backend;
using Torrinex.Core.Items;
using Torrinex.Core.PlayerCore;
using Torrinex.Core.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Torrinex.Example
{
	/// <summary>
	/// The start: plays the scene from standard input, one step a line, and prints a status line after each.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// At 60 steps a second, frames=30 advances half a second of unscaled time.
		/// </summary>
		private const float _FRAME_TIME = 1f / 60f;

		public static bool Quit { get; private set; }

		public static void Main()
		{
			// Subscribed before the scene loads, so a quit raised at any point stops both the read
			// loop and Play's frame loop.
			Application.quitting += () => Quit = true;
			Scene.Load();
			string line;
			while (!Quit && (line = Console.ReadLine()) != null)
				Console.WriteLine(line.StartsWith("#") ? line : Play(line));
		}

		/// <summary>Runs one step of the input language and returns the status line.</summary>
		public static string Play(string line)
		{
			// Built anew for each line: a key not named on this line is released below, so a key
			// meant to stay held must be repeated on each line.
			var held = new HashSet<KeyCode>();
			int frames = 1;
			Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				// Split at the first = only; a token without = leaves value null, as key tokens
				// do.
				string[] pair = token.Split('=', 2);
				string value = pair.Length > 1 ? pair[1] : null;
				// The name is the text before the first colon, as in set=Name:0.5; an unknown name
				// leaves target null.
				GameObject target = value != null && Scene.named.TryGetValue(value.Split(':')[0], out GameObject found) ? found : null;
				switch (pair[0])
				{
					case "frames": frames = int.Parse(value); break;
					case "scroll": Input.mouseScrollDelta = new Vector2(0f, float.Parse(value)); break;
					case "hover": target.GetComponent<Button>().OnPointerEnter(new PointerEventData()); break;
					case "leave": target.GetComponent<Button>().OnPointerExit(new PointerEventData()); break;
					case "click": Click(target); break;
					case "set": SetControl(target, value.Split(':')[1]); break;
					default: held.Add(Enum.Parse<KeyCode>(token)); break;
				}
			}
			// A key newly held counts as pressed for the next frame only, so Space repeated on
			// later lines jumps just once.
			foreach (KeyCode key in Enum.GetValues<KeyCode>())
				Input.SetKey(key, held.Contains(key));
			// Stops early once Quit is set, skipping the frames that remain.
			for (int frame = 0; frame < frames && !Quit; ++frame)
				EngineLoop.Step(_FRAME_TIME);
			return Status();
		}

		private static void Click(GameObject target)
		{
			if (target.TryGetComponent(out Button button))
			{
				button.OnSubmit(new BaseEventData());
			}
			else
			{
				Toggle toggle = target.GetComponent<Toggle>();
				toggle.isOn = !toggle.isOn;
			}
		}

		/// <summary>
		/// Uses the first control found, in the order slider, toggle, dropdown, input field; an
		/// input field also fires onSubmit as if the text had been entered.
		/// </summary>
		private static void SetControl(GameObject target, string value)
		{
			if (target.TryGetComponent(out Slider slider))
				slider.value = float.Parse(value);
			else if (target.TryGetComponent(out Toggle toggle))
				toggle.isOn = bool.Parse(value);
			else if (target.TryGetComponent(out TMP_Dropdown dropdown))
				dropdown.value = int.Parse(value);
			else
			{
				TMP_InputField field = target.GetComponent<TMP_InputField>();
				field.text = value;
				field.onSubmit.Invoke(value);
			}
		}

		private static string Status()
		{
			Player player = Scene.named["Player"].GetComponent<Player>();
			Animator animator = player.GetComponentInChildren<Animator>(true);
			NotificationUI notice = Object.FindObjectOfType<NotificationUI>(true);
			// Pause wins when both panels are active; when neither is active the panel reads -.
			string panel = Scene.named["pause"].activeSelf ? "pause" : Scene.named["settings"].activeSelf ? "settings" : "-";
			return $"t={Time.time:F2} pos={Format(player.transform.position)} grounded={player.GetComponent<CharacterController>().isGrounded}"
				+ $" move={animator.GetFloat("NormalizedMoveSpeed"):F2} debris={Scene.named["FootstepDebris"].GetComponent<ParticleSystem>().isPlaying}"
				+ $" hp={Scene.named["LifeText"].GetComponent<TextMeshProUGUI>().text} item={player.inventory.GetSelectedItem()?.data.itemName}"
				+ $" items={player.inventory.Count} doublejump={player.abilityCatalog.IsUnlocked("double-jump")}"
				+ $" aim={animator.GetLayerWeight(animator.GetLayerIndex("AimLayer")):F2} crosshair={Scene.named["Crosshair"].activeSelf}"
				+ $" paused={GameManager.IsPaused} panel={panel} notice={(notice.IsActive ? notice.GetComponentInChildren<TextMeshProUGUI>(true).text : "-")}"
				+ $" shots={Object.FindObjectsOfType<Projectile>().Length} camera={Format(Camera.main.transform.position)}"
				+ $" quality={QualitySettings.GetQualityLevel()} shadows={QualitySettings.shadowCascades}/{QualitySettings.shadowDistance:F2}";
		}

		private static string Format(Vector3 v) => $"({v.x:F2},{v.y:F2},{v.z:F2})";
	}
}
