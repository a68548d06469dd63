/*
 * Turns raw gamepad and touch input into per-frame flags that the rest of the game reads through
 * one lazily created shared instance. Update polls Input2 once per call. It derives held and
 * first-frame states for the left analog stick from a 0.2 threshold and merges them with the
 * d-pad. It then maps physical directions onto logical ones, rotating the mapping when MPSSettings
 * reports a vertical screen. The stick's held flags carry over between calls to detect edges, so
 * Update should run once per frame before any reader checks the Pressed flags.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
    public class ControllerData
    {
        #region Members
        /// <summary>
        /// Set on the first read of Instance and returned on every later read.
        /// </summary>
        private static ControllerData m_instance = null;

        /// <summary>
        /// Pressed flags are true only on the Update call where the input starts; Down flags stay
        /// true on every call while it is held.
        /// </summary>
        private bool downKeyPressed = false;
        private bool upKeyPressed = false;
        private bool leftKeyPressed = false;
        private bool rightKeyPressed = false;

        private bool downKeyDown = false;
        private bool upKeyDown = false;
        private bool leftKeyDown = false;
        private bool rightKeyDown = false;

        private bool startKeyPressed = false;

        //Analog stick data
        private bool joyStickDownPressed = false;
        /// <summary>
        /// Each stick direction keeps a Down flag from the previous Update, and its Pressed flag is
        /// true only when that Down was false. Example: stick Y at 0.5, 0.5, then 0.1 over three
        /// calls gives Pressed true, false, false and Down true, true, false.
        /// </summary>
        private bool joyStickDownDown = false;
        private bool joyStickLeftPressed = false;
        private bool joyStickLeftDown = false;
        private bool joyStickUpPressed = false;
        private bool joyStickUpDown = false;
        private bool joyStickRightPressed = false;
        private bool joyStickRightDown = false;

        //Is any button pressed or screen touched
        private bool anyButtonPressed = false;

        private bool isTouched = false;
        /// <summary>
        /// World position of the first touch, refreshed on every Update whether or not a touch
        /// began.
        /// </summary>
        private Vector2 touchCoords;
        #endregion

        #region Accessors
        /// <summary>
        /// Creates the instance on first access, with no locking around the null check.
        /// </summary>
        public static ControllerData Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new ControllerData();
                return m_instance;
            }
        }

        /// <summary>
        /// The setters let callers overwrite any flag, but the next Update recomputes every value
        /// exposed here.
        /// </summary>
        public Vector2 TouchCoords
        {
            get { return touchCoords; }
            set { touchCoords = value; }
        }

        public bool IsTouched
        {
            get { return isTouched; }
            set { isTouched = value; }
        }

        public bool StartKeyPressed
        {
            get { return startKeyPressed; }
            set { startKeyPressed = value; }
        }

        public bool AnyButtonPressed
        {
            get { return anyButtonPressed; }
            set { anyButtonPressed = value; }
        }

        public bool DownKeyDown
        {
            get { return downKeyDown; }
            set { downKeyDown = value; }
        }
        public bool LeftKeyDown
        {
            get { return leftKeyDown; }
            set { leftKeyDown = value; }
        }
        public bool RightKeyDown
        {
            get { return rightKeyDown; }
            set { rightKeyDown = value; }
        }
        public bool UpKeyDown
        {
            get { return upKeyDown; }
            set { upKeyDown = value; }
        }
        public bool DownKeyPressed
        {
            get { return downKeyPressed; }
            set { downKeyPressed = value; }
        }
        public bool LeftKeyPressed
        {
            get { return leftKeyPressed; }
            set { leftKeyPressed = value; }
        }
        public bool RightKeyPressed
        {
            get { return rightKeyPressed; }
            set { rightKeyPressed = value; }
        }
        public bool UpKeyPressed
        {
            get { return upKeyPressed; }
            set { upKeyPressed = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Class Constructor
        /// </summary>
        public ControllerData()
        {

        }

        /// <summary>
        /// Update Method
        /// </summary>
        public void Update()
        {
            //Check Analog Input
            if (Input2.GamePad0.AnalogLeft.Y > .2f)
            {
                if (joyStickDownDown)
                    joyStickDownPressed = false;
                else
                    joyStickDownPressed = true;

                joyStickDownDown = true;
            }
            else
            {
                // Dropping back inside the 0.2 dead zone clears both flags, so the next push past
                // it counts as a new press.
                joyStickDownDown = joyStickDownPressed = false;
            }

            // A Y value below -0.2 counts as up, while above 0.2 (handled above) counts as down.
            if (Input2.GamePad0.AnalogLeft.Y < -.2f)
            {
                if (joyStickUpDown)
                    joyStickUpPressed = false;
                else
                    joyStickUpPressed = true;

                joyStickUpDown = true;
            }
            else
            {
                joyStickUpDown = joyStickUpPressed = false;
            }

            // X follows the same scheme: above 0.2 is right and below -0.2 is left.
            if (Input2.GamePad0.AnalogLeft.X > .2f)
            {
                if (joyStickRightDown)
                    joyStickRightPressed = false;
                else
                    joyStickRightPressed = true;

                joyStickRightDown = true;
            }
            else
            {
                joyStickRightDown = joyStickRightPressed = false;
            }

            if (Input2.GamePad0.AnalogLeft.X < -.2f)
            {
                if (joyStickLeftDown)
                    joyStickLeftPressed = false;
                else
                    joyStickLeftPressed = true;

                joyStickLeftDown = true;
            }
            else
            {
                joyStickLeftDown = joyStickLeftPressed = false;
            }

            startKeyPressed = Input2.GamePad0.Start.Press;
            // In vertical mode the physical directions rotate: Up acts as left, Down as right,
            // Right as up and Left as down. Otherwise each maps to itself. A d-pad state or the
            // matching stick flag on the mapped direction sets the logical flag.
            leftKeyPressed = ((Input2.GamePad0.Left.Press || joyStickLeftPressed) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Up.Press || joyStickUpPressed) && MPSSettings.Instance.Vertical);
            leftKeyDown = ((Input2.GamePad0.Left.Down || joyStickLeftDown) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Up.Down || joyStickUpDown) && MPSSettings.Instance.Vertical);

            rightKeyPressed = ((Input2.GamePad0.Right.Press || joyStickRightPressed) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Down.Press || joyStickDownPressed) && MPSSettings.Instance.Vertical);
            rightKeyDown = ((Input2.GamePad0.Right.Down || joyStickRightDown) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Down.Down || joyStickDownDown) && MPSSettings.Instance.Vertical);

            upKeyPressed = ((Input2.GamePad0.Up.Press || joyStickUpPressed) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Right.Press || joyStickRightPressed) && MPSSettings.Instance.Vertical);
            upKeyDown = ((Input2.GamePad0.Up.Down || joyStickUpDown) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Right.Down || joyStickRightDown) && MPSSettings.Instance.Vertical);

            downKeyPressed = ((Input2.GamePad0.Down.Press || joyStickDownPressed) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Left.Press || joyStickLeftPressed) && MPSSettings.Instance.Vertical);
            downKeyDown = ((Input2.GamePad0.Down.Down || joyStickDownDown) && !MPSSettings.Instance.Vertical) ||
                ((Input2.GamePad0.Left.Down || joyStickLeftDown) && MPSSettings.Instance.Vertical);

            // Circle, Square, Triangle, Cross and R count in both orientations, while L counts
            // only outside vertical mode.
            anyButtonPressed = Input2.GamePad0.Circle.Press || Input2.GamePad0.Square.Press || Input2.GamePad0.Triangle.Press 
                || Input2.GamePad0.Cross.Press || Input2.GamePad0.R.Press || (!MPSSettings.Instance.Vertical && Input2.GamePad0.L.Press); //Only works as long as only using d pad

            isTouched = Input2.Touch00.Press;
            // Reads the position through the current scene's 2D camera, so Update needs an active
            // scene with a camera.
            touchCoords = Director.Instance.CurrentScene.Camera2D.GetTouchPos(0, false);
        }

        #endregion
    }
}
