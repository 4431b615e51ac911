/*
 * Frame-based sprite animation: Start slices spriteSource into a grid of Sprites, optionally
 * recoloured by palette. Update advances a timer, and nextFrame shows the sprite for the current
 * Anim's frame plus the chosen direction's offset. setAnim picks an animation by name and a
 * direction by name or angle; SetupAnimations and AnimEnd are empty hooks for subclasses.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Anim{
    public string name;
    /// <summary>
    /// These index into the sliced sprite list before the direction offset is added; -1 hides the
    /// renderer for that frame.
    /// </summary>
    public int[] frames;
    public bool loops;
    public float frameRate;
    public Vector2[] attachPoints;

    public Anim(string n, int[] l){
        name = n;
        frames = l;
    }

    public Anim(string n, int[] l, bool loop){
        name = n;
        frames = l;
	loops = loop;
    }

    public Anim(string n, int[] l, bool loop, Vector2[] attach){
        name = n;
        frames = l;
	loops = loop;
        attachPoints = attach;
    }
}

[System.Serializable]
public class AnimDirection
{
    public string name;
    /// <summary>
    /// Added to every frame index, so each direction's frames sit a fixed distance further along
    /// the sliced list.
    /// </summary>
    public int frameOffset;
    public bool flip;
    public float CenterAngle;
    /// <summary>
    /// With the default 45, the ranges of neighbours 90 degrees apart overlap at their edges, and
    /// the first matching entry in directions wins.
    /// </summary>
    public float AngleRange = 45;
}

public class SpriteAnimator : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Holds sprites in slicing order: rows from top to bottom, each row left to right. Each
    /// generation call appends without clearing.
    /// </summary>
    public System.Collections.ArrayList image = new System.Collections.ArrayList();
    public Anim[] animations;
    public AnimDirection[] directions;
    public Texture2D spriteSource;
    public Texture2D largeImageSource;
    public Texture2D largeImage;
    public Texture2D icon;
    public Vector2 frameSize = new Vector2(32, 32);
    private string currentAnimName;
    private int currentDirection;

    public int currentAnim;
    public int frame;

    public float frameTimer;
    /// <summary>
    /// Animator-wide rate: 12 advances about twelve frames per second.
    /// </summary>
    public float frameRate;

    /// <summary>
    /// Source colours recognised for recolouring; the SwapPalette entries at the same index replace
    /// them.
    /// </summary>
    public static Palette StandardPalette = new Palette(new string[] {
                                                                    "68b69f", 
                                                                    "20775d", 
                                                                    "ff1a1a",
                                                                    "b91010",
                                                                    "03a600", 
                                                                    "026000", 
                                                                    "f6b96c",
                                                                    "be6f40"});

    public Palette SwapPalette = new Palette (new string[]{
                                                                "ff1a1a", 
                                                                "b91010", 
                                                                "68b69f", 
                                                                "20775d", 
                                                                "803127", 
                                                                "000000", 
                                                                "f6b96c",
                                                                "be6f40"});

    public bool hasPaletteSwap = false;
    public bool animLocked = false;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        if(hasPaletteSwap)
            GenerateSprites(SwapPalette);
        else
            GenerateSprites();

        SetupAnimations();
    }

    // Update is called once per frame
    void Update()
    {
        frameTimer += frameRate * Time.deltaTime;
        
        // nextFrame resets the timer to 0, so any leftover above 1 is dropped.
        if(frameTimer >= 1.0f){
            nextFrame();
        }
    }

    public void GenerateSprites(Palette palette)
    { 
        Vector2 size = new Vector2();

        if (spriteSource != null)
        {
            Texture2D tex = new Texture2D(spriteSource.width, spriteSource.height, TextureFormat.RGBA32, false);
            tex.filterMode = FilterMode.Point;

            size = new Vector2(spriteSource.width, spriteSource.height);
            Color[] pixelColors = spriteSource.GetPixels(0);
            Color[] pixels = spriteSource.GetPixels(0);

            // Pixels whose colour is found in StandardPalette.list take the entry at the same
            // index from the given palette. Unmatched and fully transparent pixels keep the source
            // colour, because pixels is a separate copy of the source.
            for (int p = 0; p < pixelColors.Length; p++)
            {
                if (pixelColors[p].a != 0)
                {
                    int index = System.Array.IndexOf(StandardPalette.list, pixelColors[p]);

                    if (index != -1)
                    {
                        pixels[p] = palette.list[index];
                    }
                    else
                    {
                        pixels[p] = pixelColors[p];
                    }
                }
            }

            tex.SetPixels(pixels);
            tex.Apply();

            icon = new Texture2D(32, 32, TextureFormat.RGBA32, false);

            // The icon is the 32 × 32 block at the texture's top-right corner, since texture rows
            // start at the bottom. The source must therefore be at least 32 pixels each way.
            icon.SetPixels(tex.GetPixels((int)size.x - 32, (int)size.y - 32, 32, 32));
            icon.Apply();

            // y starts at 1 so each rect's origin is size.y - y × frameSize.y, which reads rows
            // from the top. A 64 × 64 source with 32 × 32 frames yields four sprites (top-left,
            // top-right, bottom-left, bottom-right) at 10 pixels per unit with centred pivots.
            for (int y = 1; y <= size.y / frameSize.y; y++)
            {
                for (int x = 0; x < size.x / frameSize.x; x++)
                {
                    Sprite sprite = Sprite.Create(tex, new Rect(x * frameSize.x, size.y - y * frameSize.y, frameSize.x, frameSize.y), new Vector2(0.5f, 0.5f), 10);

                    image.Add(sprite);
                }
            }
        }
        else
        {
            icon = largeImageSource;
        }
        largeImage = largeImageSource;
    }

    public void GenerateSprites()
    {
        Vector2 size = new Vector2();

        int y;
        int x;
        Texture2D tex;
        if (spriteSource != null)
        {
            tex = new Texture2D(spriteSource.width, spriteSource.height, TextureFormat.RGBA32, false);
            tex.filterMode = FilterMode.Point;

            size = new Vector2(spriteSource.width, spriteSource.height);
            Color[] pixels = spriteSource.GetPixels(0);

            tex.SetPixels(pixels);
            tex.Apply();

            icon = new Texture2D(32, 32, TextureFormat.RGBA32, false);

            icon.SetPixels(tex.GetPixels((int)size.x - 32, (int)size.y - 32, 32, 32));
            icon.Apply();

            for (y = 1; y <= size.y / frameSize.y; y++)
            {
                for (x = 0; x < size.x / frameSize.x; x++)
                {
                    image.Add(Sprite.Create(tex, new Rect(x * frameSize.x, size.y - y * frameSize.y, frameSize.x, frameSize.y), new Vector2(0.5f, 0.5f), 10));
                }
            }
        }
        else
        {
            // Without a sprite sheet, the large image doubles as the icon and no sprites are
            // sliced.
            icon = largeImageSource;
        }
        largeImage = largeImageSource;
    }

    public void setAnim(string name, float dir)
    {
        bool changed = false;
        if(name == currentAnimName){
            changed = true;
        }else changed = false;

        // currentDirection holds the chosen direction's frameOffset, not its array index.
        int orientation = GetDirection(dir);
        currentDirection = orientation;

        // The loop does not stop on a match, so the last animation with that name wins. An unknown
        // name leaves currentAnim unchanged.
        for(int i = 0; i < animations.Length; i++)
        {
            if(GetAnim(i).name == name)
            {
                if (currentAnim != i)
                    changed = true;
                currentAnim = i;
            }
        }

        if (changed)
            frame = 0;
    }

    public void setAnim(string name, string dir){
        bool changed = false;
        if(name == currentAnimName){
            changed = true;
        }else changed = false;

        int orientation = GetDirection(dir);
        currentDirection = orientation;

        for(int i = 0; i < animations.Length; i++)
        {
            if(GetAnim(i).name == name)
            {
                if (currentAnim != i)
                    changed = true;
		        currentAnim = i;
            }
        }

	    if(changed)
	        frame = 0;
    }

    public void setAnim(string name)
    {
        bool changed = false;
        if(name == currentAnimName){
            changed = true;
        }else changed = false;

        for(int i = 0; i < animations.Length; i++)
        {
            if(GetAnim(i).name == name)
            {
                if (currentAnim != i)
                    changed = true;
                currentAnim = i;
            }
        }

	    if(changed)
	        frame = 0;
    }

    public int GetDirection(string dir)
    {
        foreach(AnimDirection aDir in directions)
        {
            if (aDir.name == dir)
                return aDir.frameOffset;
        }
        return 0;
    }

    public int GetDirection(float dir){
        foreach(AnimDirection aDir in directions)
        {
            // DeltaAngle wraps, so dir 350 against CenterAngle 0 gives 10, which is within a range
            // of 45. No match falls back to offset 0.
            if (Mathf.Abs(Mathf.DeltaAngle(dir, aDir.CenterAngle)) <= aDir.AngleRange)
                return aDir.frameOffset;
        }
	    return 0;
    }

    public void nextFrame(){
        // Example: frames {3, 4, 5} with offset 8 show sprites 11, 12 and 13. A non-looping
        // animation holds its last frame and calls AnimEnd on every further tick; a looping one
        // returns to 0.
        if(frame < GetAnim(currentAnim).frames.Length-1){
            frame++;
        }else{
            if(!GetAnim(currentAnim).loops)
            {
                AnimEnd(GetAnim(currentAnim).name);
                frame = GetAnim(currentAnim).frames.Length - 1;
            }
            else
                frame = 0; 
        }
        int frameNumber = GetAnim(currentAnim).frames[frame];
        if(frameNumber == -1){
            spriteRenderer.enabled = false;
        }else{
            spriteRenderer.enabled = true;
            spriteRenderer.sprite = (Sprite)image[frameNumber + currentDirection];
        }
        frameTimer = 0;
    }

    public void SetAnimProgress(float progress){
        // Maps 0..1 onto the frame list: with 5 frames, 0.5 gives frame 2 and 1.0 gives 5, which
        // is clamped to 4. It sets the sprite directly without touching frameTimer.
        frame = (int)Mathf.Floor(GetAnim(currentAnim).frames.Length * progress);
        if(frame >= GetAnim(currentAnim).frames.Length)
            frame = GetAnim(currentAnim).frames.Length - 1;
        int frameNumber = GetAnim(currentAnim).frames[frame];
        if(frameNumber == -1){
            spriteRenderer.enabled = false;
        }else{
            spriteRenderer.enabled = true;
            spriteRenderer.sprite = (Sprite)image[frameNumber + currentDirection];
        }
    }

    public virtual void AnimEnd(string anim){

    }

    public virtual void SetupAnimations(){

    }

    public Anim GetAnim(int index){
        // An index past the end returns null.
        if(index < animations.Length){
            return animations[index];
        }else{
            return null;
        }
    }
}
