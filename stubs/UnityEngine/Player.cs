// Stand-in for the Unity player, the host program: it builds the scene from objects.txt, puts a
// MainScript on the camera as the scene did, calls Start and then Update once a frame, and reads a
// player's input from standard input, one command a line:
//   tap NAME | tap PATH   a finger on that on-screen object (PATH ends with parents, e.g. Layout_Hint/banner)
//   back                  the device back key, for one frame
//   wait N                N frames pass
// After each command it prints what the screen shows. End of input or Application.Quit ends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		const float FrameTime = 1f / 30f;

		static GameObject camera;

		public static void Main()
		{
			Load();
			string command;
			while (!Application.quitting && (command = Console.ReadLine()) != null)
			{
				Command(command);
			}
		}

		/// <summary>Builds the scene, starts the game and shows its first frame.</summary>
		internal static void Load()
		{
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "objects.txt")))
			{
				if (line.Trim() != string.Empty) Build(line.Trim());
			}

			camera = GameObject.Find("Camera");
			camera.AddComponent<MainScript>();
			Run(camera, "Start");
			Frame();
			Print();
		}

		/// <summary>Runs one player's command, the frames it takes, and shows the screen.</summary>
		internal static void Command(string command)
		{
			Console.WriteLine("> " + command);
			string[] words = command.Trim().Split(' ', 2);
			int frames = 1;
			if (words[0] == "tap" && words.Length == 2)
			{
				Tap(words[1]);
			}
			else if (words[0] == "back")
			{
				Input.keysDown.Add(KeyCode.Escape);
			}
			else if (!(words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames)))
			{
				Console.WriteLine("unknown command: " + command);
				frames = 0;
			}
			for (int i = 0; i < frames && !Application.quitting; i++)
			{
				Frame();
			}
			Print();
		}

		static void Build(string path)
		{
			Transform parent = null;
			foreach (string name in path.Split('/'))
			{
				Transform node = parent == null
					? GameObject.roots.Find(root => root.name == name)
					: parent.Find(name);
				if (node == null)
				{
					node = new GameObject(name).transform;
					if (parent != null) node.parent = parent;
				}
				parent = node;
			}
		}

		static void Frame()
		{
			Time.deltaTime = FrameTime;
			Run(camera, "Update");
			Input.keysDown.Clear();
		}

		/// <summary>Delivers a message as Unity does: an exception is logged and the game goes on.</summary>
		static void Run(GameObject target, string message)
		{
			try
			{
				target.SendMessage(message);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("exception: " + e.InnerException);
			}
		}

		static void Tap(string path)
		{
			List<Transform> found = new List<Transform>();
			foreach (Transform layout in Layouts())
			{
				Collect(layout, found);
			}
			found = found.FindAll(node => node.EndsWith(path.Split('/')));
			if (found.Count == 1)
			{
				Run(found[0].gameObject, "OnClick");
			}
			else
			{
				Console.WriteLine(found.Count == 0 ? "nothing is there: " + path : "more than one " + path + " on screen");
			}
		}

		/// <summary>The open layouts: the active children of the camera.</summary>
		static List<Transform> Layouts()
		{
			return camera.transform.children.FindAll(child => OnScreen(child));
		}

		static bool OnScreen(Transform node)
		{
			return node.gameObject.activeSelf && node.localPosition.x != 1500f;
		}

		static void Collect(Transform node, List<Transform> found)
		{
			if (!OnScreen(node)) return;
			found.Add(node);
			foreach (Transform child in node.children)
			{
				Collect(child, found);
			}
		}

		static void Print()
		{
			foreach (Transform layout in Layouts())
			{
				Console.WriteLine(layout.name);
				foreach (Transform child in layout.children)
				{
					Print(child, "  ");
				}
			}
			Console.WriteLine("--");
		}

		/// <summary>An on-screen object by name, with its sprite and its text where it has them.</summary>
		static void Print(Transform node, string indent)
		{
			if (!OnScreen(node)) return;
			string line = indent + node.name;
			if (node.gameObject.TryGetComponent(out UISprite sprite) && sprite.spriteName != null)
			{
				line += " [" + sprite.spriteName + "]";
			}
			if (node.gameObject.TryGetComponent(out UILabel label) && !string.IsNullOrEmpty(label.text))
			{
				line += " \"" + label.text + "\"";
			}
			Console.WriteLine(line);
			foreach (Transform child in node.children)
			{
				Print(child, indent + "  ");
			}
		}
	}
}
