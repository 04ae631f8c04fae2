/*
 * Plays the DM and GA FREE demo scenes through the host's typed commands and checks what the
 * player would see. Each test calls Start first, and later checks depend on the state left by
 * earlier commands in the same test. The DM test moves between the menu and game canvases and
 * counts the score. It then lets frames run so the coin travels and finally disappears. The GA
 * test counts frames one at a time to time a panel's exit and the next scene load. The last test
 * reads the coin's outline values straight from its renderer's MaterialPropertyBlock.
 */
using UnityEngine;
using Xunit;

public class DemoTests : Play
{
	[Fact]
	public void TheDMSceneSwitchesCanvasesKeepsScoreAndMovesTheCoin()
	{
		Start("DM");
		Assert.True(Shown("MenuCanvas"));
		Assert.False(Shown("GameCanvas"));
		Type("click StartGame");
		Assert.False(Shown("MenuCanvas"));
		Assert.Equal("Score: 0", TextOf("ScoreText"));
		Type("click IncreaseScore", "click IncreaseScore", "click IncreaseScore");
		Assert.Equal("Score: 3", TextOf("ScoreText"));
		Type("click ClearScore");
		Assert.Equal("Score: 0", TextOf("ScoreText"));
		Type("click BackToMenu");
		Assert.True(Shown("MenuCanvas"));
		Assert.False(Shown("GameCanvas"));

		GameObject coin = GameObject.Find("Coin");
		float x = coin.transform.position.x;
		Type("frames 10");
		// A drift of exactly 1 over 10 frames means the coin moves 0.1 per frame; the 3 is the
		// number of decimal places compared.
		Assert.Equal(x - 1f, coin.transform.position.x, 3);
		Type("frames 235");
		// Unity's overloaded == reports a destroyed object as null, so this passes once the coin
		// is destroyed within the next 235 frames.
		Assert.True(coin == null);
		Assert.True(GameObject.Find("Ground") != null && GameObject.Find("DeadZone") != null);
	}

	[Fact]
	public void TheGADemoMovesThePanelInAndOutThenLoadsTheNextDemo()
	{
		Start("GA FREE - Demo00 (960x600px)");
		Assert.False(GUIAnimSystemFREE.Instance.m_AutoAnimation);
		Assert.True(Shown("Panel (Middle Center)"));
		int moveOut = -1, load = -1;
		// The loop stops at the first frame whose output shows the load, or after 240 frames, so
		// load stays -1 if it never comes.
		for (int frame = 1; frame <= 240 && load < 0; frame++)
		{
			string output = Type("frames 1");
			if (output.Contains("[GUIAnim] MoveOut Panel (Middle Center)")) moveOut = frame;
			if (output.Contains("[scene] GA FREE - Demo01 (960x600px)")) load = frame;
			// Until MoveOut is printed, the panel must stay visible on every single frame.
			if (moveOut < 0) Assert.True(Shown("Panel (Middle Center)"));
		}
		Assert.InRange(moveOut, 178, 182);
		// The next demo must load about 30 frames after the MoveOut frame, give or take 1.
		Assert.InRange(load - moveOut, 29, 31);
	}

	[Fact]
	public void SpriteOutlineSetsTheOutlineWhileEnabled()
	{
		Start("DM");
		SpriteOutline outline = GameObject.Find("Coin").GetComponent<SpriteOutline>();
		SpriteRenderer sprite = outline.GetComponent<SpriteRenderer>();
		MaterialPropertyBlock block = new MaterialPropertyBlock();
		sprite.GetPropertyBlock(block);
		Assert.Equal(1f, block.GetFloat("_Outline"));
		Assert.Equal(outline.color, block.GetColor("_OutlineColor"));

		outline.color = Color.red;
		// The colour change only shows after a frame has run.
		Type("frames 1");
		sprite.GetPropertyBlock(block);
		Assert.Equal(Color.red, block.GetColor("_OutlineColor"));
		outline.enabled = false;
		// No frame is typed here, so disabling the component must clear _Outline straight away.
		sprite.GetPropertyBlock(block);
		Assert.Equal(0f, block.GetFloat("_Outline"));
	}
}
