/*
 * Checks four game rules by driving each object through its public calls and asserting the
 * resulting state and recorded events: health clamping and a single death, ability unlocking by
 * known id, quality presets, and item selection with wraparound. The assembly attribute makes
 * xUnit run the tests one at a time.
 */
using System.Collections.Generic;
using Torrinex.Backend.ItemSystem;
using Torrinex.Core;
using Torrinex.Core.PlayerCore;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torrinex.Tests
{
	/// <summary>The rules the game rests on.</summary>
	public class RuleTests
	{
		[Fact]
		public void VitalSystemKeepsHealthInRangeAndDiesOnceAtZero()
		{
			var vitals = new VitalSystem(100);
			var changes = new List<float>();
			int deaths = 0;
			vitals.onHealthModified += changes.Add;
			vitals.onDead += () => ++deaths;

			Assert.Equal(1, vitals.GetHealthNormalized());
			// Setting 150 clamps to the maximum 100, recorded as a change of 100, and then
			// subtracting 30 leaves 70.
			vitals.SetCurrentHealth(150);
			vitals.AddHealth(-30);
			Assert.Equal(70, vitals.GetHealth());

			// Once health hits 0, the later set and max calls are expected to do nothing: no
			// change event, one death, and MaxHealth still 100.
			vitals.AddHealth(-100);
			vitals.SetCurrentHealth(50);
			vitals.SetMaxHealth(200);
			Assert.True(vitals.IsDead());
			Assert.Equal(1, deaths);
			Assert.Equal(new List<float> { 100, 70, 0 }, changes);
			Assert.Equal(100, vitals.MaxHealth());
		}

		[Fact]
		public void AbilityCatalogUnlocksKnownIdsAndRenotifies()
		{
			var catalog = new PlayerAbilityCatalog("double-jump", "dash");
			Assert.True(catalog.UnlockAbility("double-jump"));
			// Notifying before anyone subscribes must reach no one, so the list below starts
			// empty.
			catalog.ForceNotifyOnAbilityUnlockedListeners();
			var unlocked = new List<string>();
			catalog.onAbilityUnlocked += unlocked.Add;

			Assert.False(catalog.UnlockAbility("fly"));
			// Re-unlocking returns true and fires again, giving the first list entry; the forced
			// notify adds the second.
			Assert.True(catalog.UnlockAbility("double-jump"));
			Assert.True(catalog.IsUnlocked("double-jump"));
			Assert.False(catalog.IsUnlocked("dash"));

			catalog.ForceNotifyOnAbilityUnlockedListeners();
			Assert.Equal(new List<string> { "double-jump", "double-jump" }, unlocked);
		}

		[Fact]
		public void QualityLevelsOverrideWithTheirPresets()
		{
			var quality = new Torrinex.Backend.GameSettings.QualitySettings();
			quality.SetAndOverrideQualityLevel(Torrinex.Backend.GameSettings.QualitySettings.QualityLevel.Low);
			Assert.Equal((1, 25f, false, false), (quality.shadowCascades, quality.shadowDistance, quality.postProcessEnabled, quality.bloomEnabled));
			quality.SetAndOverrideQualityLevel(Torrinex.Backend.GameSettings.QualitySettings.QualityLevel.Ultra);
			Assert.Equal((4, 150f, true, true), (quality.shadowCascades, quality.shadowDistance, quality.postProcessEnabled, quality.bloomEnabled));
		}

		[Fact]
		public void ItemContainerSelectsFirstWrapsAndReselectsOnRemove()
		{
			var container = new ItemContainer();
			var selections = new List<Item>();
			container.itemSelectionChanged += selections.Add;
			Item fist = new GameObject("Fist").AddComponent<Item>();
			Item boots = new GameObject("Boots").AddComponent<Item>();
			Item blaster = new GameObject("Blaster").AddComponent<Item>();

			Assert.Null(container.GetSelectedItem());
			Assert.False(container.Add(null));
			Assert.True(container.Add(fist));
			// Null and duplicate items are rejected, and only the first add selects.
			Assert.False(container.Add(fist));
			container.Add(boots);
			container.Add(blaster);
			Assert.Equal(new List<Item> { fist }, selections);

			container.ScrollSelection(0);
			// With [fist, boots, blaster], -1 wraps from 0 to 2, and +2 gives (2+2)%3 = 1, boots.
			// A scroll of 0 records nothing.
			container.ScrollSelection(-1);
			Assert.Same(blaster, container.GetSelectedItem());
			container.ScrollSelection(2);
			Assert.Same(boots, container.GetSelectedItem());

			// Removing boots selects fist; emptying the container is expected to record no null
			// selection.
			container.RemoveSelectedItem();
			Assert.Same(fist, container.GetSelectedItem());
			container.RemoveSelectedItem();
			container.RemoveSelectedItem();
			Assert.Null(container.GetSelectedItem());
			Assert.Equal(new List<Item> { fist, blaster, boots, fist, blaster }, selections);
		}
	}
}
