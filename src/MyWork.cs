/*
 * Lists the user's saved artwork. Awake reads the stored names from the SQLite manager, and Start
 * runs a coroutine that loads each name as a file from persistentDataPath/MyWork. Each loaded file
 * becomes a sprite and a list item. An item's first button opens the artwork for painting; its
 * second button deletes the database row and the file, then hides the item. ShowDeleteBtn toggles
 * every item's delete button at once. The delete toggle button is enabled only after the loading
 * loop ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MyWork : MonoBehaviour 
{
	public GoogleAnalyticsV3 googleAnalytics;
	public GameObject list_Parrent;
	public GameObject list_child_Prefab;
	public GameObject deletebutton;
	
	/// <summary>
	/// Names from GetSqliteString, each used directly as a file name under MyWork and later as the
	/// sprite name.
	/// </summary>
	private List<string> color_Sprites_Name;
	SqliteManager manager=new SqliteManager();
	/// <summary>
	/// Collects each item's delete button so ShowDeleteBtn can toggle them together.
	/// </summary>
	private List <GameObject> closeBTNList= new List<GameObject>();
	/// <summary>
	/// Visibility the next ShowDeleteBtn call applies; starting true makes the first press show the
	/// buttons.
	/// </summary>
	private bool Show=true;
	
	void Awake()
	{
		deletebutton.SetActive(false);
		closeBTNList.Clear ();
		color_Sprites_Name = manager.GetSqliteString ();
	}
	// Use this for initialization
	void Start () 
	{
		googleAnalytics.LogScreen(new AppViewHitBuilder()
			.SetScreenName("My Work Screen"));
		
		StartCoroutine (LoadAllSprites ());
	}

	void Update () 
	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BackButton();
		}
	}
	IEnumerator LoadAllSprites()
	{
		for (int i = 0; i < color_Sprites_Name.Count; i++) 
		{
	
			string link = "file://" + Application.persistentDataPath + "/MyWork/";
			
			WWW www_File = new WWW (link + color_Sprites_Name [i]);
			
			yield return www_File;
			
			// Null or empty text counts as a missing file, and no item is made for that name.
			if (www_File.text == null || www_File.text == string.Empty) 
			{
				Debug.Log ("Image not found");
			}
			else
			{
				// Each read of www_File.texture makes a new texture: read it once.
				Texture2D texture = www_File.texture;
				Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), Vector2.one * 0.5f);
				sprite.name = color_Sprites_Name [i];
				Debug.LogError("SPrite name is "+sprite);
				StartCoroutine(CreateImagesList(sprite));
			}
			www_File.Dispose ();
		}
		deletebutton.SetActive(true);
	}

    IEnumerator CreateImagesList(Sprite sprite)
     {
	
		GameObject go = Instantiate (list_child_Prefab);
		
		// Yielding a plain object makes the coroutine wait one frame before setting up the item.
		yield return go;
		
		go.name = "Child";
		
		go.transform.SetParent (list_Parrent.transform);

		go.transform.localScale = Vector3.one;
				
		// Relies on the prefab's child order: the second Image gets the sprite, the first Button
		// opens and the second deletes.
		go.GetComponentsInChildren<Image> () [1].sprite = sprite;
		Button[] buttons= go.GetComponentsInChildren<Button> ();
		 buttons[0].onClick.AddListener (() => OnButtonClick (sprite));
		buttons[1].onClick.AddListener (() =>  DeleteCurrentImage (go,sprite.name));
		closeBTNList.Add (buttons[1].gameObject);
		// Delete buttons start hidden, matching Show being true.
		buttons[1].gameObject.SetActive (false);
		
	}

	/// <summary>
	/// To Show and hide Delete button on Click
	/// </summary>
	public void ShowDeleteBtn()
	{
		for(int i=0;i<closeBTNList.Count;i++)
		{
			closeBTNList[i].SetActive(Show);
		}
		// Flipped after applying, so presses alternate between showing and hiding.
		Show = !Show;
	}
	
    /// <summary>
    /// Deletes the current image.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="Name">Name.</param>
    void DeleteCurrentImage(GameObject obj,string Name="")
	{//DELETE FROM sqliteDataBase
		
		// The database row goes first; then only the first file whose name matches exactly is
		// deleted. If listing or deleting throws, the error is logged and the item is not hidden.
		manager.DeleteRow("storedImage", "Name", Name);
		DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath+"/MyWork/");
		try {
			FileInfo[] fileInfo = info.GetFiles ();
			for (int i = 0; i < fileInfo.Length; i++) 
			{
				if (Name.Equals (fileInfo [i].Name)) 
				{
					fileInfo [i].Delete ();
					break;
				}
			}
			if (obj) {
				obj.SetActive (false);
	
			}
		} catch (System.Exception ex) {
			Debug.Log (ex);
		}


	}
	
	private void OnButtonClick(Sprite sprite)
	{
		GlobalValues.previousScene   = "MyWork";

		// Keeps the saved pixels in GlobalValues so the scene being loaded can use them.
		GlobalValues.myWorkPixels = sprite.texture.GetPixels();

		if(sprite.name.Contains("Blank"))
		{
			GlobalValues.currentImage = Resources.Load<Sprite>("Blank");
			GlobalValues.LoadedSpriteName   = sprite.name;
			Application.LoadLevel ("Blank");
		}
		else
		{
			// The text before the first '&' is the resource name, so a name such as "Cat&3" loads
			// "Images/Cat".
			string[] str = sprite.name.Split('&');
			GlobalValues.currentImage = Resources.Load<Sprite> ("Images/" + str[0]);

			GlobalValues.LoadedSpriteName   = sprite.name;

			Application.LoadLevel ("PaintScene");
		}
		
	}

	public void BackButton()
	{
		Application.LoadLevel ("HomeScene");
	}
}
