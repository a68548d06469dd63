/*
 * Shared named constants for the game: tile kinds, font sizes, object kinds, music zones, bosses,
 * boss helpers, sort layers and sound effects, each with explicit integer values. Four enums end
 * with a count entry equal to the number of entries before it, so new entries go before that count
 * and the count must be raised to match.
 */
using Sce.PlayStation.Core;

using Sce.PlayStation.HighLevel.GameEngine2D;
namespace MagicPlanetSnack
{
    //--------------------
	// TILE TYPES ENUM
	//--------------------
	
	public enum TileType
	{
		/// <summary>
		/// Values run 0 through 19 with no gaps.
		/// </summary>
		TILE_CORE					= 0,
		TILE_MANTLE					= 1,
		TILE_CRUST					= 2,
		TILE_CRUST_TO_MANTLE		= 3,
		TILE_CORE_TO_MANTLE			= 4,
		TILE_SPACE_TO_PURPLE		= 5,
		TILE_PURPLE_TO_SKY			= 6,
		TILE_SKY					= 7,
		TILE_SKY_TO_PURPLE			= 8,
		TILE_PURPLE_TO_SPACE		= 9,  
		TILE_CITY					= 10,
		TILE_CITY_REV				= 11, 
		TILE_BALL					= 12,
		TILE_DAMAGE					= 13,
		TILE_DECO					= 14,
		TILE_USED					= 15,
		TILE_EMPTY					= 16, 
		TILE_SURF					= 17,
		TILE_SURF_REV				= 18,
		TILE_EMPTY_TO_CORE			= 19
	}
	
	//----------------
	// FONT NAMES
	//----------------
	
	public enum FontName
	{
		small				= 0,
		med					= 1,
		large				= 2
	}
	
	//----------------
	// OBJECT TYPES
	//----------------
	
	public enum ObjectType
	{
		/// <summary>
		/// Values run 0 through 10 with no gaps.
		/// </summary>
		DECO				= 0,
		BUILDING			= 1,
		DAMAGE				= 2,
        SATELLITE			= 3,
		BOSS				= 4,
		BOSSHELPER			= 5,
		BACKGROUNDTILE		= 6,
		BOSSSHIELD			= 7,
		TEXT				= 8,
        TROLL               = 9,
	    WIZBOMB				= 10
	}

	//---------------------------
	// Music Zones
	//--------------------------

	public enum MPSMusicZones
	{
		InnerSpace	= 0,
		OuterSpace	= 1,
		Planet		= 2,
		Hyper		= 3,
		
		/// <summary>
		/// Count entry, equal to the four zones listed before it; new zones go before it and it
		/// must be raised to match.
		/// </summary>
		NumMusicZones	= 4
	}

	//-----------------
	// Boss Types
	//-----------------

	public enum BossType
	{
		/// <summary>
		/// Listed in groups of six, six and five, numbered 0 through 16 without gaps.
		/// </summary>
		BOSS_FRIES		= 0,
		BOSS_TACO		= 1,
		BOSS_CHIPS		= 2,
		BOSS_BURGER		= 3,
		BOSS_PANCAKES	= 4,
		BOSS_PIZZA		= 5,
		
		BOSS_CUPCAKE	= 6,        
	    BOSS_HAM		= 7,
		BOSS_NOODLES	= 8,
		BOSS_PIE		= 9,
		BOSS_SODA		= 10,
		BOSS_CHEESE		= 11,       
        
		BOSS_DONUT		= 12,
		BOSS_MOCHI		= 13,
		BOSS_BREAD		= 14,
		BOSS_COFFEE 	= 15,
		BOSS_MILK		= 16,
								
		/// <summary>
		/// Count of the 17 boss entries above; keep it equal to that count when bosses are added.
		/// </summary>
		NUM_BOSSES		= 17
	}

	public enum BossHelperType
	{	//-----------------
		// Helper Types
		//-----------------
		HELPER_OWL		= 0,
		HELPER_CAT		= 1,

		/// <summary>
		/// Count of helper types, 2; it must stay after the last real helper.
		/// </summary>
		NUM_HELPER_TYPES	= 2
	}

	//-----------------
	// Sort Layers
	//-----------------

	public enum MPSSortLayers
	{
		/// <summary>
		/// Values 1 and 4 leave gaps, so these are fixed layer numbers rather than a sequence.
		/// </summary>
		GROUND_OBJECTS		= 1,
		BACKGROUND_OBJECTS	= 4
	}

	/// <summary>
	/// Constants rather than an enum, since the values are passed straight as int layers.
	/// </summary>
	public static class MPSFontSize
	{
		public const int x4 = 4;
	}

	//-----------------
	// Sounds
	//-----------------
	
	public enum MPSSounds
	{
		/// <summary>
		/// Numbered 0 through 22 in a single run, one value per effect.
		/// </summary>
		AltDeath		= 0,
		Death			= 1,
		ExplodeBass		= 2,
		ExplodeMid		= 3,
		FamiliarShot	= 4,
		HyperDown		= 5,
		HyperUp			= 6,
		InnerSpace		= 7,	
		Invincible		= 8,
		LavaBurst		= 9,
		LifeUp			= 10,
		OuterSpace		= 11,
		Pause			= 12,
		PlayerEat		= 13,
		PlayerOrb		= 14,
		StageUp			= 15,
        TrollRun        = 16,
        TrollWake       = 17,
        TV              = 18,
	    WizardBomb		= 19,
		WizardDeact		= 20,
		WizardEat		= 21,
		FenreTro		= 22,
		
		/// <summary>
		/// Equals the number of entries above it, 23, so it tracks the sound count only while new
		/// sounds go before it.
		/// </summary>
		NumSounds		= 23	// obviously not an actual sound
	}
}
