/*
 * Checks the pure geometry helpers with worked numbers: how angles wrap, how headings become
 * bytes, how a direction is snapped while its distance is kept, and how objects are counted and
 * spaced along a path.
 */
using System;
using System.Linq;
using MiroVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LayoutEditor.Tests
{
    public class RulesTests
    {
        [Fact]
        public void PositionNormalisesAnglesAndWrapsHeadingBytes()
        {
            Assert.Equal(-180, Position.NormalizeAngle(180));
            Assert.Equal(-90, Position.NormalizeAngle(270));
            Assert.Equal(170, Position.NormalizeAngle(-190));
            // Heading 0 maps to the middle byte 128 and -180 to 0, so the byte scale is offset by
            // 180 degrees.
            Assert.Equal(128, Position.HeadingToByte(0));
            Assert.Equal(0, Position.HeadingToByte(-180));
            Assert.Equal(192, Position.HeadingToByte(90));
            // -450 wraps to -90 and then maps to 64.
            Assert.Equal(64, Position.HeadingToByte(-450));
            // 179.9 lands just under a full turn and rounds up to 256, which wraps back to 0.
            Assert.Equal(0, Position.HeadingToByte(179.9));
        }

        [Fact]
        public void AdjustPositionSnapsTheDirectionAndKeepsTheDistance()
        {
            Editor.AdjustPosition(0, 0, 10, 1, out double x, out double y);
            // The direction from (0,0) to (10,1) is about 5.71 degrees and is snapped to 5.625,
            // while the length stays sqrt(101).
            Assert.Equal(5.625, Math.Atan2(y, x) * 180 / Math.PI, 6);
            Assert.Equal(Math.Sqrt(101), Math.Sqrt(x * x + y * y), 6);
        }

        [Fact]
        public void ObjectsAlongAPathAreCountedAndSpaced()
        {
            var objects = ObjectSpawner.SpawnObjectsAlongPath(0, 0, 0, 30, 0, 0, 10);
            // A 30-unit path with spacing 10 gives four objects 7.5 apart, the first at 5.
            Assert.Equal(new[] { 5, 12.5, 20, 27.5 }, objects.Select(o => o.X));
            Assert.All(objects, o => Assert.Equal(0, o.Angle));
            // Z climbs from the start height in steps of 0.75 and never reaches the end height of
            // 3.
            Assert.Equal(new[] { 0, 0.75, 1.5, 2.25 }, ObjectSpawner.SpawnObjectsAlongPath(0, 0, 0, 30, 0, 3, 10).Select(o => o.Z));
            // A path whose start and end coincide yields no objects.
            Assert.Empty(ObjectSpawner.SpawnObjectsAlongPath(1, 1, 0, 1, 1, 0, 10));
        }
    }
}
