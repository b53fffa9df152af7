/*
 * Owns the paintable canvas texture and turns mouse input into paint. Awake builds a blank ARGB32
 * texture sized to the outline sprite, shows it through spriteRenderer and publishes the instance
 * as PaintingScript.current. Start then fills the texture white or with saved MyWork pixels. Each
 * LateUpdate reads GlobalValues.BtnDownPaintDisable and the static BrushType: mode 1 flood-fills
 * on mouse release, and other modes collect cursor points in positionsList, which DrawSmoothLine
 * feeds one at a time to BrushType.Brush. A full pixel snapshot is pushed onto
 * GlobalValues.UndoBrushHistory before each fill or stroke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PaintingScript : MonoBehaviour
{
    public Sprite defaultBrushTexture;
    /// <summary>
    /// 1 selects flood fill, and any other value selects stroke painting. PaintSceneUIScript sets
    /// it.
    /// </summary>
    public static int BrushType;
    public static int brushIndex;
    public static PaintingScript current;
    public Image sharePanelSpriteRendrer;
    public int totalBrushes;
    public Texture2D texture;
    /// <summary>
    /// Becomes true on the first painted frame of a press and is reset whenever painting is
    /// disabled.
    /// </summary>
    private bool _firstClickDone;
    /// <summary>
    /// Makes LateUpdate's near-white cleanup pass run once after each stretch of stroke painting.
    /// </summary>
    private bool resetTextureColors;
    private Sprite ImageSprite;
    public SpriteRenderer spriteRenderer;
    public SpriteRenderer borderImage;
    public DesolveSpriteTest desolvescript;
    [SerializeField]
    Text textAdd;

    public Drawing.Samples AntiAlias = Drawing.Samples.Samples4;
    /// <summary>
    /// The previous point passed to BrushType.Brush. It is zero at the start of each stroke.
    /// </summary>
    Vector2 preDrag = Vector2.zero;
    public Color col = Color.white;
    BrushProperties brush = BrushProperties.current;
    BrushType brushType = new BrushType();

    public List<Color> colors = new List<Color>();
    public List<Vector3> positionsList = new List<Vector3>();

    public static bool paintedcomplete = true;
    IEnumerator loadImage(WWW www, string spriteName)
    {
        yield return www;
        if (www.text != null && !www.text.Equals(string.Empty))
        {
            // Each read of www.texture makes a new texture: read it once.
            Texture2D wwwTexture = www.texture;
            Sprite spriteTemp = Sprite.Create(wwwTexture, new Rect(0, 0, wwwTexture.width, wwwTexture.height), Vector2.one);
            Color[] temp_colors = spriteTemp.texture.GetPixels();
            for (int i = 0; i < temp_colors.Length; i++)
            {
                temp_colors[i] = Color.white;
            }
            spriteTemp.texture.SetPixels(temp_colors);
            spriteTemp.texture.Apply();

            texture.SetPixels32(spriteTemp.texture.GetPixels32());
            texture.Apply();
            Destroy(wwwTexture);
        }
        else
        {
            Debug.LogError("Error image not found");
        }
        www.Dispose();
    }
    void Awake()
    {


        GlobalValues.brushSelectedTexture = defaultBrushTexture.texture;

        // The canvas size below follows this border sprite.
        if (GlobalValues.currentImage && borderImage)
        {
            borderImage.sprite = GlobalValues.currentImage;
        }

        current = this;
        Drawing.monobehaviour = this;

        texture = new Texture2D(borderImage.sprite.texture.width, borderImage.sprite.texture.height, TextureFormat.ARGB32, false);

        // Centre pivot, 100 pixels per unit and a full-rect mesh.
        ImageSprite = Sprite.Create(texture, new Rect(0, 0, borderImage.sprite.texture.width, borderImage.sprite.texture.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);


        spriteRenderer.sprite = ImageSprite;
        texture = spriteRenderer.sprite.texture;
        if (sharePanelSpriteRendrer)
        {
            sharePanelSpriteRendrer.sprite = spriteRenderer.sprite;
        }
    }

    void Start()
    {
        Color[] temp_colors = this.texture.GetPixels();
		// Coming from MyWork, the saved pixels replace the array outright. Otherwise every pixel
		// is whitened.
		if (GlobalValues.previousScene.Equals ("MyWork")) 
		{
			temp_colors = GlobalValues.myWorkPixels;
		}
		else
		{
			for (int i = 0; i < temp_colors.Length; i++)
			{
				temp_colors[i] = Color.white;
			}
		}
        this.texture.SetPixels(temp_colors);

        brushIndex = 0;
        brush.SetTexture(texture);
        GlobalValues.UndoBrushHistory.Clear();

        // Sets the widths for brush slots 0, 1 and 2.
        brush.SetBrushWidth(3f, 0);
        brush.SetBrushWidth(7f, 1);
        brush.SetBrushWidth(4.5f, 2);
        brush.SetBrushHardnes(10);
        Drawing.NumSamples = AntiAlias;
        desolvescript.MergeImages();
    }
    void Update()
    {
        // Hardness and color are applied again every frame, so changes to col take effect at once.
        brush.SetBrushHardnes(10);
        brush.SetBrushColor(col);
    }

    void LateUpdate()
    {
        if (GlobalValues.BtnDownPaintDisable)
        {
            if (!resetTextureColors)
            {
                Color32[] pixels = texture.GetPixels32();
                for (int i = 0; i < pixels.Length; i++)
                {
                    // Pixels that are exactly 254,254,254 become opaque pure white, once after
                    // each stroke session.
                    if (pixels[i].r == 254 && pixels[i].g == 254 && pixels[i].b == 254)
                    {
                        pixels[i] = new Color32(255, 255, 255, 255);
                    }

                }
                resetTextureColors = true;
                texture.SetPixels32(pixels);
                texture.Apply();
            }
            positionsList.Clear();
            _firstClickDone = false;
            paintedcomplete = true;
            preDrag = Vector3.zero;
        }
        else
        {
            // Fill acts once on release and then turns painting off until the next pointer-down
            // turns it back on.
            if (Input.GetMouseButtonUp(0) && BrushType == 1)
            {
                FloodFilling();
                GlobalValues.BtnDownPaintDisable = true;
                Debug.LogWarning("Painting");
            }
            else if (Input.GetMouseButton(0) && BrushType != 1)
            {
                StartCoroutine(Brush_PaintType());
                resetTextureColors = false;
            }
        }
    }

    void FloodFilling()
    {
        Color pixelColor;
        Vector2 pixel = Input.mousePosition;
        GlobalValues.BtnDownPaintDisable = true;
        // pixel is overwritten with the hit coordinate that FloodFillArea uses.
        if (SpriteProperties.GetSpritePixelColorUnderMousePointer(spriteRenderer, out pixelColor, out pixel, gameObject))
        {
            Debug.Log(pixelColor);
            Debug.Log(Color.black);
            // Black is compared on RGB only. On black no snapshot is taken, but the fill below
            // still runs.
            if (pixelColor.r == Color.black.r && pixelColor.g == Color.black.g && pixelColor.b == Color.black.b)
            {
                Debug.Log("Color Match");
            }
            else
            {
                // A new action makes the redo history invalid.
                GlobalValues.RedoBrushHistory.Clear();
                GlobalValues.UndoBrushHistory.Add(texture.GetPixels32());
            }

            texture.FloodFillArea((int)pixel.x, (int)pixel.y, GlobalValues.currentColor);
            texture.Apply();
        }
        else
        {
            print("Error getting color.");
        }
        UndoSizeCheck();
    }

    IEnumerator Brush_PaintType()
    {
        Debug.Log("Painting start");
        Vector2 position = Input.mousePosition;
        Color cols;
        bool isPointInSprite =
            SpriteProperties.GetSpritePixelColorUnderMousePointer(spriteRenderer, out cols, out position, gameObject);
        // Yielding a bool just waits one frame, because the hit test has already run.
        yield return isPointInSprite;

        if (isPointInSprite)
        {

            if (!_firstClickDone)
            {
                positionsList.Clear();
                Drawing.positionsList.Clear();
                // A snapshot is taken once a stroke: paintedcomplete is set false here and back to
                // true when the stroke ends (LateUpdate).
                if (paintedcomplete)
                {
                    GlobalValues.RedoBrushHistory.Clear();

                    GlobalValues.UndoBrushHistory.Add(texture.GetPixels32());
                    paintedcomplete = false;
                }
                _firstClickDone = true;
            }
            // Gaps over 10 px get filler points for brushes 5 and 6. For a gap of 35, tempDistance
            // becomes ceil(3.5) = 4, the step is a quarter of the gap, and the loop adds points at
            // 1/4, 2/4 and 3/4 before the real point is added.
            if (positionsList.Count > 0)
            {
                Vector2 tempPosition = positionsList[positionsList.Count - 1];

                float tempDistance = Vector3.Distance(position, tempPosition);

                if (tempDistance > 10.0f)
                {
                    if (GlobalValues.BrushNo == 5 || GlobalValues.BrushNo == 6)
                    {
                        tempDistance = Mathf.CeilToInt(tempDistance / 10.0f);

                        Vector2 direction = (position - tempPosition) / tempDistance;

                        for (int i = 1; i < tempDistance; i++)
                        {
                            Vector2 newPosition = direction * i + tempPosition;

                            positionsList.Add(newPosition);
                        }
                    }
                }
            }
            positionsList.Add(position);

            StartCoroutine(DrawSmoothLine());
            UndoSizeCheck();
        }

        else
        {
            preDrag = Vector3.zero;
            positionsList.Clear();
            print("Error getting color.");
        }
    }

    /// <summary>
    /// Waits a frame, then draws the oldest point with preDrag as its predecessor and drops it. It
    /// only calls itself again while more than two points remain, so the last ones wait for later
    /// calls.
    /// </summary>
    IEnumerator DrawSmoothLine()
    {

        yield return positionsList;
        if (positionsList.Count > 1)
        {

            // With 4 brushes, BrushNo 7 gives index 3 and brush number 4. BrushNo 2 clamps to
            // index 0 and stays 2.
            brushIndex = Mathf.Clamp(GlobalValues.BrushNo - totalBrushes, 0, totalBrushes);
            print(brushIndex + "      " + GlobalValues.BrushNo + "     " + totalBrushes);
            brushType.Brush(positionsList[0], preDrag, GlobalValues.BrushNo - brushIndex, texture, colors, GlobalValues.brushSelectedTexture);
            preDrag = positionsList[0];
            positionsList.RemoveAt(0);

            if (positionsList.Count > 2)
            {
                StartCoroutine(DrawSmoothLine());
            }
        }
    }
    /// <summary>
    /// Removes only the oldest entry per call. Because each fill or stroke frame adds at most one
    /// snapshot before this runs, that keeps the undo stack at 15 entries or fewer.
    /// </summary>
    void UndoSizeCheck()
    {
        if (GlobalValues.UndoBrushHistory.Count > 15)
        {
            GlobalValues.UndoBrushHistory.RemoveAt(0);
        }
        if (GlobalValues.RedoBrushHistory.Count > 15)
        {
            GlobalValues.RedoBrushHistory.RemoveAt(0);
        }
    }
}
