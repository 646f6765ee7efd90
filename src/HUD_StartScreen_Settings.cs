/*
 * Computes the start-screen layout. The background fills the screen. The caption and start button
 * are centered horizontally, in a block centered vertically in the height left above a 50-pixel
 * bottom band.
 */
using UnityEngine;

public class HUD_StartScreen_Settings : MonoBehaviour
{
	public bool visible = true ;

	public Texture2D backgroundTexture;
	protected Rect backgroundTextureRect ;
	
	public Texture2D captionTexture;
	protected Rect captionRect ;
	
	public Texture2D startTexture;
	protected Rect startRect ;

	float bannerSize = 50 ;
	
	protected void CalculateRects() 
	{
		backgroundTextureRect.width = Screen.width ;
		backgroundTextureRect.height = Screen.height ;
		
		captionRect = new Rect( 0 , 0 , CoreSettings.scaleY(1218.6f) , CoreSettings.scaleY(419.4f));
		startRect = new Rect( 0 , 0 , CoreSettings.scaleY(510) , CoreSettings.scaleY(154));

		float scrH = Screen.height - bannerSize ;

		float blockH = captionRect.height * 0.7f + startRect.height ;
		float offsetX = Screen.width / 2f ;
		float y = (scrH/2) - blockH/2 ;
		
		captionRect.x = offsetX - captionRect.width/2 ;
		startRect.x = offsetX - startRect.width/2 ;
		
		captionRect.y = y ;
		
		// This equals y + 0.7 × caption height − start height, so the button's top sits two button
		// heights above the block's bottom and overlaps the caption.
		startRect.y = y + blockH - startRect.height*2 ;
	}
}
