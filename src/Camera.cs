/*
 * Tracks a camera's position and orientation and moves it along its own axes. The view matrix is
 * rebuilt from the rotation quaternion only in the constructor, rotate and reset, so movement
 * always uses the axes from the latest rotation. In orbit mode, moving in and out changes only the
 * Z coordinate within the zoom limits; otherwise it follows the facing direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class Camera
    {
        protected Vector3 position;
        /// <summary>
        /// Built from the rotation alone, with no translation, so its Forward, Up and Right vectors
        /// are the camera's own axes.
        /// </summary>
        protected Matrix view;
        protected Quaternion rotation;
        /// <summary>
        /// Kept from the constructor so reset can return to the starting orientation.
        /// </summary>
        protected Quaternion defaultRotation;
        protected bool orbitMode;

        public bool isOrbit
        {
            get { return orbitMode; }
            set { orbitMode = value; }
        }

        public Camera(Vector3 newPosition, Quaternion newRotation, bool newOrbitMode)
        {
            position = newPosition;
            rotation = newRotation;
            defaultRotation = newRotation;
            orbitMode = newOrbitMode;

            view = Matrix.CreateFromQuaternion(rotation);
        }

        public Vector3 getPosition()
        {
            return position;
        }

        public Quaternion getRotation()
        {
            return rotation;
        }

        public Vector3 getHeading()
        {
            return view.Forward;
        }

        public Vector3 getUp()
        {
            return view.Up;
        }

        public Vector3 getRight()
        {
            return view.Right;
        }
        /// <summary>
        /// Translate the camera with respect to its current rotation
        /// </summary>
        /// <param name="distance">Distance to travel</param>
        public void moveIn(float distance)
        {
            if (orbitMode)
            {
                // Orbit zoom ignores the facing direction and raises Z, capped at MAX_ZOOM;
                // moveOut lowers Z, with MIN_ZOOM as the floor.
                position.Z += distance;
                if (position.Z > Constants.MAX_ZOOM)
                    position.Z = Constants.MAX_ZOOM;
            }
            else
                position += view.Forward * distance;
        }

        public void moveOut(float distance)
        {
            if (orbitMode)
            {
                position.Z -= distance;
                if (position.Z < Constants.MIN_ZOOM)
                    position.Z = Constants.MIN_ZOOM;
            }
            else
                position += view.Backward * distance;
        }

        public void moveUp(float distance)
        {
            // Up, down, left and right follow the view axes in both modes.
            position += view.Up * distance;
        }

        public void moveDown(float distance)
        {
            position += view.Down * distance;
        }

        public void moveLeft(float distance)
        {
            position += view.Left * distance;
        }

        public void moveRight(float distance)
        {
            position += view.Right * distance;
        }
        /// <summary>
        /// Rotate camera around all three axes
        /// </summary>
        /// <param name="x">Rotation around x-axis</param>
        /// <param name="y">Rotation around y-axis</param>
        /// <param name="z">Rotation around z-axis</param>
        public bool rotate(float x, float y, float z)
        {
            //apply rotation; in orbit mode the view turns the world, so the turn is reversed
            if (orbitMode)
                rotation = Quaternion.CreateFromYawPitchRoll(-y, -x, -z) * rotation;
            else
                rotation = Quaternion.CreateFromYawPitchRoll(y, x, z) * rotation;

            // The argument y is used as yaw, x as pitch and z as roll. The new turn is multiplied
            // onto the stored rotation on every call, so normalizing keeps rounding error from
            // drifting the quaternion away from unit length.
            rotation.Normalize();

            view = Matrix.CreateFromQuaternion(rotation);

            // Reports whether any angle was nonzero; the view is rebuilt either way.
            if (x==0 && y==0 && z==0)
                return false;
            else
                return true;
        }

        public void reset()
        {
            // Only the orientation is reset; the position stays where it was moved.
            rotation = defaultRotation;

            view = Matrix.CreateFromQuaternion(rotation);
        }
    }
}
