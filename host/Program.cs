// The start: does Unity's part and no more. It sets the screen, builds the scenes that the game loads,
// runs frames at 60 a second and feeds the script's commands (a file, or standard input) as input.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	/// <summary>
	/// One frame is 1/60 s; every call to StubHost.Frame advances time by exactly this much.
	/// </summary>
	const float FRAME = 1f / 60f;

	public static int Main(string[] args)
	{
		// With no argument the commands come from standard input; the reader is disposed either
		// way.
		using (TextReader script = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
			Run(script, Console.Out);
		return 0;
	}

	// Runs the game from the title on the script's commands, printing what a player would see and hear.
	public static void Run(TextReader script, TextWriter output)
	{
		// Each Run starts from a reset host, so Print and the screen values are set only after the
		// reset.
		StubHost.Reset();
		StubHost.Print = s => output.WriteLine(s);
		Screen.width = 480;
		Screen.height = 320;
		Screen.dpi = 160;
		// Scenes must be registered before LoadScene asks for them by name. The five play scenes
		// share one builder, and sceneTeam builds nothing.
		SceneManager.Register("sceneShot", BuildShot);
		for (int n = 1; n <= 5; n++)
			SceneManager.Register("scenePlay" + n, BuildPlay);
		SceneManager.Register("sceneTeam", () => { });
		SceneManager.LoadScene("sceneShot");
		// One frame lets the title scene start before the first command is read.
		Frames(1);
		string line;
		// Reading stops at the end of the script, or as soon as the game asks to quit.
		while ((line = script.ReadLine()) != null && !StubHost.QuitRequested)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			output.WriteLine("> " + line);
			Action command;
			try
			{
				// A null separator splits on any whitespace, and RemoveEmptyEntries drops the
				// empty words that runs of spaces would leave. A missing word throws
				// IndexOutOfRangeException, a bad enum name ArgumentException and a bad number
				// FormatException. Only parsing is inside the try, so an exception the game throws
				// while running a command is not reported as a bad line.
				command = Command(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				output.WriteLine("bad line: " + line + " (" + e.Message + ")");
				continue;
			}
			command();
			output.WriteLine(Status());
		}
	}

	static void BuildShot()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("AudioManager").AddComponent<AudioManager>();
		new GameObject("FadeManager").AddComponent<FadeManager>();
		BuildCamera().AddComponent<MainCamera>();
		new GameObject("scriptShot").AddComponent<scriptShot>();
	}

	static void BuildPlay()
	{
		BuildCamera();
		new GameObject("Directional Light").AddComponent<Light>();
		new GameObject("Play").AddComponent<Play>();
	}

	static GameObject BuildCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	// Reads a command's words; what it returns does the command (its frames run outside the reading).
	static Action Command(string[] w)
	{
		switch (w[0])
		{
			case "wait":
			{
				int frames = MsToFrames(w[1]);
				return () => Frames(frames);
			}
			case "click":
			{
				string handler = w[1];
				return () =>
				{
					// The handler name is sent to every scriptShot or Play object found, so both
					// scenes can take the same click command.
					foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
						if (script is scriptShot || script is Play)
							script.gameObject.SendMessage(handler);
					Frames(1);
				};
			}
			case "touch":
			{
				float x = Number(w[1]), y = Number(w[2]);
				return () => Gesture(x, y, x, y, 0);
			}
			case "drag":
			case "flick":
			{
				float x1 = Number(w[1]), y1 = Number(w[2]), x2 = Number(w[3]), y2 = Number(w[4]);
				int frames = MsToFrames(w[5]);
				return () => Gesture(x1, y1, x2, y2, frames);
			}
			case "key":
			{
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				return () => { StubHost.PressKey(key); Frames(1); };
			}
			case "answer":
			{
				MNDialogResult result = (MNDialogResult)Enum.Parse(typeof(MNDialogResult), w[1]);
				return () => { NativeDialogs.Answer(result); Frames(1); };
			}
			default:
				throw new FormatException("unknown command");
		}
	}

	// A finger down at (x1, y1), moved to (x2, y2) over the frames of ms, then lifted.
	static void Gesture(float x1, float y1, float x2, float y2, int frames)
	{
		// The finger is held for one frame at the start point before moving. With frames 0 (a
		// touch), it goes straight from down to up.
		StubHost.SetTouch(x1, y1);
		Frames(1);
		for (int i = 1; i <= frames; i++)
		{
			// This is linear interpolation; at i == frames it lands exactly on (x2, y2).
			StubHost.SetTouch(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
			Frames(1);
		}
		StubHost.ReleaseTouch();
		Frames(1);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !StubHost.QuitRequested; i++)
			StubHost.Frame(FRAME);
	}

	/// <summary>
	/// Partial frames round up, so 25 ms is 1.5 frames and becomes 2. 0 ms gives 0.
	/// </summary>
	static int MsToFrames(string s) => (int)Math.Ceiling(Number(s) / 1000f / FRAME);

	/// <summary>
	/// The invariant culture makes '.' the decimal point whatever the machine's locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static string Status() =>
		"score " + g_.nRondoScore + "  tries " + g_.nTry + "  top " + g_.nTopRondoScore + "  ball " + Ball() +
		"  camera " + (Camera.main == null ? "-" : Camera.main.transform.position.ToString());

	// The ball of the play scene, where there is one (the host reads the scene's state as Unity's inspector would).
	static string Ball()
	{
		Play play = (Play)UnityEngine.Object.FindObjectOfType(typeof(Play));
		if (play == null)
			return "-";
		// This reads the private field by name, so renaming m_ball makes GetField return null and
		// this line throw.
		BALL ball = (BALL)typeof(Play).GetField("m_ball", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
		return ball.pos.ToString();
	}
}
