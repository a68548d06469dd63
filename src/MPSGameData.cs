/*
 * Runs one play session of a vertically scrolling tile board. The constructor loads every sprite
 * frame list from the shared sheet, builds a 20 by 10 grid of board tiles, a scrolling star
 * background, side art, the player and the text displays. Update runs once per frame and handles
 * pause, the final-boss ending, on-screen text timers, snack mode and wizard bombs, then steps the
 * spawn schedule that GeneratePlanet builds. Each time RowsSpawned reaches the row count of the
 * current schedule entry, the next TileType is loaded and ChangeType places that stretch's props,
 * such as buildings, a satellite, or a boss with helpers. Tiles, ents, the player and the hyper
 * bar all take this object and read textures, sizes, the random source and m_heartBeatTimer (the
 * shared pulsing scroll factor) through its properties.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
#endregion

namespace MagicPlanetSnack
{
	public class MPSGameData
		{
			/// <summary>
			/// Field initializers run before this body, so m_pixelSize, m_textManager and the other
			/// initialized fields are already set here. Steps that read derived sizes or shared
			/// arrays must stay after the steps that create them.
			/// </summary>
			public MPSGameData()
			{
				// Sprites parented to this list, such as the star background and the lives icon,
				// draw through one batch built on the sheet texture.
				m_spriteList = new SpriteList(new TextureInfo(MPSAssets.Instance.SpriteSheetTexture));
				Director.Instance.CurrentScene.AddChild(m_spriteList);
				
				// The raw sheet texture is kept separately because the Entity constructor takes a
				// Texture2D plus SpriteData regions cut from it.
				m_spriteSheet = MPSAssets.Instance.SpriteSheetTexture;
				
				// World size of one tile is its pixel size times the world units per pixel times
				// the game scale. For example, with m_pixelSize p and scale 1, the height is 32p.
				m_tileHeight = m_pixelSize*m_tileHeightPixels*m_gameScale;
				m_tileWidth = m_pixelSize*m_tileWidthPixels*m_gameScale;
				
				// The border is centred on the origin. With 10 columns of width w it runs from -5w
				// to +5w, and its height is likewise split evenly around zero.
				m_border.X = -(m_tileWidth * columns)/2;
				m_border.Y = -(m_tileHeight * rows)/2;
				m_border.Width = m_tileWidth * columns;
				m_border.Height = m_tileHeight * rows;
				// With m_gameScale at 1 this equals Border.Y, the bottom edge of the board.
				m_bottomY = -(m_tileHeight)*rows*0.5f*m_gameScale;
				
				// One flag per boss type. ChangeType sets a flag when that boss spawns, so each
				// boss type appears at most once per session.
				m_bossesSpawned = new bool[(int)BossType.NUM_BOSSES];
				for(int i = 0; i < m_bossesSpawned.GetLength(0); i++)
				{
					m_bossesSpawned[i] = false;
				}
				
				//TEXTURE INFO:
				SpriteSheetLoader loader = MPSAssets.Instance.SpriteSheetLoader;
				// Frame lists are fixed-size arrays indexed by other classes, so the count passed
				// to each array and the order of the names here both form part of their contract.
				m_playerTextures = new SpriteData[2];
				m_playerTextures[0] = loader.GetDataForImage("player_straight_0");
				m_playerTextures[1] = loader.GetDataForImage("player_straight_1");
				
				m_playerTexturesLeft = new SpriteData[2];
				m_playerTexturesLeft[0] = loader.GetDataForImage("player_left_0");
				m_playerTexturesLeft[1] = loader.GetDataForImage("player_left_1");
				m_playerTexturesLeft[1] = loader.GetDataForImage("player_straight_0");
				
				m_playerTexturesRight = new SpriteData[2];
				m_playerTexturesRight[0] = loader.GetDataForImage("player_right_0");
				m_playerTexturesRight[1] = loader.GetDataForImage("player_right_1");
				m_playerTexturesRight[1] = loader.GetDataForImage("player_straight_0");
				
				m_playerTexturesInvincible = new SpriteData[5];
				m_playerTexturesInvincible[0] = loader.GetDataForImage("player_invincible_0");
				m_playerTexturesInvincible[1] = loader.GetDataForImage("player_invincible_1");
				m_playerTexturesInvincible[2] = loader.GetDataForImage("player_invincible_2");
				m_playerTexturesInvincible[3] = loader.GetDataForImage("player_invincible_3");
				m_playerTexturesInvincible[4] = loader.GetDataForImage("player_invincible_4");
				
				m_boardEnts = new List<BoardEnt>();
				
				m_coreTextures = new SpriteData[4];
				m_coreTextures[0] = loader.GetDataForImage("core1_0");
				m_coreTextures[1] = loader.GetDataForImage("core2_0");
				m_coreTextures[2] = loader.GetDataForImage("core3_0");
				m_coreTextures[3] = loader.GetDataForImage("core5_0");
				
				m_crustTextures = new SpriteData[4];
				m_crustTextures[0] = loader.GetDataForImage("crust1_0");
				m_crustTextures[1] = loader.GetDataForImage("crust2_0");
				m_crustTextures[2] = loader.GetDataForImage("crust3_0");
				m_crustTextures[3] = loader.GetDataForImage("crust5_0");
				
				m_mantleTextures = new SpriteData[4];
				m_mantleTextures[0] = loader.GetDataForImage("mantle1_0");
				m_mantleTextures[1] = loader.GetDataForImage("mantle2_0");
				m_mantleTextures[2] = loader.GetDataForImage("mantle3_0");
				m_mantleTextures[3] = loader.GetDataForImage("mantle5_0");
				
				
				// Five sky strips, with the entries after index 2 being the reversed counterparts
				// of indices 1 and 0.
				m_skyTextures = new SpriteData[5];
				m_skyTextures[0] = loader.GetDataForImage("sky3_0");
				m_skyTextures[1] = loader.GetDataForImage("sky2_0");
				m_skyTextures[2] = loader.GetDataForImage("sky1_0");
				m_skyTextures[3] = loader.GetDataForImage("sky2_rev_0");
				m_skyTextures[4] = loader.GetDataForImage("sky3_rev_0");
				
				m_usedTileTextures = new SpriteData[4];
				m_usedTileTextures[0] = loader.GetDataForImage("backcore1_0");
				m_usedTileTextures[1] = loader.GetDataForImage("backcore2_0");
				m_usedTileTextures[2] = loader.GetDataForImage("backcore3_0");
				m_usedTileTextures[3] = loader.GetDataForImage("backcore5_0");
				
				// Indices 0 and 1 are the surface and its reverse, and 2 and 3 are their
				// background versions.
				m_surfaceTextures = new SpriteData[4];
				m_surfaceTextures[0] = loader.GetDataForImage("surf_0");
				m_surfaceTextures[1] = loader.GetDataForImage("reverse_surf_0");
				m_surfaceTextures[2] = loader.GetDataForImage("backsurface_0");
				m_surfaceTextures[3] = loader.GetDataForImage("backreversesurface_0");
				
				// Indices 0 to 5 are the forward office images and 6 to 11 their reversed
				// versions. ChangeType picks from 6 to 11 for TILE_SURF and from 0 to 5 for
				// TILE_SURF_REV.
				m_cityTileTextures = new SpriteData[12];
				m_cityTileTextures[0] = loader.GetDataForImage("office1_0");
				m_cityTileTextures[1] = loader.GetDataForImage("office2_0");
				m_cityTileTextures[2] = loader.GetDataForImage("office3_0");
				m_cityTileTextures[3] = loader.GetDataForImage("office4_0");
				m_cityTileTextures[4] = loader.GetDataForImage("office5_0");
				m_cityTileTextures[5] = loader.GetDataForImage("office6_0");
				m_cityTileTextures[6] = loader.GetDataForImage("office1_rev_0");
				m_cityTileTextures[7] = loader.GetDataForImage("office2_rev_0");
				m_cityTileTextures[8] = loader.GetDataForImage("office3_rev_0");
				m_cityTileTextures[9] = loader.GetDataForImage("office4_rev_0");
				m_cityTileTextures[10] = loader.GetDataForImage("office5_rev_0");
				m_cityTileTextures[11] = loader.GetDataForImage("office6_rev_0");
				
				m_lavaTextures = new SpriteData[8];
				m_lavaTextures[0] = loader.GetDataForImage("lava_0");
				m_lavaTextures[1] = loader.GetDataForImage("lava_1");
				m_lavaTextures[2] = loader.GetDataForImage("lava_2");
				m_lavaTextures[3] = loader.GetDataForImage("lava_3");
				m_lavaTextures[4] = loader.GetDataForImage("lava_4");
				m_lavaTextures[5] = loader.GetDataForImage("lava_5");
				m_lavaTextures[6] = loader.GetDataForImage("lava_6");
				m_lavaTextures[7] = loader.GetDataForImage("lava_7");
				
				// Three groups of four frames each: crust at 0 to 3, mantle at 4 to 7, core at 8
				// to 11.
				m_ballTextures = new SpriteData[12];
				m_ballTextures[0] = loader.GetDataForImage("crust4_0");
				m_ballTextures[1] = loader.GetDataForImage("crust4_1");
				m_ballTextures[2] = loader.GetDataForImage("crust4_2");
				m_ballTextures[3] = loader.GetDataForImage("crust4_3");
				m_ballTextures[4] = loader.GetDataForImage("mantle4_0");
				m_ballTextures[5] = loader.GetDataForImage("mantle4_1");
				m_ballTextures[6] = loader.GetDataForImage("mantle4_2");
				m_ballTextures[7] = loader.GetDataForImage("mantle4_3");
				m_ballTextures[8] = loader.GetDataForImage("core4_0");
				m_ballTextures[9] = loader.GetDataForImage("core4_1");
				m_ballTextures[10] = loader.GetDataForImage("core4_2");
				m_ballTextures[11] = loader.GetDataForImage("core4_3");
				
				
				m_thxFaces = new SpriteData[4];
				m_thxFaces[0] = loader.GetDataForImage("thx1_0");
				m_thxFaces[1] = loader.GetDataForImage("thx2_0");
				m_thxFaces[2] = loader.GetDataForImage("thx3_0");
				m_thxFaces[3] = loader.GetDataForImage("thx4_0");

				// Pairs of frames in the order straight, left, right.
				m_satelliteTextures = new SpriteData[6];
				m_satelliteTextures[0] = loader.GetDataForImage("satellite_0");
				m_satelliteTextures[1] = loader.GetDataForImage("satellite_1");
				m_satelliteTextures[2] = loader.GetDataForImage("satellite_left_0");
				m_satelliteTextures[3] = loader.GetDataForImage("satellite_left_1");
				m_satelliteTextures[4] = loader.GetDataForImage("satellite_right_0");
				m_satelliteTextures[5] = loader.GetDataForImage("satellite_right_1");
				
				
				m_mineTextures = new SpriteData[2];
				m_mineTextures[0] = loader.GetDataForImage("mine_0");
				m_mineTextures[1] = loader.GetDataForImage("mine_1");
				
				m_bulletTextures = new SpriteData[2];
				m_bulletTextures[0] = loader.GetDataForImage("bullet_0");
				m_bulletTextures[1] = loader.GetDataForImage("bullet_1");
				
				// Two animation frames per boss image, 17 pairs in all, so frame f of entry k sits
				// at 2k+f.
				m_bossTextures = new SpriteData[34];
				m_bossTextures[0] = loader.GetDataForImage("fries_0");
				m_bossTextures[1] = loader.GetDataForImage("fries_1");
				m_bossTextures[2] = loader.GetDataForImage("taco_0");
				m_bossTextures[3] = loader.GetDataForImage("taco_1");
				m_bossTextures[4] = loader.GetDataForImage("chips_0");
				m_bossTextures[5] = loader.GetDataForImage("chips_1");
				m_bossTextures[6] = loader.GetDataForImage("burger_0");
				m_bossTextures[7] = loader.GetDataForImage("burger_1");
				m_bossTextures[8] = loader.GetDataForImage("pancakes_0");
				m_bossTextures[9] = loader.GetDataForImage("pancakes_1");
				m_bossTextures[10] = loader.GetDataForImage("pizza_0");
				m_bossTextures[11] = loader.GetDataForImage("pizza_1");
				m_bossTextures[12] = loader.GetDataForImage("cupcake_0");
				m_bossTextures[13] = loader.GetDataForImage("cupcake_1");
				m_bossTextures[14] = loader.GetDataForImage("ham_0");
				m_bossTextures[15] = loader.GetDataForImage("ham_1");
				m_bossTextures[16] = loader.GetDataForImage("noodles_0");
				m_bossTextures[17] = loader.GetDataForImage("noodles_1");
				m_bossTextures[18] = loader.GetDataForImage("pie_0");
				m_bossTextures[19] = loader.GetDataForImage("pie_1");
				m_bossTextures[20] = loader.GetDataForImage("soda_0");
				m_bossTextures[21] = loader.GetDataForImage("soda_1");
				m_bossTextures[22] = loader.GetDataForImage("cheese_0");
				m_bossTextures[23] = loader.GetDataForImage("cheese_1");
				m_bossTextures[24] = loader.GetDataForImage("donut_0");
				m_bossTextures[25] = loader.GetDataForImage("donut_1");
				m_bossTextures[26] = loader.GetDataForImage("mochi_0");
				m_bossTextures[27] = loader.GetDataForImage("mochi_1");
				m_bossTextures[28] = loader.GetDataForImage("bread_0");
				m_bossTextures[29] = loader.GetDataForImage("bread_1");
				m_bossTextures[30] = loader.GetDataForImage("coffee_0");
				m_bossTextures[31] = loader.GetDataForImage("coffee_1");
				m_bossTextures[32] = loader.GetDataForImage("milk_0");
				m_bossTextures[33] = loader.GetDataForImage("milk_1");
				
				
				m_bossHelperTextures = new SpriteData[4];
				m_bossHelperTextures[0] = loader.GetDataForImage("cat_0");
				m_bossHelperTextures[1] = loader.GetDataForImage("cat_1");
				m_bossHelperTextures[2] = loader.GetDataForImage("owl_0");
				m_bossHelperTextures[3] = loader.GetDataForImage("owl_1");
			
				// Sets 1 to 5 have a single frame (indices 0 to 4), sets 6 to 9 have eight frames
				// each (5 to 36), and set 10 has six (37 to 42), for 43 in total.
				m_hyperTextures = new SpriteData[43];
				m_hyperTextures[0] = loader.GetDataForImage("hyper1_0");
				m_hyperTextures[1] = loader.GetDataForImage("hyper2_0");
				m_hyperTextures[2] = loader.GetDataForImage("hyper3_0");
				m_hyperTextures[3] = loader.GetDataForImage("hyper4_0");
				m_hyperTextures[4] = loader.GetDataForImage("hyper5_0");
				m_hyperTextures[5] = loader.GetDataForImage("hyper6_0");
				m_hyperTextures[6] = loader.GetDataForImage("hyper6_1");
				m_hyperTextures[7] = loader.GetDataForImage("hyper6_2");
				m_hyperTextures[8] = loader.GetDataForImage("hyper6_3");
				m_hyperTextures[9] = loader.GetDataForImage("hyper6_4");
				m_hyperTextures[10] = loader.GetDataForImage("hyper6_5");
				m_hyperTextures[11] = loader.GetDataForImage("hyper6_6");
				m_hyperTextures[12] = loader.GetDataForImage("hyper6_7");
				m_hyperTextures[13] = loader.GetDataForImage("hyper7_0");
				m_hyperTextures[14] = loader.GetDataForImage("hyper7_1");
				m_hyperTextures[15] = loader.GetDataForImage("hyper7_2");
				m_hyperTextures[16] = loader.GetDataForImage("hyper7_3");
				m_hyperTextures[17] = loader.GetDataForImage("hyper7_4");
				m_hyperTextures[18] = loader.GetDataForImage("hyper7_5");
				m_hyperTextures[19] = loader.GetDataForImage("hyper7_6");
				m_hyperTextures[20] = loader.GetDataForImage("hyper7_7");
				m_hyperTextures[21] = loader.GetDataForImage("hyper8_0");
				m_hyperTextures[22] = loader.GetDataForImage("hyper8_1");
				m_hyperTextures[23] = loader.GetDataForImage("hyper8_2");
				m_hyperTextures[24] = loader.GetDataForImage("hyper8_3");
				m_hyperTextures[25] = loader.GetDataForImage("hyper8_4");
				m_hyperTextures[26] = loader.GetDataForImage("hyper8_5");
				m_hyperTextures[27] = loader.GetDataForImage("hyper8_6");
				m_hyperTextures[28] = loader.GetDataForImage("hyper8_7");
				m_hyperTextures[29] = loader.GetDataForImage("hyper9_0");
				m_hyperTextures[30] = loader.GetDataForImage("hyper9_1");
				m_hyperTextures[31] = loader.GetDataForImage("hyper9_2");
				m_hyperTextures[32] = loader.GetDataForImage("hyper9_3");
				m_hyperTextures[33] = loader.GetDataForImage("hyper9_4");
				m_hyperTextures[34] = loader.GetDataForImage("hyper9_5");
				m_hyperTextures[35] = loader.GetDataForImage("hyper9_6");
				m_hyperTextures[36] = loader.GetDataForImage("hyper9_7");
				m_hyperTextures[37] = loader.GetDataForImage("hyper10_0");
				m_hyperTextures[38] = loader.GetDataForImage("hyper10_1");
				m_hyperTextures[39] = loader.GetDataForImage("hyper10_2");
				m_hyperTextures[40] = loader.GetDataForImage("hyper10_3");
				m_hyperTextures[41] = loader.GetDataForImage("hyper10_4");
				m_hyperTextures[42] = loader.GetDataForImage("hyper10_5");
				
				m_snackTextures = new SpriteData[4];
				m_snackTextures[0] = loader.GetDataForImage("tinycake");
				m_snackTextures[1] = loader.GetDataForImage("tinycimnimroll");
				m_snackTextures[2] = loader.GetDataForImage("tinypretzel");
				m_snackTextures[3] = loader.GetDataForImage("tinywaffle");
	
				m_invincibilityTextures = new SpriteData[6];
				m_invincibilityTextures[0] = loader.GetDataForImage("invincible_bubble_0");
				m_invincibilityTextures[1] = loader.GetDataForImage("invincible_bubble_1");
				m_invincibilityTextures[2] = loader.GetDataForImage("invincible_bubble_2");
				m_invincibilityTextures[3] = loader.GetDataForImage("invincible_bubble_3");
				m_invincibilityTextures[4] = loader.GetDataForImage("invincible_bubble_4");
				m_invincibilityTextures[5] = loader.GetDataForImage("invincible_bubble_5");
				
				m_eatMeTextures = new SpriteData[20];
				m_eatMeTextures[0] = loader.GetDataForImage("telly_0");
				m_eatMeTextures[1] = loader.GetDataForImage("telly_1");
				m_eatMeTextures[2] = loader.GetDataForImage("telly_2");
				m_eatMeTextures[3] = loader.GetDataForImage("telly_3");
				m_eatMeTextures[4] = loader.GetDataForImage("telly_4");
				m_eatMeTextures[5] = loader.GetDataForImage("telly_5");
				m_eatMeTextures[6] = loader.GetDataForImage("telly_6");
				m_eatMeTextures[7] = loader.GetDataForImage("telly_7");
				m_eatMeTextures[8] = loader.GetDataForImage("telly_8");
				m_eatMeTextures[9] = loader.GetDataForImage("telly_9");
				m_eatMeTextures[10] = loader.GetDataForImage("telly_10");
				m_eatMeTextures[11] = loader.GetDataForImage("telly_11");
				m_eatMeTextures[12] = loader.GetDataForImage("telly_12");
				m_eatMeTextures[13] = loader.GetDataForImage("telly_13");
				m_eatMeTextures[14] = loader.GetDataForImage("telly_14");
				m_eatMeTextures[15] = loader.GetDataForImage("telly_15");
				m_eatMeTextures[16] = loader.GetDataForImage("telly_16");
				m_eatMeTextures[17] = loader.GetDataForImage("telly_17");
				m_eatMeTextures[18] = loader.GetDataForImage("telly_18");
				m_eatMeTextures[19] = loader.GetDataForImage("telly_19");
				
				m_shieldTextures = new SpriteData[3];
				m_shieldTextures[0] = loader.GetDataForImage("shield");
				m_shieldTextures[1] = loader.GetDataForImage("shield_2");
				m_shieldTextures[2] = loader.GetDataForImage("shield_3");
				
				m_sparkleTextures = new SpriteData[14];
				m_sparkleTextures[0] = loader.GetDataForImage("dead_ground_0");
				m_sparkleTextures[1] = loader.GetDataForImage("dead_ground_1");
				m_sparkleTextures[2] = loader.GetDataForImage("dead_ground_2");
				m_sparkleTextures[3] = loader.GetDataForImage("dead_ground_3");
				m_sparkleTextures[4] = loader.GetDataForImage("dead_ground_4");
				m_sparkleTextures[5] = loader.GetDataForImage("dead_ground_5");
				m_sparkleTextures[6] = loader.GetDataForImage("dead_ground_6");
				m_sparkleTextures[7] = loader.GetDataForImage("dead_ground_7");
				m_sparkleTextures[8] = loader.GetDataForImage("dead_ground_8");
				m_sparkleTextures[9] = loader.GetDataForImage("dead_ground_9");
				m_sparkleTextures[10] = loader.GetDataForImage("dead_ground_10");
				m_sparkleTextures[11] = loader.GetDataForImage("dead_ground_11");
				m_sparkleTextures[12] = loader.GetDataForImage("dead_ground_12");
				m_sparkleTextures[13] = loader.GetDataForImage("dead_ground_13");
				
				m_darkSplodeTextures = new SpriteData[12];
				m_darkSplodeTextures[0] = loader.GetDataForImage("darksplode_0");
				m_darkSplodeTextures[1] = loader.GetDataForImage("darksplode_1");
				m_darkSplodeTextures[2] = loader.GetDataForImage("darksplode_2");
				m_darkSplodeTextures[3] = loader.GetDataForImage("darksplode_3");
				m_darkSplodeTextures[4] = loader.GetDataForImage("darksplode_4");
				m_darkSplodeTextures[5] = loader.GetDataForImage("darksplode_5");
				m_darkSplodeTextures[6] = loader.GetDataForImage("darksplode_6");
				m_darkSplodeTextures[7] = loader.GetDataForImage("darksplode_7");
				m_darkSplodeTextures[8] = loader.GetDataForImage("darksplode_8");
				m_darkSplodeTextures[9] = loader.GetDataForImage("darksplode_9");
				m_darkSplodeTextures[10] = loader.GetDataForImage("darksplode_10");
				m_darkSplodeTextures[11] = loader.GetDataForImage("darksplode_11");
				
				m_orbGetTextures = new SpriteData[17];
				m_orbGetTextures[0] = loader.GetDataForImage("orb_get_0");
				m_orbGetTextures[1] = loader.GetDataForImage("orb_get_1");
				m_orbGetTextures[2] = loader.GetDataForImage("orb_get_2");
				m_orbGetTextures[3] = loader.GetDataForImage("orb_get_3");
				m_orbGetTextures[4] = loader.GetDataForImage("orb_get_4");
				m_orbGetTextures[5] = loader.GetDataForImage("orb_get_5");
				m_orbGetTextures[6] = loader.GetDataForImage("orb_get_6");
				m_orbGetTextures[7] = loader.GetDataForImage("orb_get_7");
				m_orbGetTextures[8] = loader.GetDataForImage("orb_get_8");
				m_orbGetTextures[9] = loader.GetDataForImage("orb_get_9");
				m_orbGetTextures[10] = loader.GetDataForImage("orb_get_10");
				m_orbGetTextures[11] = loader.GetDataForImage("orb_get_11");
				m_orbGetTextures[12] = loader.GetDataForImage("orb_get_12");
				m_orbGetTextures[13] = loader.GetDataForImage("orb_get_13");
				m_orbGetTextures[14] = loader.GetDataForImage("orb_get_14");
				m_orbGetTextures[15] = loader.GetDataForImage("orb_get_15");
				m_orbGetTextures[16] = loader.GetDataForImage("orb_get_16");
	
				m_splodeTextures = new SpriteData[12];
				m_splodeTextures[0] = loader.GetDataForImage("splode_0");
				m_splodeTextures[1] = loader.GetDataForImage("splode_1");
				m_splodeTextures[2] = loader.GetDataForImage("splode_2");
				m_splodeTextures[3] = loader.GetDataForImage("splode_3");
				m_splodeTextures[4] = loader.GetDataForImage("splode_4");
				m_splodeTextures[5] = loader.GetDataForImage("splode_5");
				m_splodeTextures[6] = loader.GetDataForImage("splode_6");
				m_splodeTextures[7] = loader.GetDataForImage("splode_7");
				m_splodeTextures[8] = loader.GetDataForImage("splode_8");
				m_splodeTextures[9] = loader.GetDataForImage("splode_9");
				m_splodeTextures[10] = loader.GetDataForImage("splode_10");
				m_splodeTextures[11] = loader.GetDataForImage("splode_11");
				
				m_trollSleepTextures = new SpriteData[5];
				m_trollSleepTextures[0] = loader.GetDataForImage("troll_sleep_0");
				m_trollSleepTextures[1] = loader.GetDataForImage("troll_sleep_1");
				m_trollSleepTextures[2] = loader.GetDataForImage("troll_sleep_2");
				m_trollSleepTextures[3] = loader.GetDataForImage("troll_sleep_3");
				m_trollSleepTextures[4] = loader.GetDataForImage("troll_sleep_4");
				
				m_trollWakeTextures = new SpriteData[4];
				m_trollWakeTextures[0] = loader.GetDataForImage("troll_wake_0");
				m_trollWakeTextures[1] = loader.GetDataForImage("troll_wake_1");
				m_trollWakeTextures[2] = loader.GetDataForImage("troll_wake_2");
				m_trollWakeTextures[3] = loader.GetDataForImage("troll_wake_3");
				
				m_wizBombTextures = new SpriteData[16];
				m_wizBombTextures[0] = loader.GetDataForImage("wizard_bomb_0");
				m_wizBombTextures[1] = loader.GetDataForImage("wizard_bomb_1");
				m_wizBombTextures[2] = loader.GetDataForImage("wizard_bomb_2");
				m_wizBombTextures[3] = loader.GetDataForImage("wizard_bomb_3");
				m_wizBombTextures[4] = loader.GetDataForImage("wizard_bomb_4");
				m_wizBombTextures[5] = loader.GetDataForImage("wizard_bomb_5");
				m_wizBombTextures[6] = loader.GetDataForImage("wizard_bomb_6");
				m_wizBombTextures[7] = loader.GetDataForImage("wizard_bomb_7");
				m_wizBombTextures[8] = loader.GetDataForImage("wizard_bomb_8");
				m_wizBombTextures[9] = loader.GetDataForImage("wizard_bomb_9");
				m_wizBombTextures[10] = loader.GetDataForImage("wizard_bomb_10");
				m_wizBombTextures[11] = loader.GetDataForImage("wizard_bomb_11");
				m_wizBombTextures[12] = loader.GetDataForImage("wizard_bomb_12");
				m_wizBombTextures[13] = loader.GetDataForImage("wizard_bomb_13");
				m_wizBombTextures[14] = loader.GetDataForImage("wizard_bomb_14");
				m_wizBombTextures[15] = loader.GetDataForImage("wizard_bomb_15");
				
				
				// Seven plain particle frames at indices 0 to 6, followed by two heart frames at 7
				// and 8.
				m_particleSprites = new SpriteData[9];
				m_particleSprites[0] = loader.GetDataForImage("particle_0");
				m_particleSprites[1] = loader.GetDataForImage("particle_1");
				m_particleSprites[2] = loader.GetDataForImage("particle_2");
				m_particleSprites[3] = loader.GetDataForImage("particle_3");
				m_particleSprites[4] = loader.GetDataForImage("particle_4");
				m_particleSprites[5] = loader.GetDataForImage("particle_5");
				m_particleSprites[6] = loader.GetDataForImage("particle_6");
				m_particleSprites[7] = loader.GetDataForImage("heart_particle_1");
				m_particleSprites[8] = loader.GetDataForImage("heart_particle_3");

				// Assigning through the property also creates the lives text via
				// UpdateLifeDisplay.
				NumLives = 3;
				// m_rand must exist before the next statement, which reads it through Rand.
				m_rand = new Random();
				// The first bomb delay is uniform in [0, 10) seconds. It only counts down while
				// m_dropWizBombs is true.
				m_wizBombTimer = ((float)Rand.NextDouble()) * 10;
				
				
				// The grid is sized from rows and columns once. Every loop in this class reads
				// rows and columns afresh, so they must stay equal to these dimensions.
				m_boardTiles = new BoardTile[rows, columns];
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
						m_boardTiles[r,c] = new BoardTile(TileType.TILE_EMPTY, this, Director.Instance.CurrentScene, 0);
						// Column centres run symmetrically around x = 0. With 10 columns, c = 0
						// gives -4.5 tile widths and c = 9 gives +4.5. Rows start at y = 0 and
						// step up one tile height each.
						m_boardTiles[r,c].Pos = new Vector2((c - columns/2f + 0.5f)*m_tileWidth, r*m_tileHeight);
					}
				}
				
				m_backgroundTextures = new SpriteData[1];
				m_backgroundTextures[0] = loader.GetDataForImage("stars");
				
				// An 8 by 3 grid of star tiles that UpdateBackground scrolls down and wraps to the
				// top.
				m_backgroundTiles = new Entity[m_backgroundRows, m_backgroundColumns];
				for(int r = 0; r < m_backgroundRows; r++)
				{
					for(int c = 0; c < m_backgroundColumns; c++)
					{
						m_backgroundTiles[r,c] = new Entity(m_spriteSheet, m_backgroundTextures[0], m_backgroundWidth, m_backgroundHeight, m_spriteList, -2);
						m_backgroundTiles[r,c].SetTexture(m_backgroundTextures[0], null, 2048, 2048);
						// Columns sit at -1, 0 and +1 tile widths. Because m_backgroundRows/2 is
						// integer division (8/2 = 4), rows are stacked at offsets -4 through +3 of
						// one scaled tile height.
						m_backgroundTiles[r,c].Pos = new Vector2((c-m_backgroundColumns/2f + 0.5f)*m_backgroundTiles[r,c].PixelSize.X*m_pixelSize, (r-m_backgroundRows/2)*m_backgroundTiles[r,c].PixelSize.Y*m_pixelSize * m_backgroundHeight);
					}
				}
				
				// Both arrays must exist before GeneratePlanet fills them, and their length
				// m_numTypes must equal the number of entries GeneratePlanet writes.
				m_spawnOrder = new TileType[m_numTypes];
				m_spawnNumber = new int[m_numTypes];
				
				GeneratePlanet();
				
				// The player and hyper bar receive this object, so they are created only after the
				// board and textures are ready.
				m_player = new MPSPlayer(Director.Instance.CurrentScene, 4, this);
				m_hyperBar = new HyperBar(this, Director.Instance.CurrentScene, 5);
				m_hyperBar.Pos = new Vector2(2.9f, -7f);
				
				// Creates the initial score text showing 0.
				UpdateScoreDisplay();
				
				// The first planet is numbered 0. The label is centred by subtracting half its
				// width, then shifted half a tile right.
				m_currPlanetText = new TextObject("World " + m_planetNum, FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2, 0), 4);
				m_currPlanetText.Pos = new Vector2(-(m_currPlanetText.GetWidth()/2) + m_tileWidth/2, 0);
				m_planetTextDisplayTime = 2.0f;
				
	    		// The sound manager is created after GeneratePlanet. The code that calls it,
	    		// ChangeType, Update and the Score setter, runs only after construction.
	    		m_soundManager = new SoundManager();
				m_soundManager.SwitchMusicZone(MPSMusicZones.OuterSpace);
				
				m_sideBars = new Entity[4];
				// Both regions are 320 by 1560 pixels: the left half of the side-art image starts
				// at x = 0 and the right half at x = 320.
				SpriteData tmpLeft = new SpriteData();
				{
					tmpLeft.x = 0;
					tmpLeft.y = 0;
					tmpLeft.width = 320;
					tmpLeft.height = 1560;
				}
				SpriteData tmpRight = new SpriteData();
				{
					tmpRight.x = 320;
					tmpRight.y = 0;
					tmpRight.width = 320;
					tmpRight.height = 1560;
				}
				Texture2D sideart = new Texture2D("Application/images/mps_sideart.png", false);
				// Two copies of each half are stacked 1560 scaled pixels apart, so
				// UpdateSidePanels can move one above the other as they scroll.
				m_sideBars[0] = new Entity(sideart, tmpLeft, 1, 1, Director.Instance.CurrentScene, 0);
				m_sideBars[0].Pos = new Vector2(-(sideart.Width/2f)*m_pixelSize, 0);
				m_sideBars[1] = new Entity(sideart, tmpRight, 1, 1, Director.Instance.CurrentScene, 0);
				m_sideBars[1].Pos = new Vector2((sideart.Width/2f)*m_pixelSize, 0);
				m_sideBars[2] = new Entity(sideart, tmpLeft, 1, 1, Director.Instance.CurrentScene, 0);
				m_sideBars[2].Pos = new Vector2(-(sideart.Width/2f)*m_pixelSize, 1560*m_pixelSize);
				m_sideBars[3] = new Entity(sideart, tmpRight, 1, 1, Director.Instance.CurrentScene, 0);
				m_sideBars[3].Pos = new Vector2((sideart.Width/2f)*m_pixelSize, 1560*m_pixelSize);
				
				// All three slots start out null. PauseUpdate and the resume code in Update check
				// for null before destroying entries.
				m_pauseText = new TextObject[3];
				
				// The lives icon is not kept in a field. The number next to it is m_lifeDisplay,
				// placed at (-4, -7) by UpdateLifeDisplay.
				Entity lives = new Entity(m_spriteSheet, loader.GetDataForImage("player_lives_0"), 1, 1, m_spriteList, 14);
				lives.Pos = new Vector2(-3.2f, -7.125f);
				
			}
	
			// **** PUBLIC METHODS ****
			
			public void Update(float timeStep)
			{
				// While paused, only the pause menu runs and the method returns early, so the
				// board, player and timers freeze.
				if(m_paused == true)
				{
					PauseUpdate(timeStep);
					if(Input2.GamePad0.Start.Press == true)
					{
						m_paused = false;
						m_soundManager.StartPlanetMusic();
					}
					
					// This catches a resume from either Start or a menu choice inside PauseUpdate,
					// and removes the menu text and resets the selection in both cases.
					if(m_paused == false)
					{
						m_pauseSelection = 0;
						m_paused = false;
						for(int i = 0; i < m_pauseText.GetLength(0); i++)
						{
							if(m_pauseText[i] != null) m_pauseText[i].Destroy();
						}
					}
					
					// Returning here also keeps the Start press that just resumed from reaching
					// the pause check further down in the same frame.
					return;
				}
				
				UpdateFPSDisplay(timeStep);
				// Caps the step at 0.1 s so a long frame cannot move everything in one large jump.
				// For example, a 0.3 s hitch advances the game by only 0.1 s.
				if(timeStep > 0.1f) timeStep = 0.1f;
				
				m_soundManager.UpdateBGM();
				// The ending starts once the player climbs to within 3 units below the final boss.
				// The final boss is set only for the boss that spawns on planet 5.
				if(m_finalBoss != null)
				{
					if(m_player.Pos.Y > m_finalBoss.Pos.Y - 3)
					{
						// Invincibility is renewed every frame of the ending, so nothing can end
						// the run during it.
						m_player.MakeInvincible(10);
						if(m_endTriggered == false)
						{
							// Nine frames cycling particles 0, 1 and 2 three times.
							SpriteData[] explodeTextures = new SpriteData[9];
							explodeTextures[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_0");
							explodeTextures[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_1");
							explodeTextures[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_2");
							explodeTextures[3] = explodeTextures[0];
							explodeTextures[4] = explodeTextures[1];
							explodeTextures[5] = explodeTextures[2];
							explodeTextures[6] = explodeTextures[0];
							explodeTextures[7] = explodeTextures[1];
							explodeTextures[8] = explodeTextures[2];
							m_endExplosion = new ExplosionSprite(this, Director.Instance.CurrentScene, explodeTextures, 0.1f, 0);
							m_endExplosion.Pos = m_finalBoss.Pos;
							
							m_soundManager.PlaySound(MPSSounds.WizardEat, 0.15f, false, false);
							
							for(int r = 0; r < rows; r++)
							{
								for(int c = 0; c < columns; c++)
								{
									// Every tile on the grid is destroyed once when the ending
									// starts.
									m_boardTiles[r,c].DestroyTile(true, true, true);
									if(m_boardTiles[r, c] != null) m_boardTiles[r,c].Destroy();
								}
							}
							m_endTriggered = true;
							m_finalBoss.BossHelperA.DestroyBoardEnt();
							m_finalBoss.BossHelperB.DestroyBoardEnt();
						}
						else
						{
							// m_endCountDown falls from 2 to 0, so the explosion scale grows from
							// 0 to 20. For example, with 0.5 s elapsed the scale is (2 - 1.5) * 10
							// = 5.
							m_endExplosion.Scale = new Vector2((2-m_endCountDown)*10, (2-m_endCountDown)*10);
							// Holding the heartbeat at zero stops all scrolling during the ending,
							// since every scroll step is multiplied by it.
							m_heartBeatTimer = 0;
							for(int r = 0; r < rows; r++)
							{
								for(int c = 0; c < columns; c++)
								{
									m_boardTiles[r,c].Update(timeStep);
								}
							}
							for(int i = 0; i < m_boardEnts.Count; i++)
							{
								{
									// DAMAGE-type ents are removed during the ending, while other
									// ents keep updating.
									if(m_boardEnts[i].Type == ObjectType.DAMAGE)
									{
										m_boardEnts[i].DestroyBoardEnt();
									}
									// A false return is taken to mean the ent has left
									// m_boardEnts. i is stepped back so the entry that shifted
									// into this slot is not skipped.
									if(m_boardEnts[i].Update(timeStep) == false)
									{
										i--;
									}
								}
							}
							m_endCountDown -= timeStep;
							// After about 2 seconds of ending, play moves to the slide show,
							// carrying the final score.
							if(m_endCountDown <= 0) AppMain.appMgr.ChangeState(new MPSSlideShowState(m_score));
						}
						
						return;
					}
				}
				
				if(Input2.GamePad.GetData(0).Start.Press == true)
				{
					m_soundManager.StopPlanetMusic();
					m_paused = true;
				}
				
				// After game over the board keeps running, and any button or touch moves to the
				// high-score screen.
				if(m_gameOver == true)
				{
					if(ControllerData.Instance.AnyButtonPressed == true || ControllerData.Instance.IsTouched == true)
						AppMain.appMgr.ChangeState(new MPSHighScoreState(m_score));
				}
				// m_planetTextDisplayTime counts down the world label. When it expires, the label
				// is replaced by "Get Ready!" for m_getReadyTimer seconds. The GameOver setter
				// raises it to 99999 so this switch never happens.
				if(m_planetTextDisplayTime >= 0)
				{
					m_planetTextDisplayTime -= timeStep;
					if(m_planetTextDisplayTime <= 0)
					{
						m_currPlanetText.Destroy();
						m_currPlanetText = new TextObject("Get Ready!", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2.9f, 0), 4);
						m_getReadyTimer = 2.0f;
					}
				} else
				{
					if(m_getReadyTimer >= 0)
					{
						m_getReadyTimer -= timeStep;
						m_getReadyBlinkTimer -= timeStep;
						// Blink cycle: once the blink timer drops below 0 the text is removed, and
						// once it drops below -0.2 the text is recreated and the timer reset to
						// 0.2. This gives about 0.2 s shown and 0.2 s hidden.
						if(m_getReadyBlinkTimer < 0)
						{
							if(m_currPlanetText != null) m_currPlanetText.Destroy();
							if(m_getReadyBlinkTimer < -0.2f)
							{
								m_currPlanetText = new TextObject("Get Ready!", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2.9f, 0), 4);
								m_getReadyBlinkTimer = 0.2f;
							}
						}
						if(m_getReadyTimer <= 0 && m_currPlanetText != null)
						{
							m_currPlanetText.Destroy();
						}
					}
				}
				// Snack mode lasts m_snackTime seconds from the most recent TriggerSnackMode call.
				if(m_snackMode == true)
				{
					m_snackTimer -= timeStep;
					if(m_snackTimer <= 0)
					{
						EndSnackMode();
					}
				}
				
				if(m_dropWizBombs == true)
				{
					m_wizBombTimer -= timeStep;
					if(m_wizBombTimer < 0)
					{
						// Each bomb reschedules the next one uniformly within [0, 10) seconds.
						m_wizBombTimer = ((float)Rand.NextDouble()) * 10;
						// The bomb is placed uniformly over the board area. x runs from
						// -columns*tileWidth/2 up to +columns*tileWidth/2 (for example, -5w to
						// +5w), and y runs the same way over rows.
						new WizardBomb(this, new Vector2((float)m_rand.NextDouble()*(columns*m_tileWidth) - columns*m_tileWidth/2, (float)m_rand.NextDouble()*(rows*m_tileHeight) - rows*m_tileHeight/2));
					}
				}
				
				// Sawtooth scroll factor: it falls by the frame time from 0.25 to zero, then snaps
				// back to 0.25. Scroll speed is this value times m_tileSpeed, so movement pulses
				// at up to 0.25 * 22 = 5.5 units per second.
				m_heartBeatTimer -= timeStep;
				if(m_heartBeatTimer <= 0) m_heartBeatTimer = m_heartBeatInterval;
				
				// Advances the spawn schedule. On the first frame m_currType is -1 and both
				// counters are 0, so entry 0 (TILE_SPACE_TO_PURPLE, 1 row) is loaded at once.
				if(RowsSpawned >= m_rowsRemaining)
				{
					m_currType++;
					// Stepping past the last of the 23 entries finishes a planet. The planet
					// number increases and GeneratePlanet builds a new schedule with fresh random
					// stretch lengths.
					if(m_currType >= m_numTypes)
					{
						m_currType = 0;
						m_planetNum++;
						if(m_gameOver == false)
						{
							// Planet 5 is labelled "Final World", and the boss spawned on it
							// becomes m_finalBoss.
							if(m_planetNum == 5)
							{
								m_currPlanetText = new TextObject("Final World", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2.8f, 0), 4);
							} else
							{
								m_currPlanetText = new TextObject("World " + m_planetNum, FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2, 0), 4);
							}
							
							m_currPlanetText.Pos = new Vector2(-(m_currPlanetText.GetWidth()/2) + m_tileWidth/2, 0);
							
							m_planetTextDisplayTime = 2.0f;
						}
						GeneratePlanet();
					}
					
					RowsSpawned = 0;
					m_rowsRemaining = m_spawnNumber[m_currType];
					// The previous type is kept because ChangeType treats TILE_EMPTY_TO_CORE as a
					// special case when it follows TILE_USED.
					m_lastTileToSpawn = m_tileToSpawn;
					m_tileToSpawn = m_spawnOrder[m_currType];
					ChangeType();
				}
				
				
				
				// Order per frame: player, side panels, background, ents, tiles, hyper bar, then
				// the music-restart height check.
				m_player.Update(timeStep);
				UpdateSidePanels(timeStep);
				UpdateBackground(timeStep);
				for(int i = 0; i < m_boardEnts.Count; i++)
				{
					if(m_boardEnts[i].Update(timeStep) == false)
					{
						i--;
					}
				}
				
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
						m_boardTiles[r,c].Update(timeStep);
					}
				}
				m_hyperBar.Update(timeStep);
				if(m_soundManager.RestartMusicTriggered == false)
				{
					// The restart height is moved down at the same rate the background scrolls, so
					// it stays level with the point where the boss was spawned. Once the player
					// rises above it, the flag is set.
					m_soundManager.RestartMusicHeight += -HeartBeatTimer * TileSpeed * timeStep;
					if(m_player.Pos.Y > m_soundManager.RestartMusicHeight)
					{
						m_soundManager.RestartMusicTriggered = true;
					}
				}
			}
			
			/// <summary>
			/// Rebuilds the pause menu every paused frame. It first destroys the previous frame's
			/// texts, then tests touches against their positions, then creates new texts. The
			/// selected entry is marked with a leading "&gt;".
			/// </summary>
			public void PauseUpdate(float timeStep)
			{
				// The world or "Get Ready!" label is removed so it does not overlap the menu.
				if(m_currPlanetText != null) m_currPlanetText.Destroy();
				for(int i = 0; i < m_pauseText.GetLength(0); i++)
				{
					if(m_pauseText[i] != null) m_pauseText[i].Destroy();
				}
				
				// Only entries 1 (Resume) and 2 (Quit) are touch targets. A touch counts if it
				// falls inside the text's width horizontally and within 0.5 units of its position
				// vertically.
				if(ControllerData.Instance.IsTouched == true)
				{
					for(int i = 1; i < 3; i++)
					{
						if(m_pauseText[i] != null &&
						   ControllerData.Instance.TouchCoords.X > m_pauseText[i].Pos.X && 
						   ControllerData.Instance.TouchCoords.X < (m_pauseText[i].Pos.X + m_pauseText[i].GetWidth()) &&
						   ControllerData.Instance.TouchCoords.Y < (m_pauseText[i].Pos.Y + 0.5f) &&
						   ControllerData.Instance.TouchCoords.Y > (m_pauseText[i].Pos.Y - 0.5f))
						{
							if(i == 1)
							{
								m_paused = false;
								m_soundManager.StartPlanetMusic();
							} else
							if(i == 2)
							{
								// Quitting leaves this state for the title screen without calling
								// Exit here.
								AppMain.appMgr.ChangeState(new MPSTitleScreen(true));
							}
						}
					}
				}
				
				m_pauseText[0] = new TextObject("Snack Break!", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(0, 1), 5);
				if(m_pauseSelection == 0)
				{
					m_pauseText[1] = new TextObject(">Resume", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(0, 0), 5);
				} else
				{
					m_pauseText[1] = new TextObject("Resume", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(0, 0), 5);
				}
				if(m_pauseSelection == 1)
				{
					m_pauseText[2] = new TextObject(">Quit", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(0, -1), 5);
				} else
				{
					m_pauseText[2] = new TextObject("Quit", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(0, -1), 5);
				}
				
				for(int i = 0; i < m_pauseText.GetLength(0); i++)
				{
					// Entries are centred with a half-unit shift and stacked at y = 1, 0 and -1
					// for indices 0, 1 and 2.
					m_pauseText[i].Pos = new Vector2(-(m_pauseText[i].GetWidth()/2 - 0.5f), -i+1);
				}
				
				// The selection has two values, 0 for Resume and 1 for Quit, and up and down wrap
				// between them.
				if(ControllerData.Instance.DownKeyPressed == true)
				{
					m_pauseSelection++;
					if(m_pauseSelection >= 2) m_pauseSelection = 0;
				}
				if(ControllerData.Instance.UpKeyPressed == true)
				{
					m_pauseSelection--;
					if(m_pauseSelection < 0) m_pauseSelection = 1;
				}
				if(ControllerData.Instance.AnyButtonPressed == true)
				{
					if(m_pauseSelection == 0)
					{
						m_paused = false;
						m_soundManager.StartPlanetMusic();
					}
					if(m_pauseSelection == 1) AppMain.appMgr.ChangeState(new MPSTitleScreen(true));
				}
			}
			
			/// <summary>
			/// Moves each star tile down by heartbeat times tile speed times the frame time. A tile
			/// that passes below y = -12 is lifted by the full height of the column plus 0.57,
			/// forming an endless loop.
			/// </summary>
			public void UpdateBackground(float timeStep)
			{
				for(int r = 0; r < m_backgroundRows; r++)
				{
					for(int c = 0; c < m_backgroundColumns; c++)
					{
						m_backgroundTiles[r,c].Pos += new Vector2(0, -m_heartBeatTimer*m_tileSpeed*timeStep);
						
						if(m_backgroundTiles[r,c].Pos.Y < -12 )
						{
							// The lift equals 8 rows times one scaled row height, the same spacing
							// the constructor used, so wrapped tiles keep their order.
							m_backgroundTiles[r,c].Pos += new Vector2(0, m_backgroundRows * m_backgroundHeight * m_backgroundTiles[r,c].PixelSize.Y*m_pixelSize + 0.57f);
						}
					}
				}
			}
			
			/// <summary>
			/// Places the props for the schedule entry just loaded into m_tileToSpawn, and for some
			/// types first clears tiles near the top edge of the board.
			/// </summary>
			public void ChangeType()
			{
				if(m_tileToSpawn == TileType.TILE_SURF || 
				   m_tileToSpawn == TileType.TILE_SURF_REV ||
				   m_tileToSpawn == TileType.TILE_EMPTY ||
				   m_tileToSpawn == TileType.TILE_USED ||
				   (m_tileToSpawn == TileType.TILE_EMPTY_TO_CORE && m_lastTileToSpawn == TileType.TILE_USED)) // special case for last row before core spawn when it is a boss
				{
					// Top edge of the board: half of 20 rows times 32 pixels times the pixel size.
					// This uses the unscaled pixel size, not m_tileHeight.
					float spawnYPos = (TileHeightPixels*(rows*0.5f)*PixelSize);
					
					List<BoardTile> list;
						// Two boxes are cleared around one tile height above the top edge. The
						// first is 6 tile widths wide (half-width 3), and the one 0.5 units above
						// it is 4 tile widths wide (half-width 2). Tiles of type TILE_USED are
						// skipped by this overload.
						list = CheckTileCollision(new Vector2(0, spawnYPos + m_tileHeight - 2.5f), m_tileWidth*3, 1);
						foreach(BoardTile x in list)
						{
							x.DestroyTile(false, false, false);
						}
						
						list = CheckTileCollision(new Vector2(0, spawnYPos + m_tileHeight - 2), m_tileWidth*2, 1);
						foreach(BoardTile x in list)
						{
							x.DestroyTile(false, false, false);
						}
					
				}
				// Entering TILE_SURF turns wizard bombs off, and entering TILE_SURF_REV turns them
				// on. In the schedule, TILE_SURF_REV comes before the crust and TILE_SURF after
				// it.
				if(m_tileToSpawn == TileType.TILE_SURF)
				{
					m_dropWizBombs = false;
					for(int c = 0; c < columns; c++)
					{
						// Each column has a one-in-three chance to get no building, so on average
						// about 6.7 of 10 columns receive one.
						if(m_rand.Next()%3 == 0) continue;
						BoardEnt building = new BoardEnt(this, ObjectType.BUILDING, Director.Instance.CurrentScene, 1);
						building.SetTexture(m_cityTileTextures[m_rand.Next()%6 + 6], Director.Instance.CurrentScene, 2048, 2048);
						// The x position uses columns/2 as an integer (5 for 10 columns), which
						// gives the same column centres as the tiles. y is offset up by half the
						// sprite height so the building's base sits at that line.
						building.Pos = new Vector2((c - columns/2 + 0.5f)*m_tileWidth, TileHeightPixels * PixelSize * ((rows+1)*0.5f) + 0.65f + building.PixelSize.Y*m_pixelSize/2);
					}
				} else
				if(m_tileToSpawn == TileType.TILE_SURF_REV)
				{
					m_dropWizBombs = true;
					for(int c = 0; c < columns; c++)
					{
						if(m_rand.Next()%3 == 0) continue;
						BoardEnt building = new BoardEnt(this, ObjectType.BUILDING, Director.Instance.CurrentScene, 1);
						building.SetTexture(m_cityTileTextures[m_rand.Next()%6], Director.Instance.CurrentScene, 2048, 2048);
						// Here the building is offset down by half its height, so its top edge
						// hangs at that line instead.
						building.Pos = new Vector2((c - columns/2 + 0.5f)*m_tileWidth, TileHeightPixels * PixelSize * ((rows+1)*0.5f) + 0.1f - building.PixelSize.Y*m_pixelSize/2);
					}
				} else
				if(m_tileToSpawn == TileType.TILE_EMPTY)
				{
					Satellite sat = new Satellite(this, Director.Instance.CurrentScene);
					// The satellite starts one tile width right of centre and well above the top
					// of the board, 5 units plus one tile height above the top edge.
					sat.Pos = new Vector2(m_tileWidth, 5 + (PixelSize*TileHeightPixels) + TileHeightPixels * PixelSize * (rows*0.5f) + 0.1f - sat.PixelSize.Y*m_pixelSize/2);
				} else
				if(m_tileToSpawn == TileType.TILE_USED) // Boss
				{
					float startSpawnYPos = (TileHeightPixels*(rows*0.5f)*PixelSize);
					// The boss is placed halfway up the TILE_USED stretch. The halving uses
					// integer division: for example, 15 rows gives 7, so it spawns 7 tile heights
					// above the top edge.
					float spawnYPos = (m_spawnNumber[m_currType]/2) * (TileHeightPixels) * PixelSize + startSpawnYPos; // middle of spawn stretch
					Boss boss = new Boss(this, Director.Instance.CurrentScene);
					if(m_planetNum == 5) m_finalBoss = boss;
					boss.Pos = new Vector2(0, spawnYPos);
					
					// Picks a random boss index and retries while that boss has already appeared,
					// so across the session each type is chosen at most once.
					int bossSelect = m_rand.Next() % m_bossesSpawned.GetLength(0);
					while(m_bossesSpawned[bossSelect] == true)
					{
						bossSelect = m_rand.Next() % m_bossesSpawned.GetLength(0);
					}
					m_bossesSpawned[bossSelect] = true;
					boss.BossType = (BossType)bossSelect;
					
					m_soundManager.SwitchMusicZone(MPSMusicZones.InnerSpace);
					m_soundManager.RestartMusicTriggered = false;
					// Music switches to the inner-space zone. The restart height starts at the
					// boss's spawn height and is carried down in Update.
					m_soundManager.RestartMusicHeight = boss.Pos.Y;
					
					//Boss Helpers - Generate
					BossHelper tmpBossHelperA = new BossHelper(this, Director.Instance.CurrentScene);
					BossHelper tmpBossHelperB = new BossHelper(this, Director.Instance.CurrentScene);
					// The helpers sit 3 tile widths left and right of the boss. Both use one
					// shared random helper type, and the boss keeps references to them for the
					// ending sequence.
					tmpBossHelperA.Pos = boss.Pos - new Vector2(TileWidthPixels * m_pixelSize * 3, 0);
					tmpBossHelperB.Pos = boss.Pos - new Vector2(TileWidthPixels * m_pixelSize * -3, 0);
					boss.BossHelperA = tmpBossHelperA;
					boss.BossHelperB = tmpBossHelperB;
					int bossHelperType = m_rand.Next()%(int)BossHelperType.NUM_HELPER_TYPES;
					tmpBossHelperA.BossHelperType = (BossHelperType)bossHelperType;
					tmpBossHelperB.BossHelperType = (BossHelperType)bossHelperType;
					
					//EatMe Tiles:
					int numEatMe = (m_rand.Next() % 3) + 2;
					for(int i = 0; i < numEatMe; i++)
					{
						EatMeTile eatMeTile = new EatMeTile(this, Director.Instance.CurrentScene, boss);
						// x picks a random column centre from -4.5 to +4.5 tile widths. y uses
						// integer steps over the stretch: the TILE_USED count is always between 10
						// and 24, so the modulus is at least 4. For example, 16 rows gives (0 to
						// 9)/2, which is 0 to 4 tile heights above the first row.
						eatMeTile.Pos = new Vector2((m_rand.Next() % columns + 0.5f) * m_tileWidth - columns/2 * m_tileWidth, startSpawnYPos + m_tileHeight + (m_rand.Next() % (m_spawnNumber[m_currType] - 6))/2 * m_tileHeightPixels * m_pixelSize);
					}
					
					List<BoardTile> list;
						// The same two-box clearing as above, this time centred on the boss, with
						// the narrower box 1 unit lower.
						list = CheckTileCollision(new Vector2(0, spawnYPos + m_tileHeight), m_tileWidth*3, 1);
						foreach(BoardTile x in list)
						{
							x.DestroyTile(false, false, false);
						}
						list = CheckTileCollision(new Vector2(0, spawnYPos + m_tileHeight - 1), m_tileWidth*2, 1);
						foreach(BoardTile x in list)
						{
							x.DestroyTile(false, false, false);
						}
					
				}
			}
			
			/// <summary>
			/// Returns the first tile in row-major order whose point test hits, or null. Unlike the
			/// box overload, it does not skip TILE_USED tiles. Debug mode 2 always returns null.
			/// </summary>
			public BoardTile CheckTileCollision(Vector2 pos)
			{
				if(MPSSettings.Instance.DebugMode == 2) return null;
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
						if(m_boardTiles[r, c].CheckCollision(pos))
						{
							return m_boardTiles[r, c];
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Moves all four side bars down by 0.15 times the heartbeat per call, without using
			/// timeStep. A bar that falls below twice the screen height in world units is lifted by
			/// two bar heights, so each pair leapfrogs the other.
			/// </summary>
			public void UpdateSidePanels(float timeStep)
			{
				m_panelYOffset -= m_heartBeatTimer;
				
				m_sideBars[0].Pos += new Vector2(0, -m_heartBeatTimer*(0.15f));
				m_sideBars[2].Pos += new Vector2(0, -m_heartBeatTimer*(0.15f));
					m_sideBars[1].Pos += new Vector2(0, -m_heartBeatTimer*(0.15f));
					m_sideBars[3].Pos += new Vector2(0, -m_heartBeatTimer*(0.15f));
				for(int i = 0; i < 4; i++)
				{
					if(m_sideBars[i].Pos.Y < (-screenHeight*m_pixelSize*2.0f))
					{
						m_sideBars[i].Pos += new Vector2(0, 1560*m_pixelSize*2.0f);
					}
				}
			}
			
			public List<BoardTile> CheckTileCollision(Vector2 pos, float halfWidth, float halfHeight)
			{
				// In DebugMode 2 this returns an empty list. Otherwise it collects every
				// non-TILE_USED tile that overlaps the box at pos with half extents halfWidth and
				// halfHeight.
				if(MPSSettings.Instance.DebugMode == 2) return new List<BoardTile>();
				List<BoardTile> list = new List<BoardTile>();
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
						if(m_boardTiles[r, c].Type != TileType.TILE_USED)
						{
							if(m_boardTiles[r, c].CheckCollision(pos, halfWidth, halfHeight))
							{
								list.Add(m_boardTiles[r, c]);
							}
						}
					}
				}
				return list;
			}
			
			/// <summary>
			/// Returns the first ent other than me that collides with pos, scanning in list order,
			/// or null. Debug mode 2 always returns null.
			/// </summary>
			public BoardEnt CheckEntCollision(BoardEnt me, Vector2 pos)
			{
				if(MPSSettings.Instance.DebugMode == 2) return null;
				for(int x = 0; x < m_boardEnts.Count; x++)
				{
					if(m_boardEnts[x] == me)
					{
						continue;
					}
					else
					{
						if(m_boardEnts[x].CheckCollision(pos) == true)
							return m_boardEnts[x];
					}
				}
				return null;
			}
			
			/// <summary>
			/// Calling this again during snack mode restarts the 5 s timer.
			/// </summary>
			public void TriggerSnackMode()
			{
				SoundManager.StartHyperMusic();
				SoundManager.PlaySound(MPSSounds.HyperUp, 0.15f, false, false);
				m_snackMode = true;
				m_snackTimer = m_snackTime;
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
							m_boardTiles[r,c].SetSnackMode(true);
					}
				}
			}
			
			/// <summary>
			/// Clears snack mode on every tile and resets the player's hyper count to 0.
			/// </summary>
			public void EndSnackMode()
			{
				SoundManager.StopHyperMusic();
				SoundManager.PlaySound(MPSSounds.HyperDown, 0.15f, false, false);
				m_snackMode = false;
				for(int r = 0; r < rows; r++)
				{
					for(int c = 0; c < columns; c++)
					{
							m_boardTiles[r,c].SetSnackMode(false);
					}
				}
				m_player.HyperCount = 0;
			}
			
			/// <summary>
			/// The score text is rebuilt on every change, centred the same way as the world label,
			/// at y = 7.
			/// </summary>
			public void UpdateScoreDisplay()
			{
				if(m_scoreDisplay != null) m_scoreDisplay.Destroy();
				m_scoreDisplay = new TextObject(m_score.ToString(), FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-3, 7), 4);
				m_scoreDisplay.Pos = new Vector2(-(m_scoreDisplay.GetWidth()/2)+TileWidth/2, 7);
			}
			
			public void UpdateLifeDisplay()
			{
				string livesText = m_numLives.ToString();
				if(m_lifeDisplay != null) m_lifeDisplay.Destroy();
				m_lifeDisplay = new TextObject(livesText, FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-4, -7), 5);
			}
			
			public void UpdateFPSDisplay(float timeStep)
			{
			}
			
			/// <summary>
			/// Fills the 23-entry schedule in order, from space through sky, city and surface,
			/// crust, mantle and core down to a boss stretch (TILE_USED), then back out to space,
			/// ending with an empty stretch. Row counts total between 122 and 329. The index c
			/// keeps entries in order, so adding one also needs m_numTypes raised.
			/// </summary>
			public void GeneratePlanet()
			{
				// Troll chance stays 0 on the first planet (number 0) and is 0.01 from then on.
				if(m_planetNum > 0) m_currTrollChance = 0.01f;
				
				int c = 0;
				m_spawnOrder[c] = TileType.TILE_SPACE_TO_PURPLE;
				m_spawnNumber[c] = 1;
				c++;
				m_spawnOrder[c] = TileType.TILE_PURPLE_TO_SKY;
				m_spawnNumber[c] = 1;
				c++;
				m_spawnOrder[c] = TileType.TILE_SKY;
				m_spawnNumber[c] = 7;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_CITY_REV;
				m_spawnNumber[c] = 1;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_SURF_REV;
				m_spawnNumber[c] = 1;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_CRUST;
				// Random stretches: crust, mantle and core each run 10 to 34 rows. The second core
				// runs 8 to 32, the boss stretch 10 to 24, and the final empty stretch 10 to 59.
				m_spawnNumber[c] = (m_rand.Next() % 25) + 10;
				c++;
				m_spawnOrder[c] = TileType.TILE_CRUST_TO_MANTLE;
				m_spawnNumber[c] = 5;
				c++;
				m_spawnOrder[c] = TileType.TILE_MANTLE;
				m_spawnNumber[c] = (m_rand.Next() % 25) + 10;
				c++;
				m_spawnOrder[c] = TileType.TILE_CORE_TO_MANTLE;
				m_spawnNumber[c] = 5;
				c++;
				m_spawnOrder[c] = TileType.TILE_CORE;
				m_spawnNumber[c] = ((m_rand.Next() % 25) + 10);
				c++;
				m_spawnOrder[c] = TileType.TILE_USED;
				m_spawnNumber[c] = ((m_rand.Next() % 15) + 10);
				c++;
				m_spawnOrder[c] = TileType.TILE_EMPTY_TO_CORE;
				m_spawnNumber[c] = 2;
				c++;
				m_spawnOrder[c] = TileType.TILE_CORE;
				m_spawnNumber[c] = ((m_rand.Next() % 25) + 8);
				c++;
				m_spawnOrder[c] = TileType.TILE_CORE_TO_MANTLE;
				m_spawnNumber[c] = 5;
				c++;
				m_spawnOrder[c] = TileType.TILE_MANTLE;
				m_spawnNumber[c] = (m_rand.Next() % 25) + 10;
				c++;
				m_spawnOrder[c] = TileType.TILE_CRUST_TO_MANTLE;
				m_spawnNumber[c] = 5;
				c++;
				m_spawnOrder[c] = TileType.TILE_CRUST;
				m_spawnNumber[c] = (m_rand.Next() % 25) + 10;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_SURF;
				m_spawnNumber[c] = 1;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_CITY;
				m_spawnNumber[c] = 1;
				c++;
				
				m_spawnOrder[c] = TileType.TILE_SKY;
				m_spawnNumber[c] = 7;
				c++;
				m_spawnOrder[c] = TileType.TILE_SKY_TO_PURPLE;
				m_spawnNumber[c] = 1;
				c++;
				m_spawnOrder[c] = TileType.TILE_PURPLE_TO_SPACE;
				m_spawnNumber[c] = 1;
				c++;
				m_spawnOrder[c] = TileType.TILE_EMPTY;
				// This last entry is index 22. No c++ follows because nothing is written after it.
				m_spawnNumber[c] = (m_rand.Next() % 50) + 10;
			}
			
			/// <summary>
			/// Stops the sound manager. It is not called by the pause menu's quit path.
			/// </summary>
			public void Exit()
			{
				m_soundManager.ShutDown();
			}
	
			// **** PUBLIC PROPERTIES ****
			
			public int Score {
				get{return m_score;}
				set{
					m_score = value;
					// Only a score strictly above the threshold grants a life, and at most one is
					// granted per assignment. For example, going from 90000 to 250000 gives one
					// life and moves the threshold to 200000.
					if(m_score > m_nextExtraLife)
					{
						m_soundManager.PlaySound(MPSSounds.LifeUp, 0.15f, false, false);
						m_nextExtraLife += 100000;
						NumLives++;
					}
					UpdateScoreDisplay();}
			}
			
			public SoundManager SoundManager {
				get{return m_soundManager;}
				set{m_soundManager = value;}
			}
			
			public float GameScale {
				get{return m_gameScale;}
				set{m_gameScale = value;}
			}
			
			public bool GameOver {
				get{return m_gameOver;}
				// Setting true replaces the current label with "Game Over" and holds it with a
				// very long display time. Setting false only stores the flag.
				set{
					m_gameOver = value;
					
					if(m_gameOver == true)
					{
						if(m_currPlanetText != null) m_currPlanetText.Destroy();
						m_currPlanetText = new TextObject("Game Over", FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-2, 0), 4);
						m_currPlanetText.Pos = new Vector2(-(m_currPlanetText.GetWidth()/2) + m_tileWidth/2, 0);
						m_planetTextDisplayTime = 99999f;
						m_gameOver = true;
					}
				}
			}
			
			public bool DropWizBombs {
				get{return m_dropWizBombs;}
				set{m_dropWizBombs = value;}
			}
			
			public int NumLives {
				get{return m_numLives;}
				// Every assignment rebuilds the lives text.
				set{m_numLives = value; UpdateLifeDisplay();}
			}
			
			public Sce.PlayStation.HighLevel.GameEngine2D.SpriteList SpriteList {
				get{return m_spriteList;}
				set{m_spriteList = value;}
			}
			
			public SpriteData[] ThxFaces {
				get{return m_thxFaces;}
				set{m_thxFaces = value;}
			}
			
			public Texture2D SpriteSheet {
				get{return m_spriteSheet;}
				set{m_spriteSheet = value;}
			}
			
			public TextManager TextManager {
				get{return m_textManager;}
				set{m_textManager = value;}
			}
			
			public SpriteData[] WizBombTextures {
				get{return m_wizBombTextures;}
				set{m_wizBombTextures = value;}
			}
			
			public SpriteData[] TrollWakeTextures {
				get{return m_trollWakeTextures;}
				set{m_trollWakeTextures = value;}
			}
			
			public SpriteData[] TrollSleepTextures {
				get{return m_trollSleepTextures;}
				set{m_trollSleepTextures = value;}
			}
			
			public SpriteData[] OrbGetTextures {
				get{return m_orbGetTextures;}
				set{m_orbGetTextures = value;}
			}
			
			public SpriteData[] DarkSplodeTextures {
				get{return m_darkSplodeTextures;}
				set{m_darkSplodeTextures = value;}
			}
			
			public SpriteData[] SplodeTextures {
				get{return m_splodeTextures;}
				set{m_splodeTextures = value;}
			}
			
			public SpriteData[] SparkleTextures {
				get{return m_sparkleTextures;}
				set{m_sparkleTextures = value;}
			}
			
			public SpriteData[] ShieldTextures {
				get{return m_shieldTextures;}
				set{m_shieldTextures = value;}
			}
			
			public SpriteData[] EatMeTextures {
				get{return m_eatMeTextures;}
				set{m_eatMeTextures = value;}
			}
			
			public SpriteData[] InvincibilityTextures {
				get{return m_invincibilityTextures;}
				set{m_invincibilityTextures = value;}
			}
			
			
			public bool SnackMode {
				get{return m_snackMode;}set{m_snackMode = value;}
			}
			
			public SpriteData[] SnackTextures {
				get{return m_snackTextures;}set{m_snackTextures = value;}
			}
			
			public SpriteData[] HyperTextures {
				get{return m_hyperTextures;}set{m_hyperTextures = value;}
			}
			
			public SpriteData[] MantleTextures {
				get{return m_mantleTextures;}
				set{m_mantleTextures = value;}
			}
			
			public SpriteData[] CoreTextures {
				get{return m_coreTextures;}
				set{m_coreTextures = value;}
			}
			
			public SpriteData[] CrustTextures {
				get{return m_crustTextures;}
				set{m_crustTextures = value;}
			}
			
			public SpriteData[] BossTextures {
				get{return m_bossTextures;}
				set{m_bossTextures = value;}
			}
			
			public float CurrTrollChance {
				get{return m_currTrollChance;}set{m_currTrollChance = value;}
			}
			
			public SpriteData[] BossHelperTextures {
				get{return m_bossHelperTextures;}
				set{m_bossHelperTextures = value;}
			}
			
			public Rectangle Border {
				get{return m_border;}set{m_border = value;}
			}
	
			public SpriteData[] BulletTextures {
				get{return m_bulletTextures;}
				set{m_bulletTextures = value;}
			}
			
			public SpriteData[] MineTextures {
				get{return m_mineTextures;}
				set{m_mineTextures = value;}
			}
			
			public SpriteData[] BallTextures {
				get{return m_ballTextures;}
				set{m_ballTextures = value;}
			}
			
			/// <summary>
			/// m_tileHeight and m_tileWidth are derived once in the constructor, so changing the
			/// pixel sizes afterwards does not update them.
			/// </summary>
			public float TileHeightPixels {
				get{return m_tileHeightPixels;}set{m_tileHeightPixels = value;}
			}
			
			public float TileWidthPixels {
				get{return m_tileWidthPixels;}set{m_tileWidthPixels = value;}
			}
			
			public SpriteData[] SatelliteTextures {
				get{return m_satelliteTextures;}
				set{m_satelliteTextures = value;}
			}
			
			public float CurrLavaChance {
				get{return m_currLavaChance;}set{m_currLavaChance = value;}
			}
			
			public SpriteData[] LavaTextures{
				get{return m_lavaTextures;}
				set{m_lavaTextures = value;}
			}
			
			public float PixelSize {
				get{return m_pixelSize;}set{m_pixelSize = value;}
			}
			
			public List<BoardEnt> BoardEnts {
				get{return m_boardEnts;}
				set{m_boardEnts = value;}
			}
			
			public float BottomY {
				get{return m_bottomY;}
			}
			
			public SpriteData[] SurfaceTextures {
				get{return m_surfaceTextures;}
				set{m_surfaceTextures = value;}
			}
			
			public SpriteData[] ParticleSprites {
				get{return m_particleSprites;}
				set{m_particleSprites = value;}
			}
			
			public SpriteData[] CityTileTextures {
				get{return m_cityTileTextures;}
				set{m_cityTileTextures = value;}
			}
			
			public SpriteData[] SkyTextures {
				get{return m_skyTextures;}
				set{m_skyTextures = value;}
			}
			
			public TileType TileToSpawn {
				get{return m_tileToSpawn;}
				set{m_tileToSpawn = value;}
			}
			
			public SpriteData[] PlayerTexturesLeft {
				get{return m_playerTexturesLeft;}
				set{m_playerTexturesLeft = value;}
			}
			
			public SpriteData[] PlayerTexturesRight {
				get{return m_playerTexturesRight;}
				set{m_playerTexturesRight = value;}
			}
			
			public SpriteData[] PlayerTextures {
				get{return m_playerTextures;}
				set{m_playerTextures = value;}
			}
			
			public SpriteData[] PlayerTexturesInvincible {
				get{return m_playerTexturesInvincible;}
				set{m_playerTexturesInvincible = value;}
			}
			
			public int NumImages {
				get{return m_numImages;}set{m_numImages = value;}
			}
			
			/// <summary>
			/// Changing Columns or Rows after construction does not resize m_boardTiles, so the
			/// grid loops would no longer match the array.
			/// </summary>
			public int Columns {
				get{return columns;}set{columns = value;}
			}
			
			/// <summary>
			/// Read by tiles and the sound code as the current scroll multiplier. The ending forces
			/// it to 0.
			/// </summary>
			public float HeartBeatTimer {
				get{return m_heartBeatTimer;}set{m_heartBeatTimer = value;}
			}
			
			public MPSPlayer Player {
				get{return m_player;}set{m_player = value;}
			}
			
			public Random Rand {
				get{return m_rand;}set{m_rand = value;}
			}
			
			public int RespawnCounter {
				get{return m_respawnCounter;}set{m_respawnCounter = value;}
			}
			
			public int RowsSpawned {
				get{return m_rowsSpawned;}set{m_rowsSpawned = value;}
			}
			
			public int Rows {
				get{return rows;}set{rows = value;}
			}
			
			public float TileHeight {
				get{return m_tileHeight;}set{m_tileHeight = value;}
			}
			
			public float TileSpeed {
				get{return m_tileSpeed;}set{m_tileSpeed = value;}
			}
			
			public float TileWidth {
				get{return m_tileWidth;}set{m_tileWidth = value;}
			}
			
			public SpriteData[] UsedTileTextures {
				get{return m_usedTileTextures;}set{m_usedTileTextures = value;}
			}
	
			// **** PRIVATE FIELDS ****
	
			/// <summary>
			/// In pixels. Multiplied by m_pixelSize it gives world units, used for the side-panel
			/// wrap.
			/// </summary>
			int screenHeight = 544;
			int m_score = 0;
			/// <summary>
			/// Threshold the score must exceed for the next extra life. It rises by 100000 each
			/// time a life is granted.
			/// </summary>
			int m_nextExtraLife = 100000;
			int rows = 20;
			int columns = 10;
			/// <summary>
			/// Reset value of the heartbeat sawtooth, so one scroll pulse lasts 0.25 s.
			/// </summary>
			float m_heartBeatInterval = 0.25f;
			float m_heartBeatTimer = 0;
			/// <summary>
			/// Scroll speed per unit of heartbeat. Distance per frame is heartbeat times this times
			/// the frame time.
			/// </summary>
			float m_tileSpeed = 22.0f;
			float m_tileWidthPixels = 32.0f;
			float m_tileHeightPixels = 32.0f;
			
			bool m_snackMode = false;
			float m_snackTimer = 0;
			float m_snackTime = 5.0f;
			
			int m_numImages = 8;
	
			/// <summary>
			/// Starts at 0 and increases each time the schedule wraps. The value 5 selects the
			/// final world and final boss.
			/// </summary>
			int m_planetNum = 0;
			
			bool m_dropWizBombs = false;
			float m_planetTextDisplayTime = 2.0f;
			bool m_gameOver = false;
			float m_gameScale = 1;
			
			/// <summary>
			/// Stays null until a boss spawns on planet 5. While it is null, Update skips the
			/// ending check.
			/// </summary>
			Boss m_finalBoss = null;
			
			
			SpriteList m_spriteList;
			Texture2D m_spriteSheet;
			
			MPSPlayer m_player;
			HyperBar m_hyperBar;
			
			TextObject m_scoreDisplay;
			TextObject m_lifeDisplay;
			TextObject m_fpsDisplay;
			
			bool m_endTriggered = false;
			
			ExplosionSprite m_endExplosion = null;
			/// <summary>
			/// Length of the ending in seconds, also used to scale the explosion from 0 to 20.
			/// </summary>
			float m_endCountDown = 2.0f;
			
			bool m_paused = false;
			float m_wizBombTimer = 0;
			
			TextManager m_textManager = new TextManager();
			SoundManager m_soundManager;
			
			Entity[] m_sideBars;
			float m_panelYOffset = 0;
			
			// **** BACKGROUND VARIABLES ****
			
			Entity[,] m_backgroundTiles;
			int m_backgroundRows = 8;
			int m_backgroundColumns = 3;
			float m_backgroundWidth = 1280f/1536f;
			float m_backgroundHeight = 1280f/1536f;
			
			// **** MPPLUS VARIABLES ****
			
			BoardTile[,] m_boardTiles;
			int m_rowsSpawned = 0;
			int m_respawnCounter = 0;
			
			/// <summary>
			/// Field initializer from settings, evaluated before the constructor derives tile sizes
			/// from it.
			/// </summary>
			float m_pixelSize = MPSSettings.Instance.BasePixelSize;
			
			float m_tileHeight;
			
			float m_tileWidth;
			
			Rectangle m_border;
			
			int m_numLives;
			
			// **** BOARD TILES VARIABLES ****
			
			float m_bottomY;
			
			TileType[] m_spawnOrder;
			/// <summary>
			/// Number of schedule entries. It must equal the count GeneratePlanet writes.
			/// </summary>
			int m_numTypes = 23;
	
			/// <summary>
			/// Placeholder starting values. The first Update replaces them from entry 0 of the
			/// schedule.
			/// </summary>
			TileType m_tileToSpawn = TileType.TILE_CORE;
			TileType m_lastTileToSpawn = TileType.TILE_CORE;
			int[] m_spawnNumber;
			/// <summary>
			/// Starts at -1 so the first increment selects entry 0.
			/// </summary>
			int m_currType = -1;
			int m_rowsRemaining = 0;
			
			// **** PLANET DIFFICULTY VARIABLES ****
			
			float m_currLavaChance = 0.05f;
			float m_currTrollChance = 0.00f;
			
			bool[] m_bossesSpawned;
			
			TextObject m_currPlanetText;
			
			TextObject[] m_pauseText;
			int m_pauseSelection;
			
			Random m_rand;
			
			List<BoardEnt> m_boardEnts;
			
			SpriteData[] m_crustTextures;
			SpriteData[] m_coreTextures;
			SpriteData[] m_mantleTextures;
			SpriteData[] m_skyTextures;
			SpriteData[] m_surfaceTextures;
			SpriteData[] m_usedTileTextures;
			SpriteData[] m_cityTileTextures;
			SpriteData[] m_lavaTextures;
			SpriteData[] m_ballTextures;
			SpriteData[] m_satelliteTextures;
			SpriteData[] m_mineTextures;
			SpriteData[] m_bulletTextures;
			SpriteData[] m_bossTextures;
			SpriteData[] m_bossHelperTextures;
			SpriteData[] m_hyperTextures;
			SpriteData[] m_snackTextures;
			SpriteData[] m_invincibilityTextures;
			SpriteData[] m_eatMeTextures;
			SpriteData[] m_shieldTextures;
			SpriteData[] m_sparkleTextures;
			SpriteData[] m_darkSplodeTextures;
			SpriteData[] m_splodeTextures;
			SpriteData[] m_orbGetTextures;
			SpriteData[] m_trollSleepTextures;
			SpriteData[] m_trollWakeTextures;
			SpriteData[] m_wizBombTextures;
			SpriteData[] m_thxFaces;
			SpriteData[] m_playerTextures;
			SpriteData[] m_playerTexturesLeft;
			SpriteData[] m_playerTexturesRight;
			SpriteData[] m_playerTexturesInvincible;
			SpriteData[] m_particleSprites;
			SpriteData[] m_backgroundTextures;
			
			/// <summary>
			/// Length of the "Get Ready!" phase and the half-period of its blink.
			/// </summary>
			float m_getReadyTimer = 2.0f;
			float m_getReadyBlinkTimer = 0.2f;
		
		
	}
}
