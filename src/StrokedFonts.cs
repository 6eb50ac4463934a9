/*
 * Draws an outline around a GUIText with four stroke copies offset right, left, down and up; Start
 * sets the offsets by screen width, and each frame the strokes copy the main text and its alpha.
 */
using UnityEngine;

public class StrokedFonts : MonoBehaviour 
{
	public GUIText mainText;
	public GUIText stroke1,stroke2,stroke3,stroke4;
	public Color strokeColor = Color.black;
	
	void  Start ()
	{
		stroke1.color = strokeColor;  
		stroke2.color = strokeColor;
		stroke3.color = strokeColor;
		stroke4.color = strokeColor;
	
		if (Screen.width > 500)
		{
			Vector2 pixelOffsetAmt = new Vector2(4, 0);
			stroke1.pixelOffset = pixelOffsetAmt;
	
			// Vector2 is a struct, so changing pixelOffsetAmt after assigning it leaves stroke1's
			// offset as it was.
			pixelOffsetAmt.x = -4;
			stroke2.pixelOffset = pixelOffsetAmt;
			    
			pixelOffsetAmt = new Vector2(0, -4);
			stroke3.pixelOffset = pixelOffsetAmt;
	
			pixelOffsetAmt.y = 4;
			stroke4.pixelOffset = pixelOffsetAmt;
			
			// Only on screens wider than 500 pixels is the font doubled and copied to the strokes;
			// the narrow branch keeps their editor sizes.
			mainText.fontSize = mainText.fontSize*2;
			stroke4.fontSize = stroke3.fontSize = stroke2.fontSize = stroke1.fontSize = mainText.fontSize;
		}
		else
		{
			Vector2 pixelOffsetAmt = new Vector2(2, 0);
			stroke1.pixelOffset = pixelOffsetAmt;
		
			pixelOffsetAmt.x = -2;
			stroke2.pixelOffset = pixelOffsetAmt;
			
			pixelOffsetAmt = new Vector2(0, -2);
			stroke3.pixelOffset = pixelOffsetAmt;
			
			pixelOffsetAmt.y = 2;
			stroke4.pixelOffset = pixelOffsetAmt;
		}
		
	}
	
	void Update ()
	{
		stroke4.text = stroke3.text = stroke2.text = stroke1.text = mainText.text; //mirror main text
		
		Color fadedStrokeColor = strokeColor;
		fadedStrokeColor.a = mainText.color.a; //mirror main text fade level
		
		stroke4.color = stroke3.color = stroke2.color = stroke1.color = fadedStrokeColor;
	}
}
