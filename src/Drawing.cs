/*
 * Static helpers that paint glows, lines, erasures, patterns and texture stamps onto a Texture2D
 * by passing each segment to the brush classes. PaintTextureBrush and the dotted-line coroutine
 * share startPosition and distanceCount to space out their stamps, with (-100,-100) marking "no
 * anchor yet". Dotted lines run as a coroutine, so monobehaviour must be assigned before one is
 * drawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Drawing
{
	public static MonoBehaviour monobehaviour;

	
	private static Texture2D textureTemp;

	private static float distanceCount=0;
	private static Vector2 startPosition=Vector2.one*-100.0f;

	public enum Samples {  None, Samples2, Samples4, Samples8, Samples16, Samples32, RotatedDisc}
	//Default sample count
	public static Samples NumSamples = Samples.Samples4;

	public static List<Vector3> positionsList = new List<Vector3>();


	public static void PaintLine(Vector2 from,Vector2 to,float lineRad,float glowRad, Color col, float hardness, Texture2D tex, bool boundryCheck, bool dottedLine=false)
	{
		// The glow is painted first with radius glowRad+20, and the solid line goes onto the
		// texture it returns, so the line lies over the glow.
		textureTemp = PixelPaintBrush.PaintGlow (from, to, glowRad+20  , col, new Color(254f/255,254f/255,254f/255,255f/255), 1, tex);


		if(!dottedLine)
		{
			PixelPaintBrush.PaintOutBoundryLine(from, to,lineRad+1, new Color(254.0f/255,254f/255,254f/255,255f/255),100f, textureTemp,false);
		}
		else
		{
			// The arguments are swapped here and swapped back when drawDottedLine starts the
			// coroutine, so drawDottedLines receives the original from and to.
			drawDottedLine(to,from,lineRad,tex);
		}
	}
	
	
	public static void Eraser(Vector2 from,Vector2 to,float Rad, Texture2D tex)
	{
		textureTemp = PixelPaintBrush.PaintOutBoundryLine (from, to, Rad, Color.white, 100, tex,false);
	}
	


	public static Texture2D PaintColoredLine(Vector2 from,Vector2 to,float rad, Color col, float hardness, Texture2D tex, bool boundryCheck)
	{
		return PixelPaintBrush.PaintOutBoundryLine (from, to, rad, col, 100, tex,false);
	}

	public static Texture2D PaintPatterns(Vector2 from,Vector2 to,float rad,float hardness, Texture2D paternText, Texture2D tex, bool enableBoundry)
	{
			return PatternPaintBrush.PaintOutBoundryPatterns(from,to,rad,hardness,paternText,tex);
	}
	
	public static Texture2D PaintTextureBrush(Vector2 from,Vector2 to,float rad, Texture2D brush, Texture2D tex, Color col, float DistanceCheck)
	{
		// A spacing of zero stamps on every call.
		if(DistanceCheck==0)
		{
			return TexturePaintBrush.PaintOutBoundryPatterns(from,to,rad,brush,tex,col);
		}


		// With no anchor set, the current point becomes the anchor; this call then measures a
		// distance of 0 and paints nothing.
		if(startPosition==Vector2.one*-100)
		{
			startPosition=from;
			distanceCount=0;
		}


		// For example, with DistanceCheck 10 and the anchor at (0,0), a call at (6,0) returns tex
		// unchanged, while a call at (12,0) stamps and moves the anchor to (12,0).
		distanceCount=Vector2.Distance(startPosition,from);
		if(distanceCount>DistanceCheck)
		{
			startPosition=from;
			return TexturePaintBrush.PaintOutBoundryPatterns(from,to,rad,brush,tex,col);
		}

		return tex;
	}


	private static void  drawDottedLine(Vector2 from,Vector2 to,float lineRad, Texture2D tex)
	{
		monobehaviour.StartCoroutine(Drawing.drawDottedLines(to,from,lineRad,tex));
	}
	
	static IEnumerator drawDottedLines(Vector2 from,Vector2 to,float lineRad, Texture2D tex)
	{
		// Yielding a plain value delays the rest of the coroutine by one frame.
		yield return from;
		if(startPosition==Vector2.one*-100)
		{
			startPosition=from;
			distanceCount=0;
		}
		distanceCount=Vector2.Distance(startPosition,from);
		if(distanceCount>15)
		{
			distanceCount=0;
			// Clearing the anchor makes the next call re-anchor without painting, which leaves the
			// gaps between dashes.
			startPosition=Vector2.one*-100;



			Debug.Log("From="+from+" TO = "+to);


			PixelPaintBrush.PaintOutBoundryLine (from, to, lineRad, new Color(254.0f/255,254f/255,254f/255,255f/255), 100, tex,true);
		}
		Debug.Log ("Distance is ="+distanceCount);
	}
	
}
