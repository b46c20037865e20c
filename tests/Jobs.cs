/*
 * Plays scene 0 through the stub engine in fixed 0.02-second frames and checks the game by what it
 * shows from outside: menu states, positions, velocities, texts, animator flags and the clip names
 * that audio sources record. Every test begins with Scene.Start, either directly or through
 * StartMatch. The helpers turn seconds into frame counts, hold a button down for one frame and
 * start a match from the title. The engine keeps its scene, time, input and the quitting event in
 * static fields, so the assembly attribute turns off parallel tests to stop two tests from
 * stepping the same state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, through scene 0 as the host plays it, then the branches the jobs rest on.
public class Jobs {

	static void Run(float seconds) {
		// Seconds are rounded to whole frames. For example, 1.9 s gives 95 frames and 0.5 s gives
		// 25, while anything under 0.01 s runs no frame at all.
		for (int i = (int)System.Math.Round(seconds / 0.02f); i > 0; i--)
			Engine.Step(0.02f);
	}

	static void Press(string name, float seconds = 0.02f) {
		// Step clears the set of pressed names at the end of every frame, so the press is seen
		// only in the first of the frames run here. The default length runs just that one frame.
		Input.Press(name);
		Run(seconds);
	}

	// runs frames until the condition holds; the seconds it took
	static float Until(System.Func<bool> condition) {
		float t = 0;
		// The condition is checked before each step, so one that already holds returns 0. After
		// about 500 frames (10 s) the loop stops, and the result is then roughly 10 even if the
		// condition never held.
		for (; !condition() && t < 10; t += 0.02f)
			Engine.Step(0.02f);
		return t;
	}

	static GameObject Go(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) { return Go(name).GetComponent<T>(); }
	/// <summary>
	/// GameManager is looked up on every use, so after a scene reload this returns the new object.
	/// </summary>
	static MenuManager Menu { get { return Get<MenuManager>("GameManager"); } }
	/// <summary>
	/// The names of the recorded clips, in order and separated by spaces, for example "dropDown
	/// groundWave3 groundImpact".
	/// </summary>
	static string Played(AudioSource source) { return string.Join(" ", source.played.Select(c => c.name)); }

	// the title, then "A": a match is on
	static void StartMatch() {
		Scene.Start();
		// At 3.1 s the Title test already finds the main menu, so the A press lands there.
		Run(3.1f);
		Press("A");
	}

	// five stars: the round ends
	static void Win(Player player) {
		// The score is set directly, and UpdateScore is what makes the game notice it. RoundEnd
		// expects the restart menu right after this call.
		player.myScore = 5;
		GameManager.Instance.UpdateScore();
	}

	/// <summary>
	/// Single fails the test unless exactly one star has grow set.
	/// </summary>
	static GameObject GrowingStar() { return GameObject.FindGameObjectsWithTag("Star").Single(s => s.GetComponent<Animator>().GetBool("grow")); }

	// player 1 stands on a row, grounded from the next frame
	static void Stand() {
		// Row 20 sits at x -2.5 (-12.5 + 0.5 × 20, as MakeRows checks), which is where Walk finds
		// player 1 at the start. Touch sends the Enter message at once.
		Engine.Touch(Go("Player1"), Go("Row: 20"));
		Run(0.02f);
	}

	[Fact]
	public void Title() {
		Scene.Start();
		// At 1.9 s the overlay is still fully opaque, and by 3.1 s it is clear and the main menu
		// is up.
		Run(1.9f);
		Assert.Equal(MenuState.overlay, Menu.currentMenuState);
		Assert.Equal(1, Get<Image>("Overlay").color.a);
		Run(1.2f);
		Assert.Equal(MenuState.mainMenu, Menu.currentMenuState);
		Assert.Equal(0, Get<Image>("Overlay").color.a);
	}

	[Fact]
	public void StartAMatch() {
		StartMatch();
		Assert.Equal(MenuState.playing, Menu.currentMenuState);
		Assert.True(GameManager.Instance.gameStarted);
		Assert.Equal(8, GameManager.Instance.stars.Count);
		GameObject star = GrowingStar();
		// After 2.1 s the menus have crossfaded and the first star's collider is on.
		Run(2.1f);
		Assert.True(Get<CanvasGroup>("MainMenu").alpha <= 0);
		Assert.True(Get<CanvasGroup>("GameUI").alpha >= 1);
		Assert.True(star.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void Walk() {
		StartMatch();
		Transform player = Go("Player1").transform;
		Input.SetAxis("Horizontal1", 1);
		Run(0.5f);
		// Half a second at full axis moves player 1 from -2.5 to -1.5, which is 2 units a second,
		// checked to one decimal.
		Assert.Equal(-2.5f + 2 * 0.5f, player.position.x, 1);
		Assert.StartsWith("walk", Played(player.GetComponent<AudioSource>()));
		Input.SetAxis("Horizontal1", -1);
		Run(0.5f);
		// Walking left flips the scale to -1, and the same half second brings the player back to
		// -2.5.
		Assert.Equal(-1, player.localScale.x);
		Assert.Equal(-2.5f, player.position.x, 1);
		Input.SetAxis("Horizontal1", 0);
	}

	[Fact]
	public void WalkStopsInTheDeadZoneAtTheEdgeAndWhenStunned() {
		StartMatch();
		Transform player = Go("Player1").transform;
		// An axis of 0.39 leaves the player at -2.5. Next, at x 4.96 a full axis moves nothing,
		// and with canMove false the player stays at 0.
		Input.SetAxis("Horizontal1", 0.39f);
		Run(0.5f);
		Assert.Equal(-2.5f, player.position.x);
		player.position = new Vector3(4.96f, -3.5f, 0);
		Input.SetAxis("Horizontal1", 1);
		Run(0.5f);
		Assert.Equal(4.96f, player.position.x);
		player.position = new Vector3(0, -3.5f, 0);
		player.GetComponent<Player>().canMove = false;
		Run(0.5f);
		Assert.Equal(0, player.position.x);
		Input.SetAxis("Horizontal1", 0);
	}

	[Fact]
	public void Jump() {
		StartMatch();
		Player player = Get<Player>("Player1");
		Press("joystick 1 button 0");
		// A press before standing plays no jump clip.
		Assert.Equal("", Played(player.jumpSource));
		Stand();
		float before = player.rb.velocity.y;
		Press("joystick 1 button 0");
		// Expects 0.4 more than before, written as 20 times the 0.02 s frame and checked to three
		// decimals.
		Assert.Equal(before + 20 * 0.02f, player.rb.velocity.y, 3);
		Assert.Equal("jump", Played(player.jumpSource));
		Engine.Part(Go("Player1"), Go("Row: 20"));
		// After leaving the row, a press adds no second clip.
		Press("joystick 1 button 0");
		Assert.Equal("jump", Played(player.jumpSource));
	}

	[Fact]
	public void MushroomerAction() {
		StartMatch();
		Mushroomer player = Get<Mushroomer>("Player1");
		Press("joystick 1 button 1");
		Assert.Null(Go("Mushroom(Clone)"));
		Stand();
		Press("joystick 1 button 1");
		Assert.False(player.canMove);
		Assert.True(player.anim.GetBool("action0") || player.anim.GetBool("action1"));
		Run(0.8f);
		GameObject mushroom = Go("Mushroom(Clone)");
		bool vomit = Played(player.actionSource).StartsWith("vomit");
		// The mushroom lands 0.8 from the player's -2.5: at -1.7 after a vomit clip and at -3.3
		// after a fart clip.
		Assert.Equal(vomit ? -1.7f : -3.3f, mushroom.transform.position.x, 2);
		Assert.Matches("^(vomit|fart)[0-9]$", Played(player.actionSource));
		Run(0.6f);
		Assert.True(player.canMove);
		// A press 1.4 s after the first plays nothing new, while one about 5.4 s after gives a
		// second clip.
		Press("joystick 1 button 1");
		Assert.Single(player.actionSource.played);
		Run(4);
		Press("joystick 1 button 1");
		Run(0.8f);
		Assert.Equal(2, player.actionSource.played.Count);
	}

	[Fact]
	public void NoMushroomWhereAWallIsInTheRay() {
		StartMatch();
		// Each wall stands just past a spawn point, at -1.6 and -3.4 against -1.7 and -3.3, so
		// neither side gets a mushroom and the player can move again.
		Go("WallLeft").transform.position = new Vector3(-3.4f, 0, 0);
		Go("WallRight").transform.position = new Vector3(-1.6f, 0, 0);
		Stand();
		Press("joystick 1 button 1");
		Run(1.4f);
		Assert.Null(Go("Mushroom(Clone)"));
		Assert.True(Get<Player>("Player1").canMove);
	}

	[Fact]
	public void TubaAction() {
		StartMatch();
		Tuba tuba = Get<Tuba>("Player2");
		GameObject rock = Object.Instantiate(Get<Boss>("Boss").rockPrefab, new Vector3(3, -3.5f, 0), Quaternion.identity);
		Engine.Touch(Go("Player2/TubaRange"), rock);
		// The button is down only in the first of these 15 frames. The player is pushed to 3 and
		// the touched rock to -3.5.
		Press("joystick 2 button 1", 0.3f);
		Assert.Matches("^tuba[0-9]$", Played(tuba.actionSource));
		Assert.True(tuba.dashParticle.isPlaying);
		Assert.Equal(3, tuba.rb.velocity.x);
		Assert.Equal(-3.5f, rock.GetComponent<Rigidbody2D>().velocity.x);
		// A second press 0.3 s later adds no clip.
		Press("joystick 2 button 1", 0.3f);
		Assert.Single(tuba.actionSource.played);
	}

	[Fact]
	public void MushroomPoison() {
		StartMatch();
		GameObject mushroom = Object.Instantiate(Get<Mushroomer>("Player1").mushroomPrefab, new Vector3(2, -3.5f, 0), Quaternion.identity);
		// One frame lets the copy's Start run before the touch.
		Run(0.02f);
		Player player = Get<Player>("Player2");
		Engine.Touch(Go("Player2/pickup"), mushroom);
		Assert.False(player.canMove);
		Assert.Equal(new Color(0, 0.6f, 0, 1), player.GetComponent<SpriteRenderer>().color);
		Assert.Equal("poison", Played(mushroom.GetComponent<AudioSource>()));
		// Poison lasts under 2.6 s, and the mushroom is gone about 6.7 s after the touch.
		Run(2.6f);
		Assert.True(player.canMove);
		Assert.Equal(Color.white, player.GetComponent<SpriteRenderer>().color);
		Run(4.1f);
		Assert.Null(Go("Mushroom(Clone)"));
	}

	[Fact]
	public void MushroomSparesPlayer1AndFadesUntouched() {
		StartMatch();
		GameObject mushroom = Object.Instantiate(Get<Mushroomer>("Player1").mushroomPrefab, new Vector3(-2, -3.5f, 0), Quaternion.identity);
		Run(0.02f);
		// Player 1's own mushroom neither stops nor tints player 1.
		Engine.Touch(Go("Player1/pickup"), mushroom);
		Assert.True(Get<Player>("Player1").canMove);
		Assert.Equal(Color.white, Get<SpriteRenderer>("Player1").color);
		// It has faded by 7.5 s and is gone by 11.1 s.
		Run(7.5f);
		Assert.True(mushroom.GetComponent<SpriteRenderer>().color.a < 1);
		Run(3.6f);
		Assert.Null(Go("Mushroom(Clone)"));
	}

	[Fact]
	public void CatchAStar() {
		StartMatch();
		GameObject star = GrowingStar();
		// By 2.1 s the star's collider is on, as StartAMatch shows.
		Run(2.1f);
		Engine.Touch(Go("Player2/pickup"), star);
		Assert.Equal("x1", Get<Text>("Pl2Text").text);
		Assert.Equal("pickup", Played(Get<AudioSource>("Player2/pickup")));
		Run(1.1f);
		// The stub's == treats a destroyed object as null, yet its name can still be read. By this
		// time another star is growing.
		Assert.True(star == null);
		Assert.NotEqual(star.name, GrowingStar().name);
	}

	[Fact]
	public void RoundEnd() {
		StartMatch();
		Run(5);
		Win(GameManager.Instance.player1);
		Assert.Equal(MenuState.restartMenu, Menu.currentMenuState);
		Assert.Equal("Player 1 has won!", Get<Text>("WinnerText").text);
		// The winner flags have index 1 for player 1, while DrawWhenTheStarsRunOut shows that
		// index 0 marks a draw.
		Assert.Equal(new[] { false, true, false }, Menu.winners.Select(w => w.activeSelf));
		Run(2.1f);
		Assert.Equal(0.2f, Menu.musicSource.volume, 1);
		Assert.EndsWith("win1", Played(Menu.musicSource));
	}

	[Fact]
	public void DrawWhenTheStarsRunOut() {
		StartMatch();
		// With no stars left, asking for the next one ends the round as a draw.
		GameManager.Instance.stars.Clear();
		GameManager.Instance.NextStar();
		Assert.Equal("Draw!", Get<Text>("WinnerText").text);
		Assert.True(Menu.winners[0].activeSelf);
		Run(4.1f);
		Assert.DoesNotContain("win", Played(Menu.musicSource));
	}

	[Fact]
	public void Restart() {
		StartMatch();
		GameObject oldStars = GameManager.Instance.starsParent;
		Win(GameManager.Instance.player2);
		// After 4.1 s the A press restarts the match, but RestartTooEarlyDoesNothing shows that at
		// 3 s it does nothing.
		Run(4.1f);
		Press("A");
		Assert.Equal(MenuState.playing, Menu.currentMenuState);
		Assert.Equal("x0", Get<Text>("Pl2Text").text);
		Run(1);
		Assert.True(Menu.musicSource.volume > 0.6f);
		Run(1.1f);
		// The old stars' parent is gone after 2.1 s, and the 8 new stars hang under the new one.
		Assert.True(oldStars == null);
		Assert.Equal(8, GameManager.Instance.stars.Count);
		Assert.Same(GameManager.Instance.starsParent.transform, GrowingStar().transform.parent);
	}

	[Fact]
	public void RestartTooEarlyDoesNothing() {
		StartMatch();
		GameObject stars = GameManager.Instance.starsParent;
		Win(GameManager.Instance.player2);
		Run(3);
		Press("A");
		Run(2.1f);
		Assert.Equal(MenuState.restartMenu, Menu.currentMenuState);
		Assert.Same(stars, GameManager.Instance.starsParent);
	}

	[Fact]
	public void BackToTitle() {
		StartMatch();
		GameManager first = GameManager.Instance;
		Win(GameManager.Instance.player1);
		Run(4.1f);
		// The X held for 1.1 s leaves a different GameManager and the title overlay.
		Press("X", 1.1f);
		Assert.NotSame(first, GameManager.Instance);
		Assert.Equal(MenuState.overlay, Menu.currentMenuState);
		Run(3.1f);
		Assert.Equal(MenuState.mainMenu, Menu.currentMenuState);
	}

	[Fact]
	public void StartButton() {
		StartMatch();
		GameManager first = GameManager.Instance;
		// The first press in a match gives a new GameManager. The second raises
		// Application.quitting, which is all that the stub's Quit does.
		Press("joystick button 7");
		Assert.NotSame(first, GameManager.Instance);
		bool quit = false;
		System.Action quitting = () => quit = true;
		Application.quitting += quitting;
		Press("joystick button 7");
		// The handler is removed because the event is static and would outlive this test.
		Application.quitting -= quitting;
		Assert.True(quit);
	}

	[Fact]
	public void Boss() {
		StartMatch();
		Boss boss = Get<Boss>("Boss");
		// The boss is still kinematic at 33.9 s and falls by 34.1 s.
		Run(33.9f);
		Assert.True(boss.GetComponent<Rigidbody2D>().isKinematic);
		Run(0.2f);
		Assert.False(boss.GetComponent<Rigidbody2D>().isKinematic);
		Engine.Touch(boss.gameObject, Go("Row: 25"));
		Assert.True(boss.tubaParticle.isPlaying && Get<ParticleSystem>("FistParticle1").isPlaying);
		Assert.Equal("dropDown", Played(boss.GetComponent<AudioSource>()));
		Run(11.4f);
		Assert.Matches("^dropDown groundWave[0-9] groundImpact$", Played(boss.GetComponent<AudioSource>()));
		Run(1);
		Assert.NotNull(Go("Rock(Clone)"));
		Assert.Equal(6.5f, Go("Rock(Clone)").transform.position.y);
		boss.tubaParticle.Stop();
		// Since StartMatch, 33.9 + 0.2 + 11.4 + 1 = 46.5 s have passed, so this stops 0.1 s short
		// of 153 s and the next 0.2 s crosses it.
		Run(153 - 46.5f - 0.1f);
		Assert.False(boss.tubaParticle.isPlaying);
		Run(0.2f);
		Assert.True(boss.tubaParticle.isPlaying);
	}

	[Fact]
	public void GroundWave() {
		StartMatch();
		Stand();
		float before = Get<Rigidbody2D>("Player1").velocity.y;
		Get<GroundShaker>("Boss").ShakeIt();
		Run(0.3f);
		// Rows 22 and 28 have risen while 25 and the farther 15 stay at -4.5.
		Assert.True(Go("Row: 22").transform.position.y > -4.5f && Go("Row: 28").transform.position.y > -4.5f);
		Assert.Equal(-4.5f, Go("Row: 25").transform.position.y);
		Assert.Equal(-4.5f, Go("Row: 15").transform.position.y);
		Run(0.7f);
		// The standing player's vertical velocity is expected to gain 6, written as 2 * 3.
		Assert.Equal(before + 2 * 3, Get<Rigidbody2D>("Player1").velocity.y, 3);
		Run(1);
		Assert.Equal(-4.5f, Go("Row: 20").transform.position.y, 3);
		// at either end of the ground the wave runs off the last row
		foreach (float x in new[] { -12.5f, 12.5f }) {
			Go("Boss").transform.position = new Vector3(x, 6, 0);
			Get<GroundShaker>("Boss").ShakeIt();
			Run(0.8f);
			Assert.True(Go("Row: " + (x < 0 ? 3 : 47)).transform.position.y > -4.5f);
			Run(1);
		}
	}

	[Fact]
	public void Rock() {
		StartMatch();
		Player player = Get<Player>("Player1");
		// A score of 1 lets the hit show up as "x0".
		player.myScore = 1;
		GameObject rock = Object.Instantiate(Get<Boss>("Boss").rockPrefab, new Vector3(0, 6.5f, 0), Quaternion.identity);
		Run(0.02f);
		Assert.InRange(rock.transform.localScale.x, 1, 1.8f);
		Engine.Touch(rock, player.gameObject);
		Assert.Equal("x0", Get<Text>("Pl1Text").text);
		Assert.Equal("rockHit", Played(rock.GetComponent<AudioSource>()));
		Run(1);
		Assert.NotEqual(Color.white, player.starImg.color);
		Run(2.1f);
		Assert.Equal(Color.white, player.starImg.color);
		Run(2);
		Assert.True(rock == null);
		GameObject other = Object.Instantiate(Get<Boss>("Boss").rockPrefab, Vector3.zero, Quaternion.identity);
		Run(0.02f);
		other.GetComponent<Rock>().trailP.Play();
		Engine.Touch(other, Go("Row: 20"));
		Assert.False(other.GetComponent<Rock>().trailP.isPlaying);
		// A rock that touches a row stops its trail and loses its collider.
		Assert.Null(other.GetComponent<Collider2D>());
		GameObject untouched = Object.Instantiate(Get<Boss>("Boss").rockPrefab, Vector3.zero, Quaternion.identity);
		// An untouched rock loses its collider before 16.9 s and is gone by 17.1 s, and so is the
		// rock that touched the row.
		Run(16.9f);
		Assert.True(untouched != null && untouched.GetComponent<Collider2D>() == null);
		Run(0.2f);
		Assert.True(untouched == null && other == null);
	}

	[Fact]
	public void ScoreNeverBelowZero() {
		StartMatch();
		GameObject rock = Object.Instantiate(Get<Boss>("Boss").rockPrefab, Vector3.zero, Quaternion.identity);
		Run(0.02f);
		Engine.Touch(rock, Go("Player1"));
		// A hit at 0 stars leaves 0, and the star image is white again within a second.
		Assert.Equal(0, GameManager.Instance.player1.myScore);
		Run(1);
		Assert.Equal(Color.white, GameManager.Instance.player1.starImg.color);
	}

	[Fact]
	public void Music() {
		StartMatch();
		AudioSource music = Menu.musicSource;
		// The intro plays first, and by 10.1 s the theme loops.
		Assert.Equal("intro", Played(music));
		Run(2.5f);
		Assert.Equal(0.5f, music.volume, 1);
		Run(7.6f);
		Assert.Equal("theme", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
	}

	[Fact]
	public void FallingStar() {
		StartMatch();
		GameObject star = GrowingStar();
		Run(1.1f);
		Assert.Matches("^star[0-9]$", Played(star.GetComponent<AudioSource>()));
		Assert.False(star.GetComponent<Collider2D>().enabled);
		Run(1);
		Assert.True(star.GetComponent<Collider2D>().enabled);
		Assert.False(star.GetComponent<Rigidbody2D>().isKinematic);
		GameObject particle = star.transform.GetComponentInChildren<ParticleSystem>().gameObject;
		Assert.True(particle.activeSelf);
		particle.GetComponent<ParticleSystem>().Play(); // as Unity plays it on awake
		star.transform.position = new Vector3(0, -5, 0);
		Run(0.02f);
		// One frame after being placed at -5, the star stands at -4.09.
		Assert.Equal(-4.09f, star.transform.position.y);
		Engine.Touch(star, Go("Row: 25"));
		Assert.False(particle.GetComponent<ParticleSystem>().isPlaying);
		Run(4.1f);
		// After 4.1 s the Star component is gone while its object remains.
		Assert.Null(star.GetComponent<Star>());
	}

	[Fact]
	public void Starlight() {
		Scene.Start();
		CanvasGroup[] lights = Go("Lights").transform.GetComponentsInChildren<CanvasGroup>();
		int last = -1;
		for (int i = 0; i < 4; i++) {
			// The first check comes at 1.4 s and then one every 8 s. Each time exactly one light
			// is lit, and it is a different one from the last.
			Run(i == 0 ? 1.4f : 8);
			int lit = System.Array.FindIndex(lights, l => l.alpha > 0);
			Assert.NotEqual(last, lit);
			Assert.Single(lights, l => l.alpha > 0);
			last = lit;
		}
		Run(1.3f);
		Assert.All(lights, l => Assert.Equal(0, l.alpha));
	}

	[Fact]
	public void CameraShake() {
		Scene.Start();
		Transform cam = Go("Main Camera").transform;
		Vector3 start = cam.position;
		Get<Boss>("Boss").cam.ShakeScreen(1);
		Run(0.1f);
		Assert.NotEqual(start, cam.position);
		// The camera moves within 1 of its start and is back there by 0.4 s.
		Assert.InRange(cam.position.x, start.x - 1, start.x + 1);
		Run(0.3f);
		Assert.Equal(start, cam.position);
	}

	[Fact]
	public void DebugTexts() {
		Scene.Start();
		DebugManager.Instance.ShowDebugText2("hello", 1);
		Text text = Get<Text>("debugText2");
		Assert.True(text.enabled);
		Assert.Equal("hello", text.text);
		// Text 2 is shown for its 1 s and then turns off, while text 3, given no time, stays on.
		Run(1.1f);
		Assert.False(text.enabled);
		DebugManager.Instance.ShowDebugText3("stays");
		Run(2);
		Assert.True(Get<Text>("debugText3").enabled);
	}

	[Fact]
	public void FistEffect() {
		Scene.Start();
		// One frame first, so that Start runs before the key press.
		Run(0.02f);
		Animator fist = Get<Animator>("Animator3"), wave = Get<Animator>("Animator1");
		Press("space");
		Assert.True(fist.GetBool("CanStamp"));
		Assert.False(wave.GetBool("CanStamp"));
		Press("space");
		Assert.False(fist.GetBool("CanStamp"));
		// The wave's CanStamp comes 0.3 to 0.4 s after the second press.
		Assert.InRange(Until(() => wave.GetBool("CanStamp")), 0.3f, 0.4f);
		Run(1.1f);
		Press("space");
		Assert.True(fist.GetBool("CanStamp"));
	}

	[Fact]
	public void JumpTest() {
		Scene.Start();
		Run(0.02f);
		Press("f");
		// "f" sets the Jumper's vertical velocity to 6 within the same frame, and both particles
		// play by 0.2 s.
		Assert.Equal(6, Get<Rigidbody2D>("Jumper").velocity.y, 3);
		Assert.False(Get<ParticleSystem>("JumpParticle1").isPlaying);
		Run(0.2f);
		Assert.True(Get<ParticleSystem>("JumpParticle1").isPlaying && Get<ParticleSystem>("JumpParticle2").isPlaying);
	}

	[Fact]
	public void MakeRows() {
		Scene.Start();
		Run(0.02f);
		GameObject[] rows = Get<GroundShaker>("Boss").rows;
		// There are 51 rows, from x -12.5 at row 0 up to 12.5 at row 50 in steps of 0.5.
		Assert.Equal(51, rows.Length);
		for (int i = 0; i < rows.Length; i++) {
			Assert.Equal("Row: " + i, rows[i].name);
			Assert.Equal(-12.5f + 0.5f * i, rows[i].transform.position.x);
			Assert.Equal("Ground", rows[i].transform.parent.name);
		}
	}

	[Fact]
	public void MovePlatforms() {
		Scene.Start();
		PlatformMaster platforms = Get<PlatformMaster>("Platforms");
		for (int i = 0; i < 10; i++) {
			// Ten draws in a row, each of which must land on one of the listed positions.
			platforms.UpdatePlatform();
			Assert.Contains(platforms.leftPlatform.transform.position, platforms.possibleLeftPositions);
			Assert.Contains(platforms.rightPlatform.transform.position, platforms.possibleRightPositions);
		}
	}
}
