/*
 * Plays the effects scene through the Play helpers. The first test checks the drawn picker, that a
 * scene click spawns the chosen effect at ground height, that a click in the top strip spawns
 * nothing, and that slider clicks set the time scale: the middle gives 7.5, and zero also mutes
 * audio. The second times the rubble's emitting and its removal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : Play {
	static int Count(string name) => Engine.objects.Count(o => o.name == name);

	[Fact]
	public void PickerButtonsChooseTheEffectAClickSpawnsItOnTheGroundAndTheSliderSetsTime() {
		Start("fx");
		Do("wait 0.02");
		Assert.True(Drawn("button explosion (0,0,120,80)") && Drawn("button rubble (120,0,120,80)") && Drawn("slider 1 (0,130,1280,10)"));
		Do("click 640 500");
		Assert.Equal(0, Find("explosion(Clone)").transform.position.y, 3);
		Do("click 180 40", "click 640 60");
		Assert.Equal(0, Count("rubble(Clone)"));
		Do("click 640 500");
		Assert.Equal(1, Count("rubble(Clone)"));
		Do("click 640 135");
		Assert.Equal(7.5, Time.timeScale, 2);
		Do("click 0 135", "wait 0.02");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void RubbleStopsEmittingThenGoesAndExplosionsGoAfterASecond() {
		Start("fx");
		Do("click 640 500", "click 180 40", "click 640 500", "wait 0.98");
		Assert.Equal(0, Count("explosion(Clone)"));
		var emitter = Find("rubble(Clone)").GetComponent<ParticleEmitter>();
		Assert.True(emitter.emit);
		Do("wait 0.06");
		Assert.False(emitter.emit);
		Do("wait 2.9");
		Assert.NotNull(Find("rubble(Clone)"));
		Do("wait 0.1");
		Assert.Null(Find("rubble(Clone)"));
		// With the rubble prefab's emitter list emptied, its next clone outlives ten seconds.
		Find("camera").GetComponent<GUIEffectPicker>().FX[1].GetComponent<DestroyRubble>().particleEmitters = new ParticleEmitter[0];
		Do("click 640 500", "wait 10");
		Assert.NotNull(Find("rubble(Clone)"));
	}
}
