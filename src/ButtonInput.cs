namespace Assets.Code.Core.Input
{
    /// <summary>
    /// One logical button, fed once per frame by Controls with whether it is down. It keeps this
    /// frame's and the last frame's state, so readers can ask for a held button or for the frame it
    /// went down or came up.
    /// </summary>
    public class ButtonInput
    {
        private bool isDown;
        private bool wasDown;

        public ButtonInput()
        {
        }

        /// <summary>
        /// Down this frame.
        /// </summary>
        public bool IsHeld
        {
            get { return isDown; }
        }

        /// <summary>
        /// Down this frame and up the frame before.
        /// </summary>
        public bool WasJustPressed
        {
            get { return isDown && !wasDown; }
        }

        /// <summary>
        /// Up this frame and down the frame before.
        /// </summary>
        public bool WasJustReleased
        {
            get { return !isDown && wasDown; }
        }

        /// <summary>
        /// Called once per frame; the previous state moves back one frame.
        /// </summary>
        public void FrameInput(bool isDown)
        {
            wasDown = this.isDown;
            this.isDown = isDown;
        }

        /// <summary>
        /// Forgets both frames, so the button reads as up with no edge.
        /// </summary>
        public void Reset()
        {
            isDown = false;
            wasDown = false;
        }
    }
}
