/*
 * Loads three parallel glyph sets (small, medium and large) from the shared sprite sheet loader,
 * once, in the constructor. Each set is a 59-entry SpriteData array, and slot i holds the image
 * named with that size's prefix followed by "_font_" and i. The properties expose the arrays to
 * text rendering code, which reaches them through the game data's TextManager. MPSAssets.Instance
 * and its SpriteSheetLoader must be ready before a TextManager is built, because all 177 lookups
 * happen at construction.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D.Collision;

namespace MagicPlanetSnack
{
    /// <summary>
    /// Holds the glyph sprite data for every text size so that text objects can share one set of
    /// lookups instead of each querying the sprite sheet loader.
    /// </summary>
    public class TextManager
    {
        /// <summary>
        /// Small glyph set; the slot index is the glyph index that callers use, from 0 to 58.
        /// </summary>
        private SpriteData[] m_smallFontTextures;
        /// <summary>
        /// The setter swaps in a whole new array and checks neither its length nor its contents, so
        /// a replacement must cover every index that callers use.
        /// </summary>
        public SpriteData[] SmallFontTextures { get { return m_smallFontTextures; } set { m_smallFontTextures = value; } }
        /// <summary>
        /// Medium glyph set, indexed the same way as the small set.
        /// </summary>
        private SpriteData[] m_medFontTextures;
        /// <summary>
        /// The setter replaces the whole array; its length is not checked against the other two
        /// sets.
        /// </summary>
        public SpriteData[] MedFontTextures { get { return m_medFontTextures; } set { m_medFontTextures = value; } }
        /// <summary>
        /// Large glyph set, indexed the same way as the small and medium sets.
        /// </summary>
        private SpriteData[] m_largeFontTextures;
        /// <summary>
        /// The setter replaces the whole array; callers that index it expect entries 0 to 58 to be
        /// present.
        /// </summary>
        public SpriteData[] LargeFontTextures { get { return m_largeFontTextures; } set { m_largeFontTextures = value; } }

        /// <summary>
        /// Fills all three arrays in a fixed order: small, then medium, then large. Every slot is
        /// filled by name, so the array length and the highest name suffix must change together
        /// when a glyph is added or removed.
        /// </summary>
        public TextManager()
        {
            // small fonts
            {
                // Length 59 matches the highest suffix, 58, plus one; a new suffix needs a larger
                // array, or its assignment throws IndexOutOfRangeException.
                m_smallFontTextures = new SpriteData[59];
                // Each lookup goes through the MPSAssets singleton, so the loader must already
                // have the sheet that holds these images.
                m_smallFontTextures[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_0");
                m_smallFontTextures[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_1");
                m_smallFontTextures[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_2");
                m_smallFontTextures[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_3");
                m_smallFontTextures[4] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_4");
                m_smallFontTextures[5] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_5");
                m_smallFontTextures[6] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_6");
                m_smallFontTextures[7] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_7");
                m_smallFontTextures[8] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_8");
                // Slot and suffix stay equal throughout, so the name for slot n can be read
                // straight from n.
                m_smallFontTextures[9] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_9");
                m_smallFontTextures[10] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_10");
                m_smallFontTextures[11] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_11");
                m_smallFontTextures[12] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_12");
                m_smallFontTextures[13] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_13");
                m_smallFontTextures[14] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_14");
                m_smallFontTextures[15] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_15");
                m_smallFontTextures[16] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_16");
                m_smallFontTextures[17] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_17");
                m_smallFontTextures[18] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_18");
                m_smallFontTextures[19] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_19");
                m_smallFontTextures[20] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_20");
                m_smallFontTextures[21] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_21");
                m_smallFontTextures[22] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_22");
                m_smallFontTextures[23] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_23");
                m_smallFontTextures[24] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_24");
                m_smallFontTextures[25] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_25");
                m_smallFontTextures[26] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_26");
                m_smallFontTextures[27] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_27");
                m_smallFontTextures[28] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_28");
                m_smallFontTextures[29] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_29");
                m_smallFontTextures[30] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_30");
                m_smallFontTextures[31] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_31");
                m_smallFontTextures[32] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_32");
                m_smallFontTextures[33] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_33");
                m_smallFontTextures[34] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_34");
                m_smallFontTextures[35] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_35");
                m_smallFontTextures[36] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_36");
                m_smallFontTextures[37] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_37");
                m_smallFontTextures[38] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_38");
                m_smallFontTextures[39] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_39");
                m_smallFontTextures[40] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_40");
                m_smallFontTextures[41] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_41");
                m_smallFontTextures[42] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_42");
                m_smallFontTextures[43] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_43");
                m_smallFontTextures[44] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_44");
                m_smallFontTextures[45] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_45");
                m_smallFontTextures[46] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_46");
                m_smallFontTextures[47] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_47");
                m_smallFontTextures[48] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_48");
                m_smallFontTextures[49] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_49");
                m_smallFontTextures[50] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_50");
                m_smallFontTextures[51] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_51");
                m_smallFontTextures[52] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_52");
                m_smallFontTextures[53] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_53");
                m_smallFontTextures[54] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_54");
                m_smallFontTextures[55] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_55");
                m_smallFontTextures[56] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_56");
                m_smallFontTextures[57] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_57");
                // The last small glyph; its index, 58, is the array length minus one.
                m_smallFontTextures[58] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("small_font_58");
            }
            // med fonts
            {
                // Same length as the small set, so an index that is valid for one size is valid
                // for every size.
                m_medFontTextures = new SpriteData[59];
                // The medium set follows the same slot-to-suffix pattern as the small set, only
                // with the med_font_ prefix.
                m_medFontTextures[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_0");
                m_medFontTextures[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_1");
                m_medFontTextures[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_2");
                m_medFontTextures[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_3");
                m_medFontTextures[4] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_4");
                m_medFontTextures[5] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_5");
                m_medFontTextures[6] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_6");
                m_medFontTextures[7] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_7");
                m_medFontTextures[8] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_8");
                m_medFontTextures[9] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_9");
                m_medFontTextures[10] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_10");
                m_medFontTextures[11] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_11");
                m_medFontTextures[12] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_12");
                m_medFontTextures[13] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_13");
                m_medFontTextures[14] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_14");
                m_medFontTextures[15] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_15");
                m_medFontTextures[16] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_16");
                m_medFontTextures[17] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_17");
                m_medFontTextures[18] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_18");
                m_medFontTextures[19] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_19");
                m_medFontTextures[20] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_20");
                m_medFontTextures[21] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_21");
                m_medFontTextures[22] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_22");
                m_medFontTextures[23] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_23");
                m_medFontTextures[24] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_24");
                m_medFontTextures[25] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_25");
                m_medFontTextures[26] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_26");
                m_medFontTextures[27] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_27");
                m_medFontTextures[28] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_28");
                m_medFontTextures[29] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_29");
                m_medFontTextures[30] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_30");
                m_medFontTextures[31] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_31");
                m_medFontTextures[32] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_32");
                m_medFontTextures[33] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_33");
                m_medFontTextures[34] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_34");
                m_medFontTextures[35] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_35");
                m_medFontTextures[36] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_36");
                m_medFontTextures[37] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_37");
                m_medFontTextures[38] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_38");
                m_medFontTextures[39] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_39");
                m_medFontTextures[40] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_40");
                m_medFontTextures[41] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_41");
                m_medFontTextures[42] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_42");
                m_medFontTextures[43] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_43");
                m_medFontTextures[44] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_44");
                m_medFontTextures[45] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_45");
                m_medFontTextures[46] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_46");
                m_medFontTextures[47] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_47");
                m_medFontTextures[48] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_48");
                m_medFontTextures[49] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_49");
                m_medFontTextures[50] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_50");
                m_medFontTextures[51] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_51");
                m_medFontTextures[52] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_52");
                m_medFontTextures[53] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_53");
                m_medFontTextures[54] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_54");
                m_medFontTextures[55] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_55");
                m_medFontTextures[56] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_56");
                m_medFontTextures[57] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_57");
                // The last medium glyph, index 58.
                m_medFontTextures[58] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("med_font_58");
            }
            // large
            {
                // The large set uses the same length and pattern, which keeps all three arrays
                // parallel.
                m_largeFontTextures = new SpriteData[59];
                // Same lookup as the other sets, with the large_font_ prefix.
                m_largeFontTextures[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_0");
                m_largeFontTextures[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_1");
                m_largeFontTextures[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_2");
                m_largeFontTextures[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_3");
                m_largeFontTextures[4] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_4");
                m_largeFontTextures[5] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_5");
                m_largeFontTextures[6] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_6");
                m_largeFontTextures[7] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_7");
                m_largeFontTextures[8] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_8");
                m_largeFontTextures[9] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_9");
                m_largeFontTextures[10] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_10");
                m_largeFontTextures[11] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_11");
                m_largeFontTextures[12] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_12");
                m_largeFontTextures[13] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_13");
                m_largeFontTextures[14] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_14");
                m_largeFontTextures[15] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_15");
                m_largeFontTextures[16] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_16");
                m_largeFontTextures[17] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_17");
                m_largeFontTextures[18] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_18");
                m_largeFontTextures[19] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_19");
                m_largeFontTextures[20] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_20");
                m_largeFontTextures[21] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_21");
                m_largeFontTextures[22] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_22");
                m_largeFontTextures[23] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_23");
                m_largeFontTextures[24] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_24");
                m_largeFontTextures[25] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_25");
                m_largeFontTextures[26] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_26");
                m_largeFontTextures[27] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_27");
                m_largeFontTextures[28] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_28");
                m_largeFontTextures[29] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_29");
                m_largeFontTextures[30] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_30");
                m_largeFontTextures[31] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_31");
                m_largeFontTextures[32] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_32");
                m_largeFontTextures[33] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_33");
                m_largeFontTextures[34] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_34");
                m_largeFontTextures[35] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_35");
                m_largeFontTextures[36] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_36");
                m_largeFontTextures[37] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_37");
                m_largeFontTextures[38] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_38");
                m_largeFontTextures[39] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_39");
                m_largeFontTextures[40] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_40");
                m_largeFontTextures[41] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_41");
                m_largeFontTextures[42] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_42");
                m_largeFontTextures[43] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_43");
                m_largeFontTextures[44] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_44");
                m_largeFontTextures[45] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_45");
                m_largeFontTextures[46] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_46");
                m_largeFontTextures[47] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_47");
                m_largeFontTextures[48] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_48");
                m_largeFontTextures[49] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_49");
                m_largeFontTextures[50] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_50");
                m_largeFontTextures[51] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_51");
                m_largeFontTextures[52] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_52");
                m_largeFontTextures[53] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_53");
                m_largeFontTextures[54] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_54");
                m_largeFontTextures[55] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_55");
                m_largeFontTextures[56] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_56");
                m_largeFontTextures[57] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_57");
                // The last large glyph, index 58; construction ends once all three arrays are
                // full.
                m_largeFontTextures[58] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("large_font_58");
            }
        }
    }
}
