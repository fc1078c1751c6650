/*
 * Plays the menu scene and checks its drawn buttons, the ad calls its actions make, the sound
 * toggle, the privacy panel, the quit dialog and the model showcase. Play leads to a loading
 * screen and, five seconds later, to level 4.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void PlayShowsTheMenuThenLoadsTheGameFiveSecondsLater() {
		Start("menu");
		Do("wait 0.1");
		foreach (var d in new[] { "texture title (352,110,575,250)", "texture logoo (0,763,1280,37)", "button play_btn (417,420,445,192)", "button iii (1190,5,85,85)", "button s_on (1190,675,80,68)" })
			Assert.True(Drawn(d), d);
		// A SendMessage named telterel_screen that nothing answers logs this line once.
		Assert.Equal(1, Logged("SendMessage telterel_screen has no receiver!"));
		Do("click 600 500", "wait 0.1");
		Assert.Equal(1, Logged("ads: banner hidden"));
		Assert.Equal(1, Logged("ads: interstitial shown (AdmobInterstital)"));
		Assert.Equal(new[] { "texture loading (0,0,1280,800)" }, Engine.draws);
		Do("wait 4.8");
		Assert.Equal("menu", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("4", Application.loadedLevelName);
		Assert.NotNull(Find("player"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesAndAPauseMutes() {
		Start("menu");
		Do("wait 0.1");
		Assert.Equal(1, AudioListener.volume);
		Do("click 1200 700", "wait 0.1");
		// A stored sound value of 1 means muted and 0 unmuted; a time scale of 0 mutes as well.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Drawn("button s_off (1190,675,80,68)"));
		Do("click 1200 700", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Drawn("button s_on (1190,675,80,68)"));
		Time.timeScale = 0;
		Do("wait 0.1");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void PrivacyPanelHidesTheMenuUntilClosed() {
		Start("menu");
		Do("wait 0.1", "click 1200 50", "wait 0.1");
		Assert.NotNull(Find("ppCanvas"));
		// Nothing is drawn while the privacy panel is up, and showPP false removes it.
		Assert.Empty(Engine.draws);
		Do("send menu showPP false", "wait 0.1");
		Assert.Null(Find("ppCanvas"));
		Assert.True(Drawn("button play_btn (417,420,445,192)"));
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWhoseButtonsCloseItOrQuit() {
		Start("menu");
		Do("wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal(1, Logged("ads: native ad shown"));
		Assert.Equal(1, Logged("ads: banner hidden"));
		foreach (var d in new[] { "texture kala (0,0,1280,800)", "texture quit_bg (648,88,625,625)", "texture quitTxt (735,150,450,76)", "texture title (15,250,575,250)", "button yes (800,460,80,80)", "button no (1040,460,80,80)" })
			Assert.True(Drawn(d), d);
		Do("click 1050 480", "wait 0.1");
		Assert.Equal(1, Logged("ads: native ad hidden"));
		Assert.Equal(1, Logged("ads: banner shown"));
		Assert.True(Drawn("button play_btn (417,420,445,192)"));
		// A second Escape closes the dialog as the no button does, showing the banner again; the
		// yes button quits.
		Do("key Escape", "key Escape", "wait 0.1");
		Assert.Equal(2, Logged("ads: banner shown"));
		Assert.True(Drawn("button play_btn (417,420,445,192)"));
		Do("key Escape", "click 820 480");
		Assert.Equal(3, Logged("ads: native ad hidden"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShowcaseCyclesTheFourModelsAndTurnsThem() {
		Start("menu");
		Do("wait 0.04");
		var one = Find("model_one(Clone)").transform;
		var rotor = one.GetChild(0);
		float yaw = one.localEulerAngles.y, rotorYaw = rotor.localEulerAngles.y;
		Do("wait 0.02");
		// At time scale 1, the shown model turns 20 degrees and its first child 16 degrees per
		// 0.02 s frame; at 0.5 the model does not turn.
		Assert.Equal((yaw + 20) % 360, one.localEulerAngles.y, 2);
		Assert.Equal((rotorYaw + 16) % 360, rotor.localEulerAngles.y, 2);
		Time.timeScale = 0.5f;
		yaw = one.localEulerAngles.y;
		Do("wait 0.02");
		Assert.Equal(yaw, one.localEulerAngles.y, 2);
		Time.timeScale = 1;
		string[] models = { "model_two", "model_three", "model_four", "model_one" };
		// Each model appears within 0.04 s of its due time and replaces the one before, wrapping
		// back to model_one at 28.02 s.
		float[] due = { 5.02f, 16.02f, 23.02f, 28.02f };
		for (int i = 0; i < 4; i++) {
			Do($"wait {due[i] - 0.04f - Time.time}");
			Assert.Null(Find(models[i] + "(Clone)"));
			Do("wait 0.08");
			Assert.NotNull(Find(models[i] + "(Clone)"));
			Assert.Null(Find(models[(i + 3) % 4] + "(Clone)"));
		}
	}
}
