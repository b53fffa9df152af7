// The host's part of the engine: builds the scenes in code as Unity's scene files would, feeds
// the input one command at a time and runs the frames. The tests play the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps what later commands need from the scene built last: the paint scene's UI script and the
/// slider handlers, looked up by the name a slider command gives.
/// </summary>
public class Player
{
	/// <summary>
	/// Null while no paint scene is loaded; it is cleared before each rebuild because it belonged
	/// to the objects being dropped.
	/// </summary>
	PaintSceneUIScript ui;
	/// <summary>
	/// Entries are written each time the paint scene is built, so a slider command reaches the
	/// script of the latest paint scene.
	/// </summary>
	Dictionary<string, Action<float>> sliders = new Dictionary<string, Action<float>>();

	public Player()
	{
		// Pictures and brushes are loaded from a Resources folder beside the executable, whatever
		// the working directory is.
		Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
	}

	public void Run(TextReader input)
	{
		string line;
		// ReadLine gives null only at the end of input, so the loop runs every line once and then
		// returns.
		while ((line = input.ReadLine()) != null)
		{
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				// A missing word, a number that does not parse, an unregistered slider name or an
				// unknown key name throws; the message is printed and the next line still runs.
				Console.WriteLine("Cannot do '" + line + "': " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs one command, then a frame, then builds and starts the scene LoadLevel asked for.
	/// </summary>
	public void Do(string line)
	{
		// Removing empty entries lets "click  Eraser 2" with extra spaces still split into three
		// words; a blank line gives no words and runs no frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "paint": Open("Gallery", "Images/" + words[1], "PaintScene"); break;
			case "blank": Open("Blank", "Blank", "Blank"); break;
			case "mywork": Application.LoadLevel("MyWork"); break;
			// With no index the first matching button is taken, so "click Eraser" is the same as
			// "click Eraser 0".
			case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); break;
			case "down":
				// The down and up handlers are only called when a paint scene is loaded; elsewhere
				// down just moves and holds the pointer.
				if (ui) ui.PointerDownPaintEnable();
				Pointer(words);
				break;
			case "move": Pointer(words); break;
			case "up":
				if (ui) ui.PointerUPPaintDisable();
				Input.mouseHeld = false;
				Input.mouseUp = true;
				break;
			// The word must name a KeyCode member exactly, as in "key Escape".
			case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); break;
			// The invariant culture makes "0.5" read the same on any locale.
			case "slider": sliders[words[1]](float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "frame": break;
			// Returning here skips the frame, so an unknown command does not advance the game.
			default: Console.WriteLine("Unknown command: " + line); return;
		}
		Engine.Frame();
		// A scene may ask for another level during its first frame, so building repeats until a
		// frame ends with no level requested.
		while (Application.levelToLoad != null)
		{
			string level = Application.levelToLoad;
			// It is cleared before building so that a request made during the new scene's frame
			// counts as new.
			Application.levelToLoad = null;
			Engine.objects.Clear();
			ui = null;
			// Set before building so scripts that read it in the first frame already see the new
			// level.
			Application.loadedLevelName = level;
			// Blank uses the same scene as a picture; only the picture and the scene to go back
			// to, both set in Open, differ.
			if (level == "PaintScene" || level == "Blank")
				BuildPaintScene();
			else if (level == "MyWork")
				BuildMyWork();
			else
			{
				Console.WriteLine(level + " is not in this project: waiting for the next command.");
				// The old objects are already cleared and no frame runs, so nothing is on screen
				// until a command loads a known level.
				return;
			}
			Engine.Frame();
		}
	}

	// As the gallery does: a new drawing of the picture.
	void Open(string previousScene, string picture, string level)
	{
		GlobalValues.currentImage = Resources.Load<Sprite>(picture);
		// When the load fails, the expected png path is printed and LoadLevel is not called, so
		// the current scene stays.
		if (!GlobalValues.currentImage)
		{
			Console.WriteLine("No picture " + Path.Combine(Resources.folder, picture + ".png"));
			return;
		}
		GlobalValues.previousScene = previousScene;
		GlobalValues.LoadedSpriteName = "";
		Application.LoadLevel(level);
	}

	void Pointer(string[] words)
	{
		// The pointer is given in screen pixels. Setting the button as held makes
		// GetMouseButton(0) true for the frames that follow.
		Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
		Input.mouseHeld = true;
	}

	// The n-th active object of that name with a Button.
	void Click(string name, int n)
	{
		// Only active objects count. For example, "click SelectColor 4" takes the fifth swatch,
		// the purple one. ElementAtOrDefault gives null when fewer than n+1 such buttons exist.
		Button button = Engine.objects.Where(o => o.name == name && o.activeInHierarchy)
			.Select(o => o.GetComponent<Button>()).Where(b => b).ElementAtOrDefault(n);
		if (button)
			button.onClick.Invoke();
		else
			Console.WriteLine("No active button " + name + " " + n);
	}

	static GameObject Make(string name, Transform parent, bool active = true)
	{
		GameObject obj = new GameObject(name);
		// A null parent makes a root object.
		obj.transform.SetParent(parent);
		obj.SetActive(active);
		return obj;
	}

	// A button object is named after the handler it calls.
	static GameObject MakeButton(string name, Transform parent, Action onClick)
	{
		GameObject obj = Make(name, parent);
		obj.AddComponent<Image>();
		obj.AddComponent<Button>().onClick.AddListener(onClick);
		return obj;
	}

	void BuildPaintScene()
	{
		Make("add_Banner", null).AddComponent<AddBanner>();

		// The canvas and the outline over it, placed so one screen pixel is one texture pixel.
		Texture2D picture = GlobalValues.currentImage.texture;
		// The stub camera maps 100 screen pixels to a world unit. An 800 by 600 picture therefore
		// gets centre (4, 3), which is half its size in world units.
		Vector3 centre = new Vector3(picture.width / 200f, picture.height / 200f, 0);
		GameObject canvas = Make("Canvas", null);
		canvas.transform.localPosition = centre;
		SpriteRenderer canvasRenderer = canvas.AddComponent<SpriteRenderer>();
		PaintingScript painting = canvas.AddComponent<PaintingScript>();
		GameObject outline = Make("Outline", null);
		outline.transform.localPosition = centre;
		SpriteRenderer outlineRenderer = outline.AddComponent<SpriteRenderer>();
		DesolveSpriteTest desolve = outline.AddComponent<DesolveSpriteTest>();
		desolve.ImageToFill = canvasRenderer;
		Sprite[] brushes = Resources.LoadAll<Sprite>("Brushes");
		painting.totalBrushes = 4;
		painting.spriteRenderer = canvasRenderer;
		painting.borderImage = outlineRenderer;
		painting.desolvescript = desolve;
		// Brushes must hold at least four sprites: index 0 here and 0 to 3 for the size buttons.
		// Fewer throws, and Run prints the failure.
		painting.defaultBrushTexture = brushes[0];

		GameObject uiObject = Make("UI", null);
		// Assigning ui here is what lets later down and up commands reach this scene's script.
		PaintSceneUIScript script = ui = uiObject.AddComponent<PaintSceneUIScript>();
		ItemsLocker locker = uiObject.AddComponent<ItemsLocker>();
		locker.googleAnalytics = uiObject.AddComponent<GoogleAnalyticsV3>();
		Transform root = uiObject.transform;
		script.PaintTextureSprite = canvasRenderer;
		script.desolvesprite = desolve;

		GameObject header = Make("Header", root);
		script.HeaderAnimator = header.AddComponent<Animator>();
		MakeButton("GoBack", header.transform, script.GoBack);
		MakeButton("UndoPaint", header.transform, script.UndoPaint);
		MakeButton("ReDoPaint", header.transform, script.ReDoPaint);
		MakeButton("OPenSavePanel", header.transform, script.OPenSavePanel);
		MakeButton("HideShowButtons", root, script.HideShowButtons);

		GameObject footer = Make("Footer", root);
		script.FooterAnimator = footer.AddComponent<Animator>();
		GameObject eraser = MakeButton("Eraser", footer.transform, script.Eraser);
		GameObject brush = MakeButton("showBrushPanel", footer.transform, script.showBrushPanel);
		Make("Lock", brush.transform);
		GameObject fill = MakeButton("FlootFillType", footer.transform, script.FlootFillType);
		// The images are stored in the order eraser, brush, fill.
		script.buttonsImage = new Image[] { eraser.GetComponent<Image>(), brush.GetComponent<Image>(), fill.GetComponent<Image>() };
		MakeButton("ShowEraseDialog", footer.transform, script.ShowEraseDialog);

		// Swatches: the last three are locked (they have a lock child) until the game is rated.
		GameObject colorList = Make("ColorList", footer.transform);
		Color[] colours = { Color.red, new Color(0, 0.5f, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0.5f, 0, 0.5f), new Color(1, 0.5f, 0) };
		for (int i = 0; i < colours.Length; i++)
		{
			GameObject swatch = null;
			// The variable is declared before the lambda so the handler passes this swatch's own
			// object. It is fresh for each iteration because it is declared inside the loop.
			swatch = MakeButton("SelectColor", colorList.transform, () => script.SelectColor(swatch));
			swatch.GetComponent<Image>().color = colours[i];
			if (i >= 3)
				Make("Lock", swatch.transform);
		}

		// The brush panel: brush kinds, their sizes and the texture brush's spacing sliders.
		GameObject panel = script.anim = Make("BrushPanel", root);
		script.BrushImages = new Image[8];
		for (int i = 0; i < 8; i++)
		{
			// A for loop shares its variable across iterations, so without this copy every handler
			// would see 8.
			int index = i;
			script.BrushImages[i] = MakeButton("brushIndex", panel.transform, () => script.brushIndex(index)).GetComponent<Image>();
		}
		MakeButton("SelectBrush", panel.transform, () => script.SelectBrush("Brushes"));
		script.brush_Size_Images = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			int size = i;
			GameObject sizeButton = MakeButton("SelectBrusSize", panel.transform, () =>
			{
				// The size's image is read when the button is clicked, so filling
				// brush_Size_Images below, after the lambda is made, is early enough.
				script.SelectBrusSize(script.brush_Size_Images[size]);
				script.BrushSelected_BGChange(size);
			});
			script.brush_Size_Images[i] = Make("Size", sizeButton.transform).AddComponent<Image>();
			script.brush_Size_Images[i].sprite = brushes[i];
		}
		sliders["SetTextureWidth"] = script.SetTextureWidth;
		sliders["selected_Brush_Width"] = script.selected_Brush_Width;

		GameObject savePanel = script.SavePanel = Make("SavePanel", root);
		painting.sharePanelSpriteRendrer = script.ShareImagePanelImage = Make("Preview", savePanel.transform).AddComponent<Image>();
		MakeButton("SaveImage", savePanel.transform, script.SaveImage);
		MakeButton("ShareImage", savePanel.transform, script.ShareImage);
		MakeButton("HideSavePanel", savePanel.transform, script.HideSavePanel);

		script.eraseDialog = Make("EraseDialog", root);
		MakeButton("NewImgae", script.eraseDialog.transform, script.NewImgae);

		// The like/rate prompt.
		GameObject likeRate = script.LikeRate = locker.LikeRate = Make("LikeRate", root, false);
		script.LikeImage = locker.LikeImage = Make("LikeImage", likeRate.transform, false);
		script.RateImage = locker.RateImage = Make("RateImage", likeRate.transform, false);
		MakeButton("LikeClicked", script.LikeImage.transform, locker.LikeClicked);
		MakeButton("RateClicked", script.RateImage.transform, locker.RateClicked);
		MakeButton("CancelClicked", likeRate.transform, locker.CancelClicked);
		locker.ColorList = colorList;
		locker.Brush = brush;
		locker.FloodFill = fill;

		PaintPanelAnimation slide = Make("PaintPanel", root).AddComponent<PaintPanelAnimation>();
		slide.NormalPosition = new Vector2(0, 0);
		slide.AnimationVisiblePosition = new Vector2(0, 100);
	}

	void BuildMyWork()
	{
		GameObject holder = Make("MyWork", null);
		MyWork myWork = holder.AddComponent<MyWork>();
		myWork.googleAnalytics = holder.AddComponent<GoogleAnalyticsV3>();
		myWork.list_Parrent = Make("List", null);

		// The entry prefab waits under an inactive object, out of the scene's reach: its second
		// Image shows the drawing, its first Button opens it and its second deletes it.
		GameObject entry = Make("Entry", Make("Prefabs", null, false).transform);
		entry.AddComponent<Image>();
		// These template buttons get no listener here.
		MakeButton("OnButtonClick", entry.transform, null);
		MakeButton("DeleteCurrentImage", entry.transform, null);
		myWork.list_child_Prefab = entry;

		myWork.deletebutton = MakeButton("ShowDeleteBtn", null, myWork.ShowDeleteBtn);
		MakeButton("BackButton", null, myWork.BackButton);
	}
}
