/*
 * Recolours a character or background sprite through a 256x1 lookup texture bound to the
 * material's _SwapTex. Each SwapIndex value names the pixel column that holds a replacement
 * colour, with a primary team colour and a slot 80% darker. Start fills the texture from
 * TeamSelect's striker or defender team, or picks background stripe colours, and later re-enables
 * refill it. mSpriteColors mirrors the texture so ResetAllSpritesColors can undo
 * SwapAllSpritesColorsTemporarily.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetTeamColours : MonoBehaviour {

	public bool isStriker;
	public bool isBackground;
	private bool started = false;

	private SpriteRenderer image;
	private Color32 currentColor;

	/// <summary>
	/// Each value is a pixel column in the swap texture; every body part has a primary slot and a
	/// secondary slot.
	/// </summary>
	public enum SwapIndex
	{
		HairPrim = 2,
		HairSec = 1,

		SkinPrim = 3,
		SkinSec = 4,

		Stripes1Prim = 7,
		Stripes1Sec = 6,

		Stripes2Prim = 8,
		Stripes2Sec = 5,

		ShoePrim = 16,
		ShoeSec = 15,

		ShortsPrim = 12,
		ShortsSec = 11,

		SleevesPrim = 9,
		SleevesSec = 10,

		SocksPrim = 14,
		SocksSec = 13,
	};

	private Texture2D mColorSwapTex;
	private Color[] mSpriteColors;
	private SpriteRenderer mSpriteRenderer;
	private Image mSpriteImage;


	public void InitColorSwapTex()
	{
		// Has 256 entries, so every index in the enum fits; point filtering keeps neighbouring
		// entries from blending, and every entry starts fully transparent.
		Texture2D csTex = new Texture2D(256, 1, TextureFormat.ARGB32, false, false);
		csTex.filterMode = FilterMode.Point;

		for(var i = 0; i < csTex.width; i++)
		{
			csTex.SetPixel(i, 0, new Color(0, 0, 0, 0));
		}

		csTex.Apply();


		// .material gives this renderer its own material instance, so the swap texture changes
		// only this sprite.
		if(mSpriteRenderer) {
			mSpriteRenderer.material.SetTexture("_SwapTex", csTex);
		}



		// Keeps a copy of each assigned colour so ResetAllSpritesColors can restore them.
		mSpriteColors = new Color[csTex.width];
		mColorSwapTex = csTex;

	}

	public void SwapColorf(SwapIndex index, Color color)
	{
		// A change shows only after Apply is called on the texture, which each fill method does
		// after its last swap.
		mSpriteColors[(int)index] = color;
		mColorSwapTex.SetPixel((int)index, 0, color);
	}


	void Awake() {
		mSpriteRenderer = GetComponent<SpriteRenderer>();
		InitColorSwapTex();		
	}


	// Use this for initialization
	void Start () {

		// Set Colour
		if(isBackground)
		{
			getBackgroundColours();
		}
		else if (isStriker)
		{
			getColours(TeamSelect.selectedStriker);
		}
		else
		{
			getColours(TeamSelect.selectedDefender);
		}
		// Lets OnEnable refill only after Start; on the first enable OnEnable runs before Start,
		// so Start handles that case.
		started = true;
	}


	void OnEnable()
	{
		if (started)
		{
			// Set Colour
			if(isBackground)
			{
				getBackgroundColours();
			}
			else if (isStriker)
			{
				getColours(TeamSelect.selectedStriker);
			}
			else
			{
				getColours(TeamSelect.selectedDefender);
			}
		}
	}


	public void getColours(team selectTeam)
	{
		// Builds a fresh, fully transparent texture so colours from a previous team do not linger.
		InitColorSwapTex();

		// Pass colours into the new colour swap tex

		// Hair
		SwapColorf(SwapIndex.HairPrim, selectTeam.hairColour);
		SwapColorf(SwapIndex.HairSec, DarkerColour(selectTeam.hairColour));

		// Sleeves
		SwapColorf(SwapIndex.SleevesPrim, selectTeam.sleevesColour);
		SwapColorf(SwapIndex.SleevesSec, DarkerColour(selectTeam.sleevesColour));

		// Stripes1
		SwapColorf(SwapIndex.Stripes1Prim, selectTeam.stripes1Colour);
		SwapColorf(SwapIndex.Stripes1Sec, DarkerColour(selectTeam.stripes1Colour));

		// Stripes2
		SwapColorf(SwapIndex.Stripes2Prim, selectTeam.stripes2Colour);
		SwapColorf(SwapIndex.Stripes2Sec, DarkerColour(selectTeam.stripes2Colour));

		// Socks
		SwapColorf(SwapIndex.SocksPrim, selectTeam.socksColour);
		SwapColorf(SwapIndex.SocksSec, DarkerColour(selectTeam.socksColour));

		// Shorts
		SwapColorf(SwapIndex.ShortsPrim, selectTeam.shortsColour);
		SwapColorf(SwapIndex.ShortsSec, DarkerColour(selectTeam.shortsColour));

		// Shoes
		SwapColorf(SwapIndex.ShoePrim, selectTeam.shoesColour);
		SwapColorf(SwapIndex.ShoeSec, DarkerColour(selectTeam.shoesColour));

		// Skin
		SwapColorf(SwapIndex.SkinPrim, selectTeam.skinColour);
		SwapColorf(SwapIndex.SkinSec, DarkerColour(selectTeam.skinColour));

		mColorSwapTex.Apply();

	}

	public static Color DarkerColour(Color col)
	{
		// Scales RGB by 0.8 and forces full opacity; for example, (1, 0.5, 0.25, 0.5) becomes
		// (0.8, 0.4, 0.2, 1).
		return new Color(col.r * 0.8f, col.g * 0.8f, col.b * 0.8f, 1f);
	}


	/// <summary>
	/// Colours only the two stripe slots: the top from the striker's team and the bottom from the
	/// defender's, each taking the first of stripes1, stripes2 and sleeves that is not pure white.
	/// </summary>
	public void getBackgroundColours()
	{
		InitColorSwapTex();

		// Stripes 1 - Top
		if (TeamSelect.selectedStriker.stripes1Colour != (Color)(new Color32(255, 255, 255, 255)))
		{
			SwapColorf(SwapIndex.Stripes1Prim, TeamSelect.selectedStriker.stripes1Colour);
			SwapColorf(SwapIndex.Stripes1Sec, DarkerColour(TeamSelect.selectedStriker.stripes1Colour));
		}
		else if (TeamSelect.selectedStriker.stripes2Colour != (Color)(new Color32(255, 255, 255, 255)))
		{
			SwapColorf(SwapIndex.Stripes1Prim, TeamSelect.selectedStriker.stripes2Colour);
			SwapColorf(SwapIndex.Stripes1Sec, DarkerColour(TeamSelect.selectedStriker.stripes2Colour));
		}
		else
		{
			SwapColorf(SwapIndex.Stripes1Prim, TeamSelect.selectedStriker.sleevesColour);
			SwapColorf(SwapIndex.Stripes1Sec, DarkerColour(TeamSelect.selectedStriker.sleevesColour));
		}
		
		// Stripes 2 - Bottom
		if (TeamSelect.selectedDefender.stripes1Colour != (Color)(new Color32(255, 255, 255, 255)))
		{
			SwapColorf(SwapIndex.Stripes2Prim, TeamSelect.selectedDefender.stripes1Colour);
			SwapColorf(SwapIndex.Stripes2Sec, DarkerColour(TeamSelect.selectedDefender.stripes1Colour));
		}
		else if (TeamSelect.selectedDefender.stripes2Colour != (Color)(new Color32(255, 255, 255, 255)))
		{
			SwapColorf(SwapIndex.Stripes2Prim, TeamSelect.selectedDefender.stripes2Colour);
			SwapColorf(SwapIndex.Stripes2Sec, DarkerColour(TeamSelect.selectedDefender.stripes2Colour));
		}
		else
		{
			SwapColorf(SwapIndex.Stripes2Prim, TeamSelect.selectedDefender.sleevesColour);
			SwapColorf(SwapIndex.Stripes2Sec, DarkerColour(TeamSelect.selectedDefender.sleevesColour));
		}

		mColorSwapTex.Apply();	// Save the changes	
	}

	public void SwapAllSpritesColorsTemporarily()
	{
		// Whitens every entry without touching mSpriteColors, so ResetAllSpritesColors can bring
		// the team colours back.
		Color c = Color.white;
		for(int i = 0; i < mColorSwapTex.width; i++)
		{
			mColorSwapTex.SetPixel(i, 0, c);
		}
		mColorSwapTex.Apply();
	}


	public void ResetAllSpritesColors()
	{
		for(int i = 0; i < mColorSwapTex.width; i++)
		{
			// Restores from the copy, which also returns unassigned entries to transparent.
			mColorSwapTex.SetPixel(i, 0, mSpriteColors[i]);
		}
		mColorSwapTex.Apply();
	}


}
