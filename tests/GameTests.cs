/*
 * Drives the game through Game.Build and Game.Command, the same way the command-line host does,
 * and checks the console text that the stub engine prints. Play rebuilds the scene and swaps in a
 * fresh capture of the console. Then continues the same game and gives back only the newest
 * output. The helpers pull captured groups or the last reported state out of that text. The scene,
 * time, microphone and console are all static and shared by every test, which is why the assembly
 * attribute turns off parallel runs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example does: the same scene, the same commands.
public class GameTests {
	/// <summary>
	/// Set by Play; calling Then before any Play would fail on a null writer.
	/// </summary>
	static StringWriter output;

	static string Play(string commands, RuntimePlatform platform = RuntimePlatform.OSXEditor) {
		Console.SetOut(output = new StringWriter());
		Game.Build(platform);
		return Then(commands);
	}

	// Goes on with the same game; returns only what these commands printed.
	static string Then(string commands) {
		output.GetStringBuilder().Clear();
		// Every command after a ';' keeps a leading space, which Command's split discards.
		foreach (string command in commands.Split(';'))
			Game.Command(command);
		return output.ToString();
	}

	static string[] All(string text, string pattern) {
		// Returns capture group 1 of each match, in the order it was printed.
		return Regex.Matches(text, pattern).Select(match => match.Groups[1].Value).ToArray();
	}

	static GameObject Find(string name) {
		return Engine.objects.Find(candidate => candidate.name == name);
	}

	static AudioSource Voice { get { return Find("Skoonie").audio; } }

	static string State(string text) {
		// Last throws when the text reports no state change, so the test fails with an exception
		// rather than an assertion.
		return All(text, @"new state = (\w+)").Last();
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, "AdmobAndroid")]
	[InlineData(RuntimePlatform.Android, "AdmobIOS")]
	[InlineData(RuntimePlatform.OSXEditor, "")]
	public void BannerOfTheOtherPlatformIsHidden(RuntimePlatform platform, string hidden) {
		// The editor hides neither banner, so no matches join to an empty string.
		Assert.Equal(hidden, string.Join(",", All(Play("wait 0.1", platform), @"\[scene\] (Admob\w+) inactive")));
	}

	[Fact]
	public void HelpPanelSlidesInAndOutAtMostOnceASecond() {
		// Four taps give only one slide each way: the panel tap straight after the button tap
		// comes too soon, and so does the button tap straight after the second panel tap.
		string text = Play("wait 1; tap HelpButton; tap HelpPanel; wait 1; tap HelpPanel; tap HelpButton");
		Assert.Equal(new[] { "help-anim-in", "help-anim-out" }, All(text, @"HelpPanel PlayQueued (\S+) PlayNow"));
	}

	[Fact]
	public void EachLinkOpensItsAddress() {
		// The last tap, on Skoonie, must add no address to the list.
		string text = Play("wait 1; tap LinkFull; wait 1; tap LinkFullAndroid; wait 1; tap LinkZoo; wait 1; tap LinkStudio; wait 1; tap Skoonie");
		Assert.Equal(new[] { "http://apps.example/app/full-version", "http://apps.example/app/full-version-android", "http://apps.example/app/zoo", "http://studio.example" }, All(text, @"\[url\] (\S+)"));
	}

	[Fact]
	public void TapOnSkoonieLaughsThenListensAgain() {
		string text = Play("wait 1; tap Skoonie");
		Assert.Matches("CrossFade (laugh|jump)", text);
		// The fun sound is one of the 1 s clips from Game.Clips, played at a pitch between 0.7 and
		// 1.3.
		Assert.InRange(float.Parse(All(text, @"plays (?:giggle|woohoo) \(1.00 s\) at pitch (\S+)")[0], CultureInfo.InvariantCulture), 0.7f, 1.3f);
		Assert.False(Microphone.IsRecording(null));
		// No state change comes in the first half second after the tap, but one does within the
		// following second, and by then the microphone is listening again.
		Assert.DoesNotContain("new state", Then("wait 0.5"));
		Assert.Equal("E_LISTENING", State(Then("wait 1")));
		Assert.True(Microphone.IsRecording(null));
	}

	[Fact]
	public void HeadTapPlaysAtNormalPitch() {
		string text = Play("wait 1; tap Skoonie; wait 0.2; tap SkoonieHead");
		Assert.Matches("CrossFade (headScratch|headShake)", text);
		// A head tap plays at a pitch of exactly 1, unlike the body tap's varied pitch.
		Assert.Matches(@"plays (purr|hum) \(1.00 s\) at pitch 1.00", text);
	}

	[Fact]
	public void KissShowsThePumpkinUntilListeningOrAnotherTap() {
		string text = Play("wait 1; tap Kiss");
		Assert.Contains("Kiss Play", text);
		Assert.Matches("plays (smack|crunch)", text);
		Assert.True(Find("EatingPumpkin").active);
		Then("wait 1.5");
		Assert.False(Find("EatingPumpkin").active);
		Then("tap Kiss");
		Assert.True(Find("EatingPumpkin").active);
		Then("wait 0.2; tap Burp");
		Assert.False(Find("EatingPumpkin").active);
	}

	[Fact]
	public void FartGasStopsAfterGasWaitTime() {
		string text = Play("wait 1; tap Fart");
		Assert.Contains("FartGas emit True", text);
		Assert.Matches("CrossFade (fart|fartWiggle)", text);
		Assert.Matches("plays (toot|pfft)", text);
		Assert.DoesNotContain("emit False", Then("wait 2.9"));
		Assert.Contains("FartGas emit False", Then("wait 0.2"));
	}

	[Fact]
	public void BurpPlaysABurp() {
		string text = Play("wait 1; tap Burp");
		Assert.Contains("Burp Play", text);
		Assert.Matches("CrossFade (burp|bigBurp)", text);
		Assert.Matches("plays (urp|buuurp)", text);
	}

	[Fact]
	public void RecordingOfWhatWasHeardPlaysBack() {
		string text = Play("wait 1; tap Record; say 0.5 2; tap Record");
		// The recording runs slightly past the 2 s of tone.
		Assert.Contains("plays recording (2.03 s)", text);
		float[] samples = new float[Voice.clip.samples];
		Voice.clip.GetData(samples, 0);
		// The samples peak near the tone's 0.5, and only fall short because a 440 Hz sine sampled
		// at 8000 Hz seldom lands exactly on its crest.
		Assert.InRange(samples.Max(), 0.45f, 0.5f);
		Assert.Equal("E_LISTENING", State(Then("wait 2.5")));
		// Even when held for 6 s, a recording comes out only about 5 s long.
		Assert.Matches(@"plays recording \(5.0\d s\)", Then("wait 0.5; tap Record; wait 6"));
	}

	[Fact]
	public void PlayRepeatsTheLastRecordingAndStopsIt() {
		// With nothing recorded yet, neither Play nor PlayRecording plays anything.
		Assert.DoesNotContain("plays recording", Play("wait 1; tap Play; wait 0.5; tap PlayRecording"));
		Then("wait 0.5; tap Record; say 0.5 1; tap Record; wait 1.5");
		Assert.Contains("plays recording", Then("tap Play"));
		// A Play tap during playback stops it, and the finished message arrives within a tenth of
		// a second.
		Assert.Contains("OnPlaybackFinished", Then("wait 0.5; tap Play; wait 0.1"));
		Assert.False(Voice.isPlaying);
		Assert.Contains("plays recording", Then("wait 0.5; tap PlayRecording"));
	}

	[Theory]
	[InlineData(RuntimePlatform.OSXEditor, "0.05", "0.5")]
	[InlineData(RuntimePlatform.IPhonePlayer, "0.02", "0.05")]
	[InlineData(RuntimePlatform.Android, "0.005", "0.05")]
	public void SoundAboveThePlatformsTriggerLevelIsMimickedUntilItStops(RuntimePlatform platform, string quiet, string loud) {
		Assert.DoesNotContain("E_RECORDING_MIMIC", Play("wait 1; say " + quiet + " 1", platform));
		string text = Then("say " + loud + " 1; wait 5");
		Assert.Contains("new state = E_RECORDING_MIMIC", text);
		// A one-second sound gives a recording between 1.00 and 1.19 s long.
		Assert.Matches(@"plays recording \(1\.[01]\d s\)", text);
	}

	[Fact]
	public void LeftAloneSkoonieTurnsSadThenCriesUntilTapped() {
		// Left alone for 10.5 s the pet turns Sad; 8 s later it is crying, with the sob clip
		// looping until a tap brings it back to listening.
		string text = Play("wait 10.5");
		Assert.Equal("Sad", State(text));
		Assert.Equal("E_CRYING", State(Then("wait 8")));
		Assert.True(Voice.isPlaying && Voice.loop && Voice.clip.name == "sob");
		Assert.Equal("E_LISTENING", State(Then("tap Skoonie; wait 1.5")));
		Assert.False(Voice.isPlaying);
	}

	[Fact]
	public void RecordingWithNothingToKeepFailsAndListensAgain() {
		// With no sound heard and a Skoonie tap between the two Record taps, the recording fails
		// instead of playing back, and listening resumes within 1.5 s.
		string text = Play("wait 1; tap Record; wait 0.5; tap Skoonie; wait 0.3; tap Record");
		Assert.Contains("OnRecordFailed", text);
		Assert.DoesNotContain("plays recording", text);
		Assert.Equal("E_LISTENING", State(Then("wait 1.5")));
		Assert.True(Microphone.IsRecording(null));
	}
}
