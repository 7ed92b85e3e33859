namespace Graphics {
    using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
    using System.Diagnostics;

    /// <summary>
    /// Applies a blur effect on a texture.
    /// </summary>
    public class BlurEffect {

        public BlurEffect() {
        }

        /// <summary>
        /// Blurs the specified texture using a gaussian blur mask in the given radius.
        /// </summary>
        /// <param name="source">The texture that should be blurred.</param>
        /// <param name="target">The texture to which the blurred version should be applied.</param>
        /// <param name="radius">The radius of the gaussian function. Use radii between 0.5 and 100.</param>
        public static void BlurTexture(Texture2D source, Texture2D target, float radius) {
            // In release builds the assert is gone, and the check below makes the call do nothing
            // on a size mismatch.
            Debug.Assert(source.Width == target.Width && source.Height == target.Height, "The source and target texture have different sizes!");
            if (source.Width != target.Width || source.Height != target.Height) {
                return;
            }

            int width = source.Width;
            int height = source.Height;

            int dataLength = width * height;

            var sourcePixels = new Color[dataLength];
            var targetPixels = new Color[dataLength];

            source.GetData<Color>(sourcePixels);

            // The kernel covers offsets -gaussianRadius to +gaussianRadius, so its side is 2 *
            // gaussianRadius + 1.
            int gaussianRadius = 0;
            float[,] gaussianMatrix = BlurEffect.GenerateGaussianMatrix(radius, out gaussianRadius);

            for (int y = 0; y < height; ++y) {
                for (int x = 0; x < width; ++x) {
                    Vector3 newColor = new Vector3(0, 0, 0);

                    // compute start and end points
                    for (int start_y = System.Math.Max(0, y - gaussianRadius); start_y < System.Math.Min(height, y + gaussianRadius + 1); ++start_y) {
                        System.Diagnostics.Debug.Assert(start_y >= 0 && start_y < height);
                        for (int start_x = System.Math.Max(0, x - gaussianRadius); start_x < System.Math.Min(width, x + gaussianRadius + 1); ++start_x) {
                            System.Diagnostics.Debug.Assert(start_x >= 0 && start_x < width);
                            // These map the image position to a kernel index; the pixel itself
                            // lands on the kernel center at gaussianRadius.
                            int matrix_x = start_x - x + gaussianRadius;
                            int matrix_y = start_y - y + gaussianRadius;
                            System.Diagnostics.Debug.Assert(matrix_x >= 0 && matrix_x < 2 * gaussianRadius + 1 && matrix_y >= 0 && matrix_y < 2 * gaussianRadius + 1,
                                "Error calculating the positions in the gaussian matrix!");
                            int offset = start_y * width + start_x;
                            Vector3 col = sourcePixels[offset].ToVector3();
                            // The matrix is indexed [x, y], matching how GenerateGaussianMatrix
                            // stores [col, row].
                            float gaussianFactor = gaussianMatrix[matrix_x, matrix_y];
                            newColor += gaussianFactor * col;
                        }
                    }
                    // normalize to color range
                    newColor.X = MathHelper.Clamp(newColor.X, 0, 1);
                    newColor.Y = MathHelper.Clamp(newColor.Y, 0, 1);
                    newColor.Z = MathHelper.Clamp(newColor.Z, 0, 1);
                    int index = y * width + x;
                    targetPixels[index] = new Color(newColor);
                }
            }

            target.SetData<Color>(targetPixels);
        }

        /// <summary>
        /// Generates a new gaussian matrix in the specified radius.
        /// </summary>
        /// <param name="radius">The radius in which the gaussian function is computed. Use radii between 0.5 and 100.</param>
        /// <param name="gaussianRadius">The smallest possible integer the radius could have.</param>
        /// <returns>A gaussian matrix of dimension (2 * radius) + 1.</returns>
        public static float[,] GenerateGaussianMatrix(float radius, out int gaussianRadius) {
            // A radius of 2.3 gives gaussianRadius 3 and a 7x7 matrix; the cost per pixel grows
            // with the square of this value.
            gaussianRadius = (int)System.Math.Ceiling(radius);
            var matrix = new float[2 * gaussianRadius + 1, 2 * gaussianRadius + 1];

            // sigma depends on given radius
            double sigma = System.Math.Max(.4, radius / 3.0);

            for (int base_y = -gaussianRadius; base_y <= gaussianRadius; ++base_y) {
                int row = base_y + gaussianRadius;
                for (int base_x = -gaussianRadius; base_x <= gaussianRadius; ++base_x) {
                    int col = base_x + gaussianRadius;

                    // This is 1 / (2 sigma squared), the same for every cell, and it is used as
                    // both the exponent factor and the 2D Gaussian normalization 1 / (2 pi sigma
                    // squared).
                    double e = 1 / (2 * sigma * sigma);
                    // divide by pi
                    double c = e / System.Math.PI;

                    double r2 = base_x * base_x + base_y * base_y;
                    double d = -r2 * e;
                    double exponential = System.Math.Exp(d);
                    double value = c * exponential;

                    // The matrix is stored as [col, row], that is [x, y], which BlurTexture relies
                    // on.
                    matrix[col, row] = (float)value;
                }
            }

            return matrix;
        }

        /// <summary>
        /// Blurs the specified texture using a fast blur mask (3x3).
        /// </summary>
        /// <param name="source">The texture that should be blurred.</param>
        /// <param name="target">The texture to which the blurred version should be applied.</param>
        public static void BlurTextureFast(Texture2D source, Texture2D target) {
            Debug.Assert(source.Width == target.Width && source.Height == target.Height, "The source and target texture have different sizes!");
            if (source.Width != target.Width || source.Height != target.Height) {
                return;
            }

            int width = source.Width;
            int height = source.Height;

            int dataLength = width * height;

            var sourcePixels = new Color[dataLength];
            var targetPixels = new Color[dataLength];

            source.GetData<Color>(sourcePixels);

            // first and last lines cant be blurred with the fast blur filter mask (those values are left out in the double loop)
            for (int x = 0; x < width; ++x) {
                // compute bottom pixels
                int bottomPixel = (height - 1) * width + x;
                // Border pixels are copied unchanged because the 3x3 mask would read outside the
                // array there; this loop fills the top and bottom rows.
                targetPixels[x] = sourcePixels[x];
                targetPixels[bottomPixel] = sourcePixels[bottomPixel];
            }

            // first and last columns also cant be blurred with the fast blur filter mask (left out in double loop)
            for (int y = 0; y < height; ++y) {
                // The names are swapped: rightPixel is actually the first column and leftPixel the
                // last column of row y.
                int rightPixel = y * width;
                int leftPixel = rightPixel + width - 1;
                targetPixels[rightPixel] = sourcePixels[rightPixel];
                targetPixels[leftPixel] = sourcePixels[leftPixel];
            }

            // This is a 3x3 matrix for the gaussian blur function.
            float[] blur = {
                3/42f,  5/42f,  3/42f,
                5/42f, 10/42f,  5/42f,
                3/42f,  5/42f,  3/42f};

            // These are flat-array offsets of the 8 neighbours and the center for a row width of
            // width, matching the order of the blur weights.
            int[] sourcePixelIndices = {
                -width - 1, -width, -width + 1,
                        -1,      0,          1,
                 width - 1,  width,  width + 1};

            // Starting at 1 and stopping at size - 1 keeps every neighbour offset in bounds;
            // textures smaller than 3x3 get only the border copy.
            for (int y = 1; y < height - 1; ++y) {
                for (int x = 1; x < width - 1; ++x) {
                    int offset = y * width + x;
                    Vector3 newColor = new Vector3(0, 0, 0);
                    for (int m = 0; m < 9; ++m) {
                        newColor += (blur[m] * sourcePixels[offset + sourcePixelIndices[m]].ToVector3());
                    }
                    targetPixels[offset] = new Color(newColor);
                }
            }

            target.SetData<Color>(targetPixels);
        }
    }
}
