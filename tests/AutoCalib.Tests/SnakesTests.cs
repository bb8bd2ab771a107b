using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Snakes.ImageHandling;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The rules the automatic wall-corner search rests on: region growing from the image centre,
    /// contour extraction into c_outer/c_inner, and the caller's per-quadrant farthest-point rule
    /// (NewCalibrationWindow.buttonStartFindWallCorners_Click).
    /// </summary>
    public class SnakesTests
    {
        static readonly Color Dark = Color.FromArgb(25, 25, 25);
        static readonly Color Bright = Color.FromArgb(226, 226, 226);

        // Draws a 24-bpp "photo" and turns it into the 8-bpp grey-ramp bitmap the region growing expects,
        // with the program's converter.
        static Bitmap GreyPhoto(int width, int height, Action<Graphics> draw)
        {
            using (var photo = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(photo))
                    draw(g);
                return Module1.ConvertColorBitmapToGrayscaleBitmap(photo);
            }
        }

        // Runs the region growing from the image centre the way the calibration window does.
        static SnakeInitializationByRegionGrowing Grow(Bitmap grey, byte tolerance, int deletePercent, bool morphology)
        {
            var snakes = new SnakeInitializationByRegionGrowing();
            snakes.AssignBitmap(grey, 1f);
            snakes.Tolerance = tolerance;
            snakes.AutoDeletePercentalLength = deletePercent;
            snakes.AutoThinOut = false;
            snakes.PerformMorphologicalOperations = morphology;
            snakes.StartRegionGrowing(grey.Width / 2, grey.Height / 2);
            Assert.True(snakes.IdleEvent.WaitOne(20000, false), "region growing did not finish");
            return snakes;
        }

        static Rectangle Bounds(Snakes.ImageHandling.WallContour c)
        {
            var pts = c.points.Take(c.numpoints).ToArray();
            int l = pts.Min(p => p.X), t = pts.Min(p => p.Y);
            return Rectangle.FromLTRB(l, t, pts.Max(p => p.X) + 1, pts.Max(p => p.Y) + 1);
        }

        [Fact]
        public void BrightQuadrilateral_QuadrantFarthestOuterPointsAreItsCorners()
        {
            // Width 803 is not a multiple of 8, and scattered noise pixels have to be smoothed away.
            var quad = new[] { new Point(150, 100), new Point(650, 130), new Point(620, 500), new Point(120, 470) };
            var random = new Random(7);
            var grey = GreyPhoto(803, 601, g =>
            {
                g.Clear(Dark);
                g.FillPolygon(new SolidBrush(Bright), quad);
                for (int i = 0; i < 5000; i++)
                {
                    int v = random.Next(256), x = random.Next(803), y = random.Next(601);
                    if (x != 803 / 2 || y != 601 / 2)   // keep the seed pixel bright
                        g.FillRectangle(new SolidBrush(Color.FromArgb(v, v, v)), x, y, 1, 1);
                }
            });

            using (grey)
            using (var snakes = Grow(grey, 120, 100, true))
            {
                var c = snakes.c_outer;
                Assert.True(c.numpoints > 0);
                double mx = c.midpointX / c.numpoints, my = c.midpointY / c.numpoints;
                double halfW = grey.Width / 2.0, halfH = grey.Height / 2.0;

                var found = new Point[4];
                var best = new double[4];
                for (int i = 0; i < c.numpoints; i++)
                {
                    var p = c.points[i];
                    if (p.X == halfW || p.Y == halfH)
                        continue;
                    int q = (p.X < halfW ? 0 : 1) + (p.Y < halfH ? 0 : 2);   // TL, TR, BL, BR
                    double d = Math.Sqrt((p.X - mx) * (p.X - mx) + (p.Y - my) * (p.Y - my));
                    if (d > best[q]) { best[q] = d; found[q] = p; }
                }

                var expected = new[] { quad[0], quad[1], quad[3], quad[2] };
                for (int q = 0; q < 4; q++)
                {
                    Assert.InRange(found[q].X, expected[q].X - 2, expected[q].X + 2);
                    Assert.InRange(found[q].Y, expected[q].Y - 2, expected[q].Y + 2);
                }
            }
        }

        [Fact]
        public void Region_TakesGreyExactlyToleranceAwayButNotOneMore()
        {
            // Centre 100, surrounding band 120 (= seed + tolerance), everything else 121.
            var band = new Rectangle(50, 40, 100, 80);
            var grey = GreyPhoto(203, 161, g =>
            {
                g.Clear(Color.FromArgb(121, 121, 121));
                g.FillRectangle(new SolidBrush(Color.FromArgb(120, 120, 120)), band);
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 100, 100)), 80, 60, 40, 40);
            });

            using (grey)
            using (var snakes = Grow(grey, 20, 100, false))
            {
                Assert.Equal(100, snakes.SeedGray);
                Assert.Equal(band, Bounds(snakes.c_outer));
            }
        }

        [Fact]
        public void Contours_ShorterThanPercentOfLongestAreDropped()
        {
            // Bright rectangle (outline 1876 points) with a large hole (outline 1124, kept at 50 %)
            // and a small hole (outline 44, dropped).
            var largeHole = new Rectangle(40, 40, 220, 340);   // clear of the centre seed
            var grey = GreyPhoto(600, 420, g =>
            {
                g.Clear(Dark);
                g.FillRectangle(new SolidBrush(Bright), 20, 20, 560, 380);
                g.FillRectangle(new SolidBrush(Dark), largeHole);
                g.FillRectangle(new SolidBrush(Dark), 450, 60, 10, 10);
            });

            using (grey)
            using (var snakes = Grow(grey, 120, 50, false))
            {
                Assert.Equal(2, snakes.ExtractedSnakes.Count);
                Assert.Equal(Rectangle.FromLTRB(20, 20, 580, 400), Bounds(snakes.c_outer));
                // The hole contour runs along the region pixels around the hole.
                Rectangle around = largeHole;
                around.Inflate(1, 1);
                Assert.Equal(around, Bounds(snakes.c_inner));
            }
        }

        [Fact]
        public void RegionTouchingImageEdge_IsTracedOnePixelInside()
        {
            // The whole frame is lit and no morphology runs, so only the cleared frame keeps the
            // tracer inside the bitmap.
            const int w = 101, h = 77;
            var grey = GreyPhoto(w, h, g => g.Clear(Bright));

            using (grey)
            using (var snakes = Grow(grey, 120, 100, false))
            {
                var c = snakes.c_outer;
                Assert.Single(snakes.ExtractedSnakes);
                Assert.Equal(Rectangle.FromLTRB(1, 1, w - 1, h - 1), Bounds(c));
                // one point per pixel of the 4-connected outline of the (w-2) x (h-2) rectangle
                Assert.Equal(2 * (w - 3) + 2 * (h - 3), c.numpoints);
            }
        }

        [Fact]
        public void Tracer_StartPixelPassedTwice_GivesOneWholeContour()
        {
            // An L whose corner is the start pixel: the walk comes back to it after the right arm
            // and has to go on round the lower arm instead of stopping there.
            var region = new[] { new Point(2, 2), new Point(3, 2), new Point(4, 2), new Point(2, 3), new Point(2, 4) };
            using (var mask = new BinaryBitmap(8, 8))
            {
                mask.Lock();
                mask.Clear(0);
                foreach (var p in region)
                    mask.SetBit(p.X, p.Y);
                mask.Unlock();

                var tracer = new ContourTracer();
                tracer.AssignBitmap(mask);
                tracer.FindContours();

                var contour = Assert.Single(tracer.OuterContours.Cast<ArrayList>());
                Assert.Empty(tracer.InnerContours);
                Assert.Equal(8, contour.Count);   // both arms walked out and back
                Assert.Equal(region.OrderBy(p => p.X).ThenBy(p => p.Y),
                             contour.Cast<Point>().Distinct().OrderBy(p => p.X).ThenBy(p => p.Y));
            }
        }

        [Fact]
        public void Dilation_DoesNotDependOnWhetherTheWidthIsAMultipleOf8()
        {
            // The same two pixels, one of them on the left edge, in a 64 and a 43 pixel wide mask.
            Func<int, bool[]> dilate = width =>
            {
                using (var mask = new BinaryBitmap(width, 12))
                {
                    mask.Lock();
                    mask.Clear(0);
                    mask.SetBit(0, 5);
                    mask.SetBit(4, 5);
                    mask.Unlock();
                    mask.Dilate_Ones();
                    mask.Lock();
                    var pixels = Enumerable.Range(0, 12 * 40).Select(i => mask.CheckBit(i % 40, i / 40)).ToArray();
                    mask.Unlock();
                    return pixels;
                }
            };
            Assert.Equal(dilate(64), dilate(43));
        }
    }
}
