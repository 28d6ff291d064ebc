using System;

namespace MiroVik
{
    /// <summary>
    /// A point in the simulator's units: 1/16 m for x and y, 1/4 m for z.
    /// </summary>
    class Position
    {
        public double x;
        public double y;
        public double z;

        public Position(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// The same angle in [-180, 180).
        /// </summary>
        public static double NormalizeAngle(double degrees)
        {
            return ((degrees + 180) % 360 + 360) % 360 - 180;
        }

        /// <summary>
        /// Degrees to the byte heading: 128 is 0 degrees, 0 is -180, 1.40625 degrees a step.
        /// </summary>
        public static byte HeadingToByte(double degrees)
        {
            return (byte)((int)Math.Round((NormalizeAngle(degrees) + 180) / 1.40625) % 256);
        }
    }
}
