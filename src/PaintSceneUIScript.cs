/*
 * Runs the painting scene's toolbar and dialogs. It switches between eraser, brush and flood-fill
 * modes by writing static state on PaintingScript and GlobalValues, which the painting code reads
 * every frame, and it handles color picking and undo/redo over whole-texture pixel snapshots.
 * Before it saves, shares or opens the save panel, it calls desolvesprite.MergeImages. It then
 * leaves the scene for a level chosen from the loaded level name and GlobalValues.previousScene.
 * Update handles the Escape key and keeps the tool buttons and brush previews in step with the
 * current state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PaintSceneUIScript : MonoBehaviour
{

    public string back_LevelName;
    public Animator FooterAnimator, HeaderAnimator;

    /// <summary>
    /// The swatch last raised by SelectColor, kept so it can be lowered back to y 0 when another
    /// swatch is picked.
    /// </summary>
    GameObject previousColorSelected;




    public GameObject LikeRate;
    public GameObject LikeImage, RateImage;
    public GameObject eraseDialog,SavePanel,anim;
    /// <summary>
    /// 0 is eraser, 1 is brush and any other value is fill. Update dims the matching entry of
    /// buttonsImage to 70% white.
    /// </summary>
    int buttonSelected;
    public Color[] BackgroundColors;
    public Image[] buttonsImage;	//0==erase   1==brush    2==fillfloot

    [SerializeField]
    SpriteRenderer FillImageSprite;
    PaintingScript paintScript;
    public SpriteRenderer PaintTextureSprite;
    /// <summary>
    /// Captured in Start from PaintTextureSprite. SaveImage writes this texture.
    /// </summary>
    Texture2D texture;
    public static int count=0;
	
    public Image[] brush_Size_Images;
    public Image[] BrushImages;

	public DesolveSpriteTest desolvesprite;	

	public Image ShareImagePanelImage;

    AddBanner adBanner;


    void Awake()
    {
        Debug.Log(Application.loadedLevelName);
        // Needs a scene object named add_Banner that carries an AddBanner component. The
        // interstitial is requested here so GoBack can show it later.
        adBanner = GameObject.Find("add_Banner").GetComponent<AddBanner>();
        adBanner.Requestinter ();
        eraseDialog.SetActive(false);
        GlobalValues.currentColor = Color.red;
    }

    void Start()
    {
        // The scene opens in fill mode, and this call also merges the images once. BrushNo is then
        // preset to 7 for when the brush is picked.
        FlootFillType ();
		
        buttonSelected = 2;
        GlobalValues.BrushNo = 7;
        PaintingScript.BrushType = 1;
        SavePanel.SetActive(false);
        texture = PaintTextureSprite.sprite.texture;
        // PaintingScript.Awake sets PaintingScript.current. Unity runs every Awake before any
        // Start, so paintScript is ready for undo and redo.
        paintScript = PaintingScript.current;
        // Painting stays off until PointerDownPaintEnable runs on a pointer-down over the canvas.
        GlobalValues.BtnDownPaintDisable = true;

    }
    
    /// <summary>
    /// Escape closes the brush panel first, then the save panel, and only leaves the scene when
    /// neither is open.
    /// </summary>
    void Update()
    {
        // Check if Back was pressed this frame
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (anim.activeInHierarchy)
            {
                anim.SetActive(false);
            }
            else
                if (SavePanel.activeSelf)
                {
                    HideSavePanel();
                }
                else
                {
                    GoBack();
                }
        }

        // The brush previews are retinted every frame, so a pick in SelectColor shows at once.
        for (int i = 0; i < BrushImages.Length; i++)
        {
			BrushImages[i].color = GlobalValues.currentColor;
        }

        if (buttonSelected == 0)
        {
            buttonsImage[0].color = Color.white*0.7f;
            buttonsImage[1].color = Color.white;
            buttonsImage[2].color = Color.white;

        }
        else if (buttonSelected == 1)
        {
            buttonsImage[1].color = Color.white*0.7f;
            buttonsImage[0].color = Color.white;
            buttonsImage[2].color = Color.white;

        }
        else
        {
            buttonsImage[2].color = Color.white*0.7f;
            buttonsImage[1].color = Color.white;
            buttonsImage[0].color = Color.white;

        }
    }
    public void PointerDownPaintEnable()
    {
        print("Enable");
        GlobalValues.BtnDownPaintDisable = false;
    }
    public void PointerUPPaintDisable()
    {
        print("Disable");
        // In fill mode the flag is left alone, because PaintingScript.LateUpdate sets it back to
        // true itself after filling on mouse release.
        if(PaintingScript.BrushType != 1)
        GlobalValues.BtnDownPaintDisable = true;
    }

    public void SelectColor(GameObject obj)
    {
        Image imgBG = obj.GetComponent<Image>();
        // A swatch with child objects is locked while Rated is 0, and the rate prompt opens
        // instead. If Rated is neither 0 nor 1 and the swatch has children, neither branch runs.
        if (UnlockSettings.Rated == 0 && obj.transform.childCount > 0)
        {
            LikeRate.SetActive(true);
            RateImage.SetActive(true);
            LikeImage.SetActive(false);

        }
        else if (UnlockSettings.Rated == 1 || obj.transform.childCount < 1)
        {
            GlobalValues.currentColor = imgBG.color;
            if (previousColorSelected != null)
            {
                // The previous swatch drops back to y 0 and the new one rises to y 10, so only one
                // swatch stands raised.
                Vector3 pos = previousColorSelected.transform.localPosition;
                pos.y = 0;
                previousColorSelected.transform.localPosition = pos;
            }
            Vector3 temp = imgBG.gameObject.transform.localPosition;
            temp.y = 10;
            imgBG.transform.localPosition = temp;
            previousColorSelected = imgBG.gameObject;
        }

    }

    public void Eraser()
    {
        buttonSelected = 0;
        // BrushType 0 sends input down PaintingScript's stroke path rather than the flood fill.
        PaintingScript.BrushType = 0;
        GlobalValues.BrushNo = -1;
        anim.SetActive(false);
    }
    public void FlootFillType()
    {
		desolvesprite.MergeImages ();
        anim.SetActive(false);
        buttonSelected = 2;
        PaintingScript.BrushType = 1;
    }

    public void showBrushPanel()
    {
        // The brush panel is gated on Liked. A Liked value other than 0 or 1 does nothing.
        if (UnlockSettings.Liked == 1)
		{
			desolvesprite.MergeImages ();
            // Each press toggles the panel, and it also switches to stroke painting with brush 7.
            anim.SetActive(!anim.activeInHierarchy);
            buttonSelected = 1;
            GlobalValues.BrushNo = 7;
			PaintingScript.BrushType = 0;
        }
        else
            if (UnlockSettings.Liked == 0)
            {
            LikeRate.SetActive(true);
            LikeImage.SetActive(true);
            RateImage.SetActive(false);
        }
    }

    public void OPenSavePanel()
    {
		print ("OPenSavePanel");
		desolvesprite.MergeImages ();
        SavePanel.SetActive(true);
    }

    public void HideSavePanel()
    {
        SavePanel.SetActive(false);
    }

    /// <summary>
    /// After sharing, the scene is left: a "Blank" picture goes home, and any other picture goes
    /// back to MyWork or Gallery. When sharing fails, the drawing stays open.
    /// </summary>
    public void ShareImage()
    {
		desolvesprite.MergeImages ();
    	if (!ShareImage (desolvesprite.ImageToFill.sprite.texture))
    		return;
		if (Application.loadedLevelName == "Blank")
		{
			Application.LoadLevel("HomeScene");
		}
		else
		{
			if (GlobalValues.previousScene.Equals ("MyWork")) 
			{
				Application.LoadLevel ("MyWork");
			} else 
			{
				Application.LoadLevel ("Gallery");
			}
		}
    }

    /// <summary>
    /// Writes a PNG named by the current time to persistentDataPath and sends an ACTION_SEND intent
    /// pointing at it. Any exception is logged and false is returned.
    /// </summary>
    public bool ShareImage(Texture2D texture)
    {
        // Sent as EXTRA_TEXT, followed by a newline and GlobalValues.RateUSLink.
        string shareText = "This Game is Awsome Play it and show your best art.";
        try
        {
            byte[] pngBytes = texture.EncodeToPNG();
            // save texture on device
            string path = System.IO.Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
            System.IO.File.WriteAllBytes(path, pngBytes);

            using (AndroidJavaClass aj = new AndroidJavaClass("android.content.Intent"))
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent"))
            {
                intent.Call<AndroidJavaObject>("setAction", aj.GetStatic<string>("ACTION_SEND"));
                using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path))
                {
                    intent.Call<AndroidJavaObject>("putExtra", aj.GetStatic<string>("EXTRA_STREAM"), uriObject);
                }
                intent.Call<AndroidJavaObject>("setType", "text/plain");
                intent.Call<AndroidJavaObject>("putExtra", aj.GetStatic<string>("EXTRA_TEXT"), shareText + "\n" + GlobalValues.RateUSLink);
                intent.Call<AndroidJavaObject>("putExtra", aj.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
                intent.Call<AndroidJavaObject>("setType", "image/jpeg");
                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    currentActivity.Call("startActivity", intent);
                }
            }
            // True means only that the intent was started, not that the user finished sharing.
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("Sharing failed: " + e.Message);
            return false;
        }
    }

    public void SaveImage()
    {
		desolvesprite.MergeImages ();
		// A name containing "&" is treated as earlier saved work and saved again under that name
		// without ".png". A new picture gets the current image name, "&" and the time to the
		// second, so its name carries the "&" this check looks for.
		if (GlobalValues.LoadedSpriteName.Contains ("&")) 
		{
			ScreenshotManager.SaveImage(texture, GlobalValues.LoadedSpriteName.Replace(".png", string.Empty), "png");
		} 
		else 
		{
			ScreenshotManager.SaveImage(texture, GlobalValues.currentImage.name + "&" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"), "png");
		}
        // Navigation matches ShareImage: a Blank picture goes home, and any other picture returns
        // to MyWork or Gallery.
        if (Application.loadedLevelName == "Blank")
        {
            Application.LoadLevel("HomeScene");
        }
        else
		{
			if (GlobalValues.previousScene.Equals ("MyWork")) 
			{
				Application.LoadLevel ("MyWork");
			} else 
			{
				Application.LoadLevel ("Gallery");
			}
        }
    }

    

    /// <summary>
    /// Loads every sprite under the Resources path. Only a set of exactly four replaces the size
    /// images and highlights the first slot, and any other count leaves the panel as it was.
    /// </summary>
    public void SelectBrush(string path)
    {
        Sprite[] sp = Resources.LoadAll<Sprite>(path);
        if (sp.Length == 4)
        {
            BrushSelected_BGChange(0);
            brush_Size_Images[0].sprite = sp[0];
            brush_Size_Images[1].sprite = sp[1];
            brush_Size_Images[2].sprite = sp[2];
            brush_Size_Images[3].sprite = sp[3];
        }
    }

    /// <summary>
    /// Gives slot no a half-transparent grey background and clears the others. It expects
    /// brush_Size_Images to have at least four entries, each with an Image on its parent.
    /// </summary>
    public void BrushSelected_BGChange(int no)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == no)
            {
                brush_Size_Images[i].transform.parent.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            else
            {
                brush_Size_Images[i].transform.parent.GetComponent<Image>().color = Color.clear;
            }
        }
    }
    public void brushIndex(int index)
    {
        GlobalValues.BrushNo = index;

    }

    public void SelectBrusSize(Image img)
    {
        GlobalValues.brushSelectedTexture = img.sprite.texture;
    }

    public void SetTextureWidth(float value)
    {
        GlobalValues.brush_Texture_maxDistance = value;
    }

    /// <summary>
    /// The width is a fraction of the maximum set by SetTextureWidth. For example, a maximum of 20
    /// and a value of 0.5 give 10.
    /// </summary>
    public void selected_Brush_Width(float value)
    {
		GlobalValues.textureDistanceCheck = GlobalValues.brush_Texture_maxDistance * value;
    }

    /// <summary>
    /// Pops the newest snapshot and pushes the current pixels onto the redo stack first, so
    /// ReDoPaint can bring them back. PaintingScript.UndoSizeCheck keeps both stacks to 15 entries
    /// when it runs.
    /// </summary>
    public void UndoPaint()
    {

        if (GlobalValues.UndoBrushHistory.Count > 0)
        {

            if (GlobalValues.UndoBrushHistory.Count >= 1)
            {
                Color32[] previousColors = GlobalValues.UndoBrushHistory[GlobalValues.UndoBrushHistory.Count - 1];
                GlobalValues.RedoBrushHistory.Add(paintScript.texture.GetPixels32());
                GlobalValues.UndoBrushHistory.RemoveAt(GlobalValues.UndoBrushHistory.Count - 1);

                // Apply uploads the pixels to the GPU. Without it the restored image would not
                // show.
                paintScript.texture.SetPixels32(previousColors);
                paintScript.texture.Apply();
            }

        }
    }

    public void HideShowButtons()
    {
        HeaderAnimator.SetBool("State", !HeaderAnimator.GetBool("State"));
        FooterAnimator.SetBool("State", !FooterAnimator.GetBool("State"));
    }

    /// <summary>
    /// Mirrors UndoPaint: the redo top is restored and the current pixels move onto the undo stack.
    /// </summary>
    public void ReDoPaint()
    {

        if (GlobalValues.RedoBrushHistory.Count > 0 && GlobalValues.RedoBrushHistory != null)
        {

            if (GlobalValues.RedoBrushHistory.Count >= 1)
            {
                Color32[] previousColors = GlobalValues.RedoBrushHistory[GlobalValues.RedoBrushHistory.Count - 1];
                GlobalValues.UndoBrushHistory.Add(paintScript.texture.GetPixels32());
                GlobalValues.RedoBrushHistory.RemoveAt(GlobalValues.RedoBrushHistory.Count - 1);

                paintScript.texture.SetPixels32(previousColors);
                paintScript.texture.Apply();
            }

        }
    }
    
    /// <summary>
    /// A failed interstitial is caught so that leaving the scene still goes ahead. A Blank previous
    /// scene goes home, and any other is loaded by its name.
    /// </summary>
    public void GoBack()
    {
        try
        {
            adBanner.ShowInterstital();
        }
        catch (Exception)
        {
            Debug.Log("Interstitial not loaded");
        }
        if (GlobalValues.previousScene.Equals("Blank"))
        {
            Application.LoadLevel("HomeScene");
        }
        else
        {
            Application.LoadLevel(GlobalValues.previousScene);
        }
    }
    public void ShowEraseDialog()
    {
        eraseDialog.SetActive(!eraseDialog.activeInHierarchy);
    }

    /// <summary>
    /// Paints every canvas pixel white, uploads them, merges the images and closes the erase
    /// dialog.
    /// </summary>
    public void NewImgae()
    {
        Color[] temp = paintScript.texture.GetPixels();
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = Color.white;
        }
        paintScript.texture.SetPixels(temp);
        paintScript.texture.Apply();
        desolvesprite.MergeImages ();
        eraseDialog.SetActive(false);
    }

}
