/*
 * Wraps a TextObject in a board entity that keeps the text at its own position, drifts upward over
 * time and, after SetDisplayTime, destroys itself once the countdown runs out.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D.Collision;
using Sce.PlayStation.HighLevel.GameEngine2D.SceneSystem;


namespace MagicPlanetSnack
{
    public class TextBoardEnt : BoardEnt
    {
        /// <summary>
        /// Setting Pos also moves the text, so the two stay together.
        /// </summary>
        public override Vector2 Pos { get { return base.Pos; } set { base.Pos = value; m_text.Pos = value; } }
        /// <summary>
        /// Stays false until SetDisplayTime is called; until then the entity never expires on its
        /// own.
        /// </summary>
        private bool m_limitedDisplayTime = false;
        private float m_displayTime;
        private TextObject m_text;

        public TextBoardEnt(String sentence, FontName font, MPSGameData data, ObjectType type, Scene scene, int layer)
            :
            base(data, type, scene, layer)
        {
            // The text starts at the entity's current Pos and draws its glyphs from the shared
            // TextManager.
            m_text = new TextObject(sentence, font, m_data.TextManager, scene, Pos, layer);
        }

        public override void DestroyBoardEnt()
        {
            // The text is removed first, so it does not outlive the board entity.
            m_text.Destroy();
         
            base.DestroyBoardEnt();
        }

        public void SetDisplayTime(float time)
        {
            m_limitedDisplayTime = true;
            m_displayTime = time;
        }

        public override bool Update(float timeStep)
        {
            bool ret = true;

            if (m_limitedDisplayTime)
            {
                // With a display time of 1.0 and a timeStep of 0.25, the fourth update reaches 0
                // and destroys the entity.
                m_displayTime -= timeStep;

                if (m_displayTime <= 0.0f)
                {
                    DestroyBoardEnt();
                }
            }

            ret = base.Update( timeStep );

            // float me up
            this.Pos = Pos + new Vector2( 0.0f , 3 * timeStep );

            m_text.Pos = this.Pos;

            return ret;
        }
    }
}
