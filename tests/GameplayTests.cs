using System.IO;
using System.Linq;
using Torrinex.Backend;
using Torrinex.Backend.GameSettings;
using Torrinex.Backend.ItemSystem;
using Torrinex.Backend.TweeningUtils;
using Torrinex.Backend.UI;
using Torrinex.Core;
using Torrinex.Core.Items;
using Torrinex.Core.PlayerCore;
using Torrinex.Core.UI;
using Torrinex.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Torrinex.Tests
{
	/// <summary>The game's features, each played through the example's scene and input.</summary>
	public class GameplayTests
	{
		public GameplayTests()
		{
			GameSettingsManager.ResetAndApplySettings();
			Scene.Load();
			GameManager.Instance.ResumeGame();
		}

		private static Player Player => Scene.named["Player"].GetComponent<Player>();
		private static Animator Animator => Player.GetComponentInChildren<Animator>(true);
		private static Transform Named(string name) => Scene.named[name].transform;
		private static string Play(params string[] lines)
		{
			string status = null;
			foreach (string line in lines)
				status = Program.Play(line);
			return status;
		}
		private static Projectile Shot => Object.FindObjectOfType<Projectile>();

		[Fact]
		public void StartUpSelectsTheFistAndShowsHealth()
		{
			Assert.Contains("hp=x100 item=Fist items=1", Play(""));
			Assert.Equal("Fist", Named("Icon").GetComponent<Image>().sprite.name);

			Named("PlayerHUD").gameObject.SetActive(false);
			Named("PlayerHUD").gameObject.SetActive(true);
			Player.vitals.AddHealth(-10);
			Assert.Equal("x90", Named("LifeText").GetComponent<TMPro.TextMeshProUGUI>().text);
		}

		[Fact]
		public void WalkAndSprintAlongTheViewOnTheGround()
		{
			Assert.Contains("pos=(0.00,0.00,2.50) grounded=True move=0.62 debris=False", Play("W frames=30"));
			Assert.Contains("pos=(0.00,0.00,6.50) grounded=True move=1.00 debris=True", Play("W LeftShift frames=30"));
			Assert.Contains("debris=False", Play("S frames=10"));
			Assert.True(Player.transform.forward.z < -0.9f);
		}

		[Fact]
		public void DoubleJumpOnlyOnceUnlocked()
		{
			Play("Space", "frames=10", "Space", "frames=15");
			Assert.True(Player.transform.position.y < 1.5f);
			Assert.True(Animator.GetBool("Jump1"));
			Assert.False(Animator.GetBool("Jump2"));

			Player.abilityCatalog.UnlockAbility("double-jump");
			Play("frames=60", "Space", "frames=10", "Space", "frames=15");
			Assert.True(Player.transform.position.y > 2f);
			Assert.True(Animator.GetBool("Jump2"));
		}

		[Fact]
		public void WalkingIntoAnItemPicksItUp()
		{
			Item_Boots boots = Object.FindObjectOfType<Item_Boots>();
			boots.gameObject.AddComponent<Tweener>();
			Assert.Contains("items=2 doublejump=False aim=0.00 crosshair=False paused=False panel=- notice=Item picked up [Boots] ", Play("W frames=40"));
			Assert.Equal("PartOfPlayer", boots.tag);
			Assert.False(boots.TryGetComponent(out Tweener _) || boots.gameObject.activeSelf);
			Assert.Same(Player.transform, boots.transform.parent);
		}

		[Fact]
		public void ScrollingEquipsAimingItemsAndPunchesTheIcon()
		{
			Play("W frames=80");
			Assert.Contains("item=Blaster items=3 doublejump=False aim=1.00", Play("scroll=1"));
			Item_WeaponRanged blaster = Object.FindObjectOfType<Item_WeaponRanged>();
			Assert.Equal("RightHand", blaster.transform.parent.gameObject.name);
			Assert.True(Named("Icon").localScale.x > 1f);
			Assert.Contains("item=Fist items=3 doublejump=False aim=0.00", Play("scroll=-1"));
			Assert.False(blaster.gameObject.activeSelf);
		}

		[Fact]
		public void UsingTheBootsUnlocksDoubleJump()
		{
			Assert.Contains("item=Boots", Play("W frames=40", "scroll=-1"));
			Assert.Contains("item=Fist items=1 doublejump=True", Play("Mouse0"));
			Assert.Null(Object.FindObjectOfType<Item_Boots>(true));
			Assert.Contains("notice=Double jump unlocked!", Play("frames=130"));
		}

		[Fact]
		public void TheBlasterFiresAlongTheMuzzleOrTowardsTheAimedPoint()
		{
			var log = new StringWriter();
			System.Console.SetOut(log);
			Play("W frames=80", "scroll=1");
			Assert.Contains("shots=1", Play("Mouse0"));
			Assert.Contains("sound played: shoot", log.ToString());
			Assert.Equal(0f, Shot.GetComponent<Rigidbody>().velocity.y, 3);
			Assert.Contains("shots=0", Play("frames=5", "Mouse0", "frames=30"));

			Assert.Contains("crosshair=True", Play("Mouse1 frames=5"));
			Play("Mouse1 Mouse0");
			Assert.True(Shot.GetComponent<Rigidbody>().velocity.y > 1f);
			Assert.True(Named("Crosshair").localScale.x > 1f);
			Play("Mouse1 W frames=30");
			Assert.NotEqual(0f, Named("Crosshair").localPosition.y);
			Assert.Contains("crosshair=False", Play("frames=2"));
		}

		[Fact]
		public void AShotHittingTheWallShakesTheCameraAndIsGone()
		{
			Play("W frames=80", "scroll=1", "Mouse0");
			while (Shot != null)
				Play("");
			Assert.DoesNotContain("camera=(0.00,3.00,-6.00)", Play(""));
			ParticleSystem impact = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.gameObject.name == "Impact");
			Assert.Equal(19.5f, impact.transform.position.z, 3);
			Assert.Contains("camera=(0.00,3.00,-6.00)", Play("frames=10"));
			Assert.Null(Object.FindObjectsOfType<ParticleSystem>().SingleOrDefault(p => p.gameObject.name == "Impact"));
		}

		[Fact]
		public void NotificationsShowOneAtATimeWithoutDuplicates()
		{
			NotificationManager.Instance.Push("a");
			NotificationManager.Instance.Push("a");
			NotificationManager.Instance.Push("b");
			Assert.Contains("notice=a ", Play("frames=2"));
			Assert.Contains("notice=b ", Play("frames=125"));
			Assert.Contains("notice=- ", Play("frames=135"));
		}

		[Fact]
		public void ThePauseMenuStopsTimeAndItsButtonsWork()
		{
			string paused = Play("Escape");
			Assert.Contains("paused=True panel=pause", paused);
			Assert.Contains("panel=settings", Play("click=Settings"));
			Assert.Contains("panel=pause", Play("", "Escape"));
			Assert.StartsWith(paused.Substring(0, 6), Play("", "Escape"));
			Assert.Contains("paused=False panel=-", Play(""));
			Assert.Contains("paused=False panel=-", Play("Escape", "click=Resume"));

			Play("W frames=80", "Escape");
			Assert.Contains("pos=(0.00,0.00,0.00) grounded=False move=0.00 debris=False hp=x100 item=Fist items=1", Play("click=Restart"));
			Assert.Contains("paused=False", Play("W frames=30"));
			bool quit = false;
			Application.quitting += () => quit = true;
			Play("Escape", "click=Quit");
			Assert.True(quit);
		}

		[Fact]
		public void SettingsShowAndApplyPresetsAndResetToFactory()
		{
			Play("Escape", "click=Settings", "set=QualityLevel:0");
			Assert.Equal(1f, Named("ShadowCascades").GetComponent<SliderUI>().value);
			Assert.Contains("quality=0 shadows=1/35.00", Play("set=ShadowDistanceField:35", "click=CamShake", "Escape"));
			Assert.False(GameSettingsManager.CurrentSettingsData.gameplaySettings.camShakeEnabled);
			Play("click=Settings", "click=Reset", "Escape");
			Assert.Equal(100f, UnityEngine.QualitySettings.shadowDistance);
			Assert.True(GameSettingsManager.CurrentSettingsData.gameplaySettings.camShakeEnabled);
		}

		[Fact]
		public void SliderFieldParsesClampsAndCutsToTwoDecimals()
		{
			Play("Escape", "click=Settings", "frames=2");
			Slider slider = Named("ShadowDistance").GetComponent<Slider>();
			TMPro.TMP_InputField field = Named("ShadowDistanceField").GetComponent<TMPro.TMP_InputField>();
			Play("set=ShadowDistanceField:abc");
			Assert.Equal(100f, slider.value);
			Play("set=ShadowDistanceField:500");
			Assert.Equal((150f, "150"), (slider.value, field.text));
			Play("set=ShadowDistance:12.345");
			Assert.Equal("12.34", field.text);
		}

		[Fact]
		public void ButtonsScaleUpOnHoverAndBackOnExitOrDisable()
		{
			Play("Escape", "hover=Resume", "frames=10");
			Assert.Equal(1.12f, Named("Resume").localScale.x, 3);
			Play("leave=Resume", "frames=10");
			Assert.Equal(1f, Named("Resume").localScale.x, 3);
			Play("hover=Resume", "frames=10", "Escape");
			Assert.Equal(1f, Named("Resume").localScale.x, 3);
		}

		[Fact]
		public void ShotsLeaveTheCameraStillWithShakeOffAndExpireUnhit()
		{
			GameSettingsManager.CurrentSettingsData.gameplaySettings.camShakeEnabled = false;
			Assert.Contains("shots=0 camera=(0.00,3.00,-6.00)", Play("W frames=80", "scroll=1", "Mouse0", "frames=2", "frames=20"));
			Assert.Contains("shots=1", Play("S frames=20", "Mouse0", "frames=290"));
			Assert.Contains("shots=0", Play("frames=15"));
		}

		[Fact]
		public void UIElementStackShowsOneChildAndReturnsThroughIt()
		{
			UIElement root = Scene.named["PauseMenu"].GetComponent<UIElement>();
			Assert.False(root.ActivateChildExclusive("none"));
			root.ActivateChildExclusive("pause");
			root.ActivateChildExclusive("settings");
			Assert.False(Scene.named["pause"].activeSelf);
			Assert.False(root.PopDeactivate());
			Assert.True(Scene.named["pause"].activeSelf && !Scene.named["settings"].activeSelf);
			root.ActivateChildExclusive("settings");
			root.DeactivateRecursively();
			Assert.False(Scene.named["pause"].activeSelf || Scene.named["settings"].activeSelf);
			Assert.True(root.PopDeactivate());
		}

		[Fact]
		public void TheLevelSpawnsItsItemsFromPrefabResources()
		{
			Assert.NotNull(ResourceLoader.LoadPrefab<GameObject>(ResourceLoader.LOCAL_ITEM_PREFAB_DIR, "Boots").GetComponent<Item_Boots>());
			Assert.Equal(new Vector3(0, 0, 6), Object.FindObjectOfType<Item_WeaponRanged>().transform.position);
		}
	}
}
