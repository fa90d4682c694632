/*
 * Renders a sector bitmask as a 24-bit progress bar image. ScaleLinear reduces the bits to one
 * filled flag per pixel column. ComputeShadows builds a sine brightness curve for half the height,
 * and ComputeColors mirrors it into per-row filled and empty colors. CreateProgressBar then writes
 * each row straight into the locked bitmap memory.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
namespace Draritia.RShare {
	public static class ProgressBars {
		public static unsafe Bitmap CreateProgressBar(byte[] sectorsMap, int sectors, int width, int height, Color filledColor, Color emptyColor, int shadow) {
			bool[] progressBarMap=new bool[width];
			ScaleLinear(sectorsMap, sectors, progressBarMap);
			double[] shadows=ComputeShadows(height, shadow);
			UnsafeColor[] filledColors=ComputeColors(filledColor, height, shadows);
			UnsafeColor[] emptyColors=ComputeColors(emptyColor, height, shadows);
			Bitmap bitmap=new Bitmap(width, height, PixelFormat.Format24bppRgb);
			BitmapData bitmapData=bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			fixed(bool* pProgressBar=&progressBarMap[0]) {
				for(int y=0; y<height; ++y) {
					// Rows start at Scan0 plus y times Stride, because stride can be padded past
					// width times 3.
					UnsafeColor* pPixel=(UnsafeColor*)((byte*)bitmapData.Scan0+y*bitmapData.Stride);
					bool* currentBar=pProgressBar;
					for(int x=0; x<width; ++x) {
						*(pPixel++)=*(currentBar++)?filledColors[y]:emptyColors[y];
					}
				}
			}
			bitmap.UnlockBits(bitmapData);
			return bitmap;
		}
		private static unsafe UnsafeColor[] ComputeColors(Color color, int height, double[] shadows) {
			if(height<0) {
				throw new ArgumentOutOfRangeException("height");
			}
			if(shadows==null) {
				throw new ArgumentNullException("shadows");
			}
			UnsafeColor[] columnColors=new UnsafeColor[height];
			fixed(UnsafeColor* pColumnColors=columnColors) {
				for(int shadowIndex=0; shadowIndex<shadows.Length; ++shadowIndex) {
					// Each channel is scaled and rounded by adding 0.5 before the byte cast, so R
					// 200 with factor 0.5 gives 100.5, stored as 100.
					UnsafeColor shadedColor=new UnsafeColor((byte)((float)color.R*shadows[shadowIndex]+0.5), (byte)((float)color.G*shadows[shadowIndex]+0.5), (byte)((float)color.B*shadows[shadowIndex]+0.5));
					*(pColumnColors+shadowIndex)=shadedColor;
					*(pColumnColors+columnColors.Length-shadowIndex-1)=shadedColor;
				}
			}
			return columnColors;
		}
		private static unsafe double[] ComputeShadows(int height, int shadow) {
			if(height<0) {
				throw new ArgumentOutOfRangeException("height");
			}
			// With shadow 3, completeHeight is 4 and the angles run from π/4 to π/2. Shades
			// therefore go from about 0.71 at the edges to full color in the middle.
			int completeHeight=7-shadow;
			int halfHeight=(height+1)/2;
			double bandOmega=Math.PI/completeHeight;
			double bandStartAngle=bandOmega*((double)completeHeight/2-1);
			// Spreads one band width of angle over halfHeight samples, so the last sample ends
			// bandOmega past the start; with height 1 or 2 the one sample is the band's start.
			double angleStep=bandOmega/Math.Max(halfHeight-1, 1);
			double[] shadows=new double[halfHeight];
			fixed(double* pShadows=shadows) {
				double* pShadow=pShadows;
				for(int i=0; i<shadows.Length; ++i) {
					*(pShadow++)=Math.Sin(bandStartAngle+i*angleStep);
				}
			}
			return shadows;
		}
		/// <summary>
		/// The B, G, R field order matches the byte order of a Format24bppRgb pixel, so one struct
		/// write sets one pixel.
		/// </summary>
		private struct UnsafeColor {
			public byte B;
			public byte G;
			public byte R;
			public UnsafeColor(byte r, byte g, byte b) {
				this.R=r;
				this.G=g;
				this.B=b;
			}
		}
		// HINT: This method expects "bool" to be stored in a single Byte!
		private static unsafe void ScaleLinear(byte[] sectorsMap, int sectors, bool[] progressBarMap) {
			fixed(byte* pSectors=&sectorsMap[0]) {
				fixed(bool* pProgressBar=&progressBarMap[0]) {
					bool* currentBar=pProgressBar;
					int fullSize=sectors/progressBarMap.Length;
					int cellSectors, count=0; int presentSectors; bool barProgress=false;
					for(int index=0; index<progressBarMap.Length; ++index) {
						cellSectors=fullSize;
						// This hands out the remainder. With 10 sectors and 4 columns, the cells
						// get 3, 2, 3, 2. The long casts keep the products from overflowing.
						if((long)(count+cellSectors)*progressBarMap.Length<(long)sectors*(index+1)) {
							++cellSectors;
						}
						// When a cell has no sectors, barProgress keeps the previous column's
						// value.
						if(cellSectors>0) {
							presentSectors=0;
							for(int iSector=0; iSector<cellSectors&&count<sectors; ++iSector,++count) {
								// Sector n is bit n%8 of byte n/8, with the lowest bit first.
								if((*(pSectors+count/8)&(1<<(count%8)))!=0) {
									++presentSectors;
								}
							}
							barProgress=presentSectors==cellSectors;
						}
						*(currentBar++)=barProgress;
					}
				}
			}
		}
	}
}
